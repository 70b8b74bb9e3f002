/*
 * Declares two tree contracts. The non-generic one exposes only the parent and a read-only view of
 * the children. The self-typed one adds searches and upward navigation, and TreeSearchMode picks
 * breadth-first or depth-first order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Dravinex.ComponentModel
{
    public interface ITreeNode
    {
        ITreeNode Parent { get; }

        ReadOnlyCollection<ITreeNode> Children { get; }
    }

    public interface ITreeNode<TNode> : ITreeNode
        where TNode : ITreeNode<TNode>
    {
        TNode Walk(Predicate<TNode> match, TreeSearchMode mode);

        IList<TNode> Find(Predicate<TNode> match, TreeSearchMode mode);

        IList<TNode> GetTreePath();

        IList<TNode> GetParents();

        IList<TNode> GetParents(Predicate<TNode> stop);

        TNode Closest(Predicate<TNode> match);
    }

    public enum TreeSearchMode
    {
        BreadthFirstSearch = 0,
        DepthFirstSearch = 1,
    }
}
