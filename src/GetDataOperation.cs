/*
 * Builds a tab-separated text table of the tree. The constructor writes a header line of visible
 * column captions in visible order, and each Execute call appends one line with that node's
 * values. GetNodesText returns the text without the final line break. The operation must run over
 * the nodes before GetNodesText is read, because reading trims the trailing CRLF in place and any
 * later row would join the last one.
 */
using System;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraEditors.Repository;
using System.Runtime.InteropServices;
using DevExpress.XtraTreeList.Columns;

namespace CustomTreeListLib {

    [ComVisible(false)]
    internal class GetDataOperation : TreeListOperation {
        private TreeListColumn[] columns;
        private TreeList treelist;
        private string nodestext;

        public GetDataOperation(TreeList tlist) {
            treelist = tlist;
            // The array is sized to the visible column count at the time of construction.
            columns = new TreeListColumn[tlist.VisibleColumns.Count];
            nodestext = string.Empty;

            for (int i = 0; i < tlist.VisibleColumns.Count; i++) {
                columns[i] = tlist.GetColumnByVisibleIndex(i);
                nodestext += columns[i].Caption + "\t";
            }
            if (nodestext.EndsWith("\t")) {
                nodestext = nodestext.Remove(nodestext.Length - 1, 1);
            }
            nodestext += "\r\n";
        }

        public string GetNodesText() {
            if (nodestext.EndsWith("\r\n")) {
                nodestext = nodestext.Remove(nodestext.Length - 2, 2);
            }
            return nodestext;
        }

        public override void Execute(TreeListNode node) {
            string[] rowtext = new string[treelist.VisibleColumns.Count];

            for (int i = 0; i < treelist.VisibleColumns.Count; i++) {
                columns[i] = node.TreeList.GetColumnByVisibleIndex(i);

                // Null values become empty fields, so each line keeps one field per visible
                // column. Example: values "a" and null give "a", a tab, then an empty field and
                // CRLF.
                if (node.GetValue(columns[i]) != null) {
                    rowtext[i] = node.GetValue(columns[i]).ToString();
                } else {
                    rowtext[i] = "";
                }

                nodestext = nodestext + rowtext[i] + "\t";
            }

            // Drops the tab written after the last field.
            if (nodestext.EndsWith("\t")) {
                nodestext = nodestext.Remove(nodestext.Length - 1, 1);
            }
            nodestext = nodestext + "\r\n";
        }
    }
}
