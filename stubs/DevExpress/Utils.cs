// Stand-in for DevExpress's WinForms controls, which no registry here serves: the appearance, painting, menu,
// look-and-feel and editor types that CustomTreeListLib uses, written from its callers. Not DevExpress's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils
{
	public enum HorzAlignment { Default, Near, Center, Far }
	public enum VertAlignment { Default, Top, Center, Bottom }
	public enum WordWrap { Default, Wrap, NoWrap }
	public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }

	public class TextOptions
	{
		public HorzAlignment HAlignment { get; set; }
		public VertAlignment VAlignment { get; set; }
		public WordWrap WordWrap { get; set; }
		public Trimming Trimming { get; set; }
	}

	public class AppearanceOptions
	{
		public bool UseBackColor { get; set; }
		public bool UseForeColor { get; set; }
		public bool UseFont { get; set; }
		public bool UseTextOptions { get; set; }
	}

	public class AppearanceObject
	{
		Color backColor, foreColor;
		Font font;

		public AppearanceOptions Options { get; } = new AppearanceOptions();
		public TextOptions TextOptions { get; } = new TextOptions();
		public Color BackColor { get { return backColor; } set { backColor = value; Options.UseBackColor = true; } }
		public Color ForeColor { get { return foreColor; } set { foreColor = value; Options.UseForeColor = true; } }
		public Font Font { get { return font ?? Control.DefaultFont; } set { font = value; Options.UseFont = true; } }

		// A copy with this appearance's values and what 'other' says it uses laid over them.
		public AppearanceObject Combine(AppearanceObject other)
		{
			AppearanceObject result = new AppearanceObject();
			foreach (AppearanceObject a in new[] { this, other })
			{
				if (a == null) continue;
				if (a == this || a.Options.UseBackColor) result.BackColor = a.backColor;
				if (a == this || a.Options.UseForeColor) result.ForeColor = a.foreColor;
				if (a == this || a.Options.UseFont) result.font = a.font;
				if (a == this || a.Options.UseTextOptions)
				{
					result.TextOptions.HAlignment = a.TextOptions.HAlignment;
					result.TextOptions.VAlignment = a.TextOptions.VAlignment;
					result.TextOptions.WordWrap = a.TextOptions.WordWrap;
					result.TextOptions.Trimming = a.TextOptions.Trimming;
				}
			}
			return result;
		}

		public StringFormat GetStringFormat()
		{
			StringFormat format = new StringFormat();
			format.Alignment = TextOptions.HAlignment == HorzAlignment.Center ? StringAlignment.Center
				: TextOptions.HAlignment == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near;
			format.LineAlignment = TextOptions.VAlignment == VertAlignment.Top ? StringAlignment.Near
				: TextOptions.VAlignment == VertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Center;
			if (TextOptions.WordWrap != WordWrap.Wrap)
			{
				format.FormatFlags |= StringFormatFlags.NoWrap;
			}
			switch (TextOptions.Trimming)
			{
				case Trimming.None: format.Trimming = StringTrimming.None; break;
				case Trimming.Character: format.Trimming = StringTrimming.Character; break;
				case Trimming.Word: format.Trimming = StringTrimming.Word; break;
				case Trimming.EllipsisWord: format.Trimming = StringTrimming.EllipsisWord; break;
				case Trimming.EllipsisPath: format.Trimming = StringTrimming.EllipsisPath; break;
				default: format.Trimming = StringTrimming.EllipsisCharacter; break;
			}
			return format;
		}

		public void DrawString(GraphicsCache cache, string text, Rectangle bounds, Font font, Brush foreBrush, StringFormat format)
		{
			if (string.IsNullOrEmpty(text)) return;
			using (Brush own = foreBrush == null ? new SolidBrush(ForeColor) : null)
			{
				cache.Graphics.DrawString(text, font ?? Font, foreBrush ?? own, bounds, format ?? GetStringFormat());
			}
		}
	}

	public delegate void ToolTipControllerBeforeShowEventHandler(object sender, ToolTipControllerShowEventArgs e);

	public class ToolTipControllerShowEventArgs : EventArgs
	{
		public Control SelectedControl { get; set; }
		public object SelectedObject { get; set; }
		public bool Show { get; set; } = true;
	}

	// The stand-in shows no tool tips, so BeforeShow is never raised.
	public class ToolTipController : Component
	{
		public ToolTipController(IContainer container)
		{
			if (container != null) container.Add(this);
		}

#pragma warning disable 67
		public event ToolTipControllerBeforeShowEventHandler BeforeShow;
#pragma warning restore 67
	}

	public static class ControlUtils
	{
		// Moves a form of the given size at 'location' so that it stays on the screen.
		public static Point CalcLocation(Point location, Point defaultLocation, Size size)
		{
			Rectangle screen = Screen.FromPoint(location).WorkingArea;
			int x = Math.Max(screen.Left, Math.Min(location.X, screen.Right - size.Width));
			int y = Math.Max(screen.Top, Math.Min(location.Y, screen.Bottom - size.Height));
			return new Point(x, y);
		}
	}
}

