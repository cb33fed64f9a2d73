using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CustomTreeListLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A tree as TreeListFactory.CreateTreeList() makes it, put into a form as a host puts it, with the messages it sends.
sealed class Hosted : IDisposable
{
	/// <summary>
	/// Win32 mouse message numbers.
	/// </summary>
	public const int WM_MOUSEMOVE = 0x200, WM_LBUTTONDOWN = 0x201, WM_LBUTTONUP = 0x202, WM_LBUTTONDBLCLK = 0x203,
		WM_RBUTTONDOWN = 0x204, WM_RBUTTONUP = 0x205;
	public readonly Form Form = new Form();
	public readonly ITreeControlDotNET Tree = TreeListFactory.CreateTreeList();
	public readonly Control Control;
	public readonly List<KeyValuePair<CustomEventType, EventArgs>> Messages = new List<KeyValuePair<CustomEventType, EventArgs>>();

	public Hosted(int columns = 0, int width = 400, int height = 300)
	{
		Form.ClientSize = new Size(width, height);
		// The tree's window goes into the form before its control is looked up from the handle.
		Tree.SetParent(Form.Handle);
		Control = Control.FromHandle(Tree.GetHandle());
		Control.Bounds = new Rectangle(0, 0, width, height);
		Tree.ShowControl();
		// Every message the tree sends is kept in order, so tests can pick them by type.
		Tree.Message += (handle, type, data) => Messages.Add(new KeyValuePair<CustomEventType, EventArgs>(type, data));
		for (int i = 0; i < columns; i++)
		{
			Tree.AddColumn("c" + i, "f" + i, "C" + i, true, false, ColumnEditType.eTextEdit, true);
		}
		// Set after the columns are added; ";" splits AddNode text into cells.
		Tree.SetDelimiter(";");
	}

	public DevExpress.XtraTreeList.TreeList TreeList { get { return (DevExpress.XtraTreeList.TreeList)Control; } }

	public List<T> Sent<T>(CustomEventType type) where T : EventArgs
	{
		return Messages.Where(m => m.Key == type).Select(m => (T)m.Value).ToList();
	}

	// A mouse message as the window system delivers it.
	public void Mouse(int message, Point point, int keys = 0)
	{
		// lParam holds Y in the high 16 bits and X in the low 16: (10, 20) packs to 0x0014000A.
		// wParam 1 or 2 is the held left or right button.
		Message m = System.Windows.Forms.Message.Create(Control.Handle, message, (IntPtr)keys, (IntPtr)((point.Y << 16) | (point.X & 0xFFFF)));
		// WndProc is protected; calling it through reflection handles the message at once, with no
		// message loop.
		typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Control, new object[] { m });
	}

	public void Click(Point point, bool right = false)
	{
		Mouse(right ? WM_RBUTTONDOWN : WM_LBUTTONDOWN, point, right ? 2 : 1);
		// The up message has no button held.
		Mouse(right ? WM_RBUTTONUP : WM_LBUTTONUP, point);
	}

	public Point CellCenter(int row, int col)
	{
		Rect r = Tree.GetCellBounds(row, col);
		return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
	}

	// The expand button left of a row's first cell.
	public Point Button(int row)
	{
		Rect r = Tree.GetCellBounds(row, 0);
		// The button lies 9 px left of the first cell, halfway down the row.
		return new Point(r.X - 9, r.Y + r.Height / 2);
	}

	public Bitmap Draw()
	{
		Bitmap bitmap = new Bitmap(Control.Width, Control.Height);
		// DrawToBitmap paints even when the form has never been shown.
		Control.DrawToBitmap(bitmap, new Rectangle(0, 0, Control.Width, Control.Height));
		return bitmap;
	}

	// The colour near a cell's right edge, away from its text.
	public static Color Back(Bitmap bitmap, Rect r)
	{
		// 4 px in from the right edge, halfway down.
		return bitmap.GetPixel(r.X + r.Width - 4, r.Y + r.Height / 2);
	}

	// How many dark pixels a rectangle holds, and where the leftmost one is.
	public static (int count, int left) Ink(Bitmap bitmap, Rect r)
	{
		// left stays int.MaxValue when the rectangle holds no dark pixel.
		int count = 0, left = int.MaxValue;
		// The last column and row of the rectangle are not scanned.
		for (int x = r.X; x < r.X + r.Width - 1; x++)
		{
			for (int y = r.Y; y < r.Y + r.Height - 1; y++)
			{
				// Only pixels with brightness below 0.4 count as ink.
				if (bitmap.GetPixel(x, y).GetBrightness() >= 0.4f) continue;
				count++;
				left = Math.Min(left, x);
			}
		}
		return (count, left);
	}

	public void Dispose()
	{
		// Disposing the form also disposes the tree's control and the forms it owns.
		Form.Dispose();
	}
}
