/*
 * Exercises the data side of a tree list built through the Hosted helper: columns, rows and their
 * parent links, cell values and tags, key lookup, selection, focus, visibility, scrolling, hit
 * testing, sorting, text export and the events sent to the host. Each test makes its own Hosted,
 * which adds the asked number of columns and sets ";" as the delimiter, so a string such as
 * "x;y;z" fills one cell per column in order. AddNode returns the row id, which the tests then
 * check against levels, sibling links, indices and the messages recorded by Hosted.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using CustomTreeListLib;
using Xunit;

public class DataTests
{
	[Fact]
	public void ColumnsAreAddedShownHiddenAndRemoved()
	{
		using (Hosted h = new Hosted())
		{
			ITreeControlDotNET t = h.Tree;
			// AddColumn returns the new column's index, counting from 0; column b is added with
			// false in the fourth place and is left out of the visible count checked below.
			Assert.Equal(0, t.AddColumn("a", "fa", "A", true, false, ColumnEditType.eTextEdit, true));
			Assert.Equal(1, t.AddColumn("b", "fb", "B", false, true, ColumnEditType.eMemoEdit, false));
			Assert.Equal(2, t.AddColumn("c", "fc", "C", true, false, ColumnEditType.eTextEdit, true));
			Assert.Equal(3, t.GetColumnCount());
			Assert.Equal(2, t.GetVisibleColumnCount());
			// The hidden column b has visible index -1, so c moves up to visible index 1; stepping
			// from a to the next visible column jumps to 2, and asking for the next visible column
			// after hidden b gives -1.
			Assert.Equal(-1, t.GetColumnVisibleIndex(1));
			Assert.Equal(1, t.GetColumnVisibleIndex(2));
			Assert.Equal(2, t.GetNextVisibleColumnIndex(0));
			Assert.Equal(0, t.GetPreVisibleColumnIndex(2));
			Assert.Equal(-1, t.GetNextVisibleColumnIndex(1));

			// Showing b at visible position 0 pushes a and c one place right, to 1 and 2.
			t.SetColumnVisibleIndex(1, 0);
			Assert.Equal(new[] { 1, 0, 2 }, new[] { 0, 1, 2 }.Select(t.GetColumnVisibleIndex).ToArray());

			t.SetColumnCaption(2, "Third");
			Assert.Equal("Third", t.GetColumnCaption(2));
			// An out-of-range column index gives null for the caption rather than throwing.
			Assert.Null(t.GetColumnCaption(9));
			t.SetColumnTag(0, 42);
			Assert.Equal(42, t.GetColumnTag(0));
			t.SetColumnHeaderHeight(40);
			Assert.Equal(40, t.GetColumnHeaderHeight());
			t.SetColumnFixedLeft(0, true);

			// With auto width off, the width set on column c stays 123 and is the width of that
			// column's cell bounds in a row.
			t.DisableColumnAutoWidth(true);
			t.SetColumnWidth(2, 123);
			Assert.Equal(123, t.GetColumnWidth(2));
			int row = t.AddNode("x;y;z", -1);
			Assert.Equal(123, t.GetCellBounds(row, 2).Width);

			t.SetCellTag(row, 2, 7);
			// Removing column 0 shifts the later columns down by one, so the value "z" and tag 7
			// of old column 2 are now read at index 1.
			t.RemoveColumn(0);
			Assert.Equal(2, t.GetColumnCount());
			Assert.Equal("z", t.GetCellValue(row, 1));
			Assert.Equal(7, t.GetCellTag(row, 1));
			t.ClearColumns();
			Assert.Equal(0, t.GetColumnCount());
			Assert.Equal(0, t.GetVisibleColumnCount());
		}
	}

	[Fact]
	public void RowsFormAHierarchy()
	{
		// Two columns, so each AddNode string below carries two cells.
		using (Hosted h = new Hosted(2))
		{
			ITreeControlDotNET t = h.Tree;
			int root = t.AddNode("r;1", -1);
			int first = t.AddNode("a;2", root);
			int second = t.AddNode("b;3", root);
			int grandChild = t.AddNode("c;4", second);
			// AddNodeEx takes a row record with one _CellInfo per column; its iNodeTag is what
			// GetNodeTag returns for the new row.
			_RowInfo info = new _RowInfo
			{
				RowFont = "Arial", RowFontSize = 11, iNodeTag = new IntPtr(99),
				CellinfoArray = new[]
				{
					new _CellInfo { value = "d", ForeColor = -1, BackColor = 0x00FF00, nPic = -1 },
					new _CellInfo { value = "5", ForeColor = -1, BackColor = -1, nPic = -1, DisplayText = "five" },
				},
			};
			int ex = t.AddNodeEx(info, root);
			// A default _RowInfo is refused with -1 and adds no node, as the count of 5 below
			// shows.
			Assert.Equal(-1, t.AddNodeEx(new _RowInfo(), root));

			Assert.Equal(5, t.GetNodeCount());
			// Levels count from 0 at a top-level node; grandChild is two levels below root.
			Assert.Equal(new[] { 0, 1, 1, 2, 1 }, new[] { root, first, second, grandChild, ex }.Select(t.GetNodeLevel).ToArray());
			Assert.Equal(second, t.GetParentNodeId(grandChild));
			Assert.Equal(-1, t.GetParentNodeId(root));
			// Siblings follow insertion order under one parent (first, second, ex), and the last
			// child gives -1 for its next sibling.
			Assert.Equal(second, t.GetNextSibling(first));
			Assert.Equal(ex, t.GetNextSibling(second));
			Assert.Equal(-1, t.GetNextSibling(ex));
			// GetNodeIndexById gives the position among siblings, so ex, the third child of root,
			// is at 2.
			Assert.Equal(2, t.GetNodeIndexById(ex));
			// The stored value is "5", not the DisplayText "five".
			Assert.Equal("5", t.GetCellValue(ex, 1));
			Assert.Equal(new IntPtr(99), t.GetNodeTag(ex));
			Assert.Equal("c", t.GetCellValue(grandChild, 0));
			// With auto expand on, all five nodes count as visible, the nested ones included.
			t.SetAutoExpand(true);
			Assert.Equal(5, t.GetVisibleNodesCount());
		}
	}

	[Fact]
	public void CellDataTagsAndKeys()
	{
		using (Hosted h = new Hosted(2))
		{
			ITreeControlDotNET t = h.Tree;
			t.AddNode("k1;a", -1);
			int row = t.AddNode("k2;b", -1);
			t.SetCellValue(row, 1, "changed");
			Assert.Equal("changed", t.GetCellValue(row, 1));
			// A column past the end gives null instead of a value.
			Assert.Null(t.GetCellValue(row, 5));
			t.SetCellDisplayText(row, 1, "shown");
			// Setting display text leaves the stored value unchanged.
			Assert.Equal("changed", t.GetCellValue(row, 1));
			t.SetCellTag(row, 0, 5);
			Assert.Equal(5, t.GetCellTag(row, 0));
			// Cell tags default to 0 and node tags to IntPtr.Zero; SetNodeTag accepts any object,
			// here a string.
			Assert.Equal(0, t.GetCellTag(row, 1));
			Assert.Equal(IntPtr.Zero, t.GetNodeTag(row));
			t.SetNodeTag(row, "tag");
			Assert.Equal("tag", t.GetNodeTag(row));
			// f0 is column 0's field name from Hosted, so lookup by key matches the first cell: k2
			// finds row, and an unknown key gives -1.
			t.SetKeyFieldName("f0");
			Assert.Equal(row, t.GetNodeIdByKeyValue("k2"));
			Assert.Equal(-1, t.GetNodeIdByKeyValue("k9"));
			// Removing node 0 renumbers the remaining row, so the same key now resolves to id 0.
			t.RemoveNode(0);
			Assert.Equal(0, t.GetNodeIdByKeyValue("k2"));
		}
	}

	[Fact]
	public void RemovingRowsTakesTheirChildrenAndRenumbers()
	{
		using (Hosted h = new Hosted(1))
		{
			ITreeControlDotNET t = h.Tree;
			// Ids here run a = 0, b = 1, b1 = 2, c = 3.
			int a = t.AddNode("a", -1);
			int b = t.AddNode("b", -1);
			t.AddNode("b1", b);
			t.AddNode("c", -1);
			// Removing b also removes its child b1, leaving two nodes, and ids close up: c,
			// formerly 3, is now read as id 1.
			t.RemoveNode(b);
			Assert.Equal(2, t.GetNodeCount());
			Assert.Equal("c", t.GetCellValue(1, 0));
			t.RemoveAllNodes();
			Assert.Equal(0, t.GetNodeCount());

			t.AddNode("x", -1);
			// Parent id 0 nests x1 under x; ClearNodes then removes both and leaves no visible
			// nodes.
			t.AddNode("x1", 0);
			t.ClearNodes();
			Assert.Equal(0, t.GetNodeCount());
			Assert.Equal(0, t.GetVisibleNodesCount());
		}
	}

	[Fact]
	public void SelectingRows()
	{
		using (Hosted h = new Hosted(1))
		{
			ITreeControlDotNET t = h.Tree;
			int root = t.AddNode("r", -1);
			int child = t.AddNode("c", root);
			int grandChild = t.AddNode("g", child);
			int other = t.AddNode("o", -1);
			// Without multi-selection each SelectNode replaces the previous one, so only other
			// stays selected.
			t.SelectNode(root, true);
			t.SelectNode(other, true);
			Assert.Equal(1, t.GetSelectedNodesCount());
			Assert.Equal(other, t.GetSelectedNodeId(0));

			t.SetAllowMultiSelection(true);
			t.SelectNode(root, true);
			// Once multi-selection is on, root joins the existing selection and SelectOffspring
			// adds its child and grandchild; the selected ids come back in the order they were
			// selected.
			t.SelectOffspring(root);
			Assert.Equal(new[] { other, root, child, grandChild }, Enumerable.Range(0, t.GetSelectedNodesCount()).Select(t.GetSelectedNodeId).ToArray());
			t.SelectNode(other, false);
			Assert.False(t.IsSelected(other));
			Assert.True(t.IsSelected(grandChild));
			// An index past the selected count gives -1.
			Assert.Equal(-1, t.GetSelectedNodeId(7));
			t.ClearSelection();
			Assert.Equal(0, t.GetSelectedNodesCount());
		}
	}

	[Fact]
	public void SelectedRowsAreHighlightedUnlessTurnedOff()
	{
		using (Hosted h = new Hosted(1))
		{
			ITreeControlDotNET t = h.Tree;
			int row = t.AddNode("r", -1);
			// 0x0000FF is drawn below as Color.Red, so host colours carry red in the low byte, as
			// in a Windows COLORREF.
			t.SetRowBackColor(row, 0x0000FF);
			t.SelectNode(row, true);
			// While the row is selected and highlighting is on, the system highlight colour is
			// drawn over the row's own colour.
			Color highlighted = Hosted.Back(h.Draw(), t.GetCellBounds(row, 0));
			Assert.Equal(SystemColors.Highlight.ToArgb(), highlighted.ToArgb());
			t.EnableRowSelectHighLight(false);
			Color plain = Hosted.Back(h.Draw(), t.GetCellBounds(row, 0));
			Assert.Equal(Color.Red.ToArgb(), plain.ToArgb());
			int other = t.AddNode("s", -1);
			t.SetCellBackColor(other, 0, 0x00FF00);
			// Focus moves to other, a draw runs, and focus moves back; other's own cell colour
			// 0x00FF00 is then drawn as lime.
			t.SetFocusedRow(other);
			h.Draw();
			t.SetFocusedRow(row);
			Assert.Equal(Color.Lime.ToArgb(), Hosted.Back(h.Draw(), t.GetCellBounds(other, 0)).ToArgb());
		}
	}

	[Fact]
	public void FocusedRowAndColumn()
	{
		using (Hosted h = new Hosted(2))
		{
			ITreeControlDotNET t = h.Tree;
			t.AddNode("a;b", -1);
			int row = t.AddNode("c;d", -1);
			// With no focus set, both getters give -1.
			Assert.Equal(-1, t.GetFocusedRow());
			Assert.Equal(-1, t.GetFocusedCol());
			t.SetFocusedRow(row);
			t.SetFocusedCol(1);
			// An id with no row is ignored and the focused row stays as it was.
			t.SetFocusedRow(9);
			Assert.Equal(row, t.GetFocusedRow());
			Assert.Equal(1, t.GetFocusedCol());
		}
	}

	[Fact]
	public void HiddenAndCollapsedRowsLeaveTheShownOnes()
	{
		using (Hosted h = new Hosted(1))
		{
			ITreeControlDotNET t = h.Tree;
			int root = t.AddNode("r", -1);
			int hidden = t.AddNode("h", root);
			int branch = t.AddNode("b", root);
			int leaf = t.AddNode("l", branch);
			// A hidden row drops out of the visible count, has visible index -1 and is skipped by
			// next and previous visible navigation.
			t.SetRowVisible(hidden, false);
			Assert.False(t.GetRowVisible(hidden));
			Assert.Equal(3, t.GetVisibleNodesCount());
			Assert.Equal(-1, t.GetNodeVisibleIndex(hidden));
			Assert.Equal(branch, t.GetNextVisibleNodeId(root));
			Assert.Equal(root, t.GetPreVisibleNodeId(branch));
			// The last visible node gives itself, not -1, as its next visible node.
			Assert.Equal(leaf, t.GetNextVisibleNodeId(leaf));

			// Clicking branch's expand button collapses it and hides leaf; FullExpandNode shows
			// leaf again at visible index 2 (root, branch, leaf), and showing the hidden row moves
			// it to 3.
			h.Click(h.Button(branch));
			Assert.Equal(2, t.GetVisibleNodesCount());
			Assert.Equal(-1, t.GetNodeVisibleIndex(leaf));
			t.FullExpandNode(branch);
			Assert.Equal(2, t.GetNodeVisibleIndex(leaf));
			t.SetRowVisible(hidden, true);
			Assert.Equal(3, t.GetNodeVisibleIndex(leaf));
		}
	}

	[Fact]
	public void ScrollingMovesTheTopRow()
	{
		// With a 35-pixel header and 25-pixel rows, 120 pixels hold (120 - 35) / 25 = 3 whole rows
		// of the 10, so there is room to scroll.
		using (Hosted h = new Hosted(1, 300, 120))
		{
			ITreeControlDotNET t = h.Tree;
			for (int i = 0; i < 10; i++) t.AddNode("n" + i, -1);
			Assert.Equal(0, t.GetTopVisibleNodeIndex());
			t.SetTopVisibleNodeIndex(4);
			Assert.Equal(4, t.GetTopVisibleNodeIndex());
			// After scrolling, the point just under the header hits row 4, and row 0, now above
			// the top, has zero-height bounds.
			Assert.Equal(4, t.GetRowByPoint(20, t.GetColumnHeaderHeight() + 2));
			Assert.Equal(0, t.GetCellBounds(0, 0).Height);
			// A top index past the end is limited to 9 here, the last row's index.
			t.SetTopVisibleNodeIndex(50);
			Assert.Equal(9, t.GetTopVisibleNodeIndex());
		}
	}

	[Fact]
	public void PointsFindTheirCells()
	{
		using (Hosted h = new Hosted(2))
		{
			ITreeControlDotNET t = h.Tree;
			t.AddNode("a;b", -1);
			int row = t.AddNode("c;d", -1);
			Rect r = t.GetCellBounds(row, 1);
			// Row 1 starts below the 35-pixel header and one 25-pixel row, at y = 60.
			Assert.True(r.Width > 0 && r.Height == 25 && r.Y == 35 + 25);
			Point center = h.CellCenter(row, 1);
			Assert.Equal(row, t.GetRowByPoint(center.X, center.Y));
			Assert.Equal(1, t.GetColByPoint(center.X, center.Y));
			// A point in the header (y = 10) still maps to a column but to no row; y = 250 lies
			// below the two rows, which end at 85, and also gives -1.
			Assert.Equal(1, t.GetColByPoint(center.X, 10));
			Assert.Equal(-1, t.GetRowByPoint(center.X, 10));
			Assert.Equal(-1, t.GetRowByPoint(center.X, 250));
			// An unknown row has empty bounds.
			Assert.Equal(0, t.GetCellBounds(9, 0).Width);
		}
	}

	[Fact]
	public void SortingAsksTheHost()
	{
		using (Hosted h = new Hosted(2))
		{
			ITreeControlDotNET t = h.Tree;
			t.AddNode("b;2", -1);
			t.AddNode("c;1", -1);
			t.AddNode("a;3", -1);
			// Sorting an unknown column fails and returns false.
			Assert.False(t.SortColumn(5, true));
			// Ascending by column 0 turns b, c, a into a, b, c, so ids 0, 1, 2 move to positions
			// 1, 2, 0; the sort sends SortNode messages to the host, the last of which names the
			// order and column.
			Assert.True(t.SortColumn(0, true));
			Assert.Equal(new[] { 1, 2, 0 }, new[] { 0, 1, 2 }.Select(t.GetNodeIndexById).ToArray());
			SortNodeData data = h.Sent<SortNodeData>(CustomEventType.SortNode).Last();
			Assert.Equal((int)CustomSortOrder.Asc, data.sortOrder);
			Assert.Equal(0, data.col);

			// Descending by column 1 (values 2, 1, 3) gives a, b, c again, so positions are
			// unchanged.
			Assert.True(t.SortColumn(1, false));
			Assert.Equal(new[] { 1, 2, 0 }, new[] { 0, 1, 2 }.Select(t.GetNodeIndexById).ToArray());
		}
	}

	[Fact]
	public void AHostComparisonReversesTheOrder()
	{
		using (Hosted h = new Hosted(1))
		{
			ITreeControlDotNET t = h.Tree;
			t.AddNode("b", -1);
			t.AddNode("c", -1);
			t.AddNode("a", -1);
			// The handler negates the result the tree put in SortNodeData and the sort follows
			// what the handler leaves there, so ascending on b, c, a yields c, b, a.
			t.Message += (handle, type, data) =>
			{
				if (type == CustomEventType.SortNode) ((SortNodeData)data).result = -((SortNodeData)data).result;
			};
			t.SortColumn(0, true);
			Assert.Equal(new[] { 1, 0, 2 }, new[] { 0, 1, 2 }.Select(t.GetNodeIndexById).ToArray());
		}
	}

	[Fact]
	public void HeaderClicksSortOnlyWhereSortIsEnabled()
	{
		using (Hosted h = new Hosted(2))
		{
			ITreeControlDotNET t = h.Tree;
			t.AddNode("b;2", -1);
			t.AddNode("a;1", -1);
			t.EnableColumnSort(0, false);
			// y = 10 lies in the header; with sorting off for column 0 the click sends no SortNode
			// message.
			h.Click(new Point(h.CellCenter(0, 0).X, 10));
			Assert.Empty(h.Sent<SortNodeData>(CustomEventType.SortNode));
			t.EnableColumnSort(0, true);
			h.Click(new Point(h.CellCenter(0, 0).X, 10));
			// Once sorting is on, the same click sorts ascending and a, id 1, moves to position 0.
			Assert.Equal(0, t.GetNodeIndexById(1));
		}
	}

	[Fact]
	public void ExportWritesTheShownColumnsOverAReadOnlyFile()
	{
		using (Hosted h = new Hosted(3))
		{
			ITreeControlDotNET t = h.Tree;
			// Visible index -1 hides the middle column, so the export writes only C0 and C2.
			t.SetColumnVisibleIndex(1, -1);
			int root = t.AddNode("a;x;1", -1);
			t.AddNode("b;y;", root);
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
			try
			{
				t.ExportDataToTxt(file);
				// Columns are tab separated and lines joined with CRLF, the caption line first and
				// no break after the last row; the empty third cell of b leaves nothing after its
				// tab.
				Assert.Equal("C0\tC2\r\na\t1\r\nb\t", File.ReadAllText(file));
				// The written file is marked read-only, yet the second export still replaces it
				// with the changed value.
				Assert.True((File.GetAttributes(file) & FileAttributes.ReadOnly) != 0);
				t.SetCellValue(root, 2, "2");
				t.ExportDataToTxt(file);
				Assert.Equal("C0\tC2\r\na\t2\r\nb\t", File.ReadAllText(file));
			}
			finally
			{
				// The read-only flag is cleared first so the temp file can be deleted.
				File.SetAttributes(file, FileAttributes.Normal);
				File.Delete(file);
			}
		}
	}

	[Fact]
	public void StateChangesAreSentToTheHost()
	{
		using (Hosted h = new Hosted(1, 300, 100))
		{
			ITreeControlDotNET t = h.Tree;
			int root = t.AddNode("r", -1);
			// A lone root sends no AfterExpand; adding its first child sends exactly one, for
			// root.
			Assert.Empty(h.Sent<ExpandCollapseData>(CustomEventType.AfterExpand));
			int child = t.AddNode("c", root);
			Assert.Equal(root, h.Sent<ExpandCollapseData>(CustomEventType.AfterExpand).Single().nodeId);
			t.AddNode("d", child);
			h.Click(h.Button(root));
			Assert.Equal(root, h.Sent<ExpandCollapseData>(CustomEventType.AfterCollapse).Single().nodeId);

			t.SetCellValue(root, 0, "new");
			// Setting the same value twice sends CellValueChanged only once.
			t.SetCellValue(root, 0, "new");
			CellPosition changed = h.Sent<CellPosition>(CustomEventType.CellValueChanged).Single();
			Assert.Equal(root, changed.row);
			Assert.Equal(0, changed.col);

			t.SetColumnWidth(0, 200);
			Assert.Single(h.Sent<EventArgs>(CustomEventType.ColumnWidthChanged));

			// FullExpand shows three rows while (100 - 35) / 25 leaves room for two whole rows, so
			// scrolling to index 1 is possible and sends one VScrollbarDrag.
			t.FullExpand();
			t.SetTopVisibleNodeIndex(1);
			Assert.Single(h.Sent<EventArgs>(CustomEventType.VScrollbarDrag));
		}
	}
}