namespace DevExpress.Utils.Paint
{
	public class XPaint
	{
		public static XPaint Graphics { get; } = new XPaint();

		public void FillRectangle(System.Drawing.Graphics g, Brush brush, Rectangle r)
		{
			if (brush != null) g.FillRectangle(brush, r);
		}

		public void DrawRectangle(System.Drawing.Graphics g, Pen pen, Rectangle r)
		{
			g.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
		}

		public void DrawFocusRectangle(System.Drawing.Graphics g, Rectangle r, Color foreColor, Color backColor)
		{
			ControlPaint.DrawFocusRectangle(g, r, foreColor, backColor);
		}
	}
}

namespace DevExpress.Utils.Drawing
{
	/// <summary>
	/// This class only holds a Graphics. DevExpress's GraphicsCache also caches pens, brushes and
	/// fonts for reuse and implements IDisposable.
	/// </summary>
	public class GraphicsCache
	{
		public GraphicsCache(Graphics graphics) { Graphics = graphics; }
		public Graphics Graphics { get; }
	}

	public class ObjectInfoArgs
	{
		public GraphicsCache Cache { get; set; }
		public Graphics Graphics { get { return Cache.Graphics; } }
		public Rectangle Bounds { get; set; }
		public Point TopLeft { get { return Bounds.Location; } }
	}

	public class HeaderObjectInfoArgs : ObjectInfoArgs
	{
		public HeaderObjectInfoArgs() { InnerElements = new DrawElementInfoCollection(); }
		public AppearanceObject Appearance { get; set; }
		public string Caption { get; set; }
		public Rectangle CaptionRect { get; set; }
		public DrawElementInfoCollection InnerElements { get; }
		public SortOrder SortOrder { get; set; }
	}

	// What a header shows beside its caption: here, the sort glyph.
	public class DrawElementInfoCollection
	{
		public void DrawObjects(ObjectInfoArgs info, GraphicsCache cache, Point offset)
		{
			HeaderObjectInfoArgs header = info as HeaderObjectInfoArgs;
			if (header == null || header.SortOrder == SortOrder.None) return;
			int x = info.Bounds.Right - 12 + offset.X, y = info.Bounds.Y + info.Bounds.Height / 2 + offset.Y;
			Point[] glyph = header.SortOrder == SortOrder.Ascending
				? new[] { new Point(x, y + 3), new Point(x + 8, y + 3), new Point(x + 4, y - 3) }
				: new[] { new Point(x, y - 3), new Point(x + 8, y - 3), new Point(x + 4, y + 3) };
			using (Brush brush = new SolidBrush(header.Appearance.ForeColor))
			{
				cache.Graphics.FillPolygon(brush, glyph);
			}
		}
	}

	public class ObjectPainter
	{
		// A raised button in the info's appearance colour.
		public virtual void DrawObject(ObjectInfoArgs e)
		{
			HeaderObjectInfoArgs header = e as HeaderObjectInfoArgs;
			Color back = header != null ? header.Appearance.BackColor : SystemColors.Control;
			using (Brush brush = new SolidBrush(back))
			{
				e.Graphics.FillRectangle(brush, e.Bounds);
			}
			ControlPaint.DrawBorder3D(e.Graphics, e.Bounds, Border3DStyle.RaisedInner);
		}

		public virtual Rectangle GetObjectClientRectangle(ObjectInfoArgs e)
		{
			return e.Bounds;
		}
	}

	public class HeaderObjectPainter : ObjectPainter
	{
		public ObjectPainter ButtonPainter { get; } = new ObjectPainter();

