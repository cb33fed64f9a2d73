using System;

namespace CustomTreeListLib
{
	//----------------------------------------------------------------
	// Purpose: Maintains information about a cell.
	//
	public struct _CellInfo
	{
		public string		value;							// Cell value
		public int				ForeColor;						// Cell fore color
		public int				BackColor;						// Cell background color
		public int				nPic;							// Cell image resource id
		public string DisplayText;
	};
	//----------------------------------------------------------------
	// Purpose: Maintains information about a row.
	//
	public struct _RowInfo
	{
		public string RowFont;							// Row font name
		public float  RowFontSize;						// Row font size
		/// <summary>
		/// Arrays are reference types, so copying a _RowInfo shares this array, and a
		/// default-constructed row holds null here.
		/// </summary>
		public _CellInfo [] CellinfoArray;				// Row Cell Info Array
		#region <TagSection>
		public IntPtr		  iNodeTag;						// Row Tag value
		#endregion Tag
	};
	
}
