// Stand-in for DevExpress's XtraTreeList, which no registry here serves: the event arguments, hit information and
// small types that CustomTreeListLib uses, written from its callers. Not DevExpress's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
	/// <summary>
	/// This enum lists only some of DevExpress's hit kinds, so a member's number here need not
	/// match the number of the same name in DevExpress.
	/// </summary>
	public enum HitInfoType { None, Empty, Cell, Row, Button, RowIndicator, Column, ColumnEdge, BehindColumn, SelectImage }

	public enum LineStyle { None, Percent50, Dark, Light, Wide, Large, Solid }

	public class TreeListHitInfo
	{
		public TreeListNode Node { get; internal set; }
		public TreeListColumn Column { get; internal set; }
		public Point MousePoint { get; internal set; }
		public HitInfoType HitInfoType { get; internal set; }
	}

	public class TreeListCellToolTipInfo { }

	public class NodeEventArgs : EventArgs
	{
		public NodeEventArgs(TreeListNode node) { Node = node; }
		public TreeListNode Node { get; }
	}

	public class BeforeExpandEventArgs : NodeEventArgs
	{
		public BeforeExpandEventArgs(TreeListNode node) : base(node) { }
		public bool CanExpand { get; set; } = true;
	}

	public class BeforeCollapseEventArgs : NodeEventArgs
	{
		public BeforeCollapseEventArgs(TreeListNode node) : base(node) { }
		public bool CanCollapse { get; set; } = true;
	}

	public class CellValueChangedEventArgs : NodeEventArgs
	{
		public CellValueChangedEventArgs(TreeListNode node, TreeListColumn column, object value) : base(node)
		{
			Column = column;
			Value = value;
		}
		public TreeListColumn Column { get; }
		public object Value { get; }
	}

	public class ColumnChangedEventArgs : EventArgs
	{
		public ColumnChangedEventArgs(TreeListColumn column) { Column = column; }
		public TreeListColumn Column { get; }
	}

	public class CompareNodeValuesEventArgs : EventArgs
	{
		public CompareNodeValuesEventArgs(TreeListNode node1, TreeListNode node2, TreeListColumn column, int result)
		{
			Node1 = node1;
			Node2 = node2;
			Column = column;
			Result = result;
		}
		public TreeListNode Node1 { get; }
		public TreeListNode Node2 { get; }
		public TreeListColumn Column { get; }
		public SortOrder SortOrder { get { return Column.SortOrder; } }
		public int Result { get; set; }
	}

	public class GetCustomNodeCellStyleEventArgs : NodeEventArgs
	{
		public GetCustomNodeCellStyleEventArgs(TreeListNode node, TreeListColumn column, AppearanceObject appearance) : base(node)
		{
			Column = column;
			Appearance = appearance;
		}
		public TreeListColumn Column { get; }
		public AppearanceObject Appearance { get; }
	}

	public class GetCustomNodeCellEditEventArgs : NodeEventArgs
	{
		public GetCustomNodeCellEditEventArgs(TreeListNode node, TreeListColumn column) : base(node) { Column = column; }
		public TreeListColumn Column { get; }
		public RepositoryItem RepositoryItem { get; set; }
	}

	public class CustomDrawEventArgs : EventArgs
	{
		public CustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance)
		{
			Cache = cache;
			Bounds = bounds;
			Appearance = appearance;
		}
		public GraphicsCache Cache { get; }
		public Graphics Graphics { get { return Cache.Graphics; } }
		public Rectangle Bounds { get; }
		public AppearanceObject Appearance { get; }
		public bool Handled { get; set; }
	}

	public class CustomDrawNodeCellEventArgs : CustomDrawEventArgs
	{
		public CustomDrawNodeCellEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance,
			TreeListNode node, TreeListColumn column, string cellText, bool focused) : base(cache, bounds, appearance)
		{
			Node = node;
			Column = column;
			CellText = cellText;
			Focused = focused;
			EditViewInfo = new BaseEditViewInfo { Bounds = Rectangle.Inflate(bounds, -2, 0) };
		}
		public TreeListNode Node { get; }
		public TreeListColumn Column { get; }
		public string CellText { get; }
		public bool Focused { get; }
		public BaseEditViewInfo EditViewInfo { get; }
	}

	public class CustomDrawColumnHeaderEventArgs : CustomDrawEventArgs
	{
		public CustomDrawColumnHeaderEventArgs(GraphicsCache cache, HeaderObjectInfoArgs info, HeaderObjectPainter painter,
			TreeListColumn column, bool pressed) : base(cache, info.Bounds, info.Appearance)
		{
			ObjectArgs = info;
			Painter = painter;
			Column = column;
			Caption = info.Caption;
			Pressed = pressed;
		}
		public TreeListColumn Column { get; }
		public string Caption { get; }
		public bool Pressed { get; }
		public ObjectInfoArgs ObjectArgs { get; }
		public ObjectPainter Painter { get; }
	}

	public class CustomDrawNodeButtonEventArgs : CustomDrawEventArgs
	{
		public CustomDrawNodeButtonEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance) : base(cache, bounds, appearance) { }
	}

	public class CustomDrawNodeIndicatorEventArgs : CustomDrawEventArgs
	{
		public CustomDrawNodeIndicatorEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance) : base(cache, bounds, appearance) { }
	}

	public class CustomDrawNodeImagesEventArgs : CustomDrawEventArgs
	{
		public CustomDrawNodeImagesEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, TreeListNode node) : base(cache, bounds, appearance)
		{
			Node = node;
		}
		public TreeListNode Node { get; }
	}

	public class CalcNodeHeightEventArgs : NodeEventArgs
	{
		public CalcNodeHeightEventArgs(TreeListNode node) : base(node) { }
		public int NodeHeight { get; set; }
	}

	public class TreeListMenuEventArgs : EventArgs
	{
		public TreeListMenuEventArgs(DXSubMenuItem menu, Point point)
		{
			Menu = menu;
			Point = point;
		}
		public DXSubMenuItem Menu { get; }
		public Point Point { get; }
	}

	public delegate void NodeEventHandler(object sender, NodeEventArgs e);
	public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);
	public delegate void BeforeCollapseEventHandler(object sender, BeforeCollapseEventArgs e);
	public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
	public delegate void ColumnWidthChangedEventHandler(object sender, ColumnChangedEventArgs e);
	public delegate void CompareNodeValuesEventHandler(object sender, CompareNodeValuesEventArgs e);
	public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);
	public delegate void GetCustomNodeCellEditEventHandler(object sender, GetCustomNodeCellEditEventArgs e);
	public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);
	public delegate void CustomDrawColumnHeaderEventHandler(object sender, CustomDrawColumnHeaderEventArgs e);
	public delegate void CustomDrawNodeButtonEventHandler(object sender, CustomDrawNodeButtonEventArgs e);
	public delegate void CustomDrawNodeIndicatorEventHandler(object sender, CustomDrawNodeIndicatorEventArgs e);
	public delegate void CustomDrawNodeImagesEventHandler(object sender, CustomDrawNodeImagesEventArgs e);
	public delegate void CalcNodeHeightEventHandler(object sender, CalcNodeHeightEventArgs e);
	public delegate void TreeListMenuEventHandler(object sender, TreeListMenuEventArgs e);

	public class TreeListOptionsView
	{
		public bool AutoWidth { get; set; } = true;
		public bool AutoCalcPreviewLineCount { get; set; }
		public bool ShowButtons { get; set; } = true;
		public bool ShowColumns { get; set; } = true;
		public bool ShowFocusedFrame { get; set; } = true;
		public bool ShowHorzLines { get; set; } = true;
		public bool ShowVertLines { get; set; } = true;
		public bool ShowIndentAsRowStyle { get; set; }
		public bool ShowIndicator { get; set; } = true;
		public bool ShowPreview { get; set; }
		public bool ShowRoot { get; set; } = true;
		public bool ShowRowFooterSummary { get; set; }
		public bool ShowSummaryFooter { get; set; }
	}

	public class TreeListOptionsBehavior
	{
		public bool AutoChangeParent { get; set; } = true;
		public bool AutoMoveRowFocus { get; set; }
		public bool AutoNodeHeight { get; set; } = true;
		public bool AutoSelectAllInEditor { get; set; } = true;
		public bool CanCloneNodesOnDrop { get; set; }
		public bool CloseEditorOnLostFocus { get; set; } = true;
		public bool DragNodes { get; set; }
		public bool Editable { get; set; } = true;
		public bool ExpandNodeOnDrag { get; set; } = true;
		public bool PopulateServiceColumns { get; set; }
		public bool ResizeNodes { get; set; } = true;
		public bool ShowToolTips { get; set; } = true;
	}

	public class TreeListOptionsSelection
	{
		public bool MultiSelect { get; set; }
	}

	public class TreeListOptionsMenu
	{
		public bool EnableColumnMenu { get; set; } = true;
		public bool EnableFooterMenu { get; set; } = true;
	}

	public class TreeListAppearanceCollection
	{
		public TreeListAppearanceCollection()
		{
			Row.BackColor = SystemColors.Window;
			Row.ForeColor = SystemColors.WindowText;
			Empty.BackColor = SystemColors.Window;
			HeaderPanel.BackColor = SystemColors.Control;
			HeaderPanel.ForeColor = SystemColors.ControlText;
			SelectedRow.BackColor = SystemColors.Highlight;
			SelectedRow.ForeColor = SystemColors.HighlightText;
			HorzLine.BackColor = SystemColors.ControlDark;
			VertLine.BackColor = SystemColors.ControlDark;
		}
		public AppearanceObject Row { get; } = new AppearanceObject();
		public AppearanceObject Empty { get; } = new AppearanceObject();
		public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
		public AppearanceObject SelectedRow { get; } = new AppearanceObject();
		public AppearanceObject FocusedCell { get; } = new AppearanceObject();
		public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
		public AppearanceObject HorzLine { get; } = new AppearanceObject();
		public AppearanceObject VertLine { get; } = new AppearanceObject();
	}

	public class TreeListMultiSelection
	{
		readonly TreeList treeList;
		internal readonly System.Collections.Generic.List<TreeListNode> List = new System.Collections.Generic.List<TreeListNode>();

		internal TreeListMultiSelection(TreeList treeList) { this.treeList = treeList; }

		public int Count { get { return List.Count; } }
		public TreeListNode this[int index] { get { return index >= 0 && index < List.Count ? List[index] : null; } }
		public bool Contains(TreeListNode node) { return List.Contains(node); }

		// Without MultiSelect the selection holds one node at most.
		public void Add(TreeListNode node)
		{
			if (node == null || List.Contains(node)) return;
			if (!treeList.OptionsSelection.MultiSelect) List.Clear();
			List.Add(node);
			treeList.LayoutChanged();
		}

		public void Remove(TreeListNode node)
		{
			if (List.Remove(node)) treeList.LayoutChanged();
		}

		public void Clear()
		{
			List.Clear();
			treeList.LayoutChanged();
		}
	}
}
