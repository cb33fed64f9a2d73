// Stand-in for DevExpress's XtraTreeList, which no registry here serves: a plain layout, renderer, scrolling, mouse
// handling, column menu and column customization form, written from CustomTreeListLib's callers. No skins and no
// in-place editors. Not DevExpress's code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Customization;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList.ViewInfo
{
	public class ColumnInfo
	{
		public TreeListColumn Column { get; internal set; }
		public Rectangle Bounds { get; internal set; }
	}

	public class CellInfo
	{
		public TreeListColumn Column { get; internal set; }
		public Rectangle Bounds { get; internal set; }
	}

	public class RowInfo
	{
		public TreeListNode Node { get; internal set; }
		public Rectangle Bounds { get; internal set; }
		public Rectangle ButtonBounds { get; internal set; }
		public List<CellInfo> Cells { get; } = new List<CellInfo>();
		public CellInfo this[TreeListColumn column] { get { return Cells.Find(c => c.Column == column); } }
	}

	public class RowsInfoCollection : List<RowInfo>
	{
		public RowInfo this[TreeListNode node] { get { return node == null ? null : Find(r => r.Node == node); } }
	}

	public class TreeListViewInfo
	{
		internal const int IndicatorWidth = 14, LevelIndent = 18, EdgeWidth = 4;
		readonly TreeList treeList;

		internal TreeListViewInfo(TreeList treeList) { this.treeList = treeList; }

		public List<ColumnInfo> ColumnsInfo { get; private set; } = new List<ColumnInfo>();
		public RowsInfoCollection RowsInfo { get; private set; } = new RowsInfoCollection();
		public Rectangle ClientBounds { get; private set; }
		public int IndicatorBoundsWidth { get { return treeList.OptionsView.ShowIndicator ? IndicatorWidth : 0; } }

		public int GetColumnPanelHeight()
		{
			return treeList.OptionsView.ShowColumns ? treeList.ColumnPanelRowHeight : 0;
		}

		internal int TotalColumnsWidth()
		{
			int total = 0;
			foreach (TreeListColumn column in treeList.visibleColumns) total += column.Width;
			return total;
		}

		// Header panel, indicator, the shown columns at their widths, then a row a shown node from the top one down;
		// in new lists, so that a paint walking the old ones is not disturbed by a layout asked for inside it.
		internal void Calc()
		{
			ColumnsInfo = new List<ColumnInfo>();
			RowsInfo = new RowsInfoCollection();
			Rectangle client = treeList.ContentBounds;
			ClientBounds = client;
			int header = GetColumnPanelHeight(), total = TotalColumnsWidth(), available = client.Width - IndicatorBoundsWidth;
			bool autoWidth = treeList.OptionsView.AutoWidth && total > 0 && available > 0;
			int x = client.X + IndicatorBoundsWidth - (autoWidth ? 0 : treeList.LeftCoord), sum = 0, used = 0;
			foreach (TreeListColumn column in treeList.visibleColumns)
			{
				int width = column.Width;
				if (autoWidth)
				{
					sum += width;
					int right = (int)((long)sum * available / total);
					width = right - used;
					used = right;
				}
				ColumnsInfo.Add(new ColumnInfo { Column = column, Bounds = new Rectangle(x, client.Y, width, header) });
				x += width;
			}
			List<TreeListNode> shown = treeList.ShownNodes();
			int rowHeight = treeList.RowHeight, y = client.Y + header;
			for (int i = treeList.TopVisibleNodeIndex; i < shown.Count && y < client.Bottom; i++, y += rowHeight)
			{
				TreeListNode node = shown[i];
				RowInfo row = new RowInfo { Node = node, Bounds = new Rectangle(client.X, y, Math.Max(x, client.Right) - client.X, rowHeight) };
				foreach (ColumnInfo column in ColumnsInfo)
				{
					Rectangle bounds = new Rectangle(column.Bounds.X, y, column.Bounds.Width, rowHeight);
					if (column == ColumnsInfo[0])
					{
						int indent = (node.Level + 1) * LevelIndent;
						if (node.HasChildren && treeList.OptionsView.ShowButtons)
						{
							row.ButtonBounds = new Rectangle(bounds.X + node.Level * LevelIndent + 4, y + (rowHeight - 9) / 2, 9, 9);
						}
						bounds.X += indent;
						bounds.Width = Math.Max(0, bounds.Width - indent);
					}
					row.Cells.Add(new CellInfo { Column = column.Column, Bounds = bounds });
				}
				RowsInfo.Add(row);
			}
		}

		internal TreeListHitInfo CalcHitInfo(Point point)
		{
			Calc();
			TreeListHitInfo hitInfo = new TreeListHitInfo { MousePoint = point, HitInfoType = HitInfoType.None };
			if (!ClientBounds.Contains(point)) return hitInfo;
			hitInfo.HitInfoType = HitInfoType.Empty;
			if (point.Y < ClientBounds.Y + GetColumnPanelHeight())
			{
				hitInfo.HitInfoType = HitInfoType.BehindColumn;
				foreach (ColumnInfo column in ColumnsInfo)
				{
					if (point.X < column.Bounds.X || point.X >= column.Bounds.Right) continue;
					hitInfo.Column = column.Column;
					hitInfo.HitInfoType = point.X >= column.Bounds.Right - EdgeWidth ? HitInfoType.ColumnEdge : HitInfoType.Column;
				}
				return hitInfo;
			}
			RowInfo row = RowsInfo.Find(r => point.Y >= r.Bounds.Y && point.Y < r.Bounds.Bottom);
			if (row == null) return hitInfo;
			CellInfo cell = row.Cells.Find(c => point.X >= c.Bounds.X && point.X < c.Bounds.Right);
			if (row.ButtonBounds.Contains(point))
			{
				hitInfo.HitInfoType = HitInfoType.Button;
			}
			else if (cell != null)
			{
				hitInfo.HitInfoType = HitInfoType.Cell;
				hitInfo.Column = cell.Column;
			}
			else if (row.Cells.Count > 0 && point.X < row.Cells[0].Bounds.X)
			{
				hitInfo.HitInfoType = point.X < ClientBounds.X + IndicatorBoundsWidth ? HitInfoType.RowIndicator : HitInfoType.Row;
			}
			else
			{
				return hitInfo;
			}
			hitInfo.Node = row.Node;
			return hitInfo;
		}
	}
}

