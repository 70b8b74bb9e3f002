/*
 * Holds the children of one owner node and keeps each child's Parent link in step. It does this
 * through Collection<T>'s overridable hooks, so Add, Insert, the indexer setter, Remove, RemoveAt
 * and Clear all pass through the code here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Dravinex.ComponentModel
{
    public class TreeNodeCollection<TNode> : Collection<TNode>
        where TNode : AbstractTreeNode<TNode>
    {
        public TreeNodeCollection(TNode owner)
        {
            Owner = owner;
        }

        public TNode Owner { get; private set; }

        protected override void InsertItem(int index, TNode item)
        {
            // Like replacement, insert requires a detached node, so that a node is the child of one
            // parent only; the owner and its ancestors are refused too, as they would make a cycle.
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (item.Parent != null)
            {
                throw new ArgumentException("添加的节点的Parent必须为null", "item");
            }

            // Closest tests the owner first and then its ancestors. Adding the owner itself, or
            // any node above it, therefore throws.
            if (Owner.Closest(node => node == item) != null)
            {
                throw new ArgumentException("添加的节点不能是Owner或其上级节点", "item");
            }

            // Parent is set only after the base insert succeeds, so a failed insert leaves the
            // node detached.
            base.InsertItem(index, item);
            item.Parent = Owner;
        }

        protected override void SetItem(int index, TNode item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (item.Parent != null)
            {
                throw new ArgumentException("添加的节点的Parent必须为null", "item");
            }

            // The replaced node is detached, as in RemoveItem.
            Items[index].Parent = null;
            base.SetItem(index, item);
            item.Parent = Owner;
        }

        /// <summary>
        /// Unlinking happens after removal, and the removed node can then be added elsewhere.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            if (index < 0 || index > this.Count - 1)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            var node = Items[index];
            base.RemoveItem(index);
            node.Parent = null;
        }

        /// <summary>
        /// Parents are cleared before the base call, because Items is empty once it returns.
        /// </summary>
        protected override void ClearItems()
        {
            foreach (var node in this.Items)
            {
                node.Parent = null;
            }

            base.ClearItems();
        }

        /// <summary>
        /// A null sequence does nothing. Each item goes through InsertItem with the same checks, so
        /// a rejected item throws and stops the loop, while the items before it stay added.
        /// </summary>
        public void AddRange(IEnumerable<TNode> collection)
        {
            if (collection == null)
            {
                return;
            }

            foreach (var e in collection)
            {
                Add(e);
            }
        }
    }
}
