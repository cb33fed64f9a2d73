using System;
using System.Windows.Forms;
using CustomTreeListLib;
using Xunit;

public class SmokeTests
{
	[Fact]
	public void Create()
	{
		ITreeControlDotNET tree = TreeListFactory.CreateTreeList();
		tree.AddColumn("a", "a", "A", true, false, ColumnEditType.eTextEdit, true);
		Assert.Equal(1, tree.GetColumnCount());
		Assert.NotEqual(IntPtr.Zero, tree.GetHandle());
	}
}
