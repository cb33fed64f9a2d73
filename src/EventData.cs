/*
 * Event-argument classes that carry cell positions, mouse coordinates and buttons, node ids, sort
 * comparisons and drag details from the tree-list control to handlers in the host. Each class is a
 * set of public, writable fields that its constructor fills one to one, with no range or null
 * checks. A handler therefore sees exactly the values the control passed, negative indices
 * included, and can change any of them.
 */
using System;

namespace CustomTreeListLib
{
	//----------------------------------------------------------------
	// Purpose: The data that the Message event hands the host.
	//
	public class CellPosition : EventArgs
	{
		public int row;
		public int col;

		public CellPosition(int row, int col)
		{
			this.row = row;
			this.col = col;
		}
	}

	public class CellRightClickData : EventArgs
	{
		public int row;
		public int col;
		public int x;
		public int y;
		public CustomMouseButtons button;

		public CellRightClickData(int row, int col, int x, int y, CustomMouseButtons button)
		{
			this.row = row;
			this.col = col;
			this.x = x;
			this.y = y;
			this.button = button;
		}
	}

	public class CellLeftDoubleClickData : EventArgs
	{
		public int row;
		public int col;
		public int x;
		public int y;

		public CellLeftDoubleClickData(int row, int col, int x, int y)
		{
			this.row = row;
			this.col = col;
			this.x = x;
			this.y = y;
		}
	}

	public class MouseButtonData : EventArgs
	{
		public int x;
		public int y;
		public CustomMouseButtons button;

		public MouseButtonData(int x, int y, CustomMouseButtons button)
		{
			this.x = x;
			this.y = y;
			this.button = button;
		}
	}

	public class MousePositionData : EventArgs
	{
		public int x;
		public int y;

		public MousePositionData(int x, int y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public class ExpandCollapseData : EventArgs
	{
		public int nodeId;

		public ExpandCollapseData(int nodeId)
		{
			this.nodeId = nodeId;
		}
	}

	// The host may set result: the control sorts by it.
	public class SortNodeData : EventArgs
	{
		public int col;
		public int node1;
		public int node2;
		public int sortOrder;
		public int result;

		/// <summary>
		/// The caller supplies the starting result, so a handler that never writes to it leaves
		/// that value in place for the control to read after the event.
		/// </summary>
		public SortNodeData(int col, int node1, int node2, int sortOrder, int result)
		{
			this.col = col;
			this.node1 = node1;
			this.node2 = node2;
			this.sortOrder = sortOrder;
			this.result = result;
		}
	}

	public class MouseDragData : EventArgs
	{
		public int nodeId;
		public int x;
		public int y;
		public int keyState;
		public int effects;

		/// <summary>
		/// keyState and effects are stored as raw ints, with no decoding of any flags they may
		/// hold.
		/// </summary>
		public MouseDragData(int nodeId, int x, int y, int keyState, int effects)
		{
			this.nodeId = nodeId;
			this.x = x;
			this.y = y;
			this.keyState = keyState;
			this.effects = effects;
		}
	}
}
