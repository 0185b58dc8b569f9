/*
 * Swaps a tree node with its next or previous sibling under the same parent, then selects the
 * moved node.
 */
using System;
using System.Windows.Forms;

namespace Utility
{
    public static class Tree
    {
        public static void MoveDown(TreeView pTreeView, TreeNode pNode)
        {
            // The node needs a parent, since Parent is null for top-level nodes, and a sibling on
            // the side it moves to.
            TreeNode parent = pNode.Parent;
            TreeNode next = pNode.NextNode;

            int index = parent.Nodes.IndexOf(pNode);
            // The higher index is removed first so that the lower index still points at the same
            // node.
            parent.Nodes.RemoveAt(index + 1);
            parent.Nodes.RemoveAt(index);
            parent.Nodes.Insert(index, next);
            parent.Nodes.Insert(index + 1, pNode);
            pTreeView.SelectedNode = pNode;
        }
        public static void MoveUp(TreeView pTreeView, TreeNode pNode)
        {
            TreeNode parent = pNode.Parent;
            TreeNode prev = pNode.PrevNode;

            int index = parent.Nodes.IndexOf(pNode);
            parent.Nodes.RemoveAt(index);
            parent.Nodes.RemoveAt(index - 1);
            parent.Nodes.Insert(index - 1, pNode);
            parent.Nodes.Insert(index, prev);
            pTreeView.SelectedNode = pNode;
        }
    }
}