namespace DevExpress.XtraTreeList
{
	public partial class TreeList
	{
		readonly VScrollBar vScrollBar = new VScrollBar { Dock = DockStyle.Right, Visible = false };
		readonly HScrollBar hScrollBar = new HScrollBar { Dock = DockStyle.Bottom, Visible = false };
		bool updatingScrollBars, vScrollShown, hScrollShown;
		int leftCoord;
		TreeListColumn pressedColumn, sizingColumn;
		int sizingStartX, sizingStartWidth;
		TreeListNode dragNode;
		Point dragStart;
		ContextMenuStrip columnMenu;

		public event EventHandler LeftCoordChanged;
		public event TreeListMenuEventHandler ShowTreeListMenu;
		public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
		public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
		public event CustomDrawColumnHeaderEventHandler CustomDrawColumnHeader;

		void InitView()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.StandardClick | ControlStyles.StandardDoubleClick, true);
			AllowDrop = true;
			Controls.Add(vScrollBar);
			Controls.Add(hScrollBar);
			vScrollBar.ValueChanged += (sender, e) => { if (!updatingScrollBars) TopVisibleNodeIndex = vScrollBar.Value; };
			hScrollBar.ValueChanged += (sender, e) => { if (!updatingScrollBars) LeftCoord = hScrollBar.Value; };
		}

		// The client area less the shown scroll bars.
		internal Rectangle ContentBounds
		{
			get
			{
				return new Rectangle(0, 0, Math.Max(0, ClientSize.Width - (vScrollShown ? vScrollBar.Width : 0)),
					Math.Max(0, ClientSize.Height - (hScrollShown ? hScrollBar.Height : 0)));
			}
		}

		// How far the columns are scrolled to the left.
		public int LeftCoord
		{
			get { return leftCoord; }
			set
			{
				int coord = Math.Max(0, Math.Min(value, viewInfo.TotalColumnsWidth() - (ContentBounds.Width - viewInfo.IndicatorBoundsWidth)));
				if (coord == leftCoord) return;
				leftCoord = coord;
				LayoutChanged();
				if (LeftCoordChanged != null) LeftCoordChanged(this, EventArgs.Empty);
			}
		}

		void UpdateScrollBars(int count)
		{
			updatingScrollBars = true;
			int rows = Math.Max(1, (ClientSize.Height - viewInfo.GetColumnPanelHeight() - (hScrollShown ? hScrollBar.Height : 0)) / RowHeight);
			vScrollBar.Visible = vScrollShown = count > rows;
			vScrollBar.Maximum = Math.Max(0, count - 1);
			vScrollBar.LargeChange = rows;
			vScrollBar.Value = Math.Min(topVisibleNodeIndex, Math.Max(0, count - rows));
			int total = viewInfo.TotalColumnsWidth(), available = ContentBounds.Width - viewInfo.IndicatorBoundsWidth;
			hScrollBar.Visible = hScrollShown = !OptionsView.AutoWidth && total > available;
			hScrollBar.Maximum = Math.Max(0, total - 1);
			hScrollBar.LargeChange = Math.Max(1, available);
			if (!hScrollShown) leftCoord = 0;
			hScrollBar.Value = Math.Max(0, Math.Min(leftCoord, total - available));
			updatingScrollBars = false;
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			LayoutChanged();
		}

		public TreeListHitInfo CalcHitInfo(Point point)
		{
			return viewInfo.CalcHitInfo(point);
		}

		#region Painting
		protected override void OnPaint(PaintEventArgs e)
		{
			if (updateCount > 0) return;
			TreeListViewInfo info = ViewInfo;
			GraphicsCache cache = new GraphicsCache(e.Graphics);
			if (Appearance.Empty.Options.UseBackColor && Appearance.Empty.BackColor.A != 0)
			{
				using (Brush brush = new SolidBrush(Appearance.Empty.BackColor)) e.Graphics.FillRectangle(brush, info.ClientBounds);
			}
			int header = info.GetColumnPanelHeight();
			if (header > 0 && info.IndicatorBoundsWidth > 0)
			{
				DrawHeader(cache, null, new Rectangle(info.ClientBounds.X, info.ClientBounds.Y, info.IndicatorBoundsWidth, header));
			}
			foreach (ColumnInfo column in info.ColumnsInfo)
			{
				if (header > 0) DrawHeader(cache, column.Column, column.Bounds);
			}
			foreach (RowInfo row in info.RowsInfo)
			{
				DrawRow(cache, info, row);
			}
			base.OnPaint(e);
		}

		void DrawHeader(GraphicsCache cache, TreeListColumn column, Rectangle bounds)
		{
			HeaderObjectInfoArgs info = new HeaderObjectInfoArgs
			{
				Cache = cache, Bounds = bounds, Appearance = Appearance.HeaderPanel.Combine(null),
				Caption = column == null ? null : column.Caption, CaptionRect = Rectangle.Inflate(bounds, -4, -2),
				SortOrder = column == null ? SortOrder.None : column.SortOrder
			};
			HeaderObjectPainter painter = new HeaderObjectPainter();
			CustomDrawColumnHeaderEventArgs e = new CustomDrawColumnHeaderEventArgs(cache, info, painter, column, column != null && column == pressedColumn);
			if (column != null && CustomDrawColumnHeader != null) CustomDrawColumnHeader(this, e);
			if (!e.Handled) painter.DrawObject(info);
		}

		// Each cell: NodeCellStyle, then CustomDrawNodeCell; where no handler draws it, its back colour and text.
		void DrawRow(GraphicsCache cache, TreeListViewInfo info, RowInfo row)
		{
			Graphics g = cache.Graphics;
			TreeListNode node = row.Node;
			bool selected = Selection.Contains(node) || node == FocusedNode;
			using (Brush rowBrush = new SolidBrush(Appearance.Row.BackColor))
			{
				g.FillRectangle(rowBrush, row.Bounds);
			}
			if (info.IndicatorBoundsWidth > 0)
			{
				DrawHeader(cache, null, new Rectangle(row.Bounds.X, row.Bounds.Y, info.IndicatorBoundsWidth, row.Bounds.Height));
			}
			foreach (CellInfo cell in row.Cells)
			{
				AppearanceObject appearance = Appearance.Row.Combine(cell.Column.AppearanceCell);
				if (selected) appearance = appearance.Combine(Appearance.SelectedRow);
				bool focused = node == FocusedNode && cell.Column == FocusedColumn;
				if (focused) appearance = appearance.Combine(Appearance.FocusedCell);
				if (NodeCellStyle != null) NodeCellStyle(this, new GetCustomNodeCellStyleEventArgs(node, cell.Column, appearance));
				string text = Convert.ToString(node.GetValue(cell.Column));
				CustomDrawNodeCellEventArgs e = new CustomDrawNodeCellEventArgs(cache, cell.Bounds, appearance, node, cell.Column, text, focused);
				if (CustomDrawNodeCell != null) CustomDrawNodeCell(this, e);
				if (!e.Handled)
				{
					System.Drawing.Drawing2D.GraphicsState state = g.Save();
					g.IntersectClip(cell.Bounds);
					using (Brush brush = new SolidBrush(appearance.BackColor)) g.FillRectangle(brush, cell.Bounds);
					appearance.DrawString(cache, text, e.EditViewInfo.Bounds, appearance.Font, null, appearance.GetStringFormat());
					g.Restore(state);
				}
				if (OptionsView.ShowVertLines)
				{
					using (Pen pen = new Pen(Appearance.VertLine.BackColor)) g.DrawLine(pen, cell.Bounds.Right - 1, cell.Bounds.Y, cell.Bounds.Right - 1, cell.Bounds.Bottom - 1);
				}
			}
			if (OptionsView.ShowHorzLines)
			{
				using (Pen pen = new Pen(Appearance.HorzLine.BackColor)) g.DrawLine(pen, row.Bounds.X, row.Bounds.Bottom - 1, row.Bounds.Right, row.Bounds.Bottom - 1);
			}
			if (!row.ButtonBounds.IsEmpty)
			{
				Rectangle b = row.ButtonBounds;
				g.FillRectangle(Brushes.White, b);
				g.DrawRectangle(Pens.Gray, b.X, b.Y, b.Width - 1, b.Height - 1);
				int midX = b.X + b.Width / 2, midY = b.Y + b.Height / 2;
				g.DrawLine(Pens.Black, b.X + 2, midY, b.Right - 3, midY);
				if (!node.Expanded) g.DrawLine(Pens.Black, midX, b.Y + 2, midX, b.Bottom - 3);
			}
		}
		#endregion

		#region Mouse
		protected override void OnMouseDown(MouseEventArgs e)
		{
			TreeListHitInfo hitInfo = CalcHitInfo(e.Location);
			if (e.Button == MouseButtons.Left)
			{
				switch (hitInfo.HitInfoType)
				{
					case HitInfoType.Button:
						hitInfo.Node.Expanded = !hitInfo.Node.Expanded;
						break;
					case HitInfoType.Cell:
						ClickCell(hitInfo);
						dragNode = OptionsBehavior.DragNodes ? hitInfo.Node : null;
						dragStart = e.Location;
						break;
					case HitInfoType.ColumnEdge:
						if (hitInfo.Column.OptionsColumn.AllowSize)
						{
							sizingColumn = hitInfo.Column;
							sizingStartX = e.X;
							sizingStartWidth = sizingColumn.Width;
						}
						break;
					case HitInfoType.Column:
						pressedColumn = hitInfo.Column;
						Invalidate();
						break;
				}
			}
			base.OnMouseDown(e);
		}

		// A click on the focused cell asks to open its editor; a click elsewhere moves focus and selection.
		void ClickCell(TreeListHitInfo hitInfo)
		{
			if (hitInfo.Node == FocusedNode && hitInfo.Column == FocusedColumn)
			{
				// The event is raised, but this stub opens no in-place editor whatever the handler
				// sets, whereas DevExpress opens the cell's editor unless Cancel is set.
				if (OptionsBehavior.Editable && ShowingEditor != null) ShowingEditor(this, new CancelEventArgs());
				return;
			}
			FocusedNode = hitInfo.Node;
			FocusedColumn = hitInfo.Column;
			if (OptionsSelection.MultiSelect && (ModifierKeys & Keys.Control) != 0)
			{
				if (Selection.Contains(hitInfo.Node)) Selection.Remove(hitInfo.Node);
				else Selection.Add(hitInfo.Node);
			}
			else
			{
				Selection.List.Clear();
				Selection.Add(hitInfo.Node);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (sizingColumn != null)
			{
				sizingColumn.Width = Math.Max(EdgeMinWidth, sizingStartWidth + e.X - sizingStartX);
			}
			else if (dragNode != null && e.Button == MouseButtons.Left
				&& (Math.Abs(e.X - dragStart.X) > SystemInformation.DragSize.Width || Math.Abs(e.Y - dragStart.Y) > SystemInformation.DragSize.Height))
			{
				TreeListNode node = dragNode;
				dragNode = null;
				DoDragDrop(node, DragDropEffects.Move | DragDropEffects.Copy);
			}
			else
			{
				Cursor = CalcHitInfo(e.Location).HitInfoType == HitInfoType.ColumnEdge ? Cursors.VSplit : Cursors.Default;
			}
			base.OnMouseMove(e);
		}

		const int EdgeMinWidth = TreeListViewInfo.EdgeWidth * 2;

		protected override void OnMouseUp(MouseEventArgs e)
		{
			TreeListHitInfo hitInfo = CalcHitInfo(e.Location);
			if (e.Button == MouseButtons.Left && pressedColumn != null && hitInfo.Column == pressedColumn
				&& hitInfo.HitInfoType == HitInfoType.Column && pressedColumn.OptionsColumn.AllowSort)
			{
				SortBy(pressedColumn, pressedColumn.SortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending);
			}
			if (e.Button == MouseButtons.Right && OptionsMenu.EnableColumnMenu && (hitInfo.HitInfoType == HitInfoType.Column
				|| hitInfo.HitInfoType == HitInfoType.ColumnEdge || hitInfo.HitInfoType == HitInfoType.BehindColumn))
			{
				ShowColumnMenu(hitInfo, e.Location);
			}
			pressedColumn = null;
			sizingColumn = null;
			dragNode = null;
			Invalidate();
			base.OnMouseUp(e);
		}

		// A node dragged with DragNodes may be dropped here.
		protected override void OnDragOver(DragEventArgs e)
		{
			// This stub only sets the effect and does nothing on the drop itself, whereas
			// DevExpress with DragNodes moves the dropped node to its new place.
			if (OptionsBehavior.DragNodes && e.Effect == DragDropEffects.None) e.Effect = e.AllowedEffect & DragDropEffects.Move;
			base.OnDragOver(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && columnMenu != null) columnMenu.Dispose();
			base.Dispose(disposing);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			TopVisibleNodeIndex -= Math.Sign(e.Delta) * 3;
			base.OnMouseWheel(e);
		}
		#endregion

		#region Column menu
		void SortBy(TreeListColumn column, SortOrder sortOrder)
		{
			BeginSort();
			foreach (TreeListColumn other in Columns)
			{
				if (other != column) other.SortOrder = SortOrder.None;
			}
			column.SortOrder = sortOrder;
			EndSort();
		}

		// The widest of the caption and the column's texts.
		void BestFit(TreeListColumn column)
		{
			int width = TextRenderer.MeasureText(column.Caption ?? string.Empty, Appearance.HeaderPanel.Font).Width + 20;
			bool first = column.VisibleIndex == 0;
			foreach (TreeListNode node in allNodes)
			{
				int indent = first ? (node.Level + 1) * TreeListViewInfo.LevelIndent : 0;
				width = Math.Max(width, TextRenderer.MeasureText(Convert.ToString(node.GetValue(column)), Appearance.Row.Font).Width + indent + 6);
			}
			column.Width = width;
		}

		// On a header: sort items, Column Chooser and the best fits; beside the headers or on an edge, the last two kinds only.
		void ShowColumnMenu(TreeListHitInfo hitInfo, Point point)
		{
			DXSubMenuItem menu = new DXSubMenuItem();
			TreeListColumn column = hitInfo.Column;
			bool onHeader = hitInfo.HitInfoType == HitInfoType.Column;
			if (onHeader)
			{
				menu.Items.Add(new DXMenuItem("Sort Ascending", (s, a) => SortBy(column, SortOrder.Ascending)) { Enabled = column.OptionsColumn.AllowSort });
				menu.Items.Add(new DXMenuItem("Sort Descending", (s, a) => SortBy(column, SortOrder.Descending)) { Enabled = column.OptionsColumn.AllowSort });
			}
			menu.Items.Add(new DXMenuItem("Column Chooser", (s, a) => ColumnsCustomization()) { BeginGroup = onHeader });
			if (onHeader)
			{
				menu.Items.Add(new DXMenuItem("Best Fit", (s, a) => BestFit(column)) { BeginGroup = true });
			}
			menu.Items.Add(new DXMenuItem("Best Fit (all columns)", (s, a) => { foreach (TreeListColumn c in visibleColumns.ToArray()) BestFit(c); }));
			if (ShowTreeListMenu != null) ShowTreeListMenu(this, new TreeListMenuEventArgs(menu, point));
			if (columnMenu != null) columnMenu.Dispose();
			columnMenu = new ContextMenuStrip();
			foreach (DXMenuItem item in menu.Items)
			{
				if (item.BeginGroup && columnMenu.Items.Count > 0) columnMenu.Items.Add(new ToolStripSeparator());
				DXMenuItem dxItem = item;
				columnMenu.Items.Add(new ToolStripMenuItem(item.Caption, null, (s, a) => dxItem.PerformClick()) { Enabled = item.Enabled });
			}
			if (columnMenu.Items.Count > 0) columnMenu.Show(this, point);
		}
		#endregion

		#region Column customization
		public TreeListCustomizationForm CustomizationForm { get; private set; }
		public Rectangle CustomizationFormBounds { get; private set; }
		public int CustomizationRowCount { get; set; } = 7;

		public void ColumnsCustomization()
		{
			ColumnsCustomization(TreeListCustomizationForm.DefaultFormLocation);
		}

		public virtual void ColumnsCustomization(Point location)
		{
			if (CustomizationForm != null) return;
			TreeListCustomizationForm form = new TreeListCustomizationForm(this, LookAndFeel);
			if (location != TreeListCustomizationForm.DefaultFormLocation)
			{
				form.StartPosition = FormStartPosition.Manual;
				form.Location = location;
			}
			form.FormClosed += (sender, e) =>
			{
				CustomizationFormBounds = form.Bounds;
				if (CustomizationForm == form) CustomizationForm = null;
			};
			CustomizationForm = form;
			form.Show();
		}

		public void DestroyCustomization()
		{
			TreeListCustomizationForm form = CustomizationForm;
			if (form == null) return;
			form.Close();
			form.Dispose();
			CustomizationForm = null;
		}
		#endregion
	}

	// Lists the hidden columns that may be shown in it; double-clicking one shows it again.
	public class TreeListCustomizationForm : CustomizationFormBase
	{
		readonly TreeList treeList;
		readonly ListBox columnList = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, DisplayMember = "Caption" };

		internal static Point DefaultFormLocation { get { return new Point(-10000, -10000); } }

		/// <summary>
		/// The lookAndFeel argument is ignored here, while DevExpress paints the customization form
		/// in the look and feel it is given.
		/// </summary>
		public TreeListCustomizationForm(TreeList treeList, UserLookAndFeel lookAndFeel)
		{
			this.treeList = treeList;
			Text = "Customization";
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ShowInTaskbar = false;
			MinimumSize = MinFormSize;
			if (treeList == null) return;
			ClientSize = new Size(MinFormSize.Width, Math.Max(MinFormSize.Height, treeList.CustomizationRowCount * treeList.ColumnPanelRowHeight));
			columnList.DoubleClick += (sender, e) =>
			{
				TreeListColumn column = columnList.SelectedItem as TreeListColumn;
				if (column == null) return;
				column.VisibleIndex = treeList.VisibleColumns.Count;
				FillColumns();
			};
			Controls.Add(columnList);
			FillColumns();
		}

		void FillColumns()
		{
			columnList.Items.Clear();
			foreach (TreeListColumn column in treeList.Columns)
			{
				if (column.VisibleIndex < 0 && column.OptionsColumn.ShowInCustomizationForm) columnList.Items.Add(column);
			}
		}
	}
}
