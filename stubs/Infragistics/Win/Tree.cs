// Stand-in for Infragistics Win tree: nodes are TreeNodes of a Windows Forms TreeView.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    /// <summary>
    /// Builds the tree on a TreeView. Nodes are TreeNodes keyed by Name, and the Override's node
    /// style turns the TreeView's check boxes on. AfterCheck is raised again with the node.
    /// </summary>
    public enum NodeStyle { Default, CheckBox, CheckBoxTriState }

    public class Override
    {
        public NodeStyle NodeStyle { get; set; }
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(UltraTreeNode node) { TreeNode = node; }
        public UltraTreeNode TreeNode { get; private set; }
    }

    public delegate void AfterNodeChangedEventHandler(object sender, NodeEventArgs e);

    public class UltraTreeNode : TreeNode
    {
        readonly NodeCells cells_;

        public UltraTreeNode(string key, string text) : base(text)
        {
            Name = key;
            cells_ = new NodeCells(this);
        }

        public string Key { get { return Name; } }

        public new NodesCollection Nodes { get { return new NodesCollection(base.Nodes); } }

        public new UltraTreeNode Parent { get { return base.Parent as UltraTreeNode; } }

        public CheckState CheckedState
        {
            get { return Checked ? CheckState.Checked : CheckState.Unchecked; }
            set { Checked = value == CheckState.Checked; }
        }

        public bool Expanded
        {
            get { return IsExpanded; }
            set { if (value) Expand(); else Collapse(); }
        }

        public NodeCells Cells { get { return cells_; } }
    }

    /// <summary>The cells of a node; this stand-in only knows the node they belong to.</summary>
    public class NodeCells
    {
        internal NodeCells(UltraTreeNode node) { Node = node; }
        public UltraTreeNode Node { get; private set; }
    }

    public class NodesCollection : IEnumerable<UltraTreeNode>
    {
        readonly TreeNodeCollection nodes_;

        internal NodesCollection(TreeNodeCollection nodes) { nodes_ = nodes; }

        public int Count { get { return nodes_.Count; } }

        public UltraTreeNode Add(string key)
        {
            return Add(key, key);
        }

        public UltraTreeNode Add(string key, string text)
        {
            UltraTreeNode node = new UltraTreeNode(key, text);
            nodes_.Add(node);
            return node;
        }

        public void Clear() { nodes_.Clear(); }

        public IEnumerator<UltraTreeNode> GetEnumerator()
        {
            foreach (TreeNode n in nodes_) yield return (UltraTreeNode)n;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraTree : TreeView, ISupportInitialize
    {
        Override override_ = new Override();

        public new event AfterNodeChangedEventHandler AfterCheck;

        public new NodesCollection Nodes { get { return new NodesCollection(base.Nodes); } }

        public Override Override
        {
            get { return override_; }
            // CheckBoxTriState gives only two-state boxes here, and CheckedState never reports
            // Indeterminate, unlike Infragistics, where the box can also show an indeterminate
            // state.
            set { override_ = value; CheckBoxes = value.NodeStyle == NodeStyle.CheckBox || value.NodeStyle == NodeStyle.CheckBoxTriState; }
        }

        public UltraTreeNode ActiveNode
        {
            get { return SelectedNode as UltraTreeNode; }
            set { SelectedNode = value; }
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (AfterCheck != null) AfterCheck(this, new NodeEventArgs((UltraTreeNode)e.Node));
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
