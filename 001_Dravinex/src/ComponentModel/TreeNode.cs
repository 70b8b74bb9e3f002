/*
 * A tree node that carries a settable Data value, which defaults to default(TData).
 */
namespace Dravinex.ComponentModel
{
    public class TreeNode<TData> : AbstractTreeNode<TreeNode<TData>>
    {
        public TreeNode()
            : this(default(TData))
        {
        }

        public TreeNode(TData data)
        {
            Data = data;
        }

        public TData Data { get; set; }
    }
}
