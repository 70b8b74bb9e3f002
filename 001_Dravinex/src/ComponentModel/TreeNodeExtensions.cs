/*
 * Adds raw data values to a child collection by first wrapping each one in a new TreeNode<TData>.
 * Each new node is detached, so it always passes the collection's parent check.
 */
using System;
using System.Collections.Generic;

namespace Dravinex.ComponentModel
{
    public static class TreeNodeExtensions
    {
        /// <summary>
        /// Returns the new node so further children can be added to it, as in
        /// root.Children.Add("a").Children.Add("b").
        /// </summary>
        public static TreeNode<TData> Add<TData>(this TreeNodeCollection<TreeNode<TData>> collection, TData data)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            var node = new TreeNode<TData>(data);

            collection.Add(node);

            return node;
        }

        public static void AddRange<TData>(this TreeNodeCollection<TreeNode<TData>> collection, IEnumerable<TData> list)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            foreach (var data in list)
            {
                var node = new TreeNode<TData>(data);
                collection.Add(node);
            }
        }
    }
}
