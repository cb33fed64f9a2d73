/*
 * Checks what the tree list draws and what it sends in response to window input: hosting and
 * visibility, held-back drawing, cell and header styles, pictures, mouse and drag input, column
 * sizing and scrolling, header context menus, the column chooser and view options. Drawing checks
 * render the control with Hosted.Draw and read pixels: Back samples a cell's background near its
 * right edge, and Ink counts dark pixels and finds the leftmost one, so a style is judged by
 * colour, by more ink than a plain cell, or by text starting further right. Input arrives as raw
 * mouse messages or through the protected drag handlers, and results are read from the messages
 * the host recorded.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CustomTreeListLib;
using DevExpress.Utils.Menu;
using Xunit;

public class ViewTests
{
	/// <summary>
	/// Expected colours as ARGB; a host colour such as 0x0000FF is drawn as Red because its low
	/// byte holds red.
	/// </summary>
	static readonly int Red = Color.Red.ToArgb(), Green = Color.Lime.ToArgb(), Blue = Color.Blue.ToArgb();

	[Fact]
	public void TheControlIsHostedShownAndHidden()
	{
		using (Hosted h = new Hosted(1, 300, 200))
		{
			ITreeControlDotNET t = h.Tree;
			h.Form.Show();
			// After SetParent the control sits in the form, and GetHandle is the control's own
			// window handle.
			Assert.Same(h.Form, h.Control.Parent);
			Assert.Equal(h.Control.Handle, t.GetHandle());
			Assert.True(h.Control.Visible);
			t.HideControl();
			Assert.False(h.Control.Visible);
			t.ShowControl();
			Assert.True(h.Control.Visible);
			Rect bounds = t.GetBounds();
			Assert.Equal(new[] { 0, 0, 300, 200 }, new[] { bounds.X, bounds.Y, bounds.Width, bounds.Height });
			// The default header height of 35 and row height of 25 are what the layout numbers in
			// the other tests rest on.
			Assert.Equal(35, t.GetColumnHeaderHeight());
			Assert.Equal(25, t.GetCellBounds(t.AddNode("a", -1), 0).Height);
			t.InitControl();
			// After InitControl a single mouse move still yields exactly one MouseMove message, so
			// it is not sent twice.
			h.Mouse(Hosted.WM_MOUSEMOVE, new Point(5, 5));
			Assert.Single(h.Sent<MousePositionData>(CustomEventType.MouseMove));
		}
	}

	[Fact]
	public void ReDrawFalseHoldsDrawingBack()
	{
		using (Hosted h = new Hosted(1))
		{
			ITreeControlDotNET t = h.Tree;
			int row = t.AddNode("a", -1);
			// With ReDraw(false) a row colour change does not reach a rendered bitmap;
			// ReDraw(true) lets it show.
			t.ReDraw(false);
			t.SetRowBackColor(row, 0x0000FF);
			Assert.NotEqual(Red, Hosted.Back(h.Draw(), t.GetCellBounds(row, 0)).ToArgb());
			t.ReDraw(true);
			Assert.Equal(Red, Hosted.Back(h.Draw(), t.GetCellBounds(row, 0)).ToArgb());
		}
	}

	[Fact]
	public void RowCellAndColumnStylesCombineInWhatACellIsDrawnWith()
	{
		using (Hosted h = new Hosted(2, 400, 400))
		{
			ITreeControlDotNET t = h.Tree;
			// Nine rows of "x;MMMM", except row 4 with two empty cells, each given one style
			// below; row 3 stays plain and is the reference for the ink counts.
			for (int i = 0; i < 9; i++) t.AddNode(i == 4 ? ";" : "x;MMMM", -1);
			t.SetRowBackColor(0, 0x0000FF);
			// The cell colour overrides the row colour for cell 1, while cell 0 keeps the row's
			// red.
			t.SetCellBackColor(0, 1, 0x00FF00);
			// Row foreground 0xFF0000 draws blue text, found below as a pixel with high blue and
			// low green across the cell at y + 12.
			t.SetRowForeColor(0, 0xFF0000);
			// Row 1's selected back colour 0xFF0000 is drawn as blue once the row is selected.
			t.SetRowSelectedBackColor(1, 0xFF0000);
			t.SelectNode(1, true);
			t.SetRowFontBold(2, true);
			t.SetRowShadeStyle(4, true);
			t.SetFontUnderLine(5, 1, true);
			t.SetCellAlignCenter(6, 1);
			t.SetCellFontName(7, 1, "DejaVu Sans");
			t.SetCellFontSize(7, 1, 14);
			t.SetRowFontName(8, "DejaVu Sans");
			t.SetRowFontSize(8, 14);
			t.SetRowFontGdiCharSet(8, 1);
			Bitmap b = h.Draw();
			Func<int, Rect> cell = row => t.GetCellBounds(row, 1);
			Assert.Equal(Red, Hosted.Back(b, t.GetCellBounds(0, 0)).ToArgb());
			Assert.Equal(Green, Hosted.Back(b, cell(0)).ToArgb());
			Assert.Contains(Enumerable.Range(cell(0).X, cell(0).Width), x => b.GetPixel(x, cell(0).Y + 12).B > 200 && b.GetPixel(x, cell(0).Y + 12).G < 100);
			Assert.Equal(Blue, Hosted.Back(b, cell(1)).ToArgb());
			var plain = Hosted.Ink(b, cell(3));
			Assert.True(Hosted.Ink(b, cell(2)).count > plain.count * 1.2, "bold");
			// The shade style leaves dark pixels in both cells of row 4 though they hold no text.
			Assert.True(Hosted.Ink(b, cell(4)).count > 0 && Hosted.Ink(b, t.GetCellBounds(4, 0)).count > 0, "shade");
			Assert.True(Hosted.Ink(b, cell(5)).count > plain.count + 20, "underline");
			// Centred text starts more than 40 pixels right of where the plain cell's text starts.
			Assert.True(Hosted.Ink(b, cell(6)).left > plain.left + 40, "centred");
			Assert.True(Hosted.Ink(b, cell(7)).count > plain.count * 1.5, "cell font");
			Assert.True(Hosted.Ink(b, cell(8)).count > plain.count * 1.5, "row font");
			// The new row height shows in the bounds without another draw.
			t.SetRowHeight(30);
			Assert.Equal(30, cell(0).Height);
		}
	}

	[Fact]
	public void HeaderStylesAreDrawn()
	{
		using (Hosted h = new Hosted(3))
		{
			ITreeControlDotNET t = h.Tree;
			t.AddNode("a;b;c", -1);
			t.SetColumnHeaderBackColor(1, 0x00FF00);
			t.SetColumnHeaderForeColor(1, 0x000080);
			t.SetColumnHeaderAlignCenter(1);
			t.SetColumnHeaderFontName(2, "DejaVu Sans");
			t.SetColumnHeaderFontSize(2, 16);
			t.SetColumnHeaderFontGdiCharSet(2, 1);
			Bitmap b = h.Draw();
			// Each header rectangle takes the column's cell x and width with y = 2 and height 31,
			// inside the 35-pixel header.
			Func<int, Rect> header = col => { Rect r = t.GetCellBounds(0, col); r.Y = 2; r.Height = 31; return r; };
			Assert.Equal(Green, Hosted.Back(b, header(1)).ToArgb());
			// Centring is measured as the text's offset from its header's left edge, against
			// column 2, which is not centred; the 16-point header font shows as at least half
			// again as much ink.
			Assert.True(Hosted.Ink(b, header(1)).left - header(1).X > Hosted.Ink(b, header(2)).left - header(2).X + 20, "centred");
			Assert.True(Hosted.Ink(b, header(2)).count > Hosted.Ink(b, header(1)).count * 1.5, "font");
		}
	}

	[Fact]
	public void CellsAndHeadersWithPicturesAreDrawn()
	{
		using (Hosted h = new Hosted(2))
		{
			ITreeControlDotNET t = h.Tree;
			int row = t.AddNode("a;MMMM", -1);
			t.SetCellPicture(row, 1, 1);
			t.SetCellStateImage(row, 1, 2);
			t.SetColPicHCenter(1, true);
			t.SetColumnHeaderPicture(1, 3);
			t.SetNodeTag(row, "host's");
			Assert.True(Hosted.Ink(h.Draw(), t.GetCellBounds(row, 1)).count > 0);
			// The node tag set by the host comes back as the same string.
			Assert.Equal("host's", t.GetNodeTag(row));
			_CellInfo cell = new _CellInfo { value = "b", ForeColor = -1, BackColor = -1, nPic = -1 };
			// GetPictureBounds gives zero width for this row, whose one cell has nPic -1, and for
			// the unknown id 99.
			int tagged = t.AddNodeEx(new _RowInfo { iNodeTag = (IntPtr)5, CellinfoArray = new[] { cell } }, -1);
			Assert.Equal(0, t.GetPictureBounds(tagged).Width);
			Assert.Equal(0, t.GetPictureBounds(99).Width);
		}
	}

	[Fact]
	public void MouseInputIsSentToTheHost()
	{
		using (Hosted h = new Hosted(2))
		{
			ITreeControlDotNET t = h.Tree;
			t.AddNode("a;b", -1);
			int row = t.AddNode("c;d", -1);
			Point cell = h.CellCenter(row, 1);
			h.Mouse(Hosted.WM_MOUSEMOVE, cell);
			Assert.Equal(cell.X, h.Sent<MousePositionData>(CustomEventType.MouseMove).Last().x);
			// A click sends MouseDown with the left button, a Click naming the row and column, and
			// MouseUp, and focuses the row; this first click opens no editor.
			h.Click(cell);
			Assert.Equal(CustomMouseButtons.Left, h.Sent<MouseButtonData>(CustomEventType.MouseDown).Single().button);
			Assert.Equal(new[] { row, 1 }, h.Sent<CellPosition>(CustomEventType.Click).Select(c => new[] { c.row, c.col }).Single());
			Assert.Single(h.Sent<MouseButtonData>(CustomEventType.MouseUp));
			Assert.Equal(row, t.GetFocusedRow());
			Assert.Empty(h.Sent<CellPosition>(CustomEventType.ShowingEditor));

			// A press on the now focused cell followed by a double-click message opens the editor
			// and sends one CellLeftMouseDoubleClick with the cell and the point.
			h.Mouse(Hosted.WM_LBUTTONDOWN, cell, 1);
			h.Mouse(Hosted.WM_LBUTTONUP, cell);
			h.Mouse(Hosted.WM_LBUTTONDBLCLK, cell, 1);
			h.Mouse(Hosted.WM_LBUTTONUP, cell);
			Assert.Equal(row, h.Sent<CellPosition>(CustomEventType.ShowingEditor).First().row);
			CellLeftDoubleClickData twice = h.Sent<CellLeftDoubleClickData>(CustomEventType.CellLeftMouseDoubleClick).Single();
			Assert.Equal(new[] { row, 1, cell.X, cell.Y }, new[] { twice.row, twice.col, twice.x, twice.y });

			// A right click sends CellRightMouse with cell, point and the right button.
			h.Click(cell, true);
			CellRightClickData right = h.Sent<CellRightClickData>(CustomEventType.CellRightMouse).Single();
			Assert.Equal(new[] { row, 1, cell.X, cell.Y }, new[] { right.row, right.col, right.x, right.y });
			Assert.Equal(CustomMouseButtons.Right, right.button);

			// The clicks on cells sent no MouseClick; one at y = 250, below the rows that end at
			// 85, sends exactly one.
			Assert.Empty(h.Sent<MousePositionData>(CustomEventType.MouseClick));
			h.Click(new Point(200, 250));
			Assert.Equal(250, h.Sent<MousePositionData>(CustomEventType.MouseClick).Single().y);

			// With Editable off, a further click on the focused cell opens no editor.
			t.SetBehaviorOptions((int)CustomBehaviorOptionsFlags.Editable, false);
			int editors = h.Sent<CellPosition>(CustomEventType.ShowingEditor).Count;
			h.Click(cell);
			Assert.Equal(editors, h.Sent<CellPosition>(CustomEventType.ShowingEditor).Count);
		}
	}

	[Fact]
	public void ColumnSizingAndScrollingAreSent()
	{
		using (Hosted h = new Hosted(2))
		{
			ITreeControlDotNET t = h.Tree;
			int row = t.AddNode("a;b", -1);
			Rect first = t.GetCellBounds(row, 1);
			// Pressing 2 pixels inside column 1's right edge at header height and dragging 40
			// pixels left with the button flag set narrows the column by more than 30 and sends
			// ColumnWidthChanged.
			int edge = first.X + first.Width - 2;
			h.Mouse(Hosted.WM_LBUTTONDOWN, new Point(edge, 10), 1);
			h.Mouse(Hosted.WM_MOUSEMOVE, new Point(edge - 40, 10), 1);
			h.Mouse(Hosted.WM_LBUTTONUP, new Point(edge - 40, 10));
			Assert.NotEmpty(h.Sent<EventArgs>(CustomEventType.ColumnWidthChanged));
			Assert.True(t.GetCellBounds(row, 1).Width < first.Width - 30);

			// With auto width off, a 600-pixel column 0 overflows the 400-pixel control, so a
			// horizontal scroll bar is there; setting it to 50 sends one HScrollbarDrag and shifts
			// the cells 50 pixels left.
			t.DisableColumnAutoWidth(true);
			t.SetColumnWidth(0, 600);
			HScrollBar bar = h.Control.Controls.OfType<HScrollBar>().Single();
			int x = t.GetCellBounds(row, 1).X;
			bar.Value = 50;
			Assert.Single(h.Sent<EventArgs>(CustomEventType.HScrollbarDrag));
			Assert.Equal(x - 50, t.GetCellBounds(row, 1).X);
		}
	}

	[Fact]
	public void DraggedNodesAreSentToTheHost()
	{
		using (Hosted h = new Hosted(1))
		{
			ITreeControlDotNET t = h.Tree;
			t.AddNode("a", -1);
			int row = t.AddNode("b", -1);
			t.SetBehaviorOptions((int)CustomBehaviorOptionsFlags.DragNodes, true);
			// With DragNodes on, the drag data is the tree's own node for row, offered as Move or
			// Copy at point 10, 20; it is run through OnDragOver and then OnDragDrop.
			DragEventArgs e = new DragEventArgs(new DataObject(h.TreeList.FindNodeByID(row)), 0, 10, 20, DragDropEffects.Move | DragDropEffects.Copy, DragDropEffects.None);
			foreach (string handler in new[] { "OnDragOver", "OnDragDrop" })
			{
				typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(h.Control, new object[] { e });
			}
			MouseDragData over = h.Sent<MouseDragData>(CustomEventType.DragOver).Single();
			// Both messages carry the node id and point, the offered effects come back as Move
			// only, and Move is also set on the args.
			Assert.Equal(new[] { row, 10, 20, (int)CustomDragDropEffects.Move }, new[] { over.nodeId, over.x, over.y, over.effects });
			Assert.Equal(row, h.Sent<MouseDragData>(CustomEventType.DragDrop).Single().nodeId);
			Assert.Equal(DragDropEffects.Move, e.Effect);
		}
	}

	/// <summary>
	/// Right-clicks a point and returns the menu caught from ShowTreeListMenu, or null if none is
	/// shown; the handler is removed again so later calls see only their own menu.
	/// </summary>
	static DXSubMenuItem RightClick(Hosted h, Point point)
	{
		DXSubMenuItem menu = null;
		DevExpress.XtraTreeList.TreeListMenuEventHandler keep = (sender, e) => menu = e.Menu;
		h.TreeList.ShowTreeListMenu += keep;
		h.Click(point, true);
		h.TreeList.ShowTreeListMenu -= keep;
		return menu;
	}

	static string[] Captions(DXSubMenuItem menu)
	{
		return menu.Items.Cast<DXMenuItem>().Select(i => i.Caption).ToArray();
	}

	[Fact]
	public void TheHeaderMenuTakesTheResourcesAndTheHostsSettings()
	{
		using (Hosted h = new Hosted(2))
		{
			ITreeControlDotNET t = h.Tree;
			t.AddNode("b;1", -1);
			t.AddNode("a;2", -1);
			Point header = new Point(h.CellCenter(0, 1).X, 10);
			DXSubMenuItem menu = RightClick(h, header);
			// The default header menu has six items, with Column Chooser disabled until
			// customization is enabled.
			Assert.Equal(new[] { "Sort Ascending", "Sort Descending", "Column Chooser", "Best Fit", "Best Fit (all columns)", "Clear Sorting" }, Captions(menu));
			Assert.False(menu.Items[2].Enabled);

			// Enabling customization, renaming it and turning off both sort items keeps the item
			// positions but changes the caption and enabled state.
			t.EnableColumnCustomizationMenu(true);
			t.SetColumnCustomMenuName("Pick columns");
			t.EnableSortAsendingMenu(false);
			t.EnableSortDesndingMenu(false);
			menu = RightClick(h, header);
			Assert.Equal("Pick columns", menu.Items[2].Caption);
			Assert.True(menu.Items[2].Enabled);
			Assert.False(menu.Items[0].Enabled || menu.Items[1].Enabled);
			t.SortColumn(0, true);
			// Clear Sorting, item 5, undoes the sort by column 0 and returns id 0 to position 0.
			menu.Items[5].PerformClick();
			Assert.Equal(0, t.GetNodeIndexById(0));

			Rect first = t.GetCellBounds(0, 1);
			// A right click on column 1's border gives a shorter menu without the sort items and
			// single-column best fit, with its first item disabled.
			menu = RightClick(h, new Point(first.X + first.Width - 2, 10));
			Assert.Equal(new[] { "Pick columns", "Best Fit (all columns)", "Clear Sorting" }, Captions(menu));
			Assert.False(menu.Items[0].Enabled);

			// Hiding the sort items drops both sort entries and Clear Sorting from the header
			// menu.
			t.ShowContextMenuSortItems(false);
			Assert.Equal(new[] { "Pick columns", "Best Fit", "Best Fit (all columns)" }, Captions(RightClick(h, header)));
		}
	}

	[Fact]
	public void TheStylesHeaderMenuSendsTableAndColumnCommands()
	{
		using (Hosted h = new Hosted(3))
		{
			ITreeControlDotNET t = h.Tree;
			t.AddNode("a;b;c", -1);
			// With the styles column menu, column 1's header menu adds column and table commands
			// after the two best-fit items; clicking each sends its message with a CellPosition
			// naming column 1, in menu order.
			t.SetStylesColumnMenu(true);
			DXSubMenuItem menu = RightClick(h, new Point(h.CellCenter(0, 1).X, 10));
			Assert.Equal(new[] { "Best Fit", "Best Fit (all columns)", "Insert Column", "Delete Column", "Paste Data", "Paste Table", "Copy Table" }, Captions(menu));
			foreach (DXMenuItem item in menu.Items.Cast<DXMenuItem>().Skip(2)) item.PerformClick();
			Assert.Equal(new[] { CustomEventType.InsertColumn, CustomEventType.DeleteColumn, CustomEventType.PasteData, CustomEventType.PasteTable, CustomEventType.CopyTable },
				h.Messages.Where(m => m.Value is CellPosition && ((CellPosition)m.Value).col == 1).Select(m => m.Key).ToArray());

			// Column 0's menu has only the table commands, without insert, delete and paste data.
			menu = RightClick(h, new Point(h.CellCenter(0, 0).X, 10));
			Assert.Equal(new[] { "Best Fit", "Best Fit (all columns)", "Paste Table", "Copy Table" }, Captions(menu));
		}
	}

	[Fact]
	public void TheColumnChooserOpensWithItsTitle()
	{
		// Declared outside the using so that, after disposal, the test can check the chooser form
		// was disposed with the host.
		Form chooser;
		using (Hosted h = new Hosted(2))
		{
			ITreeControlDotNET t = h.Tree;
			t.AddColumn("h", "fh", "Hidden", false, false, ColumnEditType.eTextEdit, true);
			t.AddNode("a;b;c", -1);
			t.SetColumnCustomFormName("Pick");
			t.EnableColumnCustomizationMenu(true);
			// Item 2 of the header menu opens the chooser, titled with the name set above;
			// CreateColumnCustomization then reuses that same form.
			RightClick(h, new Point(h.CellCenter(0, 1).X, 10)).Items[2].PerformClick();
			chooser = h.TreeList.CustomizationForm;
			Assert.Equal("Pick", chooser.Text);
			Assert.True(chooser.Visible);
			t.CreateColumnCustomization();
			Assert.Same(chooser, h.TreeList.CustomizationForm);
		}
		Assert.True(chooser.IsDisposed);
	}

	[Fact]
	public void ViewOptionsChangeTheLayout()
	{
		using (Hosted h = new Hosted(1))
		{
			ITreeControlDotNET t = h.Tree;
			int row = t.AddNode("MMMM", -1);
			// Ink's leftmost dark pixel marks where the text starts; a 40-pixel text indent moves
			// it more than 35 pixels right.
			int left = Hosted.Ink(h.Draw(), t.GetCellBounds(row, 0)).left;
			t.SetColumnTextIndent(0, 40);
			t.SetColumnImageIndent(0, 4);
			t.SetAlwaysCustomDrawNodeCell();
			Assert.True(Hosted.Ink(h.Draw(), t.GetCellBounds(row, 0)).left > left + 35);

			Rect cell = t.GetCellBounds(row, 0);
			// Hiding the header row and the row indicator moves the cell to y = 0 and 14 pixels
			// left.
			t.SetViewOptions((int)CustomViewOptionsFlags.ShowColumns, false);
			t.ShowRowIndicator(false);
			Assert.Equal(new[] { cell.X - 14, 0 }, new[] { t.GetCellBounds(row, 0).X, t.GetCellBounds(row, 0).Y });

			// Empty space below the rows is drawn in the window colour until
			// MakeEmptySpaceTransparent, after which it takes the control's back colour.
			Assert.Equal(SystemColors.Window.ToArgb(), h.Draw().GetPixel(200, 250).ToArgb());
			t.MakeEmptySpaceTransparent(true);
			Assert.Equal(h.Control.BackColor.ToArgb(), h.Draw().GetPixel(200, 250).ToArgb());
			t.SetLookStyle((int)CustomControlStyle.Style3D);
			t.SetTreeLineStyle(1);
		}
	}
}
