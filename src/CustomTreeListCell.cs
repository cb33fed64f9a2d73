/*
 * Represents one cell as a node and column pair. The value is read and written through the node,
 * while the style and a tag are kept on the cell itself. The style can be handed out as a COM
 * IUnknown pointer.
 */
using System;
using DevExpress.XtraTreeList.Nodes;
using System.Runtime.InteropServices;


namespace CustomTreeListLib {
    [ComVisible(false)]
    internal class CustomTreeListCell {
        private CustomTreeListColumn column;
        private CustomTreeListNode node;
        private CellStyle           cellStyle;
        private object              cellTag;

        public CellStyle CellStyle {
            get { return this.cellStyle; }
            set { this.cellStyle = value; }
        }

        public CustomTreeListCell(CustomTreeListNode node, CustomTreeListColumn column) {
            this.node = node;
            this.column = column;
        }

        public object GetTag() {
            return this.cellTag;
        }

        public void SetTag(object tag) {
            this.cellTag = tag;
        }

        /// <summary>
        /// No value is stored on the cell; the node holds it per column.
        /// </summary>
        public object GetValue() {
            return this.node.GetValue(this.column);
        }

        public void SetValue(object cellValue) {
            this.node.SetValue(this.column, cellValue);
        }

        /// <summary>
        /// Returns IntPtr.Zero when no style is set. Otherwise the pointer holds a reference that
        /// the receiver must release.
        /// </summary>
        public IntPtr GetStyle() {
            if (this.cellStyle == null) {
                return IntPtr.Zero;
            }
            return  Marshal.GetIUnknownForObject(this.cellStyle);
        }
    }
}
