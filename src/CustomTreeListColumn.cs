/*
 * A tree list column that exposes its caption, field name, width, indexes, tag and sort order
 * through get and set methods. It also carries two styles, one for its cells and one for its
 * header. Options and sort order travel as integers: options are read as CustomColumnOptions
 * values and mapped onto the column's OptionsColumn flags. Sort order goes through
 * EnumTypeConverter in both directions, and the styles are handed out as COM IUnknown pointers.
 */
using System;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using System.Runtime.InteropServices;

namespace CustomTreeListLib {
    [ComVisible(false)]
    internal class CustomTreeListColumn : TreeListColumn {
        /// <summary>
        /// Style for the column's cells. It is null until assigned, and GetColumnStyle then returns
        /// IntPtr.Zero.
        /// </summary>
        private CellStyle columnStyle;
        /// <summary>
        /// Style for the column header, null until assigned.
        /// </summary>
        private CellStyle columnHeaderStyle;

        #region Methods
        public CellStyle ColumnStyle {
            get { return columnStyle; }
            set { columnStyle = value; }
        }

        public CellStyle ColumnHeaderStyle {
            get { return columnHeaderStyle; }
            set { columnHeaderStyle = value; }
        }
        #endregion

        public CustomTreeListColumn() {
        }

        public string GetCaption() {
            return Caption;
        }

        public void SetCaption(string caption) {
            Caption = caption;
        }

        public string GetFieldName() {
            return FieldName;
        }

        public void SetFieldName(string fieldName) {
            FieldName = fieldName;
        }

        public int GetWidth() {
            return Width;
        }

        public void SetWidth(int width) {
            Width = width;
        }

        public int GetVisibleWidth() {
            return VisibleWidth;
        }

        public int GetVisibleIndex() {
            return VisibleIndex;
        }

        public void SetVisibleIndex(int visibleIndex) {
            VisibleIndex = visibleIndex;
        }

        public int GetAbsoluteIndex() {
            return AbsoluteIndex;
        }

        public void SetAbsoluteIndex(int absoluteIndex) {
            AbsoluteIndex = absoluteIndex;
        }

        /// <summary>
        /// Casts iOption to CustomColumnOptions, so 1 is CanFocused, 2 CanMoved and so on up to 8,
        /// ShowInCustomizationForm. None (0) and any number outside 1 to 8 match no case and change
        /// nothing.
        /// </summary>
        public void SetOptions(int iOption, bool enabled) {
            CustomColumnOptions option = (CustomColumnOptions)iOption;
            switch (option) {
                case CustomColumnOptions.CanFocused:
                    OptionsColumn.AllowFocus = enabled;
                    break;
                case CustomColumnOptions.CanMoved:
                    OptionsColumn.AllowMove = enabled;
                    break;
                case CustomColumnOptions.CanMovedToCustomizationForm:
                    OptionsColumn.AllowMoveToCustomizationForm = enabled;
                    break;
                case CustomColumnOptions.CanResized:
                    OptionsColumn.AllowSize = enabled;
                    break;
                case CustomColumnOptions.CanSorted:
                    OptionsColumn.AllowSort = enabled;
                    break;
                case CustomColumnOptions.FixedWidth:
                    OptionsColumn.FixedWidth = enabled;
                    break;
                case CustomColumnOptions.ReadOnly:
                    OptionsColumn.ReadOnly = enabled;
                    break;
                case CustomColumnOptions.ShowInCustomizationForm:
                    OptionsColumn.ShowInCustomizationForm = enabled;
                    break;
            }
        }

        /// <summary>
        /// Reads the same flag that SetOptions writes for each code. None and unknown codes return
        /// false.
        /// </summary>
        public bool IsOption(int iOption) {
            CustomColumnOptions option = (CustomColumnOptions)iOption;
            bool result = false;
            switch (option) {
                case CustomColumnOptions.CanFocused:
                    result = OptionsColumn.AllowFocus;
                    break;
                case CustomColumnOptions.CanMoved:
                    result = OptionsColumn.AllowMove;
                    break;
                case CustomColumnOptions.CanMovedToCustomizationForm:
                    result = OptionsColumn.AllowMoveToCustomizationForm;
                    break;
                case CustomColumnOptions.CanResized:
                    result = OptionsColumn.AllowSize;
                    break;
                case CustomColumnOptions.CanSorted:
                    result = OptionsColumn.AllowSort;
                    break;
                case CustomColumnOptions.FixedWidth:
                    result = OptionsColumn.FixedWidth;
                    break;
                case CustomColumnOptions.ReadOnly:
                    result = OptionsColumn.ReadOnly;
                    break;
                case CustomColumnOptions.ShowInCustomizationForm:
                    result = OptionsColumn.ShowInCustomizationForm;
                    break;
            }
            return result;
        }

        public object GetTag() {
            return Tag;
        }

        public void SetTag(object tag) {
            Tag = tag;
        }

        /// <summary>
        /// Converts the column's WinForms SortOrder to a CustomSortOrder and returns its integer
        /// value.
        /// </summary>
        public int GetSortOrder() {
            CustomSortOrder sortOrder = EnumTypeConverter.GetCustomSortOrder(
                SortOrder);
            return (int)sortOrder;
        }

        /// <summary>
        /// Casts the integer to CustomSortOrder. EnumTypeConverter maps any value other than None,
        /// Asc or Desc to SortOrder.None.
        /// </summary>
        public void SetSortOrder(int iSortOrder) {
            CustomSortOrder sortOrder = (CustomSortOrder)iSortOrder;
            SortOrder = EnumTypeConverter.GetSortOrder(sortOrder);
        }

        /// <summary>
        /// Returns IntPtr.Zero when no style is set. A non-zero pointer holds a reference that the
        /// receiver must release.
        /// </summary>
        public IntPtr GetColumnStyle() {
            if (this.columnStyle == null) {
                return IntPtr.Zero;
            }
            return Marshal.GetIUnknownForObject(this.columnStyle);
        }

        public IntPtr GetColumnHeaderStyle() {
            if (this.columnHeaderStyle == null) {
                return IntPtr.Zero;
            }
            return Marshal.GetIUnknownForObject(this.columnHeaderStyle);
        }

    }
}
