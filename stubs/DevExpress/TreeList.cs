// Stand-in for DevExpress's XtraTreeList, which no registry here serves: the tree-list control's data side (columns,
// nodes, focus, selection, sorting), written from CustomTreeListLib's callers. Not DevExpress's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList
{
	public partial class TreeList : Control, ISupportInitialize
	{
		// Nodes in the order they were added: a node's Id is its place here.
		readonly List<TreeListNode> allNodes = new List<TreeListNode>();
		internal readonly List<TreeListColumn> visibleColumns = new List<TreeListColumn>();
		readonly TreeListViewInfo viewInfo;
		TreeListNode focusedNode;
		TreeListColumn focusedColumn;
		int topVisibleNodeIndex, rowHeight = 18, columnPanelRowHeight = 21, updateCount, sortCount;

		public TreeList()
		{
			Columns = CreateColumns();
			Nodes = new TreeListNodes(this, null);
			NodesIterator = new TreeListNodesIterator(this);
			Selection = new TreeListMultiSelection(this);
			viewInfo = new TreeListViewInfo(this);
			InitView();
		}

		/// <summary>
		/// Both do nothing in this stub, whereas DevExpress's BeginInit and EndInit hold back
		/// layout and updates until initialization ends.
		/// </summary>
		public void BeginInit() { }
		public void EndInit() { }

		public TreeListColumnCollection Columns { get; }
		public TreeListNodes Nodes { get; }
		public TreeListNodesIterator NodesIterator { get; }
		public TreeListMultiSelection Selection { get; }
		public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
		public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
		public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
		public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
		public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
		public ToolTipController ToolTipController { get; set; }
		/// <summary>
		/// Only stored: this stub draws no node images from it, while DevExpress shows images from
		/// SelectImageList beside the nodes.
		/// </summary>
		public object SelectImageList { get; set; }
		public LineStyle TreeLineStyle { get; set; }
		public string KeyFieldName { get; set; }
		public int AllNodesCount { get { return allNodes.Count; } }

		// The layout as the current state gives it.
		public TreeListViewInfo ViewInfo
		{
			get
			{
				viewInfo.Calc();
				return viewInfo;
			}
		}

		/// <summary>
		/// Defaults to 18 here and is clamped to at least 1, so the -1 that in DevExpress means an
		/// automatically calculated row height gives 1-pixel rows in this stub.
		/// </summary>
		public int RowHeight
		{
			get { return rowHeight; }
			set { rowHeight = Math.Max(1, value); LayoutChanged(); }
		}

		/// <summary>
		/// Same as RowHeight: a fixed default of 21 and a floor of 1, where DevExpress takes -1 as
		/// an automatic panel height.
		/// </summary>
		public int ColumnPanelRowHeight
		{
			get { return columnPanelRowHeight; }
			set { columnPanelRowHeight = Math.Max(1, value); LayoutChanged(); }
		}

		public event CellValueChangedEventHandler CellValueChanged;
		public event CancelEventHandler ShowingEditor;
		public event BeforeExpandEventHandler BeforeExpand;
		public event BeforeCollapseEventHandler BeforeCollapse;
		public event NodeEventHandler AfterExpand;
		public event NodeEventHandler AfterCollapse;
		public event ColumnWidthChangedEventHandler ColumnWidthChanged;
		public event CompareNodeValuesEventHandler CompareNodeValues;
		public event EventHandler TopVisibleNodeIndexChanged;
#pragma warning disable 67 // the stand-in has no editors, node images, indicator painting or node heights of its own
		/// <summary>
		/// Declared but never raised in this stub, so their handlers are never called; DevExpress
		/// raises these while editing cells, painting node buttons, indicators and images, and
		/// measuring node heights.
		/// </summary>
		public event GetCustomNodeCellEditEventHandler CustomNodeCellEdit;
		public event CustomDrawNodeButtonEventHandler CustomDrawNodeButton;
		public event CustomDrawNodeIndicatorEventHandler CustomDrawNodeIndicator;
		public event CustomDrawNodeImagesEventHandler CustomDrawNodeImages;
		public event CalcNodeHeightEventHandler CalcNodeHeight;
#pragma warning restore 67

		protected virtual TreeListColumnCollection CreateColumns()
		{
			return new TreeListColumnCollection(this);
		}

		protected virtual TreeListNode CreateNode(int nodeID, TreeListNodes owner, object tag)
		{
			return new TreeListNode(nodeID, owner);
		}

		public void BeginUpdate()
		{
			updateCount++;
		}

		public void EndUpdate()
		{
			if (updateCount > 0 && --updateCount == 0) LayoutChanged();
		}

		// Lays the view out anew and repaints it; between BeginUpdate and EndUpdate, once at EndUpdate.
		public void LayoutChanged()
		{
			if (updateCount > 0) return;
			int count = VisibleNodesCount;
			if (topVisibleNodeIndex > Math.Max(0, count - 1)) topVisibleNodeIndex = Math.Max(0, count - 1);
			UpdateScrollBars(count);
			Invalidate();
		}

		#region Nodes
		// One value a column, in column order.
		public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
		{
			TreeListNodes owner = parentNode == null ? Nodes : parentNode.Nodes;
			TreeListNode node = CreateNode(allNodes.Count, owner, null);
			object[] values = nodeData as object[];
			for (int i = 0; values != null && i < values.Length && i < Columns.Count; i++)
			{
				node.values[Columns[i]] = values[i];
			}
			allNodes.Add(node);
			owner.List.Add(node);
			LayoutChanged();
			return node;
		}

		public TreeListNode FindNodeByID(int nodeID)
		{
			return nodeID >= 0 && nodeID < allNodes.Count ? allNodes[nodeID] : null;
		}

		// The node whose value in the KeyFieldName column equals the key.
		public TreeListNode FindNodeByKeyID(object keyID)
		{
			TreeListColumn column = KeyFieldName == null ? null : Columns[KeyFieldName];
			return column == null ? null : allNodes.FirstOrDefault(node => Equals(node.GetValue(column), keyID));
		}

		// Deletes the node with its children; the later nodes' Ids close the gap.
		public void DeleteNode(TreeListNode node)
		{
			if (node == null || !allNodes.Contains(node)) return;
			HashSet<TreeListNode> removed = new HashSet<TreeListNode>(allNodes.Where(n => n == node || n.HasAsParent(node)));
			node.owner.List.Remove(node);
			allNodes.RemoveAll(removed.Contains);
			Selection.List.RemoveAll(removed.Contains);
			if (focusedNode != null && removed.Contains(focusedNode)) focusedNode = null;
			for (int i = 0; i < allNodes.Count; i++)
			{
				allNodes[i].Id = i;
			}
			LayoutChanged();
		}

		public void ClearNodes()
		{
			allNodes.Clear();
			Nodes.List.Clear();
			Selection.List.Clear();
			focusedNode = null;
			topVisibleNodeIndex = 0;
			LayoutChanged();
		}

		// Makes sourceNode the last child of destinationNode (a root node when that is null).
		public bool MoveNode(TreeListNode sourceNode, TreeListNode destinationNode)
		{
			if (sourceNode == null || sourceNode == destinationNode || (destinationNode != null && destinationNode.HasAsParent(sourceNode))) return false;
			sourceNode.owner.List.Remove(sourceNode);
			sourceNode.owner = destinationNode == null ? Nodes : destinationNode.Nodes;
			sourceNode.owner.List.Add(sourceNode);
			LayoutChanged();
			return true;
		}

		public void SetNodeIndex(TreeListNode node, int index)
		{
			List<TreeListNode> siblings = node.owner.List;
			siblings.Remove(node);
			siblings.Insert(Math.Max(0, Math.Min(index, siblings.Count)), node);
			LayoutChanged();
		}

		public void FullExpand()
		{
			foreach (TreeListNode node in Nodes.List.ToArray()) node.ExpandAll();
		}

		internal void ChangeExpanded(TreeListNode node, bool expand)
		{
			if (expand)
			{
				BeforeExpandEventArgs e = new BeforeExpandEventArgs(node);
				if (BeforeExpand != null) BeforeExpand(this, e);
				if (!e.CanExpand) return;
			}
			else
			{
				BeforeCollapseEventArgs e = new BeforeCollapseEventArgs(node);
				if (BeforeCollapse != null) BeforeCollapse(this, e);
				if (!e.CanCollapse) return;
			}
			node.expanded = expand;
			LayoutChanged();
			NodeEventHandler after = expand ? AfterExpand : AfterCollapse;
			if (after != null) after(this, new NodeEventArgs(node));
		}

		internal void OnCellValueChanged(TreeListNode node, TreeListColumn column, object value)
		{
			LayoutChanged();
			if (CellValueChanged != null) CellValueChanged(this, new CellValueChangedEventArgs(node, column, value));
		}
		#endregion

		#region Shown nodes
		// A node is shown when it and every parent are Visible and its parents are expanded.
		internal List<TreeListNode> ShownNodes()
		{
			List<TreeListNode> shown = new List<TreeListNode>();
			AddShown(Nodes, shown);
			return shown;
		}

		static void AddShown(TreeListNodes nodes, List<TreeListNode> shown)
		{
			foreach (TreeListNode node in nodes.List)
			{
				if (!node.Visible) continue;
				shown.Add(node);
				if (node.Expanded) AddShown(node.Nodes, shown);
			}
		}

		public int VisibleNodesCount { get { return ShownNodes().Count; } }

		public TreeListNode GetNodeByVisibleIndex(int visibleIndex)
		{
			List<TreeListNode> shown = ShownNodes();
			return visibleIndex >= 0 && visibleIndex < shown.Count ? shown[visibleIndex] : null;
		}

		public int GetVisibleIndexByNode(TreeListNode node)
		{
			return ShownNodes().IndexOf(node);
		}

		public int TopVisibleNodeIndex
		{
			get { return topVisibleNodeIndex; }
			set
			{
				int index = Math.Max(0, Math.Min(value, VisibleNodesCount - 1));
				if (index == topVisibleNodeIndex) return;
				topVisibleNodeIndex = index;
				LayoutChanged();
				if (TopVisibleNodeIndexChanged != null) TopVisibleNodeIndexChanged(this, EventArgs.Empty);
			}
		}
		#endregion

		#region Columns
		public IList<TreeListColumn> VisibleColumns { get { return visibleColumns.AsReadOnly(); } }

		public TreeListColumn GetColumnByVisibleIndex(int visibleIndex)
		{
			return visibleIndex >= 0 && visibleIndex < visibleColumns.Count ? visibleColumns[visibleIndex] : null;
		}

		// -1 hides the column; the shown columns keep consecutive visible indexes.
		internal void SetColumnVisibleIndex(TreeListColumn column, int visibleIndex)
		{
			visibleColumns.Remove(column);
			if (visibleIndex >= 0) visibleColumns.Insert(Math.Min(visibleIndex, visibleColumns.Count), column);
			LayoutChanged();
		}

		internal void OnColumnRemoved(TreeListColumn column)
		{
			visibleColumns.Remove(column);
			if (focusedColumn == column) focusedColumn = null;
			LayoutChanged();
		}

		internal void OnColumnWidthChanged(TreeListColumn column)
		{
			LayoutChanged();
			if (ColumnWidthChanged != null) ColumnWidthChanged(this, new ColumnChangedEventArgs(column));
		}
		#endregion

		#region Focus
		public TreeListNode FocusedNode
		{
			get { return focusedNode; }
			set { focusedNode = value; LayoutChanged(); }
		}

		// The focused node's row; null while no node has focus.
		public TreeListNode FocusedRow { get { return focusedNode; } }

		public TreeListColumn FocusedColumn
		{
			get { return focusedColumn; }
			set { focusedColumn = value; LayoutChanged(); }
		}
		#endregion

		#region Sorting
		public void BeginSort()
		{
			sortCount++;
		}

		public void EndSort()
		{
			if (sortCount > 0 && --sortCount == 0) Sort();
		}

		public void ClearSorting()
		{
			BeginSort();
			foreach (TreeListColumn column in Columns) column.SortOrder = SortOrder.None;
			EndSort();
		}

		internal void OnColumnSortChanged()
		{
			if (sortCount == 0) Sort();
		}

		// Sorts every level by the sorted columns; with none, the nodes go back to the order they were added in.
		void Sort()
		{
			List<TreeListColumn> sorted = Columns.Cast<TreeListColumn>().Where(c => c.SortOrder != SortOrder.None).ToList();
			SortNodes(Nodes, Comparer<TreeListNode>.Create((a, b) => CompareNodes(a, b, sorted)));
			LayoutChanged();
		}

		static void SortNodes(TreeListNodes nodes, IComparer<TreeListNode> comparer)
		{
			List<TreeListNode> ordered = nodes.List.OrderBy(n => n, comparer).ToList();
			nodes.List.Clear();
			nodes.List.AddRange(ordered);
			foreach (TreeListNode node in ordered) SortNodes(node.Nodes, comparer);
		}

		// Each comparison is handed to CompareNodeValues with the values' comparison in e.Result.
		int CompareNodes(TreeListNode a, TreeListNode b, List<TreeListColumn> sorted)
		{
			foreach (TreeListColumn column in sorted)
			{
				CompareNodeValuesEventArgs e = new CompareNodeValuesEventArgs(a, b, column, CompareValues(a.GetValue(column), b.GetValue(column)));
				if (CompareNodeValues != null) CompareNodeValues(this, e);
				int result = column.SortOrder == SortOrder.Descending ? -e.Result : e.Result;
				if (result != 0) return result;
			}
			return a.Id.CompareTo(b.Id);
		}

		static int CompareValues(object x, object y)
		{
			if (x == null || y == null) return (x == null ? 0 : 1) - (y == null ? 0 : 1);
			try
			{
				return Comparer.Default.Compare(x, y);
			}
			catch (ArgumentException)
			{
				return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
			}
		}
		#endregion
	}
}
