#pragma warning disable 618

using System;
using System.IO;
using System.Text;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Paint;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Drawing.Helpers;
using DevExpress.Utils.Menu;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Customization;
using System.ComponentModel;

namespace CustomTreeListLib
{
	internal class TreeControlDotNET : TreeList, ITreeControlDotNET
	{
		/// <summary>
		/// Sentinel meaning "no node". Lookups return it when an ID is unknown, and AddObjectNode
		/// reads it as a parentID meaning "append at root level".
		/// </summary>
		const int InvalidNodeId = -1;
		/// <summary>
		/// Sentinel meaning "no column". It is also the VisibleIndex that AddColumn gives hidden
		/// columns, and the node visible-index helpers return it for unknown nodes.
		/// </summary>
		const int InvalidColumnIndex = -1;
		/// <summary>
		/// Controls whether the column-chooser item (index 2) of the header context menu is
		/// enabled. It starts false, so that item stays disabled until the host enables it.
		/// </summary>
		bool bEnableColumnCustomizationMenu;
		/// <summary>
		/// Set only by SetAlwaysCustomDrawNodeCell and never cleared. When true, CustomDrawNodeCell
		/// draws the cell text itself, applying TextIndent, for any styled cell that no earlier
		/// branch handled.
		/// </summary>
		bool bAlwaysCustomDrawNodeCell;
		/// <summary>
		/// When true, selected and focused rows get highlight colours from GetCustomStyle. When
		/// false, the focused row is painted black on white and no highlight is applied.
		/// </summary>
		bool bEnableRowSelectHighLight = true;
		/// <summary>
		/// Enabled state given to the first header menu item, which is sorted ascending, when sort
		/// items are shown.
		/// </summary>
		bool bEnableSortAsendingMenu = true;
		/// <summary>
		/// Enabled state given to the second header menu item, which is sorted descending, when
		/// sort items are shown.
		/// </summary>
		bool bEnableSortDesendingMenu = true;
		/// <summary>
		/// Mirrors the last ReDraw argument. While it is false the control sits inside BeginUpdate
		/// and OnPaint paints nothing.
		/// </summary>
		bool fReDraw;
		/// <summary>
		/// Separator that AddNode uses to split one string into column values. Null means the whole
		/// string becomes a single value.
		/// </summary>
		string delimiter;
		/// <summary>
		/// When false, BeforeExpand and BeforeCollapse refuse to expand or collapse a node while
		/// the mouse is over a cell.
		/// </summary>
		bool m_bAutoExpand;
		/// <summary>
		/// Store of images keyed by integer IDs. AddImage adds to it, and customDrawer is built on
		/// this same instance, so IDs stored in styles resolve here when drawing.
		/// </summary>
		ImageCollection imageCollection;
		CustomDrawer customDrawer;
        /// <summary>
        /// When false, the header menu drops its two sort items instead of enabling them and
        /// appending "clear sorting".
        /// </summary>
        bool bShowSortMenuItems = true;

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// A single memo editor shared by every column that AddColumn creates with the eMemoEdit
		/// type.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
		/// <summary>
		/// When non-empty, this replaces the caption of the column-chooser item in the header
		/// menus.
		/// </summary>
		private string ColumnCustomMenuName;
		/// <summary>
		/// When non-empty, this becomes the title of the column customization form when it opens.
		/// </summary>
		private string ColumnCustomFormTitle;
		/// <summary>
		/// Switches the header menu to the insert/delete/paste/copy layout. It also stops
		/// CustomDrawColumnHeader from drawing the header's inner elements.
		/// </summary>
		bool bStylesColumnMenu;
		/// <summary>
		/// Guards InitControl so that its event subscriptions happen only once, even if the host
		/// calls it again after the constructor has.
		/// </summary>
		bool bInitialized;

		/// <summary>
		/// Single outlet for every notification this control sends to the host. Each one carries
		/// the window handle, the event kind and a payload object.
		/// </summary>
		public event TreeControlDotNETMessage Message;

		/// <summary>
		/// Raises Message only when there is a subscriber. Callers wrap the call in an empty catch,
		/// so an exception thrown by a host handler is swallowed and does not reach the TreeList's
		/// own event dispatch.
		/// </summary>
		void HandleEvent(IntPtr handle, CustomEventType eventType, EventArgs parameters)
		{
			if (Message != null)
			{
				Message(handle, eventType, parameters);
			}
		} // HandleEvent

		/// <summary>
		/// The order matters. InitializeComponent must create the components container before
		/// InitControl builds the ToolTipController in it, and imageCollection must exist before
		/// CustomDrawer receives it.
		/// </summary>
		public TreeControlDotNET()
		{
			InitializeComponent();
			fReDraw = true;
			delimiter = null;
			m_bAutoExpand = true;
			imageCollection = new ImageCollection();
			customDrawer = new CustomDrawer(imageCollection);
			repositoryItemMemoEdit1 = new RepositoryItemMemoEdit();
			InitControl();
		} // TreeControlDotNET()

		/// <summary>
		/// Creates the container that owns helper components. It runs between BeginInit and EndInit
		/// so the TreeList treats it as an initialization pass.
		/// </summary>
		void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.components = new System.ComponentModel.Container();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		}

		/// <summary>
		/// Read when the header menu opens, to enable or disable its column-chooser item.
		/// </summary>
		public void EnableColumnCustomizationMenu(bool EnableColumnCustomizationMenu)
		{
			bEnableColumnCustomizationMenu = EnableColumnCustomizationMenu;
		} // EnableColumnCustomizationMenu()

		/// <summary>
		/// Affects later painting only. NodeCellStyle and CustomDrawNodeCell read the flag on every
		/// cell draw.
		/// </summary>
		public void EnableRowSelectHighLight(bool EnableRowSelectHighLight)
		{
			bEnableRowSelectHighLight = EnableRowSelectHighLight;
		} // EnableRowSelectHighLight()

		public void EnableSortAsendingMenu(bool bEnableSortAsend)
		{
			bEnableSortAsendingMenu = bEnableSortAsend;
		} // EnableSortAsendingMenu()

		public void EnableSortDesndingMenu(bool bEnableSortDesend)
		{
			bEnableSortDesendingMenu = bEnableSortDesend;
		} // EnableSortDesndingMenu()

		/// <summary>
		/// The tree control's painted rows and empty space area's
		/// background are transparent when set to "True",
		/// tree control's build-in functionality with the BackgroundImage property
		///  </summary>
		/// <param name="transparent">True to make tree control background transparent;
		/// False to turn off the transparency</param> 
		public void MakeEmptySpaceTransparent(bool transparent)
		{
			Appearance.Empty.Options.UseBackColor = !transparent;
		} // MakeEmptySpaceTransparent()


		private class TreeListCustomizationFormAccess : TreeListCustomizationForm  {
			private TreeListCustomizationFormAccess() : base(null, null) {
			}	
			public static Point DefaultLocation {
				get {
					Type t =  typeof(TreeListCustomizationForm);
					PropertyInfo pi = t.GetProperty("DefaultFormLocation", BindingFlags.NonPublic | BindingFlags.Static, null, 
						typeof(Point), new Type[] {}, null);
					return (Point)pi.GetValue(null, null);
				}
			}
			public static Size MinSize {
				get {
					return CustomizationFormBase.MinFormSize;
				}
			}
		}

		/// <summary>
		/// One-way switch: true turns auto width off, and false leaves the current setting
		/// unchanged. SetViewOptions with AutoWidth can turn it back on.
		/// </summary>
		public void DisableColumnAutoWidth(bool bDisableAutoWidth)
		{

			if (bDisableAutoWidth)
			{
				this.OptionsView.AutoWidth = false; 
			}
		} // DisableColumnAutoWidth()

		/// <summary>
		/// Opens the column customization form through the base class's parameterless overload.
		/// </summary>
		public void CreateColumnCustomization()
		{
			ColumnsCustomization();
		} // CreateColumnCustomization

		/// <summary>
		/// Pairs the TreeList's update lock with OnPaint suppression. False calls BeginUpdate and
		/// true calls EndUpdate and repaints, so calls should alternate false then true to keep
		/// each BeginUpdate matched by one EndUpdate.
		/// </summary>
		public void ReDraw(bool ReDraw)
		{
			fReDraw = ReDraw;
			if (fReDraw)
			{
				EndUpdate();
				Refresh();
			}
			else
			{
				BeginUpdate();
			}
		} // ReDraw

