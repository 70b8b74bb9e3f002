/*
 * Provides a self-typed base for tree nodes. Each node creates a children collection bound to
 * itself, and that collection sets Parent whenever a child is inserted, replaced, removed or
 * cleared. Walk returns the first node that matches, and Find returns every node that matches.
 * Both use a queue for level-by-level order or a stack for left-to-right pre-order, starting with
 * this node. GetTreePath, GetParents and Closest follow Parent links upward. The explicit
 * ITreeNode members give a non-generic view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Dravinex.ComponentModel
{
    public abstract class AbstractTreeNode<TNode> : ITreeNode<TNode>
        where TNode : AbstractTreeNode<TNode>
    {
        public AbstractTreeNode()
        {
            // The cast only succeeds when the concrete class is TNode itself, as in
            // TreeNode<TData> : AbstractTreeNode<TreeNode<TData>>; otherwise construction throws
            // InvalidCastException.
            this.Children = new TreeNodeCollection<TNode>((TNode)this);
        }

        public TNode Parent { get; internal set; }

        public TreeNodeCollection<TNode> Children { get; private set; }

        public TNode Walk(Predicate<TNode> match, TreeSearchMode mode)
        {
            switch (mode)
            {
                case TreeSearchMode.BreadthFirstSearch:
                    return this.BreadthFirstWalk(match);
                case TreeSearchMode.DepthFirstSearch:
                    return this.DepthFirstWalk(match);
            }

            // Reached only for values outside the two defined enum members, for example
            // (TreeSearchMode)5.
            throw new ArgumentException("提供的搜索模式不存在", "mode");
        }

        public IList<TNode> Find(Predicate<TNode> match, TreeSearchMode mode)
        {
            switch (mode)
            {
                case TreeSearchMode.BreadthFirstSearch:
                    return this.BreadthFirstFind(match);
                case TreeSearchMode.DepthFirstSearch:
                    return this.DepthFirstFind(match);
            }

            throw new ArgumentException("提供的搜索模式不存在", "mode");
        }

        /// <summary>
        /// Returns the path from the root down to this node, both included. For R &gt; A &gt; B,
        /// calling it on B collects B and A in the loop, adds R after the loop, then reverses to R,
        /// A, B. A root gives a one-item list.
        /// </summary>
        public IList<TNode> GetTreePath()
        {
            var result = new List<TNode>();

            var parent = (TNode)this;
            while (parent.Parent != null)
            {
                result.Add(parent);
                parent = parent.Parent;
            }

            result.Add(parent);
            result.Reverse();
            return result;
        }

        public IList<TNode> GetParents()
        {
            return this.GetParents(null);
        }

        /// <summary>
        /// This node is excluded, and the list runs top-down. The stop test comes after the add, so
        /// the matching ancestor is kept and nothing above it is. For R &gt; A &gt; B &gt; C,
        /// calling on C with stop matching A gives A, B. With a null stop every ancestor is
        /// returned, and a root gives an empty list.
        /// </summary>
        public IList<TNode> GetParents(Predicate<TNode> stop)
        {
            var result = new List<TNode>();

            for (var parent = this.Parent; parent != null; parent = parent.Parent)
            {
                result.Add(parent);

                if (stop != null && stop(parent))
                {
                    break;
                }
            }

            result.Reverse();

            return result;
        }

        /// <summary>
        /// Tests this node first and then each ancestor in turn. It returns null when no node on
        /// the way to the root matches.
        /// </summary>
        public TNode Closest(Predicate<TNode> match)
        {
            if (match == null)
            {
                throw new ArgumentNullException("match");
            }

            var node = (TNode)this;
            do
            {
                if (match(node))
                {
                    return node;
                }

                node = node.Parent;
            }
            while (node != null);

            return null;
        }

        private TNode BreadthFirstWalk(Predicate<TNode> match)
        {
            if (match == null)
            {
                throw new ArgumentNullException("match");
            }

            // The queue gives level order, so the first match returned is one nearest to this node
            // in depth.
            var queue = new Queue<TNode>();
            queue.Enqueue((TNode)this);

            while (queue.Count > 0)
            {
                var node = queue.Dequeue();
                if (match(node))
                {
                    return node;
                }

                foreach (var childNode in node.Children)
                {
                    queue.Enqueue(childNode);
                }
            }

            return null;
        }

        private TNode DepthFirstWalk(Predicate<TNode> match)
        {
            if (match == null)
            {
                throw new ArgumentNullException("match");
            }

            var stack = new Stack<TNode>();
            stack.Push((TNode)this);

            while (stack.Count > 0)
            {
                var node = stack.Pop();
                if (match(node))
                {
                    return node;
                }

                // Children are pushed last to first, so the first child is popped next. Children
                // [a, b, c] are pushed as c, b, a, and a is visited first, giving pre-order.
                for (var i = node.Children.Count - 1; i >= 0; i--)
                {
                    var childNode = node.Children[i];
                    stack.Push(childNode);
                }
            }

            return null;
        }

        /// <summary>
        /// Unlike the walk, it visits the whole subtree even after matches. The results come in
        /// level order, and the list is empty when nothing matches.
        /// </summary>
        private IList<TNode> BreadthFirstFind(Predicate<TNode> match)
        {
            if (match == null)
            {
                throw new ArgumentNullException("match");
            }

            var queue = new Queue<TNode>();
            var results = new List<TNode>();
            queue.Enqueue((TNode)this);

            while (queue.Count > 0)
            {
                var node = queue.Dequeue();
                if (match(node))
                {
                    results.Add(node);
                }

                foreach (var childNode in node.Children)
                {
                    queue.Enqueue(childNode);
                }
            }

            return results;
        }

        private IList<TNode> DepthFirstFind(Predicate<TNode> match)
        {
            if (match == null)
            {
                throw new ArgumentNullException("match");
            }

            var stack = new Stack<TNode>();
            var results = new List<TNode>();
            stack.Push((TNode)this);

            while (stack.Count > 0)
            {
                var node = stack.Pop();
                if (match(node))
                {
                    results.Add(node);
                }

                for (var i = node.Children.Count - 1; i >= 0; i--)
                {
                    var childNode = node.Children[i];
                    stack.Push(childNode);
                }
            }

            return results;
        }

        ITreeNode ITreeNode.Parent
        {
            get { return Parent; }
        }

        ReadOnlyCollection<ITreeNode> ITreeNode.Children
        {
            // A new list is built on every read, so the returned collection does not change when
            // Children changes later.
            get { return new ReadOnlyCollection<ITreeNode>(this.Children.Select(n => (ITreeNode)n).ToList()); }
        }
    }
}