		public override void DrawObject(ObjectInfoArgs e)
		{
			HeaderObjectInfoArgs info = (HeaderObjectInfoArgs)e;
			ButtonPainter.DrawObject(info);
			info.InnerElements.DrawObjects(info, info.Cache, Point.Empty);
			info.Appearance.DrawString(info.Cache, info.Caption, info.CaptionRect, info.Appearance.Font, null, info.Appearance.GetStringFormat());
		}
	}

	public class SkinHeaderObjectPainter : HeaderObjectPainter
	{
		public object Provider { get; set; }
	}
}

namespace DevExpress.Utils.Drawing.Helpers
{
	// The callers import this namespace; they use nothing in it.
	public static class NamespaceDoc { }
}

namespace DevExpress.Utils.Menu
{
	public class DXMenuItem
	{
		public DXMenuItem() { }

		public DXMenuItem(string caption, EventHandler click)
		{
			Caption = caption;
			if (click != null) Click += click;
		}

		public string Caption { get; set; }
		public bool Enabled { get; set; } = true;
		public bool BeginGroup { get; set; }
		public event EventHandler Click;

		public void PerformClick()
		{
			if (Enabled && Click != null) Click(this, EventArgs.Empty);
		}
	}

	public class DXSubMenuItem : DXMenuItem
	{
		public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();
	}

	public class DXMenuItemCollection : IEnumerable
	{
		readonly List<DXMenuItem> items = new List<DXMenuItem>();

		public int Count { get { return items.Count; } }
		public DXMenuItem this[int index] { get { return items[index]; } }
		public void Add(DXMenuItem item) { items.Add(item); }
		public void RemoveAt(int index) { items.RemoveAt(index); }
		/// <summary>
		/// Both methods are empty here, and the collection raises no change notifications that they
		/// could hold back. In DevExpress, the pair batches changes to the menu items until
		/// EndUpdate.
		/// </summary>
		public void BeginUpdate() { }
		public void EndUpdate() { }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}
}

namespace DevExpress.LookAndFeel
{
	public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }
	public enum ActiveLookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }

	public class UserLookAndFeel
	{
		public LookAndFeelStyle Style { get; set; }
		public bool UseWindowsXPTheme { get; set; }
		public bool UseDefaultLookAndFeel { get; set; } = true;
		/// <summary>
		/// This only casts Style; both enums list the same names in the same order, so each member
		/// maps by number. UseDefaultLookAndFeel and UseWindowsXPTheme have no effect here, whereas
		/// in DevExpress they make the active style come from the default look and feel or the XP
		/// theme.
		/// </summary>
		public ActiveLookAndFeelStyle ActiveStyle { get { return (ActiveLookAndFeelStyle)Style; } }

		public void SetFlatStyle()
		{
			UseDefaultLookAndFeel = false;
			UseWindowsXPTheme = false;
			Style = LookAndFeelStyle.Flat;
		}
	}
}

namespace DevExpress.LookAndFeel.Helpers
{
	public class EmbeddedLookAndFeel : UserLookAndFeel
	{
		public SkinPainters Painter { get; } = new SkinPainters();
	}

	public class SkinPainters
	{
		public ObjectPainter Button { get; } = new ObjectPainter();
	}
}

namespace DevExpress.XtraEditors
{
	// The callers import this namespace; they use nothing in it.
	public static class NamespaceDoc { }
}

namespace DevExpress.XtraEditors.Controls
{
	// The callers import this namespace; they use nothing in it.
	public static class NamespaceDoc { }
}

namespace DevExpress.XtraTreeList.Data
{
	// The callers import this namespace; they use nothing in it.
	public static class NamespaceDoc { }
}

namespace DevExpress.Data
{
	// The callers import this namespace; they use nothing in it.
	public static class NamespaceDoc { }
}

namespace DevExpress.XtraEditors.Repository
{
	/// <summary>
	/// Both repository classes are empty in this stub. DevExpress's RepositoryItemMemoEdit
	/// describes a multi-line text editor for cells.
	/// </summary>
	public class RepositoryItem { }

	public class RepositoryItemMemoEdit : RepositoryItem { }
}

namespace DevExpress.XtraEditors.ViewInfo
{
	public class BaseEditViewInfo
	{
		public Rectangle Bounds { get; set; }
	}
}

namespace DevExpress.XtraEditors.Customization
{
	public class CustomizationFormBase : Form
	{
		public static Size MinFormSize { get { return new Size(150, 100); } }
	}
}
