/*
 * Wraps a TreeListHitInfo and reports it as integers: the node's Id, the column's index in the
 * tree's Columns collection, the mouse coordinates and a CustomHitInfoType code. Row and column
 * return -1 when the hit is not on a node or a column.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

namespace CustomTreeListLib {
    /// <summary>
    /// Wraps the hit information of a tree list.
    /// </summary>
    [ComVisible(false)]
    internal class CustomTreeListHitInfo {
        private TreeListHitInfo hitInfo;

        public CustomTreeListHitInfo(TreeListHitInfo hitInfo) {
            this.hitInfo = hitInfo;
        }

        /// <summary>
        /// Returns the node's Id, which is not its position among visible rows.
        /// </summary>
        public int GetRow() {
            Debug.Assert(hitInfo != null);
            if (hitInfo.Node != null) {
                return hitInfo.Node.Id;
            }
            return -1;
        }

        public int GetCol() {
            Debug.Assert(hitInfo != null);
            if (hitInfo.Column != null) {
                return hitInfo.Column.TreeList.Columns.IndexOf(hitInfo.Column);
            }
            return -1;
        }

        public int GetMousePointX() {
            return hitInfo.MousePoint.X;
        }

        public int GetMousePointY() {
            return hitInfo.MousePoint.Y;
        }

        /// <summary>
        /// Hit kinds that EnumTypeConverter does not map come back as CustomHitInfoType.None.
        /// </summary>
        public int GetHitInfoType() {
            CustomHitInfoType hitInfoType = EnumTypeConverter.GetCustomHitInfoType(hitInfo.HitInfoType);
            return (int)hitInfoType;
        }
    }
}
