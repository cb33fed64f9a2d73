// Stand-in for DevExpress's XtraTreeList, which no registry here serves: columns, nodes and node operations,
// written from CustomTreeListLib's callers. Not DevExpress's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Columns
{
	public enum FixedStyle { None, Left, Right }

	public class TreeListOptionsColumn
	{
		public bool AllowFocus { get; set; } = true;
		public bool AllowMove { get; set; } = true;
		public bool AllowMoveToCustomizationForm { get; set; } = true;
		public bool AllowSize { get; set; } = true;
		public bool AllowSort { get; set; } = true;
		public bool FixedWidth { get; set; }
		public bool ReadOnly { get; set; }
		public bool ShowInCustomizationForm { get; set; } = true;
	}

	public class TreeListColumn
	{
		int width = 75;
		SortOrder sortOrder;
		internal TreeListColumnCollection collection;

		public TreeList TreeList { get { return collection == null ? null : collection.TreeList; } }
		public string Caption { get; set; } = string.Empty;
		public string FieldName { get; set; } = string.Empty;
		public string Name { get; set; }
		public object Tag { get; set; }
		public FixedStyle Fixed { get; set; }
		public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
		public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
		public RepositoryItem ColumnEdit { get; set; }

		public int Width
		{
			get { return width; }
			set
			{
				if (value == width) return;
				width = Math.Max(value, 0);
				if (TreeList != null) TreeList.OnColumnWidthChanged(this);
			}
		}

		// The width the column is laid out with (stretched when OptionsView.AutoWidth).
		public int VisibleWidth
		{
			get
			{
				if (TreeList == null) return width;
				foreach (ViewInfo.ColumnInfo info in TreeList.ViewInfo.ColumnsInfo)
				{
					if (info.Column == this) return info.Bounds.Width;
				}
				return width;
			}
		}

		public int VisibleIndex
		{
			get { return TreeList == null ? -1 : TreeList.visibleColumns.IndexOf(this); }
			set { if (TreeList != null) TreeList.SetColumnVisibleIndex(this, value); }
		}

		public int AbsoluteIndex
		{
			get { return collection == null ? -1 : collection.IndexOf(this); }
			set { if (collection != null) collection.Move(this, value); }
		}

		public SortOrder SortOrder
		{
			get { return sortOrder; }
			set
			{
				if (value == sortOrder) return;
				sortOrder = value;
				if (TreeList != null) TreeList.OnColumnSortChanged();
			}
		}
	}

	// Changes go through CollectionBase's List, so that overrides of its On...Complete methods run.
	public class TreeListColumnCollection : CollectionBase
	{
		public TreeListColumnCollection(TreeList treeList) { TreeList = treeList; }

		public TreeList TreeList { get; }

		public TreeListColumn this[int index] { get { return index >= 0 && index < Count ? (TreeListColumn)InnerList[index] : null; } }

		public TreeListColumn this[string fieldName]
		{
			get
			{
				foreach (TreeListColumn column in InnerList)
				{
					if (column.FieldName == fieldName) return column;
				}
				return null;
			}
		}

		protected virtual TreeListColumn CreateColumn() { return new TreeListColumn(); }

		public TreeListColumn AddField(string fieldName)
		{
			TreeListColumn column = CreateColumn();
			column.FieldName = fieldName;
			column.Caption = fieldName;
			column.collection = this;
			List.Add(column);
			return column;
		}

		public int IndexOf(TreeListColumn column) { return InnerList.IndexOf(column); }

		public void Remove(TreeListColumn column)
		{
			if (column != null && InnerList.Contains(column)) List.Remove(column);
		}

		// A column, a column index or a field name.
		internal TreeListColumn Find(object columnID)
		{
			TreeListColumn column = columnID as TreeListColumn;
			if (column != null) return IndexOf(column) >= 0 ? column : null;
			if (columnID is int) return this[(int)columnID];
			string fieldName = columnID as string;
			return fieldName == null ? null : this[fieldName];
		}

		internal void Move(TreeListColumn column, int index)
		{
			int visibleIndex = column.VisibleIndex;
			List.Remove(column);
			List.Insert(Math.Max(0, Math.Min(index, Count)), column);
			column.VisibleIndex = visibleIndex;
		}

		protected override void OnInsertComplete(int index, object value)
		{
			((TreeListColumn)value).collection = this;
			TreeList.LayoutChanged();
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			TreeList.OnColumnRemoved((TreeListColumn)value);
		}

		protected override void OnClear()
		{
			foreach (TreeListColumn column in InnerList)
			{
				TreeList.OnColumnRemoved(column);
			}
		}

		protected override void OnClearComplete()
		{
			TreeList.LayoutChanged();
		}
	}
}

