/*
 * Keeps each node's list of cells in step with the tree's columns. One operation is built for one
 * column change and applied to every node, adding, removing or clearing that node's cell entries
 * at the column's index.
 */
using System;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace CustomTreeListLib {
    [ComVisible(false)]
    public enum ColumnChangeOperationType {
        None,
        Add,
        Move,
        Remove,
        Clear,
    }

    [ComVisible(false)]
    internal class ColumnChangeOperation : TreeListOperation {
        private ColumnChangeOperationType operationType;
        private CustomTreeListColumnCollection columns;
        private int col;

        public ColumnChangeOperation(ColumnChangeOperationType _operationType, int _col, CustomTreeListColumnCollection _columns) {
            this.operationType = _operationType;
            this.columns = _columns;
            this.col = _col;
        }

        /// <summary>
        /// Called once per node by the tree's node iterator. Add places a new cell for the column
        /// at col. Remove drops the entry at col, and Clear empties the list. None and Move leave
        /// the node unchanged.
        /// </summary>
        public override void Execute(TreeListNode node) {
            CustomTreeListNode customNode = node as CustomTreeListNode;
            switch (this.operationType) {
                case ColumnChangeOperationType.Add: {
                    CustomTreeListCell cell = new CustomTreeListCell(customNode, columns[col] as CustomTreeListColumn);
                    // ArrayList.Insert also accepts col equal to Count, so only a larger index
                    // falls back to Add.
                    if (col > customNode.Cells.Count) {
                        customNode.Cells.Add(cell);
                    } else {
                        customNode.Cells.Insert(col, cell);
                    }
                    break;
                }
                case ColumnChangeOperationType.Remove:
                    customNode.Cells.RemoveAt(col);
                    break;
                case ColumnChangeOperationType.Clear:
                    customNode.Cells.Clear();
                    break;
            }
        }
    }
}
