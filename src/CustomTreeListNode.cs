/*
 * A tree list node with its own row height, a row style, picture bounds and a list of cell objects
 * holding one slot per column. Slots start empty and GetCell fills them on first use.
 * ColumnChangeOperation keeps the list in step when columns are added, removed or cleared. Other
 * methods work with related nodes by id or index, and hand out parent, child and root nodes as COM
 * IUnknown pointers.
 */
using System;
using System.Collections;
using System.Dynamic;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace CustomTreeListLib {
    [ComVisible(false)]
    internal class CustomTreeListNode : TreeListNode {
        private int rowHeight;
        private CellStyle rowStyle;
        /// <summary>
        /// An entry's index matches its column's index in TreeList.Columns. Entries are null until
        /// GetCell creates them.
        /// </summary>
        private ArrayList cells;
        private Rect pictureBounds;

        #region Properties
        public int RowHeight {
            get { return rowHeight; }
            set { rowHeight = value; }
        }

        public CellStyle RowStyle {
            get { return rowStyle; }
            set { rowStyle = value; }
        }

        public ArrayList Cells {
            get { return cells; }
        }

        public Rect PictureBounds {
            get { return pictureBounds; }
            set { pictureBounds = value; }
        }
        #endregion


        /// <summary>
        /// Starts with the tree's current row height and one null slot for each column present at
        /// this moment.
        /// </summary>
        public CustomTreeListNode(int id, TreeListNodes nodes) : base(id, nodes) {
            this.rowHeight = TreeList.RowHeight;
            object[] items = new object[TreeList.Columns.Count];
            cells = new ArrayList(items);
        }

        public int GetId() {
            return this.Id;
        }

        /// <summary>
        /// Position among siblings: in the tree's top-level node list when there is no parent, else
        /// in the parent's child list.
        /// </summary>
        public int GetIndex() {
            if (ParentNode == null) {
                return TreeList.Nodes.IndexOf(this);
            }
            return ParentNode.Nodes.IndexOf(this);
        }

        public void SetIndex(int index) {
            TreeList.SetNodeIndex(this, index);
        }

        public int GetLevel() {
            return this.Level;
        }

        public int GetRowHeight() {
            return rowHeight;
        }

        public void SetRowHeight(int height) {
            this.rowHeight = height;
        }

        /// <summary>
        /// Method form of the base HasChildren property, which this method hides.
        /// </summary>
        public new bool HasChildren() {
            return base.HasChildren;
        }

        /// <summary>
        /// Looks the node up by id in the whole tree, then removes it from this node's children.
        /// </summary>
        public void RemoveChild(int nodeId) {
            TreeListNode ChildNode = TreeList.FindNodeByID(nodeId);
            this.Nodes.Remove(ChildNode);
        }

        public int GetChildIndex(int nodeId) {
            TreeListNode ChildNode = TreeList.FindNodeByID(nodeId);
            return this.Nodes.IndexOf(ChildNode);
        }

        /// <summary>
        /// True when the node with parentId counts as an ancestor of this node according to
        /// HasAsParent.
        /// </summary>
        public bool HasParent(int parentId) {
            TreeListNode parentNode = TreeList.FindNodeByID(parentId);
            return this.HasAsParent(parentNode);
        }

        /// <summary>
        /// Returns IntPtr.Zero for a top-level node. Otherwise the pointer holds a reference that
        /// the receiver must release.
        /// </summary>
        public IntPtr GetParentNode() {
            CustomTreeListNode node = this.ParentNode as CustomTreeListNode;
            if (node == null) {
                return IntPtr.Zero;
            }
            return Marshal.GetIUnknownForObject(node);
        }

        public IntPtr GetChildNode(int index) {
            CustomTreeListNode node = this.Nodes[index] as CustomTreeListNode;
            return Marshal.GetIUnknownForObject(node);
        }

        public void SetTag(object tagValue) {
            this.Tag = tagValue;
        }

        public object GetTag() {
            return this.Tag;
        }

        public bool GetExpandedStatus() {
            return Expanded;
        }

        public void SetExpandedStatus(bool expanded) {
            this.Expanded = expanded;
        }

        public IntPtr GetRootNode() {
            CustomTreeListNode node = this.RootNode as CustomTreeListNode;
            return Marshal.GetIUnknownForObject(node);
        }

        /// <summary>
        /// Returns null for col outside 0 to Columns.Count - 1. Otherwise the cell at col is
        /// created on first request and stored, so later calls return the same object and its style
        /// and tag persist.
        /// </summary>
        public CustomTreeListCell GetCell(int col) {
            if (col >= 0 && col < TreeList.Columns.Count) {
                CustomTreeListCell cell = cells[col] as CustomTreeListCell;
                if (cell == null) {
                    cell = new CustomTreeListCell(this, TreeList.Columns[col] as CustomTreeListColumn);
                    cells[col] = cell;
                }
                return cell;
            }
            return null;
        }
    }
}
