using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Data;
using DevExpress.Utils;
using DevExpress.Data;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;

namespace CustomTreeListLib
{
    /// <summary>
    /// The payload is typed as plain EventArgs, so a handler has to cast parameters to the concrete
    /// type that goes with the eventType it receives.
    /// </summary>
    public delegate void TreeControlDotNETMessage(IntPtr handle, CustomEventType eventType, EventArgs parameters);

    /// <summary>
    /// ComVisible(false) keeps this enum out of the COM type library even when the assembly itself
    /// is COM-visible.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum CustomEventType
    {
        /// <summary>
        /// ShowingEditor is fixed at 0 and each later member counts up by one, so inserting a
        /// member shifts every value after it; add new members at the end if the numbers are stored
        /// or passed as ints.
        /// </summary>
        ShowingEditor = 0,
        CellRightMouse,
        AfterCollapse,
        AfterExpand,
        Click,
        MouseMove,
        VScrollbarDrag,
        CellLeftMouseDoubleClick,
        MouseClick,
        MouseDown,
        MouseUp,
        SortNode,
        DragOver,
        DragDrop,
        CellValueChanged,
        HScrollbarDrag,
        PasteData,
        PasteTable,
        CopyTable,
        DeleteColumn,
        InsertColumn,
        ColumnWidthChanged,
    }

    /// Copy from HitInfoType
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum CustomHitInfoType
    {
        //
        // Summary:
        //     An item which belongs to base classes.
        None = 0,
        //
        // Summary:
        //     Empty space of indicator panel.
        Empty = 1,
        //
        // Summary:
        //     Node cell.
        Cell = 2,
        //
        // Summary:
        //     Node cell indent.
        RowEdge = 3,
        //
        // Summary:
        //     Node expand button.
        RowButton = 4,
        //
        // Summary:
        //     Column header.
        ColumnEdge = 5,
        //
        // Summary:
        //     Column header panel border.
        ColumnHeader = 6,
    }

    /// <summary>
    /// Values run 0 to 3 and are not the bit values of System.Windows.Forms.MouseButtons, so a
    /// direct cast between the two enums gives wrong buttons.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum CustomMouseButtons
    {
        //
        // Summary:
        //     No mouse button was pressed.
        None = 0,
        //
        // Summary:
        //     The left mouse button was pressed.
        Left = 1,
        //
        // Summary:
        //     The right mouse button was pressed.
        Right = 2,
        //
        // Summary:
        //     The middle mouse button was pressed.
        Middle = 3
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum CustomSortOrder
    {
        //
        // Summary:
        //     The data are unordered.
        None = 0,
        //
        // Summary:
        //     The data are sorted in ascending order.
        Asc = 1,
        //
        // Summary:
        //     The data are sorted in descending order.
        Desc = 2
    }

    /// <summary>
    /// Values are consecutive, not powers of two, so each one names a single option and two of them
    /// cannot be OR-combined into one value.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum CustomViewOptionsFlags
    {
        //
        // Summary:
        //     Does nothing
        None = 0,
        //
        // Summary:
        //     Cell width calculated automatically.
        AutoWidth = 1,
        //
        // Summary:
        //     Defined automatically the length of the preview rows.
        AutoCalcPreviewLineCount = 2,
        //
        // Summary:
        //     Indicates whether to show buttons, which expand or collapse nodes.
        ShowButtons = 3,
        //
        // Summary:
        //     Indicates whether to show the column header.
        ShowColumns = 4,
        //
        // Summary:
        //     Determines whether a cell or node which has input focus, should be painted with
        //   Focus­ Rectangle.
        ShowFocusedFrame = 5,
        //
        // Summary:
        //     Indicates whether to show lines among nodes.
        ShowHorzLines = 6,
        //
        // Summary:
        //     Indicates whether to paint nodes with appearance.
        ShowIndentAsRowStyle = 7,
        //
        // Summary:
        //     Indicates whether to show the indicator panel.
        ShowIndicator = 8,
        //
        // Summary:
        //     Indicates whether to show the data stored in the different fields, set by the System.Windows.Forms.
        //   Tree­List.Preview­Field­Name property, among tree nodes.
        ShowPreview = 9,
        //
        // Summary:
        //     Indicates whether to show the root node.
        ShowRoot = 10,
        //
        // Summary:
        //     Indicates whether to show the footer panel.
        ShowRowFooterSummary = 11,
        //
        // Summary:
        //     Indicates whether to show the summary footer panel.
        ShowSummaryFooter = 12,
        //
        // Summary:
        //     Indicates whether to show the lines among columns.
        ShowVertLines = 13
    }

    /// <summary>
    /// Every member has an explicit value, so reordering them leaves the numbers unchanged.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum ImageType
    {
        //
        // Summary:
        //     Bitmap handle.
        Bitmap = 0,
        //
        // Summary:
        //     Icon handle.
        Icon = 1,
        //
        // Summary:
        //     Image.
        Image = 2
    }
}