namespace DevExpress.XtraTreeList.Nodes
{
	using DevExpress.XtraTreeList.Columns;

	public class TreeListNode
	{
		internal readonly Dictionary<TreeListColumn, object> values = new Dictionary<TreeListColumn, object>();
		internal TreeListNodes owner;
		internal bool expanded;
		bool visible = true;

		public TreeListNode(int id, TreeListNodes owner)
		{
			Id = id;
			this.owner = owner;
			TreeList = owner.TreeList;
			Nodes = new TreeListNodes(TreeList, this);
		}

		public int Id { get; internal set; }
		public TreeList TreeList { get; }
		public TreeListNodes Nodes { get; }
		public TreeListNode ParentNode { get { return owner.ParentNode; } }
		public int Level { get { return ParentNode == null ? 0 : ParentNode.Level + 1; } }
		public bool HasChildren { get { return Nodes.Count > 0; } }
		public object Tag { get; set; }
		public int ImageIndex { get; set; }
		public int SelectImageIndex { get; set; }

		public TreeListNode RootNode
		{
			get
			{
				TreeListNode node = this;
				while (node.ParentNode != null) node = node.ParentNode;
				return node;
			}
		}

		public bool HasAsParent(TreeListNode node)
		{
			for (TreeListNode parent = ParentNode; parent != null; parent = parent.ParentNode)
			{
				if (parent == node) return true;
			}
			return false;
		}

		public bool Visible
		{
			get { return visible; }
			set { visible = value; TreeList.LayoutChanged(); }
		}

		public bool Expanded
		{
			get { return expanded; }
			set { if (value != expanded) TreeList.ChangeExpanded(this, value); }
		}

		public void ExpandAll()
		{
			if (!HasChildren) return;
			Expanded = true;
			foreach (TreeListNode child in Nodes.List.ToArray()) child.ExpandAll();
		}

		public object GetValue(object columnID)
		{
			TreeListColumn column = TreeList.Columns.Find(columnID);
			object value;
			return column != null && values.TryGetValue(column, out value) ? value : null;
		}

		public void SetValue(object columnID, object value)
		{
			TreeListColumn column = TreeList.Columns.Find(columnID);
			if (column == null) return;
			object old = GetValue(column);
			values[column] = value;
			if (!Equals(old, value)) TreeList.OnCellValueChanged(this, column, value);
		}

		public object this[object columnID]
		{
			get { return GetValue(columnID); }
			set { SetValue(columnID, value); }
		}
	}

	public class TreeListNodes : IEnumerable
	{
		internal readonly List<TreeListNode> List = new List<TreeListNode>();

		internal TreeListNodes(TreeList treeList, TreeListNode parentNode)
		{
			TreeList = treeList;
			ParentNode = parentNode;
		}

		public TreeList TreeList { get; }
		public TreeListNode ParentNode { get; }
		public int Count { get { return List.Count; } }
		public TreeListNode this[int index] { get { return index >= 0 && index < List.Count ? List[index] : null; } }
		public int IndexOf(TreeListNode node) { return List.IndexOf(node); }
		public IEnumerator GetEnumerator() { return List.GetEnumerator(); }

		public void Remove(TreeListNode node)
		{
			if (List.Contains(node)) TreeList.DeleteNode(node);
		}
	}
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
	public abstract class TreeListOperation
	{
		public abstract void Execute(TreeListNode node);
	}

	public class TreeListNodesIterator
	{
		readonly TreeList treeList;

		internal TreeListNodesIterator(TreeList treeList) { this.treeList = treeList; }

		// Every node, parents before their children, in tree order.
		public void DoOperation(TreeListOperation operation)
		{
			Visit(treeList.Nodes, operation);
		}

		/// <summary>
		/// This walk always goes into every child and has no way to stop early. This stub's
		/// TreeListOperation has only Execute, while DevExpress's TreeListOperation also has
		/// overridable members such as NeedsVisitChildren and CanContinueIteration, which let an
		/// operation skip subtrees or end the walk.
		/// </summary>
		static void Visit(TreeListNodes nodes, TreeListOperation operation)
		{
			foreach (TreeListNode node in nodes.List.ToArray())
			{
				operation.Execute(node);
				Visit(node.Nodes, operation);
			}
		}
	}
}
