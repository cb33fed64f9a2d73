/*
 * Translates between the tree control's and WinForms' enumerations and the library's Custom
 * enumerations, so values can cross the library boundary as plain integers. Each mapping is a
 * switch on the exact value. Anything without a case falls back to the None member of the target
 * type.
 */
using System.Runtime.InteropServices;

namespace CustomTreeListLib {
    /// <summary>
    /// Summary description for EnumTypeConverter.
    /// </summary>
    [ComVisible(false)]
    internal class EnumTypeConverter {
        #region Methods

        /// <summary>
        /// Row maps to RowEdge and SelectImage maps to RowButton. Every hit kind not listed becomes
        /// None.
        /// </summary>
        public static CustomHitInfoType GetCustomHitInfoType(DevExpress.XtraTreeList.HitInfoType hitInfoType) {
            switch (hitInfoType) {
                case DevExpress.XtraTreeList.HitInfoType.Empty:
                    return CustomHitInfoType.Empty;
                case DevExpress.XtraTreeList.HitInfoType.Cell:
                    return CustomHitInfoType.Cell;
                case DevExpress.XtraTreeList.HitInfoType.Row:
                    return CustomHitInfoType.RowEdge;
                case DevExpress.XtraTreeList.HitInfoType.Column:
                    return CustomHitInfoType.ColumnHeader;
                case DevExpress.XtraTreeList.HitInfoType.ColumnEdge:
                    return CustomHitInfoType.ColumnEdge;
                case DevExpress.XtraTreeList.HitInfoType.SelectImage:
                    return CustomHitInfoType.RowButton;
                default:
                    return CustomHitInfoType.None;
            }
        }

        /// <summary>
        /// Example: Ascending gives Asc. Any value not listed gives None.
        /// </summary>
        public static CustomSortOrder GetCustomSortOrder(System.Windows.Forms.SortOrder sortOrder) {
            switch (sortOrder) {
                case System.Windows.Forms.SortOrder.None:
                    return CustomSortOrder.None;
                case System.Windows.Forms.SortOrder.Ascending:
                    return CustomSortOrder.Asc;
                case System.Windows.Forms.SortOrder.Descending:
                    return CustomSortOrder.Desc;
                default:
                    return CustomSortOrder.None;
            }
        }

        /// <summary>
        /// Reverse of GetCustomSortOrder. Unknown codes give SortOrder.None.
        /// </summary>
        public static System.Windows.Forms.SortOrder GetSortOrder(CustomSortOrder customSortOrder) {
            switch (customSortOrder) {
                case CustomSortOrder.None:
                    return System.Windows.Forms.SortOrder.None;
                case CustomSortOrder.Asc:
                    return System.Windows.Forms.SortOrder.Ascending;
                case CustomSortOrder.Desc:
                    return System.Windows.Forms.SortOrder.Descending;
                default:
                    return System.Windows.Forms.SortOrder.None;
            }
        }

        /// <summary>
        /// MouseButtons is a flag enumeration, but only a single Left, Right or Middle value
        /// matches. Combined buttons such as Left | Right, and XButton1 or XButton2, give None.
        /// </summary>
        public static CustomMouseButtons GetCustomMouseButtons(System.Windows.Forms.MouseButtons mouseButtons) {
            switch (mouseButtons) {
                case System.Windows.Forms.MouseButtons.Left:
                    return CustomMouseButtons.Left;
                case System.Windows.Forms.MouseButtons.Right:
                    return CustomMouseButtons.Right;
                case System.Windows.Forms.MouseButtons.Middle:
                    return CustomMouseButtons.Middle;
                default:
                    return CustomMouseButtons.None;
            }
        }

        /// <summary>
        /// WinForms DragDropEffects is a flag set, while CustomDragDropEffects numbers each effect
        /// from 0 to 5, so only exact single values and All match. Example: Copy | Move matches no
        /// case and becomes None. All, which WinForms defines as Copy | Move | Scroll, maps to All.
        /// </summary>
        public static CustomDragDropEffects GetCustomDragDropEffects(System.Windows.Forms.DragDropEffects effect) {
            CustomDragDropEffects customEffect = CustomDragDropEffects.None;
            switch (effect) {
                case System.Windows.Forms.DragDropEffects.Scroll:
                    customEffect = CustomDragDropEffects.Scroll;
                    break;
                case System.Windows.Forms.DragDropEffects.All:
                    customEffect = CustomDragDropEffects.All;
                    break;
                case System.Windows.Forms.DragDropEffects.Copy:
                    customEffect = CustomDragDropEffects.Copy;
                    break;
                case System.Windows.Forms.DragDropEffects.Link:
                    customEffect = CustomDragDropEffects.Link;
                    break;
                case System.Windows.Forms.DragDropEffects.Move:
                    customEffect = CustomDragDropEffects.Move;
                    break;
                default:
                    customEffect = CustomDragDropEffects.None;
                    break;
            }
            return customEffect;
        }

        /// <summary>
        /// Reverse mapping. Each custom code yields exactly one WinForms value.
        /// </summary>
        public static System.Windows.Forms.DragDropEffects GetDragDropEffects(CustomDragDropEffects customEffect) {
            System.Windows.Forms.DragDropEffects effect = System.Windows.Forms.DragDropEffects.None;
            switch (customEffect) {
                case CustomDragDropEffects.All:
                    effect = System.Windows.Forms.DragDropEffects.All;
                    break;
                case CustomDragDropEffects.Copy:
                    effect = System.Windows.Forms.DragDropEffects.Copy;
                    break;
                case CustomDragDropEffects.Link:
                    effect = System.Windows.Forms.DragDropEffects.Link;
                    break;
                case CustomDragDropEffects.Move:
                    effect = System.Windows.Forms.DragDropEffects.Move;
                    break;
                case CustomDragDropEffects.Scroll:
                    effect = System.Windows.Forms.DragDropEffects.Scroll;
                    break;
                default:
                    effect = System.Windows.Forms.DragDropEffects.None;
                    break;
            }
            return effect;
        }

        #endregion
    }
}
