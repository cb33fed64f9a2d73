/*
 * Creates the tree through TreeListFactory, parents it to the form by window handle and docks it
 * via Control.FromHandle, then adds three columns and nodes. AddNode returns an int that later
 * calls pass back as the parent argument, and SetDelimiter runs before any AddNode text that holds
 * the delimiter.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using CustomTreeListLib;

// A host of the control: a form with a small tree that writes every Message event to the console.
static class Program
{
	[STAThread]
	static void Main()
	{
		Form form = new Form { Text = "CustomTreeListLib example", Width = 640, Height = 360 };
		ITreeControlDotNET tree = TreeListFactory.CreateTreeList();
		tree.SetParent(form.Handle);
		// FromHandle gives null unless the handle belongs to a Windows Forms control in this
		// process.
		Control control = Control.FromHandle(tree.GetHandle());
		control.Dock = DockStyle.Fill;
		tree.ShowControl();

		tree.AddColumn("Name", "Name", "Name", true, false, ColumnEditType.eTextEdit, true);
		tree.AddColumn("Size", "Size", "Size", true, false, ColumnEditType.eTextEdit, true);
		tree.AddColumn("Note", "Note", "Note", true, false, ColumnEditType.eMemoEdit, true);
		tree.EnableColumnCustomizationMenu(true);

		tree.SetDelimiter(";");
		int docs = tree.AddNode("Documents;2 files;folder", -1);
		tree.AddNode("letter.txt;1 KB;", docs);
		tree.AddNode("report.txt;12 KB;draft", docs);
		int pictures = tree.AddNode("Pictures;1 file;folder", -1);
		tree.AddNodeEx(new _RowInfo
		{
			RowFont = "Arial",
			RowFontSize = 10,
			CellinfoArray = new[]
			{
				new _CellInfo { value = "holiday.png", ForeColor = 0x0000C0, BackColor = -1, nPic = -1 },
				new _CellInfo { value = "2048", ForeColor = -1, BackColor = 0xC0FFFF, nPic = -1, DisplayText = "2 MB" },
				new _CellInfo { value = "beach", ForeColor = -1, BackColor = -1, nPic = -1 },
			},
		}, pictures);
		tree.SetRowFontBold(pictures, true);
		tree.SetRowBackColor(docs, 0xF0E0D0);

		tree.Message += (handle, type, data) =>
		{
			string fields = "";
			// GetFields returns only the public fields of the data's runtime type, so properties
			// are not logged; each line reads like "type a=1 b=2".
			foreach (FieldInfo field in data.GetType().GetFields())
			{
				fields += " " + field.Name + "=" + field.GetValue(data);
			}
			Console.WriteLine(type + fields);
		};
		Application.Run(form);
	}
}