		/// <summary>
		/// While redraw is off, both the base painting and the Paint event it raises are skipped,
		/// so the control keeps whatever is on screen.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			if (fReDraw)
			{
				base.OnPaint (pe);
			}
		} // OnPaint

		/// <summary>
		/// Factory override that makes every node a CustomTreeListNode and ignores the tag
		/// argument. The many "as CustomTreeListNode" casts in this class rely on this to find the
		/// per-row style and cell objects.
		/// </summary>
		protected override DevExpress.XtraTreeList.Nodes.TreeListNode CreateNode(int nodeID, DevExpress.XtraTreeList.Nodes.TreeListNodes owner, object tag)
		{
			return new CustomTreeListNode(nodeID, owner);
		} // CreateNode

		/// <summary>
		/// Supplies the custom column collection. Code here casts its items to CustomTreeListColumn
		/// to reach per-column styles and tags.
		/// </summary>
		protected override TreeListColumnCollection CreateColumns()
		{
			return new CustomTreeListColumnCollection(this);
		} // CreateColumns

		 /// <summary>
		 /// Does nothing if the form is already open. When the caller asks for the library's
		 /// default location, this computes its own position. It reuses the last saved form bounds
		 /// if there are any, or else sizes a new form for one row per column and pins its
		 /// bottom-right corner to the control's bottom-right corner on screen.
		 /// </summary>
		 public override void ColumnsCustomization(Point location) {
			 if(CustomizationForm != null) return;
			 // The reflected DefaultFormLocation is compared so that only the "use default"
			 // request is redirected. An explicit location from the caller passes through
			 // untouched.
			 if(location == TreeListCustomizationFormAccess.DefaultLocation)
				 {
					 Rectangle formBounds;
					 Size minSize;
					int clientWidth, clientHeight, formWidth;
					 int formHeight;
					 formBounds = CustomizationFormBounds;
					if(formBounds.IsEmpty) {
						// Counts every column, hidden or visible, so the form has room for all of
						// them.
						CustomizationRowCount = GetColumnCount();
						minSize = TreeListCustomizationFormAccess.MinSize;
						clientWidth = minSize.Width;
						// Example: a header panel 35 px high and 5 columns gives 35 * 5 + 4 = 179
						// px of client height, and the caption height is then added for the whole
						// form.
						clientHeight = ViewInfo.GetColumnPanelHeight() * CustomizationRowCount + 4;
						formWidth = (clientWidth + SystemInformation.FrameBorderSize.Width * 2);
						formHeight = (clientHeight + SystemInformation.CaptionHeight);
						// Takes the control's bottom-right corner in screen coordinates, then
						// shifts left and up by the form size. Example: a 400x300 control at
						// screen (100,100) gives corner (500,400), and a form 208 px wide starts
						// at x = 292.
						location = PointToScreen(new Point(Width, Height));
						location.Offset(-formWidth, -formHeight);
					}
					else {
						location = CustomizationFormBounds.Location;
					}
					location = DevExpress.Utils.ControlUtils.CalcLocation(location, location, Size);
				 }
			// The base call creates the form at the computed location. The code below then adjusts
			// it only if the form now exists.
			base.ColumnsCustomization(location);
			 if(CustomizationForm != null)
			 {
				 if (ColumnCustomFormTitle != null && ColumnCustomFormTitle.Length > 0 )
				 {
					CustomizationForm.Text = ColumnCustomFormTitle;
				 }
				 // Hides the form and shows it again with this control as owner. An owned form
				 // stays above its owner's window.
				 CustomizationForm.Visible = false;
				 CustomizationForm.Show(this);
			 }
		} // ColumnsCustomization

		/// <summary>
		/// Disposes the customization form first, because it is a separate top-level window that
		/// the base class's disposal is not relied on to close here.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(CustomizationForm != null) CustomizationForm.Dispose();
			base.Dispose( disposing );
		} // Dispose

		/// <summary>
		/// Applies the default layout: header 35 px, rows 25 px, no user row resizing, and service
		/// columns populated. It then subscribes every handler this class uses. The bInitialized
		/// guard makes repeated calls harmless.
		/// </summary>
		public void InitControl()
		{
			if (bInitialized)
			{
				return;
			}
			bInitialized = true;
			this.ColumnPanelRowHeight = 35;
			this.RowHeight = 25;
			this.OptionsBehavior.ResizeNodes = false;            
            this.OptionsBehavior.PopulateServiceColumns = true;
            
			this.Appearance.VertLine.BackColor = System.Drawing.SystemColors.WindowFrame;
			this.Appearance.HorzLine.BackColor = System.Drawing.SystemColors.WindowFrame;

			// Gives the focused cell, and the selection shown while the control lacks focus, the
			// same colours as a selected row. This keeps the highlight uniform whether or not the
			// control has focus.
			this.Appearance.FocusedCell.BackColor = Appearance.SelectedRow.BackColor;
			this.Appearance.FocusedCell.ForeColor = Appearance.SelectedRow.ForeColor;
			this.Appearance.HideSelectionRow.BackColor = Appearance.SelectedRow.BackColor;
			this.Appearance.HideSelectionRow.ForeColor = Appearance.SelectedRow.ForeColor;

            // Row text wraps instead of being cut at the cell edge, which matters when
            // SetRowHeight makes rows taller.
            Appearance.Row.TextOptions.WordWrap = WordWrap.Wrap;

			LookAndFeel.SetFlatStyle();
			// The Paint handler is empty, so this subscription adds no behaviour of its own.
			this.Paint+=new PaintEventHandler(TreeControlDotNET_Paint);
			this.Click+=new EventHandler(TreeControlDotNET_Click);
			this.MouseDown+=new MouseEventHandler(TreeControlDotNET_MouseDown);
			this.MouseUp+=new MouseEventHandler(TreeControlDotNET_MouseUp);
			this.MouseMove+=new MouseEventHandler(TreeControlDotNET_MouseMove);
			this.MouseDoubleClick+=new MouseEventHandler(TreeControlDotNET_MouseDoubleClick);
			this.MouseClick+=new MouseEventHandler(TreeControlDotNET_MouseClick);
			this.CellValueChanged+=new CellValueChangedEventHandler(TreeControlDotNET_CellValueChanged);
			this.ShowingEditor+=new CancelEventHandler(TreeControlDotNET_ShowingEditor);
			this.CustomNodeCellEdit += new GetCustomNodeCellEditEventHandler(TreeControlDotNET_GetCustomNodeCellEdit);
			this.NodeCellStyle+=new GetCustomNodeCellStyleEventHandler(TreeControlDotNET_GetCustomNodeCellStyle);
			this.CustomDrawNodeCell+=new CustomDrawNodeCellEventHandler(TreeControlDotNET_CustomDrawNodeCell);
			this.CustomDrawNodeButton+=new CustomDrawNodeButtonEventHandler(TreeControlDotNET_CustomDrawNodeButton);
			this.CustomDrawColumnHeader+=new CustomDrawColumnHeaderEventHandler(TreeControlDotNET_CustomDrawColumnHeader);
			this.CustomDrawNodeIndicator+=new CustomDrawNodeIndicatorEventHandler(TreeControlDotNET_CustomDrawNodeIndicator);
			this.CustomDrawNodeImages+=new CustomDrawNodeImagesEventHandler(TreeControlDotNET_CustomDrawNodeImages);
			this.CompareNodeValues+=new CompareNodeValuesEventHandler(TreeControlDotNET_CompareNodeValues);
			this.BeforeCollapse += new DevExpress.XtraTreeList.BeforeCollapseEventHandler(TreeControlDotNET_BeforeCollapse);
			this.BeforeExpand += new DevExpress.XtraTreeList.BeforeExpandEventHandler(TreeControlDotNET_BeforeExpand);
			this.CalcNodeHeight+=new CalcNodeHeightEventHandler(TreeControlDotNET_CalcNodeHeight);
			this.AfterCollapse+=new NodeEventHandler(TreeControlDotNET_AfterCollapse);
			this.AfterExpand+=new NodeEventHandler(TreeControlDotNET_AfterExpand);
			this.ShowTreeListMenu+=new TreeListMenuEventHandler(TreeControlDotNET_ShowTreeListMenu);
			this.DragOver+=new DragEventHandler(TreeControlDotNET_DragOver);
			this.DragDrop+=new DragEventHandler(TreeControlDotNET_DragDrop);
			this.HandleDestroyed+=new EventHandler(TreeControlDotNET_HandleDestroyed);
			this.ColumnWidthChanged += new DevExpress.XtraTreeList.ColumnWidthChangedEventHandler(TreeControlDotNET_ColumnWidthChanged);

	     	// The tooltip controller lives in the components container built by
	     	// InitializeComponent. Its BeforeShow handler is wired next to suppress cell tooltips.
	     	this.ToolTipController = new DevExpress.Utils.ToolTipController(this.components);

	     	this.ToolTipController.BeforeShow += new DevExpress.Utils.ToolTipControllerBeforeShowEventHandler(this.ToolTipController_BeforeShow);

	     	// Scroll position changes are forwarded as scrollbar-drag notifications by the two
	     	// handlers near the end of the class.
	     	this.TopVisibleNodeIndexChanged += new EventHandler(TreeControlDotNET_TopVisibleNodeIndexChanged);
             this.LeftCoordChanged += new EventHandler(TreeControlDotNET_LeftCoordChanged);
		} // InitControl

        public void ShowControl()
		{
			Show();
		} // ShowControl

		public void HideControl()
		{
			Hide();
		} // HideControl

		/// <summary>
		/// Control.FromHandle returns null for a handle that belongs to no .NET control, and in
		/// that case the control is detached from any parent.
		/// </summary>
		public void SetParent(IntPtr parent)
		{
			Parent = Control.FromHandle(parent);
		} // SetParent

		public IntPtr GetHandle()
		{
			return Handle;
		} // GetHandle

		/// <summary>
		/// Copies Bounds into the interop Rect. The coordinates are relative to the parent control.
		/// </summary>
		public Rect GetBounds()
		{
			Rect rect = new Rect();
			rect.X = Bounds.X;
			rect.Y = Bounds.Y;
			rect.Width = Bounds.Width;
			rect.Height= Bounds.Height;

			return rect;
		} // GetBounds

		/// <summary>
		/// Resolves the node ID to a node, asks the current view layout for that node's row, then
		/// for the cell in column col. It returns a zero Rect when the layout has no row or cell
		/// for them. The result is in client coordinates.
		/// </summary>
		public Rect GetCellBounds(int row, int col)
		{
			Rect rect = new Rect();
			RowInfo rowInfo = ViewInfo.RowsInfo[FindNodeByID(row)];
			if (rowInfo == null)
			{
				return rect;
			}
			CellInfo cellInfo = rowInfo[Columns[col]];
			if (cellInfo == null)
			{
				return rect;
			}
			rect.X = cellInfo.Bounds.X;
			rect.Y = cellInfo.Bounds.Y;
			rect.Width = cellInfo.Bounds.Width;
			rect.Height= cellInfo.Bounds.Height;

			return rect;
		} // GetCellBounds

		/// <summary>
		/// Returns the state-image rectangle that CustomDrawNodeCell last stored on the node. It is
		/// a zero Rect until that node's state image has been painted, or for unknown IDs.
		/// </summary>
		public Rect GetPictureBounds(int row)
		{
			CustomTreeListNode node = FindNodeByID(row) as CustomTreeListNode;
			Rect rect;
			rect.X = 0;
			rect.Y = 0;
			rect.Width = 0;
			rect.Height = 0;
			if (node != null)
			{
				rect = node.PictureBounds;
			}
			return rect;
		} // GetPictureBounds

		public int GetX()
		{
			return Left;
		} // GetX

		public int GetY()
		{
			return Top;
		} // GetY

		public int GetWidth()
		{
			return Width;
		} // GetWidth

		public int GetHeight()
		{
			return Height;
		} // GetHeight

		/// <summary>
		/// Current cursor position converted to this control's client coordinates.
		/// </summary>
		public int GetMousePointX()
		{
			return PointToClient(Control.MousePosition).X;
		} // GetMousePointX

		public int GetMousePointY()
		{
			return PointToClient(Control.MousePosition).Y;
		} // GetMousePointY

		/// <summary>
		/// Converts one axis only. The other axis is fixed at 0, which does not change the result
		/// because the conversion is a plain translation.
		/// </summary>
		public int XToScreen(int x)
		{
			return PointToScreen(new Point(x, 0)).X;
		} // XToScreen

		public int YToScreen(int y)
		{
			return PointToScreen(new Point(0, y)).Y;
		} // YToScreen

		public int XToClient(int x)
		{
			return this.PointToClient(new Point(x, 0)).X;
		} // XToClient

		public int YToClient(int y)
		{
			return this.PointToClient(new Point(0, y)).Y;
		} // YToClient

		public void SetSize(int width, int height)
		{
			Width = width;
			Height = height;
		} // SetSize

		public void SetLocation(int x, int y)
		{
			Left = x;
			Top = y;
		} // SetLocation

		public void SetFocus()
		{
			Focus();
		} // SetFocus

		public void SetEnabled(bool enabled)
		{
			Enabled = enabled;
		} // SetEnabled

		public void SetTabIndex(int tabIndex)
		{
			TabIndex = tabIndex;
		} // SetTabIndex

		/// <summary>
		/// The int is treated as a GDI bitmap handle. Image.FromHbitmap builds a separate GDI+
		/// image from it, so the native bitmap stays owned by the caller. The empty-area back
		/// colour is made transparent so that the image shows through.
		/// </summary>
		public void SetBackgroundImage(int lBitmap)
		{
			IntPtr hBitmap = new IntPtr(lBitmap);
			Image bitmap = Image.FromHbitmap(hBitmap);
			if (Appearance.Empty != null)
			{	
				Appearance.Empty.BackColor = Color.Transparent;
			}
			BackgroundImage = bitmap;
		} // SetBackgroundImage

		/// <summary>
		/// Affects only AddNode calls made afterwards. Nodes already added keep their values.
		/// </summary>
		public void SetDelimiter(string delimiter)
		{
			this.delimiter = delimiter;
		} // SetDelimiter

		public void SetRowHeight(int height)
		{
			RowHeight = height;
		} // SetRowHeight

		public void SetColumnHeaderHeight(int height)
		{
			ColumnPanelRowHeight = height;
		} // SetColumnHeaderHeight

		public int GetColumnCount()
		{
			return Columns.Count;
		} // GetColumnCount

		public int GetNodeCount()
		{
			return AllNodesCount;
		} // GetNodeCount

		public int GetRootNodeCount()
		{
			return Nodes.Count;
		} // GetRootNodeCount

		public string GetKeyFieldName()
		{
			return KeyFieldName;
		} // GetKeyFieldName

		public void SetKeyFieldName(string keyFieldName)
		{
			KeyFieldName = keyFieldName;
		} // SetKeyFieldName

		/// <summary>
		/// Removing SelectImageList hides node images. When showing, an empty ImageList is assigned
		/// only if none is present, so an existing list is kept.
		/// </summary>
		public void ShowNodeImage(bool show)
		{
			if (!show)
			{
				SelectImageList = null;
			}
			else
			{
				if (SelectImageList == null)
				{
					SelectImageList = new System.Windows.Forms.ImageList();
				}
			}
		} // ShowNodeImage

		public void EnableColumnMenu(bool allow)
		{
			OptionsMenu.EnableColumnMenu = allow;
		} // EnableColumnMenu

		public void EnableFooterMenu(bool allow)
		{
			OptionsMenu.EnableFooterMenu = allow;
		} // EnableFooterMenu

		/// <summary>
		/// Casts the int to CustomViewOptionsFlags and sets the matching OptionsView flag. A value
		/// that matches no case is ignored without error.
		/// </summary>
		public void SetViewOptions(int iOption, bool enabled)
		{
			CustomViewOptionsFlags option = (CustomViewOptionsFlags)iOption;
			switch (option)
			{
				case CustomViewOptionsFlags.AutoCalcPreviewLineCount:
					OptionsView.AutoCalcPreviewLineCount = enabled;
					break;
				case CustomViewOptionsFlags.AutoWidth:
					OptionsView.AutoWidth = enabled;
					break;
				case CustomViewOptionsFlags.ShowButtons:
					OptionsView.ShowButtons = enabled;
					break;
				case CustomViewOptionsFlags.ShowColumns:
					OptionsView.ShowColumns = enabled;
					break;
				case CustomViewOptionsFlags.ShowFocusedFrame:
					OptionsView.ShowFocusedFrame = enabled;
					break;
				case CustomViewOptionsFlags.ShowHorzLines:
					OptionsView.ShowHorzLines = enabled;
					break;
				case CustomViewOptionsFlags.ShowIndentAsRowStyle:
					OptionsView.ShowIndentAsRowStyle = enabled;
					break;
				case CustomViewOptionsFlags.ShowIndicator:
					OptionsView.ShowIndicator = enabled;
					break;
				case CustomViewOptionsFlags.ShowPreview:
					OptionsView.ShowPreview = enabled;
					break;
				case CustomViewOptionsFlags.ShowRoot:
					OptionsView.ShowRoot = enabled;
					break;
				case CustomViewOptionsFlags.ShowRowFooterSummary:
					OptionsView.ShowRowFooterSummary = enabled;
					break;
				case CustomViewOptionsFlags.ShowSummaryFooter:
					OptionsView.ShowSummaryFooter = enabled;
					break;
				case CustomViewOptionsFlags.ShowVertLines:
					OptionsView.ShowVertLines = enabled;
					break;
			}
		} // SetViewOptions

		/// <summary>
		/// Same scheme as SetViewOptions. MultiSelect is the one flag that lives in
		/// OptionsSelection rather than OptionsBehavior.
		/// </summary>
		public void SetBehaviorOptions(int iOption, bool enabled)
		{
			CustomBehaviorOptionsFlags option = (CustomBehaviorOptionsFlags)iOption;
			switch (option)
			{
				case CustomBehaviorOptionsFlags.AutoChangeParent:
					OptionsBehavior.AutoChangeParent = enabled;
					break;
				case CustomBehaviorOptionsFlags.AutoMoveRowFocus:
					OptionsBehavior.AutoMoveRowFocus = enabled;
					break;
				case CustomBehaviorOptionsFlags.AutoNodeHeight:
					OptionsBehavior.AutoNodeHeight = enabled;
					break;
				case CustomBehaviorOptionsFlags.AutoSelectAllInEditor:
					OptionsBehavior.AutoSelectAllInEditor = enabled;
					break;
				case CustomBehaviorOptionsFlags.CanCloneNodesOnDrop:
					OptionsBehavior.CanCloneNodesOnDrop = enabled;
					break;
				case CustomBehaviorOptionsFlags.CloseEditorOnLostFocus:
					OptionsBehavior.CloseEditorOnLostFocus = enabled;
					break;
				case CustomBehaviorOptionsFlags.DragNodes:
					OptionsBehavior.DragNodes = enabled;
					break;
				case CustomBehaviorOptionsFlags.Editable:
					OptionsBehavior.Editable = enabled;
					break;
				case CustomBehaviorOptionsFlags.MultiSelect:
					OptionsSelection.MultiSelect = enabled;
					break;
				case CustomBehaviorOptionsFlags.PopulateServiceColumns:
					OptionsBehavior.PopulateServiceColumns = enabled;
					break;
				case CustomBehaviorOptionsFlags.ResizeNodes:
					OptionsBehavior.ResizeNodes = enabled;
					break;
				case CustomBehaviorOptionsFlags.ShowToolTips:
					OptionsBehavior.ShowToolTips = enabled;
					break;
				case CustomBehaviorOptionsFlags.ExpandNodeOnDrag:
					OptionsBehavior.ExpandNodeOnDrag = enabled;
					break;
			}
		} // SetBehaviorOptions

		/// <summary>
		/// The three named styles turn off both the XP theme and the default look-and-feel before
		/// setting the style. Any other value returns to the XP theme and the default
		/// look-and-feel.
		/// </summary>
		public void SetLookStyle(int iStyle)
		{
			CustomControlStyle style = (CustomControlStyle)iStyle;
			switch (style)
			{
				case CustomControlStyle.Flat:
                    LookAndFeel.UseWindowsXPTheme = false;
                    LookAndFeel.UseDefaultLookAndFeel = false;
					LookAndFeel.Style = LookAndFeelStyle.Flat;
					break;
				case CustomControlStyle.Style3D:
                    LookAndFeel.UseWindowsXPTheme = false;
                    LookAndFeel.UseDefaultLookAndFeel = false;
					LookAndFeel.Style = LookAndFeelStyle.Style3D;
					break;
				case CustomControlStyle.Office2003:
                    LookAndFeel.UseWindowsXPTheme = false;
                    LookAndFeel.UseDefaultLookAndFeel = false;
					LookAndFeel.Style = LookAndFeelStyle.Office2003;
					break;
                default:
                    LookAndFeel.UseWindowsXPTheme = true;
                    LookAndFeel.UseDefaultLookAndFeel = true;
                    break;
			}
		} // SetLookStyle

		/// <summary>
		/// Uses CustomTreeListNode.GetIndex. It returns -1 when the ID is unknown or the node is
		/// not a CustomTreeListNode.
		/// </summary>
		public int GetNodeIndexById(int row)
		{
			CustomTreeListNode node = FindNodeByID(row) as CustomTreeListNode;
			if (node != null)
			{
				return node.GetIndex();
			}
			return InvalidNodeId;
		} // GetNodeIndexById

		/// <summary>
		/// Maps the column to its visible position, steps one left but stops at 0, and maps back to
		/// an absolute index. Example: if the visible order is columns 3, 0, 2, then col 0
		/// (position 1) gives 3, and col 3 (position 0) gives 3 itself. A hidden column has
		/// VisibleIndex -1 and returns -1.
		/// </summary>
		public int GetPreVisibleColumnIndex(int col)
		{
			int visibleIndex = GetColumnVisibleIndex(col);
			if (visibleIndex == InvalidColumnIndex)
			{
				return InvalidColumnIndex;
			}

			if (visibleIndex > 0)
			{
				visibleIndex--;
			}
			return GetColumnIndexByVisibleIndex(visibleIndex);
		} // GetPreVisibleColumnIndex

		/// <summary>
		/// Mirror of GetPreVisibleColumnIndex. The step is clamped at the last visible position, so
		/// the rightmost visible column returns itself.
		/// </summary>
		public int GetNextVisibleColumnIndex(int col)
		{
			int visibleIndex = GetColumnVisibleIndex(col);
			if (visibleIndex == InvalidColumnIndex)
			{
				return InvalidColumnIndex;
			}

			if (visibleIndex < VisibleColumns.Count - 1)
			{
				visibleIndex++;
			}
			return GetColumnIndexByVisibleIndex(visibleIndex);
		} // GetNextVisibleColumnIndex

		/// <summary>
		/// Same clamped stepping over the visible (expanded) node order. Example: with visible
		/// order A, B, C, B gives A's ID and A gives its own ID.
		/// </summary>
		public int GetPreVisibleNodeId(int nodeId)
		{
			int visibleIndex = GetNodeVisibleIndex(nodeId);
			if (visibleIndex == InvalidColumnIndex)
			{
				return InvalidColumnIndex;
			}

			if (visibleIndex > 0)
			{
				visibleIndex--;
			}
			return GetNodeIdByVisibleIndex(visibleIndex);
		} // GetPreVisibleNodeId

		/// <summary>
		/// Clamped at VisibleNodesCount - 1, so the last visible node returns its own ID.
		/// </summary>
		public int GetNextVisibleNodeId(int nodeId)
		{
			int visibleIndex = GetNodeVisibleIndex(nodeId);
			if (visibleIndex == InvalidColumnIndex)
			{
				return InvalidColumnIndex;
			}

			if (visibleIndex < VisibleNodesCount - 1)
			{
				visibleIndex++;
			}
			return GetNodeIdByVisibleIndex(visibleIndex);
		} // GetNextVisibleNodeId

		/// <summary>
		/// The value is read through the node's indexer by column position. It returns null when
		/// either the node or the column is not found.
		/// </summary>
		public object GetCellValue(int row, int col)
		{
			TreeListNode node = FindNodeByID(row);
			TreeListColumn column = Columns[col];
			if (node == null || column == null)
			{
				return null;
			}
			return node[col];
		} // GetCellValue

		public object GetColumnCaption(int col)
		{
			TreeListColumn column = Columns[col];
			if (column == null)
			{
				return null;
			}
			return column.Caption;
		} // GetColumnCaption

		public void SetCellValue(int row, int col, object cellValue)
		{
			TreeListNode node = FindNodeByID(row);
			TreeListColumn column = Columns[col];
			if (node != null && column != null)
			{
				node.SetValue(col, cellValue);
			}
		} // SetCellValue

		public void SetColumnCaption(int col, string captionValue)
		{
			TreeListColumn column = Columns[col];
			if (column != null)
			{
				column.Caption = captionValue;
			}
		} // SetColumnCaption

		public void SetAllowMultiSelection(bool bEnable)
		{
			OptionsSelection.MultiSelect = bEnable;
		} // SetAllowMultiSelection

		/// <summary>
		/// Unboxes the tag that SetCellTag stored as an int. It returns 0 when the node, column or
		/// tag is missing, so 0 cannot be told apart from "no tag".
		/// </summary>
		public int GetCellTag(int row, int col)
		{
			CustomTreeListNode node = FindNodeByID(row) as CustomTreeListNode;
			TreeListColumn column = Columns[col];
			int tag = 0;
			if (node != null && column != null)
			{
				object objTag = node.GetCell(col).GetTag();
				if (objTag != null)
				{
					tag = (int)objTag;
				}
			}
			return tag;
		} // GetCellTag

		public void SetCellTag(int row, int col, int cellTag)
		{
			CustomTreeListNode node = FindNodeByID(row) as CustomTreeListNode;
			TreeListColumn column = Columns[col];
			if (node != null && column != null)
			{
				node.GetCell(col).SetTag(cellTag);
			}
		} // SetCellTag

		/// <summary>
		/// Same convention as GetCellTag: the stored int, or 0 when the column or tag is absent.
		/// </summary>
		public int GetColumnTag(int col)
		{
			CustomTreeListColumn column = Columns[col] as CustomTreeListColumn;
			int tag = 0;
			if (column != null)
			{
				object objTag = column.GetTag();
				if (objTag != null)
				{
					tag = (int)objTag;
				}
			}
			return tag;
		} // GetColumnTag

		public void SetColumnTag(int col, int newTag)
		{
			CustomTreeListColumn column = Columns[col] as CustomTreeListColumn;
			if (column != null)
			{
				column.SetTag(newTag);
			}
		} // SetColumnTag

		public int GetColumnHeaderHeight()
		{
			return ColumnPanelRowHeight;
		} // GetColumnHeaderHeight

		/// <summary>
		/// The node count is read once. Each number from that count minus one down to 0 is then
		/// passed to RemoveNode as a node ID.
		/// </summary>
		public void RemoveAllNodes()
		{
			for (int i = AllNodesCount - 1; i >= 0; i--)
			{
				RemoveNode(i);
			}
		} // RemoveAllNodes

		/// <summary>
		/// Depth-first and recursive: it adds each child to the selection, then that child's
		/// descendants. The starting node itself is not added. Example: A with child B, and B with
		/// child C, gives selection additions B then C.
		/// </summary>
		public void SelectOffspring(int row)
		{
			TreeListNode node = FindNodeByID(row);
			if (node.HasChildren)
			{
				for (int i = 0; i < node.Nodes.Count; i++)
				{
					TreeListNode tempNode = node.Nodes[i];
					Selection.Add(tempNode);
					SelectOffspring(tempNode.Id);
				}
			}		
		} // SelectOffspring

		/// <summary>
		/// Siblings come from the parent's child list, or from the root list for a top-level node.
		/// It returns -1 for the last sibling or an unknown ID.
		/// </summary>
		public int GetNextSibling(int row)
		{
			TreeListNode node = FindNodeByID(row);
			if (node == null)
			{
				return InvalidNodeId;
			}

			DevExpress.XtraTreeList.Nodes.TreeListNodes nodeList;
			if (node.ParentNode != null)
			{
				nodeList = node.ParentNode.Nodes;
			}
			else
			{
				nodeList = Nodes;
			}
			int index = nodeList.IndexOf(node);
			if (index + 1 == nodeList.Count)
			{
				return InvalidNodeId;
			}
			return nodeList[index + 1].Id;
		} // GetNextSibling

		public bool IsSelected(int row)
		{
			TreeListNode node = FindNodeByID(row);
			return Selection.Contains(node);
		} // IsSelected

		/// <summary>
		/// An unknown ID is ignored. Selecting an already selected node or deselecting an
		/// unselected one is left to the Selection collection.
		/// </summary>
		public void SelectNode(int row, bool bSelect)
		{
			TreeListNode node = FindNodeByID(row);
			if (node != null)
			{
				if (bSelect)
				{
					Selection.Add(node);
				}
				else
				{
					Selection.Remove(node);
				}
			}
		} // SelectNode

		/// <summary>
		/// Creates the header style if needed. CustomDrawColumnHeader turns Center and Far
		/// alignment into the caption's StringFormat alignment.
		/// </summary>
		public void SetColumnHeaderAlignCenter(int col)
		{
            CellStyle style = GetColumnHeaderStyle(col);
            if (style != null)
            {
			    style.Horz_Alignment = HorzAlignment.Center;
            }
		} // SetColumnHeaderAlignCenter

		/// <summary>
		/// Only Horz_Alignment is set on the cell's own style. NodeCellStyle copies a non-default
		/// alignment onto the cell appearance.
		/// </summary>
		public void SetCellAlignCenter(int row, int col)
		{
			CellStyle style = GetCellStyle(row, col);
			if (style != null)
			{
				style.Horz_Alignment = HorzAlignment.Center;
			}
		} // SetCellAlignCenter

		public void SetColumnHeaderFontGdiCharSet(int col, byte fontGdiCharSet)
		{
			CellStyle style = GetColumnHeaderStyle(col);
			if (style != null)
			{
				style.SetFontGdiCharSet(fontGdiCharSet);
			}
		} // SetColumnHeaderFontGdiCharSet

		/// <summary>
		/// Stored on the row style. GetCustomStyle uses SelectedBackColor instead of the normal
		/// back colour whenever the row is drawn highlighted.
		/// </summary>
		public void SetRowSelectedBackColor(int row, int iSelectedBackColor)
		{
			CellStyle style = GetRowStyle(row);
			if (style != null)
			{
				style.SetSelectedBackColor(iSelectedBackColor);
			}
		} // SetRowSelectedBackColor

		public void SetRowSelectedForeColor(int row, int iSelectedForeColor)
		{
			CellStyle style = GetRowStyle(row);
			if (style != null)
			{
				style.SetSelectedForeColor(iSelectedForeColor);
			}
		} // SetRowSelectedForeColor

		public void SetRowFontGdiCharSet(int row, byte gdiCharSet)
		{
			CellStyle style = GetRowStyle(row);
			if (style != null)
			{
				style.SetFontGdiCharSet(gdiCharSet);
			}
		} // SetRowFontGdiCharSet

		/// <summary>
		/// Read by BeforeExpand and BeforeCollapse, where false blocks expanding and collapsing
		/// triggered while the cursor is over a cell.
		/// </summary>
		public void SetAutoExpand(bool bAutoExpand)
		{
			m_bAutoExpand = bAutoExpand;
		} // SetAutoExpand

		public void EnableColumnSort(int col, bool bEnable)
		{
			TreeListColumn column = Columns[col];
			if (column != null)
			{
				column.OptionsColumn.AllowSort = bEnable;
			}
		} // EnableColumnSort

		/// <summary>
		/// Returns a boxed IntPtr.Zero rather than null when the node or its tag is missing.
		/// Callers therefore test against IntPtr.Zero.
		/// </summary>
		public object GetNodeTag(int row)
		{
            TreeListNode node = FindNodeByID(row);
			if (node == null)
			{
				return IntPtr.Zero;
			}

			if (node.Tag != null)
			{
				return node.Tag;
			}
			return IntPtr.Zero;
		} // GetNodeTag

		public void SetNodeTag(int row, object tag)
		{
            TreeListNode node = FindNodeByID(row);
			if (node != null)
			{
				node.Tag = tag;
			}
		} // SetNodeTag

		/// <summary>
		/// The top-level ancestor's ID. For a root node this is its own ID.
		/// </summary>
		public int GetRootNodeId(int row)
		{
            TreeListNode node = FindNodeByID(row);
			if (node == null)
			{
				return InvalidNodeId;
			}
            TreeListNode rootNode = node.RootNode;
			if (rootNode == null)
			{
				return InvalidNodeId;
			}
			return rootNode.Id;
		} // GetRootNodeId

		public int GetParentNodeId(int row)
		{
            TreeListNode node = FindNodeByID(row);
			if (node == null)
			{
				return InvalidNodeId;
			}
            TreeListNode parentNode = node.ParentNode;
			if (parentNode == null)
			{
				return InvalidNodeId;
			}
			return parentNode.Id;
		} // GetParentNodeId

		public int GetNodeLevel(int row)
		{
            TreeListNode node = FindNodeByID(row);
			if (node != null)
			{
				return node.Level;
			}
			return InvalidNodeId;
		} // GetNodeLevel

		/// <summary>
		/// Position among siblings: within the parent's child list, or within the root list for
		/// top-level nodes.
		/// </summary>
		public int GetNodeIndex(int row)
		{
            TreeListNode node = FindNodeByID(row);
			if (node == null)
			{
				return InvalidNodeId;
			}
			if (node.ParentNode != null)
			{
				return node.ParentNode.Nodes.IndexOf(node);
			}
			return Nodes.IndexOf(node);
		} // GetNodeIndex

		public void SetNodeIndex(int row, int index)
		{
			TreeListNode node = FindNodeByID(row);
			if (node == null)
			{
				return;
			}
			base.SetNodeIndex(node, index);
		} // SetNodeIndex

		/// <summary>
		/// Per-row overload. The height is stored on the CustomTreeListNode, unlike the
		/// single-argument overload, which sets the height for every row.
		/// </summary>
		public void SetRowHeight(int row, int height)
		{
			CustomTreeListNode node = FindNodeByID(row) as CustomTreeListNode;
			if (node == null)
			{
				return;
			}
			node.RowHeight = height;
		} // SetRowHeight

		public void SetRowVisible(int row, bool bVisible)
		{
			CustomTreeListNode node = FindNodeByID(row) as CustomTreeListNode;
			if (node == null)
			{
				return;
			}
			node.Visible = bVisible;
		} // SetRowVisible

		public bool GetRowVisible(int row)
		{
			CustomTreeListNode node = FindNodeByID(row) as CustomTreeListNode;
			if (node == null)
			{
				return false;
			}
			return node.Visible;
		} // GetRowVisible

		/// <summary>
		/// Returns -1, reusing the column sentinel, when the column does not exist.
		/// </summary>
		public int GetColumnWidth(int col)
		{
			TreeListColumn column = Columns[col];
			if (column != null)
			{
				return column.Width;
			}
			return InvalidColumnIndex;
		} // GetColumnWidth

		public void SetColumnWidth(int col, int width)
		{
			TreeListColumn column = Columns[col];
			if (column != null)
			{
				column.Width = width;
			}
		} // SetColumnWidth

		/// <summary>
		/// Fixed-left columns stay in place during horizontal scrolling. False returns the column
		/// to normal scrolling.
		/// </summary>
		public void SetColumnFixedLeft(int col, bool bFixedleft)
		{
			TreeListColumn column = Columns[col];
			if (column != null)
			{
				if (bFixedleft)
				{
					column.Fixed = DevExpress.XtraTreeList.Columns.FixedStyle.Left;
				}
				else
				{
					column.Fixed = DevExpress.XtraTreeList.Columns.FixedStyle.None;
				}
			}
		} // SetColumnFixedLeft

		/// <summary>
		/// Stored on the column style and inherited by cells with a zero indent through
		/// CombineCellStyle. Only the bAlwaysCustomDrawNodeCell draw path applies TextIndent.
		/// </summary>
		public void SetColumnTextIndent(int col, int textIndent)
		{
			CellStyle style = GetColumnStyle(col);
			if (style != null)
			{
				style.SetTextIndent(textIndent);
			}
		} // SetColumnTextIndent

		/// <summary>
		/// Inherited like TextIndent. CustomDrawNodeCell shifts the cell picture right by this many
		/// pixels.
		/// </summary>
		public void SetColumnImageIndent(int col, int imageIndent)
		{
			CellStyle style = GetColumnStyle(col);
			if (style != null)
			{
				style.SetImageIndent(imageIndent);
			}
		} // SetColumnImageIndent

		/// <summary>
		/// The int is cast straight to DevExpress.Utils.Trimming. UseTextOptions must be true for
		/// the column's text options to override the inherited ones.
		/// </summary>
		public void SetColumnTextOptionTrimming(int col, int trimType)
		{
			TreeListColumn column = Columns[col];
			if (column != null)
			{
				column.AppearanceCell.Options.UseTextOptions = true;
				column.AppearanceCell.TextOptions.Trimming = (DevExpress.Utils.Trimming)trimType;
			}
		} //SetColumnTextOptionTrimming

		public int GetNodeVisibleIndex(int row)
		{
			TreeListNode node = FindNodeByID(row);
			if (node == null)
			{
				return InvalidColumnIndex;
			}
			return GetVisibleIndexByNode(node);
		} // GetNodeVisibleIndex

		public int GetColumnVisibleIndex(int col)
		{
			TreeListColumn column = Columns[col];
			if (column == null)
			{
				return InvalidColumnIndex;
			}
			return column.VisibleIndex;
		} // GetColumnVisibleIndex

		public void SetColumnVisibleIndex(int col, int visibleIndex)
		{
			TreeListColumn column = Columns[col];
			if (column != null)
			{
				column.VisibleIndex = visibleIndex;
			}
		} // SetColumnVisibleIndex

		public int GetVisibleColumnCount()
		{
			return VisibleColumns.Count;
		} // GetVisibleColumnCount

		public int GetVisibleNodesCount()
		{
			return VisibleNodesCount;
		} // GetVisibleNodesCount

		/// <summary>
		/// Returns -1 when no node sits at that visible position, for example past the end.
		/// </summary>
		public int GetNodeIdByVisibleIndex(int visibleIndex)
		{
			TreeListNode node = GetNodeByVisibleIndex(visibleIndex);
			if (node == null)
			{
				return InvalidNodeId;
			}
			return node.Id; 
		} // GetNodeIdByVisibleIndex

		public int GetColumnIndexByVisibleIndex(int visibleIndex)
		{
			TreeListColumn column = GetColumnByVisibleIndex(visibleIndex);
			if (column == null)
			{
				return InvalidColumnIndex;
			}
			return Columns.IndexOf(column);
		} // GetColumnIndexByVisibleIndex

		public int GetSelectedNodesCount()
		{
			return Selection.Count;
		} // GetSelectedNodesCount

		/// <summary>
		/// selectedIndex is a position in the Selection collection, from 0 to
		/// GetSelectedNodesCount() - 1, not a node ID.
		/// </summary>
		public int GetSelectedNodeId(int selectedIndex)
		{
			TreeListNode node = Selection[selectedIndex];
			if (node == null)
			{
				return InvalidNodeId;
			}
			return node.Id;
		} // GetSelectedNodeId

		public int GetFocusedCol()
		{
			if (FocusedColumn == null)
			{
				return InvalidColumnIndex;
			}
			return Columns.IndexOf(FocusedColumn);
		} // GetFocusedCol

		public int GetFocusedRow()
		{
			if (FocusedNode == null)
			{
				return InvalidNodeId;
			}
			return FocusedNode.Id;
		} // GetFocusedRow

		public void SetFocusedCol(int col)
		{
			TreeListColumn column = Columns[col];
			if (column != null)
			{
				FocusedColumn = column;
			}
		} // SetFocusedCol

		public void SetFocusedRow(int row)
		{
			TreeListNode node = FindNodeByID(row);
			if (node != null)
			{
				FocusedNode = node;
			}
		} // SetFocusedRow

		/// <summary>
		/// x and y are client coordinates. It returns -1 when the point is not over any column.
		/// </summary>
		public int GetColByPoint(int x, int y)
		{
			TreeListHitInfo hi = CalcHitInfo(new Point(x, y));
			if (hi.Column != null)
			{
				return Columns.IndexOf(hi.Column);
			}
			return InvalidColumnIndex;
		} // GetColByPoint

		public int GetRowByPoint(int x, int y)
		{
			TreeListHitInfo hi = CalcHitInfo(new Point(x, y));
			if (hi.Node != null)
			{
				return hi.Node.Id;
			}
			return InvalidNodeId;
		} // GetRowByPoint

		/// <summary>
		/// Converts the library's hit type into the host's CustomHitInfoType values.
		/// </summary>
		public int GetHitInfoTypeByPoint(int x, int y)
		{
			TreeListHitInfo hi = CalcHitInfo(new Point(x, y));

			HitInfoType type = hi.HitInfoType;
			return (int)EnumTypeConverter.GetCustomHitInfoType(type);
		} // GetHitInfoTypeByPoint

		/// <summary>
		/// Searches by the value in the KeyFieldName field, not by node ID.
		/// </summary>
		public int GetNodeIdByKeyValue(object keyValue)
		{
			TreeListNode node = FindNodeByKeyID(keyValue);
			if (node == null)
			{
				return InvalidNodeId;
			}
			return node.Id;
		} // GetNodeIdByKeyValue

		public int GetColumnIndexByFieldName(string fieldName)
		{
			TreeListColumn column = Columns[fieldName];
			if (column == null)
			{
				return InvalidColumnIndex;
			}
			return Columns.IndexOf(column);
		} // GetColumnIndexByFieldName
		
		public int GetTopVisibleNodeIndex()
		{
			return TopVisibleNodeIndex;
		} // GetTopVisibleNodeIndex

		public void SetTopVisibleNodeIndex(int index)
		{
			TopVisibleNodeIndex = index;
		} // SetTopVisibleNodeIndex

		public void MoveNode(int sourceNodeId, int destinationNodeId)
		{
			TreeListNode sourceNode = FindNodeByID(sourceNodeId);
			TreeListNode destinationNode = FindNodeByID(destinationNodeId);

			MoveNode(sourceNode, destinationNode);
		} // MoveNode

		public void RemoveNode(int row)
		{
			TreeListNode node = FindNodeByID(row);
			DeleteNode(node);
		} // RemoveNode

		public void RemoveColumn(int col)
		{
			TreeListColumn column = Columns[col];
			Columns.Remove(column);
		} // RemoveColumn

		public void ClearColumns()
		{
			Columns.Clear();
		} // ClearColumns

		public void ClearSelection()
		{
			Selection.Clear();
		} // ClearSelection

		public void FullExpandNode(int nodeId)
		{
			TreeListNode node = FindNodeByID(nodeId);
			node.ExpandAll();
		} // FullExpandNode

		public void AddImage(int ID_Image, int lImage, int iImageType, int width, int height)
		{
			imageCollection.AddImage(ID_Image, lImage, iImageType, width, height);
		} // AddImage

		/// <summary>
		/// Adds a column bound to fieldName, names it "treeListColumn" plus property, and keeps
		/// type in Tag. A visible column gets its own index as its visible position, and a hidden
		/// one gets -1. AllowMove is only ever switched off here. type must unbox to
		/// ColumnEditType, and the memo type attaches the shared memo editor. The returned value is
		/// the column's index.
		/// </summary>
		public int AddColumn(string property, string fieldName, string caption, bool visible, bool readOnly, object type, bool bCanMoved)
		{
            TreeListColumn column = Columns.AddField(fieldName);
			column.Name = "treeListColumn" + property;
			column.Caption = caption;
			column.Tag = type;
			int col = Columns.IndexOf(column);
			column.OptionsColumn.ReadOnly = readOnly;
			if (visible)
			{
				column.VisibleIndex = col;
			}
			else
			{
				column.VisibleIndex = InvalidColumnIndex; 
			}
			if (!bCanMoved)
			{
				column.OptionsColumn.AllowMove = bCanMoved;
			}
			if ((ColumnEditType)type == ColumnEditType.eMemoEdit)
			{
				column.ColumnEdit = repositoryItemMemoEdit1;
			}
			return col;
		} // AddColumn

		/// <summary>
		/// Works in two passes. The values are first gathered into an object array to create the
		/// node, and then each entry gets its own CustomTreeListCell and CellStyle in
		/// node.Cells[i]. Entry i is paired with Columns[i], so the array must follow column order.
		/// It returns -1 for an empty array, an unknown parent or an ArgumentException.
		/// </summary>
		public int AddNodeEx(_RowInfo rowInfo, int parentID)
		{
			int nodeId = InvalidNodeId;
			if (rowInfo.CellinfoArray == null || rowInfo.CellinfoArray.Length == 0)
			{
				return nodeId;
			}
			try
			{
				_CellInfo[] cellInfoArray = rowInfo.CellinfoArray;
				Object[] nativeParam = new Object[cellInfoArray.Length];
				for (int i = 0 ; i < cellInfoArray.Length ; i++)
				{
					nativeParam[i] = cellInfoArray[i].value;
				}

				CustomTreeListNode node = AddObjectNode(nativeParam, parentID);
				if (node == null)
				{
					return nodeId;
				}
				// A zero tag leaves the node's Tag unset.
				if (rowInfo.iNodeTag != IntPtr.Zero)
				{
					node.Tag = rowInfo.iNodeTag;
				}
				// Every node added here gets a row style up front, even if no font is given, so
				// row-level setters find one already attached.
				CellStyle rowStyle = new CellStyle();
				node.RowStyle = rowStyle;

				if (rowInfo.RowFontSize > 0)
				{
					rowStyle.FontSize = rowInfo.RowFontSize;
				}
				if (rowInfo.RowFont != null)
				{
					rowStyle.FontName = rowInfo.RowFont;
				}

				for (int i = 0; i < cellInfoArray.Length; i++)
				{
					_CellInfo cellInfo = cellInfoArray[i];
					CustomTreeListCell cell = new CustomTreeListCell(node, Columns[i] as CustomTreeListColumn);
					CellStyle cellStyle = new CellStyle();
					cell.CellStyle = cellStyle;
					node.Cells[i] = cell;
					// A negative picture ID, colour or null text means "leave unset", so the value
					// can later be inherited from the row or column style.
					if (cellInfo.nPic >= 0)
					{
						cellStyle.ID_Image = cellInfo.nPic;
					}
					if (cellInfo.ForeColor >= 0)
					{
						cellStyle.SetForeColor(cellInfo.ForeColor);
					}
					if (cellInfo.BackColor >= 0)
					{
						cellStyle.SetBackColor(cellInfo.BackColor);
					}
					if (cellInfo.DisplayText != null)
					{
						cellStyle.DisplayText = cellInfo.DisplayText;
					}
				}
				nodeId = node.Id;
			}
			catch(ArgumentException)
			{
				nodeId = InvalidNodeId;
			}
			return nodeId;
		} // AddNodeEx

		/// <summary>
		/// Splits the string with the current delimiter and appends it like AddNodeEx. No per-cell
		/// or row styles are created here.
		/// </summary>
		public int AddNode(string parameters, int parentNodeId)
		{
			object[] nativeParam = ParseParameters(parameters, delimiter);			
			CustomTreeListNode node = AddObjectNode(nativeParam, parentNodeId);
			if (node == null)
			{
				return InvalidNodeId;
			}
			return node.Id;
		} // AddNode

		public void SetColumnCustomMenuName(string name)
		{
			ColumnCustomMenuName = name;
		}

		public void SetColumnCustomFormName(string name)
		{
			ColumnCustomFormTitle = name;
		}

		public void ShowContextMenuSortItems(bool bShow)
		{
			bShowSortMenuItems = bShow;
		}

		public void SetStylesColumnMenu(bool bStyle)
		{
			bStylesColumnMenu = bStyle;
		}

		#region private method
		/// <summary>
		/// A parent of -1 appends at root level. Any other negative parent, or an unknown one,
		/// creates nothing and returns null. A collapsed parent is expanded so that the new child
		/// is visible. Image indexes of -1 stop the node showing a default image list entry.
		/// </summary>
		CustomTreeListNode AddObjectNode(object[] parametersArray, int parentNodeId)
		{
			DevExpress.XtraTreeList.Nodes.TreeListNode node = null;
			if (parentNodeId == InvalidNodeId)
			{
				node = AppendNode(parametersArray, null);
			} 
			else if (parentNodeId >= 0)
			{
				DevExpress.XtraTreeList.Nodes.TreeListNode parentNode = FindNodeByID(parentNodeId);
				if (parentNode != null)
				{
					node = AppendNode(parametersArray, parentNode);
					if (!parentNode.Expanded)
					{
						parentNode.Expanded = true;
					}
				}
			}
			if (null != node)
			{
				node.ImageIndex = -1;
				node.SelectImageIndex = -1;
			}
			return node as CustomTreeListNode;
		} // AddObjectNode

		/// <summary>
		/// Regex.Escape makes the delimiter match literally even if it contains regex characters,
		/// and empty pieces are kept. Example: "a|b||c" with "|" gives "a", "b", "", "c". The
		/// string array fits the object[] return type through array covariance. A null string or
		/// delimiter gives a one-element array.
		/// </summary>
		object[] ParseParameters(string parameters, string delimiter)
		{
			if (parameters == null || delimiter == null)
			{
				return new object[] { parameters };
			}
			Regex regEx = new Regex(Regex.Escape(delimiter));
			object[] parameterArray = regEx.Split(parameters);
			return parameterArray;
		} // ParseParameters

		/// <summary>
		/// Setter-side lookup: it creates the header style on first use. The column-object overload
		/// below only reads, so drawing never creates styles for untouched headers.
		/// </summary>
		CellStyle GetColumnHeaderStyle(int col)
		{
            CustomTreeListColumn column = Columns[col] as CustomTreeListColumn;
			if (column == null)
			{
				return null;
			}
			if (column.ColumnHeaderStyle == null)
			{
				column.ColumnHeaderStyle = new CellStyle();
			}
            return column.ColumnHeaderStyle;
		} // GetColumnHeaderStyle

		/// <summary>
		/// Returns null for columns never styled. CustomDrawColumnHeader then leaves the header to
		/// the default painter.
		/// </summary>
		CellStyle GetColumnHeaderStyle(CustomTreeListColumn column)
		{
            if (column == null)
            {
                return null;
            }
			return column.ColumnHeaderStyle;
		} // GetColumnHeaderStyle

		public void SetColumnHeaderBackColor(int col, int iBackColor)
		{
			CellStyle style = GetColumnHeaderStyle(col);
			if (style != null)
			{
				style.SetBackColor(iBackColor);
			}
		} // SetColumnHeaderBackColor

		public void SetColumnHeaderForeColor(int col, int iForeColor)
		{
			CellStyle style = GetColumnHeaderStyle(col);
			if (style != null)
			{
				style.SetForeColor(iForeColor);
			}
		} // SetColumnHeaderForeColor

		public void SetColumnHeaderPicture(int col, int ID_Image)
		{
			CellStyle style = GetColumnHeaderStyle(col);
			if (style != null)
			{
				style.SetPicture(ID_Image);
			}
		} // SetColumnHeaderPicture

		public void SetColumnHeaderFontName(int col, string fontName)
		{
			CellStyle style = GetColumnHeaderStyle(col);
			if (style != null)
			{
				style.SetFontName(fontName);
			}
		} // SetColumnHeaderFontName

		public void SetColumnHeaderFontSize(int col, float fontSize)
		{
			CellStyle style = GetColumnHeaderStyle(col);
			if (style != null)
			{
				style.SetFontSize(fontSize);
			}
		} // SetColumnHeaderFontSize

		public void SetColumnHeaderDisplayText(int col, string displayText)
		{
			CellStyle style = GetColumnHeaderStyle(col);
			if (style != null)
			{
				style.SetDisplayText(displayText);
			}
		} // SetColumnHeaderDisplayText

		/// <summary>
		/// Setter-side lookup that creates the column style on first use. This style is the
		/// lowest-precedence layer in GetCombinedCellStyle.
		/// </summary>
		CellStyle GetColumnStyle(int col)
		{
            CustomTreeListColumn column = Columns[col] as CustomTreeListColumn;
			if (column == null)
			{
				return null;
			}
			if (column.ColumnStyle == null)
			{
				column.ColumnStyle = new CellStyle();
			}
            return column.ColumnStyle;
		} // GetColumnStyle

		/// <summary>
		/// Read-only counterpart used while drawing. It returns null when the column has no style.
		/// </summary>
		CellStyle GetColumnStyle(CustomTreeListColumn column)
		{
            if (column == null)
            {
                return null;
            }
			return column.ColumnStyle;
		} // GetColumnStyle

		public void SetColumnBackColor(int col, int iBackColor)
		{
			CellStyle style = GetColumnStyle(col);
			if (style != null)
			{
				style.SetBackColor(iBackColor);
			}
		} // SetColumnBackColor

		public void SetColumnForeColor(int col, int iForeColor)
		{
			CellStyle style = GetColumnStyle(col);
			if (style != null)
			{
				style.SetForeColor(iForeColor);
			}
		} // SetColumnForeColor

		public void SetColumnPicture(int col, int ID_Image)
		{
			CellStyle style = GetColumnStyle(col);
			if (style != null)
			{
				style.SetPicture(ID_Image);
			}
		} // SetColumnPicture

		public void SetColumnFontName(int col, string fontName)
		{
			CellStyle style = GetColumnStyle(col);
			if (style != null)
			{
				style.SetFontName(fontName);
			}
		} // SetColumnFontName

		public void SetColumnFontSize(int col, float fontSize)
		{
			CellStyle style = GetColumnStyle(col);
			if (style != null)
			{
				style.SetFontSize(fontSize);
			}
		} // SetColumnFontSize

		/// <summary>
		/// Collects the text of all nodes by running GetDataOperation over every node. It then
		/// writes the file and marks it read-only. An existing file is first reset to Normal,
		/// because an earlier export left it read-only and File.CreateText could not overwrite it
		/// otherwise.
		/// </summary>
		public void ExportDataToTxt(string filename)
		{
			GetDataOperation operation = new GetDataOperation(this);				
			NodesIterator.DoOperation(operation);

			if (!File.Exists(filename)) 
			{
			    using (StreamWriter sw = File.CreateText(filename)) 
			    {
			        sw.Write(operation.GetNodesText());
			        File.SetAttributes(filename, FileAttributes.ReadOnly);
			    }
			} 
			else 
			{
			    File.SetAttributes(filename, FileAttributes.Normal);
			    using (StreamWriter sw = File.CreateText(filename)) 
			    {
			        sw.Write(operation.GetNodesText());
			        File.SetAttributes(filename, FileAttributes.ReadOnly);
			    }
			}
		} // ExportDataToTxt

		/// <summary>
		/// Can only hide the indicator. Passing true leaves the current setting unchanged.
		/// </summary>
		public void ShowRowIndicator(bool bshow)
		{
			if (!bshow)
			{
				OptionsView.ShowIndicator = bshow;
			}
		} // ShowRowIndicator

        /// <summary>
        /// Setter-side cell lookup. It creates the cell style on first use and returns null for an
        /// unknown node or a non-custom column.
        /// </summary>
        CellStyle GetCellStyle(int row, int col)
		{
			CustomTreeListColumn column = Columns[col] as CustomTreeListColumn;
			CustomTreeListNode node = FindNodeByID(row) as CustomTreeListNode;
			if (node == null || column == null)
			{
				return null;
			}

			CustomTreeListCell cell = node.GetCell(col);
			if (cell.CellStyle == null)
			{
				cell.CellStyle = new CellStyle();
			}
			return cell.CellStyle;
		} // GetCellStyle

        /// <summary>
        /// Drawing-side lookup. It returns null when the cell slot holds no CustomTreeListCell or
        /// has no style, and never creates one.
        /// </summary>
        CellStyle GetCellStyle(CustomTreeListNode node, CustomTreeListColumn column)
		{
            if (node == null || column == null)
            {
                return null;
            }
			CustomTreeListCell cell = node.Cells[Columns.IndexOf(column)] as CustomTreeListCell;
            if (cell == null)
            {
                return null;
            }
			return cell.CellStyle;
		} // GetCellStyle

		public void SetCellBackColor(int row, int col, int iBackColor)
		{
			CellStyle style = GetCellStyle(row, col);
			if (style != null)
			{
				style.SetBackColor(iBackColor);
			}
		} // SetCellBackColor

		public void SetCellForeColor(int row, int col, int iForeColor)
		{
			CellStyle style = GetCellStyle(row, col);
			if (style != null)
			{
				style.SetForeColor(iForeColor);
			}
		} // SetCellForeColor

		/// <summary>
		/// A negative ID stores null, which removes the cell's picture. That lets the row or column
		/// picture be inherited again.
		/// </summary>
		public void SetCellPicture(int row, int col, int ID_Image)
		{
			CellStyle style = GetCellStyle(row, col);
			if (style != null)
			{
				if (ID_Image < 0)
				{
					style.SetPicture(null);
				}
				else
				{
					style.SetPicture(ID_Image);
				}
			}
		} // SetCellPicture

		public void SetCellFontName(int row, int col, string fontName)
		{
			CellStyle style = GetCellStyle(row, col);
			if (style != null)
			{
				style.SetFontName(fontName);
			}
		} // SetCellFontName

		public void SetCellFontSize(int row, int col, float fontSize)
		{
			CellStyle style = GetCellStyle(row, col);
			if (style != null)
			{
				style.SetFontSize(fontSize);
			}
		} // SetCellFontSize

		public void SetCellDisplayText(int row, int col, string displayText)
		{
			CellStyle style = GetCellStyle(row, col);
			if (style != null)
			{
				style.SetDisplayText(displayText);
			}
		} // SetCellDisplayText

		CellStyle GetRowStyle(int row)
		{
			CustomTreeListNode node = FindNodeByID(row) as CustomTreeListNode;
			if (node == null)
			{
				return null;
			}

			if (node.RowStyle == null)
			{
				node.RowStyle = new CellStyle();
			}
			return node.RowStyle;
		} // GetRowStyle

        CellStyle GetRowStyle(CustomTreeListNode node)
		{
            if (node == null)
            {
                return null;
            }
			return node.RowStyle;
		} // GetRowStyle

		public void SetRowBackColor(int row, int iBackColor)
		{
			CellStyle style = GetRowStyle(row);
			if (style != null)
			{
				style.SetBackColor(iBackColor);
			}
		} // SetRowBackColor

		public void SetRowForeColor(int row, int iForeColor)
		{
			CellStyle style = GetRowStyle(row);
			if (style != null)
			{
				style.SetForeColor(iForeColor);
			}
		} // SetRowForeColor

		public void SetRowFontName(int row, string fontName)
		{
			CellStyle style = GetRowStyle(row);
			if (style != null)
			{
				style.SetFontName(fontName);
			}
		} // SetRowFontName

		public void SetRowFontSize(int row, float fontSize)
		{
			CellStyle style = GetRowStyle(row);
			if (style != null)
			{
				style.SetFontSize(fontSize);
			}
		} // SetRowFontSize

		public void SetRowFontBold(int row, bool bold)
		{
			CellStyle style = GetRowStyle(row);
			if (style != null)
			{
				style.SetFontBold(bold);
			}
		} // SetRowFontBold

		public void SetRowShadeStyle(int row, bool bShade)
		{
			CellStyle style = GetRowStyle(row);
			if (style != null)
			{
				style.SetShade(bShade);
			}
		} // SetRowShadeStyle

		public void SetColPicHCenter(int col, bool bCenter)
		{
			CellStyle style = GetColumnStyle(col);
			if (style != null)
			{
				style.SetPicHCenter(bCenter);
			}
		} // SetColPicHCenter

		/// <summary>
		/// Merges the three style layers with precedence cell, then row, then column. Example:
		/// column BackColor blue, row BackColor red and cell unset gives red. It returns null only
		/// when all three layers are null, and the draw handlers then fall back to default
		/// painting.
		/// </summary>
		CellStyle GetCombinedCellStyle(CustomTreeListNode node, CustomTreeListColumn column)
		{
			CellStyle rowStyle = GetRowStyle(node);
			CellStyle colStyle = GetColumnStyle(column);
			CellStyle cellStyle = GetCellStyle(node, column);
			
			cellStyle = CombineCellStyle(cellStyle, rowStyle);
			cellStyle = CombineCellStyle(cellStyle, colStyle);

			return cellStyle;
		} // GetCombinedCellStyle

		/// <summary>
		/// Returns a copy of the child in which each unset property is filled from the parent.
		/// "Unset" means false, an empty colour, a null name or image, a size &lt;= 0, or a charset
		/// or indent of 0. So a flag such as FontBold can be switched on at any layer, but a
		/// lower-precedence true cannot be turned off by a higher layer's false. A null parent
		/// returns the child unchanged.
		/// </summary>
		CellStyle CombineCellStyle(CellStyle childStyle, CellStyle parentStyle)
		{
			if (parentStyle == null)
			{
				return childStyle;
			}

			CellStyle combinedStyle = new CellStyle(childStyle);

			combinedStyle.FontBold = !combinedStyle.FontBold ? parentStyle.FontBold : combinedStyle.FontBold;
			combinedStyle.Shade = !combinedStyle.Shade ? parentStyle.Shade : combinedStyle.Shade;
			combinedStyle.PicHCenter = !combinedStyle.PicHCenter ? parentStyle.PicHCenter : combinedStyle.PicHCenter;
			combinedStyle.BackColor = combinedStyle.BackColor.IsEmpty ? parentStyle.BackColor : combinedStyle.BackColor;
			combinedStyle.ForeColor = combinedStyle.ForeColor.IsEmpty ? parentStyle.ForeColor : combinedStyle.ForeColor;
			combinedStyle.FontName = combinedStyle.FontName == null ? parentStyle.FontName : combinedStyle.FontName;
			combinedStyle.FontSize = combinedStyle.FontSize <= 0 ? parentStyle.FontSize : combinedStyle.FontSize;
			combinedStyle.FontGdiCharSet = combinedStyle.FontGdiCharSet == 0 ? parentStyle.FontGdiCharSet : combinedStyle.FontGdiCharSet;
			combinedStyle.ID_Image = combinedStyle.ID_Image == null ? parentStyle.ID_Image : combinedStyle.ID_Image;
			combinedStyle.SelectedBackColor = combinedStyle.SelectedBackColor.IsEmpty ? parentStyle.SelectedBackColor : combinedStyle.SelectedBackColor;
			combinedStyle.SelectedForeColor = combinedStyle.SelectedForeColor.IsEmpty ? parentStyle.SelectedForeColor : combinedStyle.SelectedForeColor;
			combinedStyle.FontUnderLine = !combinedStyle.FontUnderLine ? parentStyle.FontUnderLine : combinedStyle.FontUnderLine;
			combinedStyle.TextIndent = combinedStyle.TextIndent == 0 ? parentStyle.TextIndent : combinedStyle.TextIndent;
			combinedStyle.ImageIndent = combinedStyle.ImageIndent == 0 ? parentStyle.ImageIndent : combinedStyle.ImageIndent;
			
			return combinedStyle;
		} // CombineCellStyle

		/// <summary>
		/// Completes a merged style against the library's appearance for this element. Fonts,
		/// charset and missing colours come from defaultStyle. When Hot (highlighted), the colours
		/// are taken from defaultStyle even if set, and are then replaced by SelectedBackColor and
		/// SelectedForeColor where those exist. The input is copied, not modified.
		/// </summary>
		CellStyle GetCustomStyle(CellStyle cellStyle, AppearanceObject defaultStyle, bool Hot)
		{
            if (cellStyle == null)
            {
                return null;
            }
			CellStyle copyStyle = new CellStyle(cellStyle);

			if (copyStyle.FontName == null)
			{
				copyStyle.FontName = defaultStyle.Font.Name;
			}
			if (copyStyle.FontSize <= 0)
			{
				copyStyle.FontSize = defaultStyle.Font.Size;
			}
			if (copyStyle.FontGdiCharSet == 0)
			{
				copyStyle.FontGdiCharSet = defaultStyle.Font.GdiCharSet;
			}
			if (copyStyle.BackColor.IsEmpty || Hot)
			{
				copyStyle.BackColor = defaultStyle.BackColor;
			}
			if (copyStyle.ForeColor.IsEmpty || Hot)
			{
				copyStyle.ForeColor = defaultStyle.ForeColor;
			}
			if (Hot && !copyStyle.SelectedBackColor.IsEmpty)
			{
				copyStyle.BackColor = copyStyle.SelectedBackColor;
			}
			if (Hot && !copyStyle.SelectedForeColor.IsEmpty)
			{
				copyStyle.ForeColor = copyStyle.SelectedForeColor;
			}
			return copyStyle;
		} // GetCustomStyle

		/* Events handle
		 *
		 */
		void TreeControlDotNET_MouseDown(Object sender, MouseEventArgs e)
		{
			// A right press on a cell is reported as CellRightMouse with the node ID and column
			// index. Every other press is reported as a plain MouseDown. Errors from hit-testing
			// or from the host are swallowed.
			CustomMouseButtons btCustom = EnumTypeConverter.GetCustomMouseButtons(e.Button);
			try
			{
				TreeListHitInfo hi = CalcHitInfo(new Point(e.X, e.Y));

				if (hi.HitInfoType == HitInfoType.Cell && e.Button == MouseButtons.Right)
				{
					HandleEvent(Handle, CustomEventType.CellRightMouse,
						new CellRightClickData(hi.Node.Id, Columns.IndexOf(hi.Column), e.X, e.Y, btCustom));
				}
				else
				{
					HandleEvent(Handle, CustomEventType.MouseDown, new MouseButtonData(e.X, e.Y, btCustom));				
				}
			}
			catch 
			{
			}
		} // TreeControlDotNET_MouseDown

		/// <summary>
		/// Reports every release with its button converted to CustomMouseButtons.
		/// </summary>
		void TreeControlDotNET_MouseUp(Object sender, MouseEventArgs e)
		{
			CustomMouseButtons btCustom = EnumTypeConverter.GetCustomMouseButtons(e.Button);
			try
			{
				HandleEvent(Handle, CustomEventType.MouseUp, new MouseButtonData(e.X, e.Y, btCustom));
			}
			catch 
			{
			}
		} // TreeControlDotNET_MouseUp

		void TreeControlDotNET_MouseMove(Object sender, MouseEventArgs e)
		{
			try
			{
				HandleEvent(Handle, CustomEventType.MouseMove, new MousePositionData(e.X, e.Y));
			}
			catch 
			{
			}
		} // TreeControlDotNET_MouseMove

		/// <summary>
		/// Only a left double-click on a cell is reported. Double-clicks elsewhere send nothing.
		/// </summary>
		void TreeControlDotNET_MouseDoubleClick(Object sender, MouseEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Left)
				{
					TreeListHitInfo hi = CalcHitInfo(new Point(e.X, e.Y));
					if (hi.HitInfoType == HitInfoType.Cell)
					{
						HandleEvent(Handle, CustomEventType.CellLeftMouseDoubleClick,
							new CellLeftDoubleClickData(hi.Node.Id, Columns.IndexOf(hi.Column), e.X, e.Y));
					}			
				}
			}
			catch 
			{
			}
		} // TreeControlDotNET_MouseDoubleClick

		/// <summary>
		/// Reports only left clicks outside cells. A click on a cell is reported by the Click
		/// handler as the focused cell position instead.
		/// </summary>
		void TreeControlDotNET_MouseClick(Object sender, MouseEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Left)
				{
					TreeListHitInfo hi = CalcHitInfo(new Point(e.X, e.Y));
					if (hi.HitInfoType != HitInfoType.Cell)
					{
						HandleEvent(Handle, CustomEventType.MouseClick,
							new MousePositionData(e.X, e.Y));
					}			
				}
			}
			catch 
			{
			}
		} // TreeControlDotNET_MouseClick

		/// <summary>
		/// Lets the host decide the order of each pair of nodes. The library's own comparison
		/// result goes out in SortNodeData, and whatever the host leaves in result is written back
		/// to e.Result. If the host does not change it, the default order stands.
		/// </summary>
		void TreeControlDotNET_CompareNodeValues(Object sender, CompareNodeValuesEventArgs e)
		{
			try
			{
				int customSortOrder = (int)EnumTypeConverter.GetCustomSortOrder(e.SortOrder);
				SortNodeData eventData = new SortNodeData(Columns.IndexOf(e.Column), e.Node1.Id, e.Node2.Id,
					 customSortOrder, e.Result);
				HandleEvent(Handle, CustomEventType.SortNode, eventData);
				
				e.Result = eventData.result;
			}
            catch
            {
            }
		} // TreeControlDotNET_CompareNodeValues

		/// <summary>
		/// Applies one column's sort order inside BeginSort and EndSort so that the tree re-sorts
		/// once. It returns false for an index outside 0 to Columns.Count - 1, or when the library
		/// throws.
		/// </summary>
		public bool SortColumn(int columnIndex, bool bAscending)
		{
			try
			{
				if (columnIndex < 0 || columnIndex >= Columns.Count)
				{
					return false;
				}
				TreeListColumn column = Columns[columnIndex];
				BeginSort();
				if (column != null)
				{
					column.SortOrder = bAscending ? SortOrder.Ascending : SortOrder.Descending;
				}
				EndSort();
				return true;
			}
			catch
			{
				return false;
			}
		} // SortColumn

		/// <summary>
		/// Reports the focused node's ID and focused column index. Nothing is sent when either is
		/// missing.
		/// </summary>
		void TreeControlDotNET_Click(Object sender, EventArgs e)
		{
			try
			{
				if (FocusedRow != null && FocusedColumn != null)
				{
					int iSelectedRow = FocusedNode.Id;
					int iSelectedCol = Columns.IndexOf(FocusedColumn);
					
					HandleEvent(Handle, CustomEventType.Click,
						new CellPosition(iSelectedRow, iSelectedCol));
				}
			}
			catch 
			{
			}
		} // TreeControlDotNET_Click

		/// <summary>
		/// Sends the ID of the node that has just collapsed. AfterExpand does the same for
		/// expansion.
		/// </summary>
		void TreeControlDotNET_AfterCollapse(Object sender, NodeEventArgs e)
		{
			try
			{
				HandleEvent(Handle, CustomEventType.AfterCollapse, new ExpandCollapseData(e.Node.Id));
			}
			catch 
			{
			}
		} // TreeControlDotNET_AfterCollapse

		void TreeControlDotNET_AfterExpand(Object sender, NodeEventArgs e)
		{
			try
			{
				HandleEvent(Handle, CustomEventType.AfterExpand, new ExpandCollapseData(e.Node.Id));
			}
			catch 
			{
			}
		} // TreeControlDotNET_AfterExpand

		void TreeControlDotNET_GetCustomNodeCellEdit(Object sender, GetCustomNodeCellEditEventArgs e)
		{
		} // TreeControlDotNET_GetCustomNodeCellEdit

		/// <summary>
		/// Pushes the merged style's font, colours and non-default alignment into the appearance
		/// that the library uses for default drawing. If building the font throws, the original
		/// font is kept and the colours are still applied.
		/// </summary>
		void TreeControlDotNET_GetCustomNodeCellStyle(Object sender, GetCustomNodeCellStyleEventArgs e)
		{
            CellStyle cellStyle = GetCombinedCellStyle(e.Node as CustomTreeListNode, e.Column as CustomTreeListColumn);
			if (cellStyle != null)
			{
                // A row counts as highlighted when it is selected or focused, and only while row
                // highlighting is enabled.
                bool bSelected = ((Selection.Contains(e.Node) || e.Node == FocusedNode) &&  bEnableRowSelectHighLight);
                cellStyle = GetCustomStyle(cellStyle, e.Appearance, bSelected);
				Font oldFont = e.Appearance.Font;
				try
				{
					Font newFont = new Font(cellStyle.FontName, cellStyle.FontSize,
						oldFont.Style, oldFont.Unit, cellStyle.FontGdiCharSet, oldFont.GdiVerticalFont);
					e.Appearance.Font = newFont;
				}
				catch
				{};
				e.Appearance.BackColor = cellStyle.BackColor;
				e.Appearance.ForeColor = cellStyle.ForeColor;
				if (cellStyle.Horz_Alignment != HorzAlignment.Default) e.Appearance.TextOptions.HAlignment = cellStyle.Horz_Alignment;
			}
		} // TreeControlDotNET_GetCustomNodeCellStyle

		/// <summary>
		/// Custom cell painting. It merges the styles, forces black on white for the focused row
		/// when highlighting is off, fills the background, and then takes one of these paths:
		/// shading, bold text, underline, picture, or the always-draw fallback. A path that paints
		/// text sets e.Handled so the library skips its own text. Cells without any style keep
		/// default drawing.
		/// </summary>
		void TreeControlDotNET_CustomDrawNodeCell(Object sender, CustomDrawNodeCellEventArgs e)
		{
            CellStyle cellStyle = GetCombinedCellStyle(e.Node as CustomTreeListNode, e.Column as CustomTreeListColumn);

			if (cellStyle != null)
			{
				if (e.Node == FocusedNode && !bEnableRowSelectHighLight)
				{
					cellStyle = new CellStyle(cellStyle);
					cellStyle.BackColor = Color.FromArgb(255, 255, 255);
					cellStyle.ForeColor = Color.FromArgb(0, 0, 0);
				}
				bool bFocusedCell = false;

				// The focused cell is found by comparing the column's absolute index with
				// GetFocusedCol, which is its position in Columns.
				if (GetFocusedRow() == e.Node.Id && GetFocusedCol() == e.Column.AbsoluteIndex)
				{
					bFocusedCell = true;
				}			
				// The focused cell is excluded from the highlight, so it keeps its normal cell
				// colours while the rest of its row is highlighted.
				bool bSelected = (Selection.Contains(e.Node) || e.Focused) && bEnableRowSelectHighLight && !bFocusedCell;
				cellStyle = GetCustomStyle(cellStyle, e.Appearance, bSelected);
				Rectangle r = e.Bounds;
				// The whole cell is filled with the final back colour first. Every path below then
				// draws over this background.
				XPaint.Graphics.FillRectangle(e.Graphics, cellStyle.BackBrush, r);
				
				// Shading draws parallel diagonals 3 px apart, from the bottom-left side towards
				// the top-right, and then ends the handler without drawing any text. Example for a
				// 10x6 cell at (0,0): (0,3)-(3,0), then (0,6)-(6,0), (3,6)-(9,0), (6,6)-(10,2),
				// (9,6)-(10,5).
				if (cellStyle.Shade)
				{
					Pen pen = new Pen(Color.Black); 
					r = e.Bounds;
					Point p3 = r.Location;
					p3.Offset(0, r.Height);
					Point p2 = r.Location;
					
					p2.Offset(r.Width, 0);
					Point p = r.Location, p1 = r.Location;
			    
					// Wide cells use up the left edge before the top edge, so the three phases
					// are: both ends on the left and top, then the lower end on the bottom and
					// upper end on the top, then the lower end on the bottom and upper end on the
					// right.
					if (r.Width > r.Height)
					{
						while (p.Y < p3.Y)
						{
							e.Graphics.DrawLine(pen, p, p1);
							p.Offset(0, 3);
							p1.Offset(3, 0);
						}
						// Pulls an end that overshot the bottom edge back onto it along the same
						// diagonal. Example: y = 9 with the bottom at 6 gives an offset of (3,-3).
						p.Offset(p.Y - p3.Y, -(p.Y - p3.Y));
						while (p1.X < p2.X)
						{
							e.Graphics.DrawLine(pen, p, p1);
							p.Offset(3, 0);
							p1.Offset(3, 0);
						}
						// Same correction for an end that passed the right edge. Example: x = 12
						// with the edge at 10 moves it to (10,2).
						p1.Offset(-(p1.X - p2.X), (p1.X - p2.X));
						while (p1.Y < p3.Y)
						{
							e.Graphics.DrawLine(pen, p, p1);
							p.Offset(3, 0);
							p1.Offset(0, 3);
						}
					}
					else
					{
						// Tall cells use up the top edge first, so the middle phase slides both
						// ends down the left and right sides instead.
						while (p1.X < p2.X)
						{
							e.Graphics.DrawLine(pen, p, p1);
							p.Offset(0, 3);
							p1.Offset(3, 0);
						}
						p1.Offset(-(p1.X - p2.X), (p1.X - p2.X));
						while (p.Y < p3.Y)
						{
							e.Graphics.DrawLine(pen, p, p1);
							p.Offset(0, 3);
							p1.Offset(0, 3);
						}
						p.Offset(p.Y - p3.Y, -(p.Y - p3.Y));
						while (p.X < p2.X)
						{
							e.Graphics.DrawLine(pen, p, p1);
							p.Offset(3, 0);
							p1.Offset(0, -3);
						}
					}
					pen.Dispose();
					e.Handled = true;
					return;
				}
				// Draws DisplayText, or the cell text when DisplayText is null, in a bold version
				// of the style's font across the full cell, and marks the cell handled. A font
				// error skips the drawing and leaves Handled unset.
				if (cellStyle.FontBold)
				{
					try
					{
						Font s = e.Appearance.Font;
						Font f = new Font(cellStyle.FontName, cellStyle.FontSize, s.Style | FontStyle.Bold,
							s.Unit, cellStyle.FontGdiCharSet, s.GdiVerticalFont);
						e.Appearance.DrawString(e.Cache, cellStyle.DisplayText == null ? e.CellText : cellStyle.DisplayText, r,
                            f, cellStyle.ForeBrush, e.Appearance.GetStringFormat());
						f.Dispose();
						e.Handled = true;
					}
					catch
					{};
				}

				// Draws the cell's own text underlined, starting 20 px in from the left.
				// DisplayText is not used here. Handled is set even if building the font fails.
				if (cellStyle.FontUnderLine)
				{
					Rectangle underLineRect = e.Bounds;
					underLineRect.X = r.X + 20;
					try
					{
						Font s = e.Appearance.Font;
						Font f = new Font(cellStyle.FontName, cellStyle.FontSize, s.Style | FontStyle.Underline,
							s.Unit, cellStyle.FontGdiCharSet, s.GdiVerticalFont);
						e.Appearance.DrawString(e.Cache, e.CellText, underLineRect, 
                            f, cellStyle.ForeBrush, e.Appearance.GetStringFormat());
						f.Dispose();
					}
					catch
					{};
					e.Handled = true;
				}
				
				// Shifts right by ImageIndent and draws the picture. r is passed by reference, and
				// the text after it is placed from r, so whatever DrawPicture does to r decides
				// where the text starts. The text is then drawn 2 px further right, bold if
				// FontBold is set, and underlined again if FontUnderLine is set.
				if (cellStyle.ID_Image != null)
				{
					r.X = r.X + cellStyle.ImageIndent;
					customDrawer.DrawPicture(e.Graphics, ref r, cellStyle.ID_Image, bSelected, cellStyle.PicHCenter);
					if (e.CellText != null || cellStyle.DisplayText != null)
					{
						Font s = e.Appearance.Font;
						Rectangle newRect = r;
						newRect.X = newRect.X + 2;
						try
						{
							Font f;
							if (cellStyle.FontBold)
							{
								f = new Font(cellStyle.FontName, cellStyle.FontSize, s.Style | FontStyle.Bold,
									s.Unit, cellStyle.FontGdiCharSet, s.GdiVerticalFont);
							}
							else
							{
								f = new Font(cellStyle.FontName, cellStyle.FontSize, s.Style,
									s.Unit, cellStyle.FontGdiCharSet, s.GdiVerticalFont);
							}
							e.Appearance.DrawString(e.Cache, cellStyle.DisplayText == null ? e.CellText : cellStyle.DisplayText, newRect, 
	                              f, cellStyle.ForeBrush, e.Appearance.GetStringFormat());
							f.Dispose();
						}
						catch
						{};
						if (cellStyle.FontUnderLine)
						{
							try
							{
								Font f = new Font(cellStyle.FontName, cellStyle.FontSize, s.Style | FontStyle.Underline,
									s.Unit, cellStyle.FontGdiCharSet, s.GdiVerticalFont);
								e.Appearance.DrawString(e.Cache, cellStyle.DisplayText == null ? e.CellText : cellStyle.DisplayText, newRect, 
                                    f, cellStyle.ForeBrush, e.Appearance.GetStringFormat());
								f.Dispose();
							}
							catch
							{};
						}
					}
					// A focused cell gets a focus rectangle. Other cells get a border in the back
					// colour, which covers any grid line under this cell.
					if (e.Focused)
					{
						XPaint.Graphics.DrawFocusRectangle(e.Graphics, e.Bounds, cellStyle.ForeColor, cellStyle.BackColor); 
					}
					else
					{
						XPaint.Graphics.DrawRectangle(e.Graphics, cellStyle.BackPen, e.Bounds);
					}
					// The state image is drawn from the cell's left edge. DrawStateImage fills
					// pictureRect, and that rectangle is stored on the node found by hit-testing
					// the cell's top-left corner, which is what GetPictureBounds later returns.
					if (cellStyle.ID_ImageState != null) 
					{
						r.X = e.Bounds.X;
						Rect pictureRect = new Rect();
						customDrawer.DrawStateImage(e.Graphics, ref r, cellStyle.ID_ImageState, bSelected, ref pictureRect);

						int row = GetRowByPoint(e.Bounds.X, e.Bounds.Y);
						CustomTreeListNode node = FindNodeByID(row) as CustomTreeListNode;
						if (node != null)
						{
							node.PictureBounds = pictureRect;
						}
					}
					e.Handled = true;
				}
				// Fallback for styled cells that no earlier branch handled, used only after
				// SetAlwaysCustomDrawNodeCell. It draws the plain cell text in the style's font,
				// shifted by TextIndent inside the editor bounds.
				if (!e.Handled && bAlwaysCustomDrawNodeCell)
				{
					try
					{
						Font s = e.Appearance.Font;
						Rectangle r1 = e.EditViewInfo.Bounds;
						r1.X = r1.X + cellStyle.TextIndent;
						Font f = new Font(cellStyle.FontName, cellStyle.FontSize, s.Style,
							s.Unit, cellStyle.FontGdiCharSet, s.GdiVerticalFont);
						e.Appearance.DrawString(e.Cache, e.CellText, r1, 
                            f, cellStyle.ForeBrush, e.Appearance.GetStringFormat());
						f.Dispose();
						e.Handled = true;
					}
					catch
					{};
				}
				return;
			}
			else if (e.Node == FocusedNode && !bEnableRowSelectHighLight)
			{
				// Unstyled cells of the focused row get black on white when highlighting is off,
				// but the library still draws them.
				e.Appearance.BackColor = Color.FromArgb(255, 255, 255);
				e.Appearance.ForeColor = Color.FromArgb(0, 0, 0);
				return;
			}
		} // TreeControlDotNET_CustomDrawNodeCell

		void TreeControlDotNET_CustomDrawNodeButton(Object sender, CustomDrawNodeButtonEventArgs e)
		{
		} // TreeControlDotNET_CustomDrawNodeButton

		/// <summary>
		/// Paints styled headers in full. That means the button background (through the embedded
		/// look-and-feel when a skin is active), the inner elements unless the styles menu is on,
		/// the header picture, then the caption with the style's font and alignment. Unstyled
		/// headers are left to the default painter.
		/// </summary>
		void TreeControlDotNET_CustomDrawColumnHeader(Object sender, CustomDrawColumnHeaderEventArgs e)
		{
            CellStyle cellStyle = GetColumnHeaderStyle(e.Column as CustomTreeListColumn);
			if (cellStyle != null)
			{
				// A pressed header counts as Hot, so its colours switch to the style's selected
				// colours where those exist.
				bool bSelected = e.Pressed;
				cellStyle = GetCustomStyle(cellStyle, e.Appearance, bSelected);
				HeaderObjectInfoArgs info = e.ObjectArgs as HeaderObjectInfoArgs;
				HeaderObjectPainter painter = e.Painter as HeaderObjectPainter;

				info.Appearance.BackColor = cellStyle.BackColor;
                if(LookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.Skin)
				{
					SkinHeaderObjectPainter skinPainter = painter as SkinHeaderObjectPainter;
					if(skinPainter != null)
					{
						DevExpress.LookAndFeel.Helpers.EmbeddedLookAndFeel elf = skinPainter.Provider as DevExpress.LookAndFeel.Helpers.EmbeddedLookAndFeel;
						if(elf != null)
						{
							elf.Painter.Button.DrawObject(info);
						}
					}
				}
                else
                {
                    painter.ButtonPainter.DrawObject(info);
                }
				Rectangle r = painter.GetObjectClientRectangle(info);
				// Distance from the header's top-left corner to its client area. It is used to
				// shift the inner elements and caption rectangle into place.
				Point offset = new Point(r.X - info.TopLeft.X, r.Y - info.TopLeft.Y);

				//paint invisible info elements
				if (!bStylesColumnMenu)
				{
					info.InnerElements.DrawObjects(info, info.Cache, offset);
				}
				//paint caption image
				r = info.CaptionRect;
				r.Offset(offset);

				customDrawer.DrawPicture(e.Graphics,  ref r, cellStyle.ID_Image, e.Pressed, false);
				// DisplayText, when set, replaces the column caption in the header.
				if (cellStyle.DisplayText != null || (e.Column != null && e.Caption != null))
				{ //paint caption
					StringFormat format = new StringFormat(info.Appearance.GetStringFormat());
					if (cellStyle.Horz_Alignment == HorzAlignment.Center)
					{
						format.Alignment = StringAlignment.Center;
					}
					else if (cellStyle.Horz_Alignment == HorzAlignment.Far)
					{
						format.Alignment = StringAlignment.Far;
					}
					Font s = e.Appearance.Font;
					try
					{
						Font f = new Font(cellStyle.FontName, cellStyle.FontSize, s.Style,
							s.Unit, cellStyle.FontGdiCharSet, s.GdiVerticalFont);
						info.Appearance.DrawString(e.Cache, cellStyle.DisplayText == null ? e.Column.Caption : cellStyle.DisplayText,
                            r, f, cellStyle.ForeBrush, format);
						f.Dispose();
					}
					catch
					{};
				}
				e.Handled = true;
			}
		} // TreeControlDotNET_CustomDrawColumnHeader

		void TreeControlDotNET_CustomDrawNodeIndicator(Object sender, CustomDrawNodeIndicatorEventArgs e)
		{
		} // TreeControlDotNET_CustomDrawNodeIndicator

		/// <summary>
		/// GetRowStyle by ID creates a row style for any node lacking one. When customDrawer
		/// decides this row needs custom drawing, the image area is cleared with the appearance
		/// back colour and the row's picture is drawn in place of the default image.
		/// </summary>
		void TreeControlDotNET_CustomDrawNodeImages(Object sender, CustomDrawNodeImagesEventArgs e)
		{
			CellStyle rowStyle = GetRowStyle(e.Node.Id);
			if (customDrawer.NeedCustomDraw(rowStyle))
			{
				Rectangle r = e.Bounds;
				SolidBrush brush = new SolidBrush(e.Appearance.BackColor);
				e.Graphics.FillRectangle(brush, r);				
				brush.Dispose();
				customDrawer.DrawPicture(e.Graphics, ref r, rowStyle.ID_Image, false, false);
				e.Handled = true;
			}
		} // TreeControlDotNET_CustomDrawNodeImages

		void TreeControlDotNET_CalcNodeHeight(Object sender, CalcNodeHeightEventArgs e)
		{
		} // TreeControlDotNET_CalcNodeHeight
		/// <summary>
		/// avoid edit protected regions(begin default edit action)
		/// </summary>
		void TreeControlDotNET_ShowingEditor(Object sender, CancelEventArgs e)
		{
			// Reports the focused cell to the host and then always cancels. The built-in in-place
			// editor therefore never opens through this event, and any editing is left to the
			// host.
			int iSelectedRow = FocusedNode.Id;
			int iSelectedCol = Columns.IndexOf(FocusedColumn);
			try
			{
				HandleEvent(Handle, CustomEventType.ShowingEditor,
					new CellPosition(iSelectedRow, iSelectedCol));
			}
			catch 
			{
			}
			e.Cancel = true;
		} // TreeControlDotNET_ShowingEditor

		/// <summary>
		/// Reports the node ID and column index whose value changed.
		/// </summary>
		void TreeControlDotNET_CellValueChanged(Object sender, CellValueChangedEventArgs e)
		{
			int iSelectedRow = e.Node.Id;
			int iSelectedCol = Columns.IndexOf(e.Column);
			try
			{
				HandleEvent(Handle, CustomEventType.CellValueChanged,
					new CellPosition(iSelectedRow, iSelectedCol));		
			}
			catch 
			{
			}
		} // TreeControlDotNET_CellValueChanged

		/// <summary>
		/// Customizes the header context menu using strings from the class's embedded resources.
		/// When more than four items exist, items 0 to 4 are relabelled in order as sort ascending,
		/// sort descending, column chooser, best fit, and best fit for all columns. Everything
		/// after that depends on whether the click hit a column or a column edge.
		/// </summary>
		void TreeControlDotNET_ShowTreeListMenu(Object sender, TreeListMenuEventArgs e)
		{
			TreeListHitInfo hi = CalcHitInfo(e.Point);			
			ResourceManager rm = new ResourceManager("CustomTreeListLib.TreeControlDotNET",
				Assembly.GetExecutingAssembly());

			string clearAllSortCaption = rm.GetString("IDS_EDITOR_CLEARSORT");
			if (hi.HitInfoType == HitInfoType.Column)
			{
				if (e.Menu.Items.Count > 4)
				{
					e.Menu.Items[0].Caption = rm.GetString("IDS_EDITOR_SORT_ASCENDING");
					e.Menu.Items[1].Caption = rm.GetString("IDS_EDITOR_SORT_DESCENDING");
					e.Menu.Items[2].Caption = rm.GetString("IDS_EDITOR_COLUMN_CHOOSER");
					e.Menu.Items[3].Caption = rm.GetString("IDS_EDITOR_BEST_FIT");
					e.Menu.Items[4].Caption = rm.GetString("IDS_EDITOR_BEST_FIT_ALL_COLUMNS");
				}
				e.Menu.Items[2].Enabled = bEnableColumnCustomizationMenu;
				if (ColumnCustomMenuName != null && ColumnCustomMenuName.Length > 0)
				{
					e.Menu.Items[2].Caption = ColumnCustomMenuName;
				}

				// Styles mode removes items 2, 1 and 0, highest first so the remaining indexes
				// stay valid, which leaves the two best-fit items. Example for a normal column
				// with more than two columns: best fit, best fit all, insert, delete, paste data,
				// paste table, copy table, with group separators before insert and before paste
				// data.
				if (bStylesColumnMenu)
				{
					int newColumn = InvalidColumnIndex;
					if (hi.Column != null)
					{
						newColumn = Columns.IndexOf(hi.Column);
					}
					e.Menu.Items.BeginUpdate();		

					e.Menu.Items.RemoveAt(2);
					e.Menu.Items.RemoveAt(1);
					e.Menu.Items.RemoveAt(0);

					e.Menu.Items[0].BeginGroup = false;
					e.Menu.Items[1].BeginGroup = false;

					// Column 0 is treated as the row-indicator column. It gets only the
					// paste-table and copy-table items.
					if (newColumn == 0)
					{//row indicator column
						string pasteTableItemName = rm.GetString("IDS_PASTE_TABLE");
						string copyTableItemName = rm.GetString("IDS_COPY_TABLE");

						e.Menu.Items.Add(new DXMenuItem(pasteTableItemName, new EventHandler(this.MenuItemPasteTable)));
						e.Menu.Items[2].BeginGroup = true;
						e.Menu.Items.Add(new DXMenuItem(copyTableItemName, new EventHandler(this.MenuItemCopyTable)));
						e.Menu.Items.EndUpdate();
						// Focusing the clicked column matters because the menu item handlers read
						// GetFocusedCol to know which column to act on.
						SetFocusedCol(newColumn);
					}
					else if (newColumn > 0)
					{//normal columns
						string insertColumnItemName = rm.GetString("IDS_INSERT_COLUMN");
						string deleteColumnItemName = rm.GetString("IDS_DELETE_COLUMN");
						string pasteDataItemName = rm.GetString("IDS_PASTE_DATA");
						string pasteTableItemName = rm.GetString("IDS_PASTE_TABLE");
						string copyTableItemName = rm.GetString("IDS_COPY_TABLE");

						e.Menu.Items.Add(new DXMenuItem(insertColumnItemName, new EventHandler(this.MenuItemInsertColumn_Click)));
						e.Menu.Items[2].BeginGroup = true;
						if (Columns.Count > 2)
						{
							e.Menu.Items.Add(new DXMenuItem(deleteColumnItemName, new EventHandler(this.MenuItemDeleteColumn_Click)));
							e.Menu.Items.Add(new DXMenuItem(pasteDataItemName, new EventHandler(this.MenuItemPasteData)));
							e.Menu.Items[4].BeginGroup = true;
						}
						else
						{
							e.Menu.Items.Add(new DXMenuItem(pasteDataItemName, new EventHandler(this.MenuItemPasteData)));
							e.Menu.Items[3].BeginGroup = true;
						}
						e.Menu.Items.Add(new DXMenuItem(pasteTableItemName, new EventHandler(this.MenuItemPasteTable)));
						e.Menu.Items.Add(new DXMenuItem(copyTableItemName, new EventHandler(this.MenuItemCopyTable)));
						e.Menu.Items.EndUpdate();
						SetFocusedCol(newColumn);
					}
					else
					{
                        // No column was hit, so only the removal of the first three items takes
                        // effect before returning.
                        e.Menu.Items.EndUpdate();
					}
					return;
				}
                // Either enables the two sort items from the host flags and appends "clear
                // sorting", or removes both sort items so the column chooser becomes the first
                // item.
                if (bShowSortMenuItems) {
				    e.Menu.Items[0].Enabled = bEnableSortAsendingMenu;
				    e.Menu.Items[1].Enabled = bEnableSortDesendingMenu;
				    e.Menu.Items.Add(new DXMenuItem(clearAllSortCaption, new EventHandler(this.MenuItemClearSorting_Click)));
                } else {
					e.Menu.Items.BeginUpdate();		
					e.Menu.Items.RemoveAt(1);
					e.Menu.Items.RemoveAt(0);
					e.Menu.Items[0].BeginGroup = false;
                    e.Menu.Items.EndUpdate();
                }
			}
			else if (hi.HitInfoType == HitInfoType.ColumnEdge)
			{
				// At a column edge, item 0 is disabled and is the item given ColumnCustomMenuName.
				// "Clear sorting" is appended afterwards.
				if (e.Menu.Items.Count > 4)
				{
					e.Menu.Items[0].Caption = rm.GetString("IDS_EDITOR_SORT_ASCENDING");
					e.Menu.Items[1].Caption = rm.GetString("IDS_EDITOR_SORT_DESCENDING");
					e.Menu.Items[2].Caption = rm.GetString("IDS_EDITOR_COLUMN_CHOOSER");
					e.Menu.Items[3].Caption = rm.GetString("IDS_EDITOR_BEST_FIT");
					e.Menu.Items[4].Caption = rm.GetString("IDS_EDITOR_BEST_FIT_ALL_COLUMNS");
				}
				e.Menu.Items[0].Enabled = false;
				if (ColumnCustomMenuName != null  && ColumnCustomMenuName.Length > 0)
				{
					e.Menu.Items[0].Caption = ColumnCustomMenuName;
				}
				e.Menu.Items.Add(new DXMenuItem(clearAllSortCaption, new EventHandler(this.MenuItemClearSorting_Click)));
			}
		} // TreeControlDotNET_ShowTreeListMenu

		/// <summary>
		/// Removes every column's sort order and forces a relayout so that the original node order
		/// shows again.
		/// </summary>
		void MenuItemClearSorting_Click(Object sender, EventArgs e)
		{
			ClearSorting();
			LayoutChanged();
		} // MenuItemClearSorting_Click

		/// <summary>
		/// The row in the payload is always 0. Only the focused column, set when the menu opened,
		/// carries information.
		/// </summary>
		void MenuItemPasteData(Object sender, EventArgs e)
		{
			try
			{
				int iSelectedCol = GetFocusedCol();
				HandleEvent(Handle, CustomEventType.PasteData, new CellPosition(0, iSelectedCol));
			}
			catch 
			{
			}
		} // MenuItemPasteData

		void MenuItemPasteTable(Object sender, EventArgs e)
		{
			try
			{
				int iSelectedCol = GetFocusedCol();
				HandleEvent(Handle, CustomEventType.PasteTable, new CellPosition(0, iSelectedCol));
			}
			catch 
			{
			}
		} // MenuItemPasteTable

		void MenuItemCopyTable(Object sender, EventArgs e)
		{
			try
			{
				int iSelectedCol = GetFocusedCol();
				HandleEvent(Handle, CustomEventType.CopyTable, new CellPosition(0, iSelectedCol));
			}
			catch 
			{
			}
		} // MenuItemCopyTable

		/// <summary>
		/// Asks the host to insert at the focused column, but not for column 0 and not when only
		/// one column exists. The layout is refreshed either way, so changes the host made during
		/// the event show up.
		/// </summary>
		void MenuItemInsertColumn_Click(Object sender, System.EventArgs e)
		{
			int iSelectedCol = GetFocusedCol();
			if (Columns.Count > 1 && iSelectedCol != 0)
			{
				try
				{
					HandleEvent(Handle, CustomEventType.InsertColumn, new 
						CellPosition(0, iSelectedCol));
				}
				catch 
				{
				}
			}
			LayoutChanged();
		} // MenuItemInsertColumn_Click

		/// <summary>
		/// Requires more than two columns, the same condition the menu uses to offer this item, and
		/// never targets column 0.
		/// </summary>
		void MenuItemDeleteColumn_Click(Object sender, System.EventArgs e)
		{
			int iSelectedCol = GetFocusedCol();
			if ((Columns.Count > 2) && (iSelectedCol != 0))
			{
				try
				{
					HandleEvent(Handle, CustomEventType.DeleteColumn, 
						new CellPosition(0, iSelectedCol));
				}
				catch 
				{
				}
			}
			LayoutChanged();
		} // MenuItemDeleteColumn_Click

		/// <summary>
		/// Reports the dragged node and the proposed effect. The host may change the effect in the
		/// payload, and it is converted back onto e.Effect. If the drag data carries no
		/// CustomTreeListNode, the ID lookup throws inside the try and the effect stays unchanged.
		/// </summary>
		void TreeControlDotNET_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			CustomTreeListNode node = e.Data.GetData(typeof(CustomTreeListNode)) as CustomTreeListNode;
			try
			{
				int customEffects = (int)EnumTypeConverter.GetCustomDragDropEffects(e.Effect);
				HandleEvent(Handle, CustomEventType.DragOver, new MouseDragData(node.Id, e.X, e.Y, e.KeyState, customEffects));
				e.Effect = EnumTypeConverter.GetDragDropEffects((CustomDragDropEffects)customEffects);
			}
            catch 
            {
            }
		} // TreeControlDotNET_DragOver

		/// <summary>
		/// Same exchange as DragOver for the final drop. The effect the host chooses is written
		/// back to e.Effect.
		/// </summary>
		void TreeControlDotNET_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			CustomTreeListNode node = e.Data.GetData(typeof(CustomTreeListNode)) as CustomTreeListNode;
			try
			{
				int customEffects = (int)EnumTypeConverter.GetCustomDragDropEffects(e.Effect);
				HandleEvent(Handle, CustomEventType.DragDrop, new MouseDragData(node.Id, e.X, e.Y, e.KeyState, customEffects));
				e.Effect = EnumTypeConverter.GetDragDropEffects((CustomDragDropEffects)customEffects);

			}
            catch
            {
            }
		} // TreeControlDotNET_DragDrop

		/// <summary>
		/// Tears down the column customization form when the window handle goes away, so the form
		/// does not outlive its owner window.
		/// </summary>
		void TreeControlDotNET_HandleDestroyed(object sender, System.EventArgs e)
		{
			DestroyCustomization();
		} // TreeControlDotNET_HandleDestroyed

		void TreeControlDotNET_Paint(object sender, System.Windows.Forms.PaintEventArgs ev)
		{} // TreeControlDotNET_Paint

	    /// <summary>
	    /// Hides tooltips for cells of this control. Any other tooltip goes through unchanged.
	    /// </summary>
	    void ToolTipController_BeforeShow(object sender, DevExpress.Utils.ToolTipControllerShowEventArgs e)
		{
	     	if(e.SelectedControl is TreeControlDotNET && e.SelectedObject is TreeListCellToolTipInfo)
				e.Show = false;
		} // ToolTipController_BeforeShow

		/// <summary>
		/// Fires whenever the top visible node changes, whether by scrollbar, keyboard or code, and
		/// is reported as a vertical scrollbar drag.
		/// </summary>
		void TreeControlDotNET_TopVisibleNodeIndexChanged(object sender, EventArgs e)
		{
			try
			{
				HandleEvent(Handle, CustomEventType.VScrollbarDrag, EventArgs.Empty);
			}
            catch
            {
            }
		} // TreeControlDotNET_TopVisibleNodeIndexChanged

		void TreeControlDotNET_LeftCoordChanged(object sender, EventArgs e)
		{
			try
			{
                HandleEvent(Handle, CustomEventType.HScrollbarDrag, EventArgs.Empty);
			}
            catch
            {
            }
		} // TreeControlDotNET_LeftCoordChanged

		/// <summary>
		/// Uses the live cursor position rather than the event, so with auto-expand off any
		/// expansion is blocked while the cursor is over a cell, even one triggered from the
		/// keyboard. Clicks on the expand button are not Cell hits and still work.
		/// </summary>
		void TreeControlDotNET_BeforeExpand( object sender, DevExpress.XtraTreeList.BeforeExpandEventArgs e)
		{
			TreeListHitInfo hi = CalcHitInfo(new Point(GetMousePointX(), GetMousePointY()));
			if (!m_bAutoExpand && hi.HitInfoType == HitInfoType.Cell)
			{
				e.CanExpand = false;
			}
		}

		void TreeControlDotNET_BeforeCollapse( object sender, DevExpress.XtraTreeList.BeforeCollapseEventArgs e)
		{
			TreeListHitInfo hi = CalcHitInfo(new Point(GetMousePointX(), GetMousePointY()));
			if (!m_bAutoExpand && hi.HitInfoType == HitInfoType.Cell)
			{
				e.CanCollapse = false;
			}
		}

		void TreeControlDotNET_ColumnWidthChanged(object sender, DevExpress.XtraTreeList.ColumnChangedEventArgs e)
		{
			try
			{
				HandleEvent(Handle, CustomEventType.ColumnWidthChanged, EventArgs.Empty);
			}
            catch
            {
            }
		} // TreeControlDotNET_ColumnWidthChanged

		/// <summary>
		/// Stored on the cell's own style. CustomDrawNodeCell then draws that cell's text
		/// underlined, offset 20 px.
		/// </summary>
		public void SetFontUnderLine(int row, int col, bool underline)
		{
			CellStyle style = GetCellStyle(row, col);
			if (style != null)
			{
				style.SetFontUnderLine(underline);
			}
		} // SetFontUnderLine

		/// <summary>
		/// Stored on the cell style. It is drawn only on the picture path, so the cell also needs a
		/// picture, inherited or its own.
		/// </summary>
		public void SetCellStateImage(int row, int col, int ID_ImageState)
		{
			CellStyle style = GetCellStyle(row, col);
			if (style != null)
			{
				style.SetStateImage(ID_ImageState);
			}
		} // SetCellStateImage

		/// <summary>
		/// One-way switch with no way to turn it off again.
		/// </summary>
		public void SetAlwaysCustomDrawNodeCell()
		{
			bAlwaysCustomDrawNodeCell = true;
		} // SetAlwaysCustomDrawNodeCell

		/// <summary>
		/// The int is cast straight to the library's LineStyle.
		/// </summary>
		public void SetTreeLineStyle(int iStyle)
		{
			TreeLineStyle = (LineStyle)iStyle;
		} // SetTreeLineStyle
		#endregion

		#region ITreeControlDotNET Members
		/// <summary>
		/// Explicit interface implementation, reachable only through ITreeControlDotNET, that
		/// forwards to the TreeList's own ClearNodes. FullExpand below follows the same pattern.
		/// </summary>
		void ITreeControlDotNET.ClearNodes()
		{
			ClearNodes();
		} // ITreeControlDotNET.ClearNodes

		void ITreeControlDotNET.FullExpand()
		{
			FullExpand();
		} // ITreeControlDotNET.FullExpand
		#endregion
	}
}

#pragma warning restore 618
