/*
 * Declares a rectangle value type and the contract for a tree-list control that is driven entirely
 * through plain values: window handles as IntPtr, colors and image ids as int, and nodes and
 * columns addressed by int ids. A caller creates and shows the control and attaches it to a parent
 * window by handle. It then builds columns and nodes, styles rows, cells and headers, and reads
 * back layout, focus, selection and visibility. Notifications flow back through one event whose
 * delegate carries a handle, a CustomEventType value and an EventArgs payload.
 */
using System;
using System.Windows.Forms;

namespace CustomTreeListLib
{
    /// <summary>
    /// Rect is a struct, so the values returned by GetBounds, GetCellBounds and GetPictureBounds
    /// are copies, and writing to their fields does not reach back into the control. A default Rect
    /// has all four fields zero.
    /// </summary>
    public struct Rect
    {
        public int X;                    // x position
        public int Y;                    // y position
        public int Width;               // width
        public int Height;              // height
    };

    /// <summary>
    /// No member signature uses a WinForms or DevExpress type; parameters are primitives, strings,
    /// object, IntPtr and this library's own structs and delegate. SetParent and GetHandle exchange
    /// native window handles rather than Control references.
    /// </summary>
    public interface ITreeControlDotNET
    {
        /// <summary>
        /// All notifications share one callback shape, so subscribers must branch on the
        /// CustomEventType argument. The parameters argument is typed as the base EventArgs, so a
        /// handler must cast it to whatever concrete type arrives for that event kind.
        /// </summary>
        event TreeControlDotNETMessage Message;
        void InitControl();
        void ShowControl();
        void HideControl();
        IntPtr GetHandle();
        void SetParent(IntPtr parent);
        Rect GetBounds();
        Rect GetCellBounds(int row, int col);
        /// <summary>
        /// _RowInfo is passed by value, but its CellinfoArray field is an array reference. The
        /// caller and the callee therefore see the same _CellInfo elements after the call.
        /// </summary>
        int AddNodeEx( _RowInfo rowInfo, int parentID );
        void ReDraw(bool ReDraw);
        int AddNode(string parameters, int parentNodeId);
        /// <summary>
        /// The column's data type is declared as object rather than System.Type, so the compiler
        /// accepts any value here, including null.
        /// </summary>
        int AddColumn(string property, string fieldName, string caption, bool visible, bool readOnly, object type, bool bCanMoved);
        void EnableColumnCustomizationMenu(bool EnableColumnCustomizationMenu);
        void SetRowFontBold(int row, bool bold);
        void SetRowShadeStyle(int row, bool bShade);
        void SetViewOptions(int iOption, bool enabled);
        void SetRowForeColor(int row, int iForeColor);
        void EnableRowSelectHighLight(bool EnableRowSelectHighLight);
        void DisableColumnAutoWidth(bool bDisableAutoWidth);
        void CreateColumnCustomization();
        void SetColumnVisibleIndex(int col, int visibleIndex);
        void SetColPicHCenter(int col, bool bCenter);
        void SetNodeTag(int row, object tag);
        object GetNodeTag(int row);
        void SetDelimiter(string delimiter);
        void SetKeyFieldName(string keyFieldName);
        int GetNodeIdByKeyValue(object keyValue);
        void SetColumnHeaderFontName(int col, string fontName);
        void SetColumnHeaderFontSize(int col, float fontSize);
        void SetColumnHeaderFontGdiCharSet( int col, byte fontGdiCharSet );
        void SetColumnHeaderPicture(int col, int ID_Image);
        void SetColumnHeaderBackColor(int col, int iBackColor);
        void SetColumnHeaderForeColor(int col, int iForeColor);
        void SetColumnWidth(int col, int width);
        void SetColumnFixedLeft(int col, bool bFixedleft);
        void SetColumnTextIndent(int col, int textIndent);
        void SetColumnImageIndent(int col, int imageIndent);
        void SetColumnTextOptionTrimming(int col, int trimType);
        void SetCellFontName(int row, int col, string fontName);
        void SetCellFontSize(int row, int col, float fontSize);
        void SetCellPicture(int row, int col, int ID_Image);
        void SetCellBackColor(int row, int col, int iBackColor);
        void SetCellForeColor(int row, int col, int iForeColor);
        void SetRowFontName(int row, string fontName);
        void SetRowFontSize(int row, float fontSize);
        void SetRowFontGdiCharSet( int row, byte gdiCharSet );
        void SetRowBackColor(int row, int iBackColor);
        void SetRowSelectedBackColor(int row, int iSelectedBackColor);
        void SetRowSelectedForeColor(int row, int iSelectedForeColor);
        void SetRowHeight(int height);
        void SetCellValue(int row, int col, object cellValue);
        int GetNodeCount();
        int GetColumnCount();
        int GetNodeLevel(int row);
        int GetParentNodeId(int row);
        void SetFocusedRow(int row);
        int GetFocusedRow();
        void SetFocusedCol(int col);
        int GetFocusedCol();
        void RemoveNode(int row);
        void RemoveColumn(int col);
        void ClearColumns();
        void SetBackgroundImage(int lBitmap);
        /// <summary>
        /// The image arrives as an int (lImage) together with an iImageType code and an explicit
        /// width and height. ID_Image is the same parameter name that SetCellPicture and
        /// SetColumnHeaderPicture take.
        /// </summary>
        void AddImage(int ID_Image, int lImage, int iImageType, int width, int height);
        int GetColByPoint(int x, int y);
        int GetRowByPoint(int x, int y);
        int GetNextVisibleColumnIndex(int col);
        int GetPreVisibleColumnIndex(int col);
        int GetPreVisibleNodeId(int nodeId);
        int GetNextVisibleNodeId(int nodeId);
        int GetVisibleColumnCount();
        int GetVisibleNodesCount();
        int GetNodeVisibleIndex(int row);
        int GetColumnVisibleIndex(int col);
        int GetColumnWidth(int col);
        void SetCellDisplayText(int row, int col, string displayText);
        int GetNodeIndexById(int row);
        int GetTopVisibleNodeIndex();
        void SetTopVisibleNodeIndex(int index);
        void SetColumnCaption(int col, string captionValue);
        void SetCellTag(int row, int col, int cellTag);
        int GetCellTag(int row, int col);
        object GetCellValue(int row, int col);
        object GetColumnCaption( int col );
        void SetColumnTag(int col, int newTag);
        int GetColumnTag(int col);
        int GetColumnHeaderHeight();
        void SetColumnHeaderHeight(int height);
        int  GetSelectedNodesCount();
        bool IsSelected( int row );
        void SelectNode( int row, bool bSelect );
        int GetSelectedNodeId(int selectedIndex);
        void ClearSelection();
        void SelectOffspring(int row);
        int GetNextSibling(int row);
        void RemoveAllNodes(); 
        void SetCellAlignCenter(int row, int col);
        void SetColumnHeaderAlignCenter(int col);
        void SetAllowMultiSelection( bool bEnable );
        void SetAutoExpand( bool bAutoExpand );
        void EnableColumnSort(int col, bool bEnable);
        void ClearNodes();
        void FullExpand();
        void FullExpandNode( int nodeId );

        // Export data to a txt file.
        void ExportDataToTxt(string filename);

        void ShowRowIndicator(bool bshow);
        void EnableSortAsendingMenu(bool bEnableSortAsend);
        void EnableSortDesndingMenu(bool bEnableSortDesend);
        void MakeEmptySpaceTransparent(bool transparent);
        void SetFontUnderLine(int row, int col, bool underline);

        void SetLookStyle(int iStyle);
        void SetBehaviorOptions(int iOption, bool enabled);
        void SetCellStateImage(int row, int col, int ID_ImageState);
        Rect GetPictureBounds(int row);

        void SetColumnCustomMenuName(string name);
        void SetColumnCustomFormName(string name);
        void ShowContextMenuSortItems(bool bShow);
        void SetStylesColumnMenu(bool bStyle);
        void SetAlwaysCustomDrawNodeCell();
        void SetTreeLineStyle(int iStyle);
        void SetRowVisible( int row, bool bVisible );
        bool GetRowVisible( int row );
        /// <summary>
        /// Unlike EnableColumnSort, which returns nothing, this member gives callers a bool result
        /// to check after asking for an ascending or descending sort on one column.
        /// </summary>
        bool SortColumn(int columnIndex, bool bAscending);
    }
}
