/*
 * Makes the tree create CustomTreeListColumn objects. After each insert, removal or clear of a
 * column, it runs a ColumnChangeOperation over all nodes, so every node's cell list changes at the
 * same index as the column list. The node update runs before the base notification is raised.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes.Operations;
using System.Runtime.InteropServices;

namespace CustomTreeListLib {
    [ComVisible(false)]
    internal class CustomTreeListColumnCollection : TreeListColumnCollection {
        public CustomTreeListColumnCollection(TreeList owner) : base(owner) {
        }

        protected override TreeListColumn CreateColumn() {
            return new CustomTreeListColumn();
        }

        protected override void OnInsertComplete(int index, object value) {
            ColumnChangeOperation operation = new ColumnChangeOperation(ColumnChangeOperationType.Add, index, this);
            TreeList.NodesIterator.DoOperation(operation);
            base.OnInsertComplete(index, value);
        }

        protected override void OnRemoveComplete(int index, object value) {
            ColumnChangeOperation operation = new ColumnChangeOperation(ColumnChangeOperationType.Remove, index, this);
            TreeList.NodesIterator.DoOperation(operation);
            base.OnRemoveComplete(index, value);
        }

        protected override void OnClearComplete() {
            // Clear needs no index, so -1 is passed and is never read.
            ColumnChangeOperation operation = new ColumnChangeOperation(ColumnChangeOperationType.Clear, -1, this);
            TreeList.NodesIterator.DoOperation(operation);
            base.OnClearComplete();
        }
    }
}
