/*
 * Holds how a cell, row, column or header looks: font settings, colors, indents, alignment,
 * display text and the keys of a picture and a state image. Colors come in as integers through the
 * Set…Color methods, which reorder their bytes. Drawing code reads the colors back as brushes or a
 * pen, which are created fresh on each read. The copy constructor clones another style field by
 * field.
 */
using Color = System.Drawing.Color;
using Brush = System.Drawing.Brush;
using Pen = System.Drawing.Pen;
using HorzAlignment = DevExpress.Utils.HorzAlignment;
using SolidBrush = System.Drawing.SolidBrush;
using System.Runtime.InteropServices;

namespace CustomTreeListLib {
    [ComVisible(false)]
    internal class CellStyle {
        /// <summary>
        /// Each read creates a new brush that the caller owns and should dispose. Null comes back
        /// only while BackColor still holds default(Color). Any color set through SetBackColor is
        /// not empty, even black.
        /// </summary>
        public Brush BackBrush {
            get {
                if (BackColor.IsEmpty) {
                    return null;
                }
                return new SolidBrush(BackColor);
            }
        }

        /// <summary>
        /// Same rule as BackBrush: a new brush on each read, null only while ForeColor has never
        /// been set.
        /// </summary>
        public Brush ForeBrush {
            get {
                if (ForeColor.IsEmpty) {
                    return null;
                }

                return new SolidBrush(ForeColor);
            }
        }

        /// <summary>
        /// Creates a new pen on every read; the caller owns and disposes it.
        /// </summary>
        public Pen BackPen {
            get {
                return new Pen(BackColor);
            }
        }

        public string            FontName;
        public float             FontSize;
        public byte              FontGdiCharSet;
        public bool              FontBold;
        public bool              Shade;
        public bool              PicHCenter;
        public bool              FontUnderLine;
        public int               TextIndent;
        public int               ImageIndent;
        public Color             BackColor;
        public Color             ForeColor;
        public Color             SelectedBackColor;
        public Color             SelectedForeColor;
        /// <summary>
        /// Keys into an ImageCollection. Null means no picture, because the collection's indexer
        /// returns null for a null key.
        /// </summary>
        public object            ID_Image;
        public object            ID_ImageState;
        public string            DisplayText;
        public HorzAlignment     Horz_Alignment;

        /// <summary>
        /// Colors stay empty, so BackBrush and ForeBrush return null until a color is set.
        /// </summary>
        public CellStyle() {
            FontBold = false;
            Shade = false;
            PicHCenter = false;
            FontUnderLine = false;
            TextIndent = 0;
            ImageIndent = 0;
        }

        /// <summary>
        /// Copies every field of style. The image keys are object references, so both styles point
        /// to the same key objects. With a null style all fields keep their defaults, the same
        /// values the parameterless constructor sets.
        /// </summary>
        public CellStyle(CellStyle style) {
            if (style != null) {
                FontName = style.FontName;
                FontSize = style.FontSize;
                FontGdiCharSet = style.FontGdiCharSet;
                BackColor = style.BackColor;
                ForeColor = style.ForeColor;
                SelectedBackColor = style.SelectedBackColor;
                SelectedForeColor = style.SelectedForeColor;
                ID_Image = style.ID_Image;
                ID_ImageState = style.ID_ImageState;
                DisplayText = style.DisplayText;
                Horz_Alignment = style.Horz_Alignment;
                PicHCenter = style.PicHCenter;
                Shade = style.Shade;
                FontBold = style.FontBold;
                FontUnderLine = style.FontUnderLine;
                TextIndent = style.TextIndent;
                ImageIndent = style.ImageIndent;
            }
        }

        #region Methods

        public void SetFontBold(bool bold) {
            FontBold = bold;
        }

        public void SetShade(bool bshade) {
            Shade = bshade;
        }

        public void SetPicHCenter(bool bcenter) {
            PicHCenter = bcenter;
        }

        public void SetFontUnderLine(bool bunderline) {
            FontUnderLine = bunderline;
        }

        /// <summary>
        /// A negative indent is ignored and the previous value stays.
        /// </summary>
        public void SetTextIndent(int textIndent) {
            if (textIndent >= 0) {
                TextIndent = textIndent;
            }
        }

        /// <summary>
        /// Same rule as SetTextIndent.
        /// </summary>
        public void SetImageIndent(int imageIndent) {
            if (imageIndent >= 0) {
                ImageIndent = imageIndent;
            }
        }

        /// <summary>
        /// Reads the integer in Win32 COLORREF byte order: the low byte becomes red, the next green
        /// and the third blue, and the top byte is dropped. Alpha is always 255. Example:
        /// 0x000000FF makes FromArgb report B=0xFF, so the stored color is pure red (255, 0, 0).
        /// </summary>
        public void SetBackColor(int iBackColor) {
            Color c = System.Drawing.Color.FromArgb(iBackColor);
            BackColor = System.Drawing.Color.FromArgb(c.B, c.G, c.R);
        }

        /// <summary>
        /// Same byte reordering as SetBackColor.
        /// </summary>
        public void SetForeColor(int iForeColor) {
            Color c = System.Drawing.Color.FromArgb(iForeColor);
            ForeColor = System.Drawing.Color.FromArgb(c.B, c.G, c.R);
        }

        public void SetSelectedBackColor(int iSelectedBackColor) {
            Color c = System.Drawing.Color.FromArgb(iSelectedBackColor);
            SelectedBackColor = System.Drawing.Color.FromArgb(c.B, c.G, c.R);
        }

        public void SetSelectedForeColor(int iSelectedForeColor) {
            Color c = System.Drawing.Color.FromArgb(iSelectedForeColor);
            SelectedForeColor = System.Drawing.Color.FromArgb(c.B, c.G, c.R);
        }

        public void SetFontName(string fontName) {
            FontName = fontName;
        }

        public void SetFontSize(float fontSize) {
            FontSize = fontSize;
        }

        public void SetFontGdiCharSet(byte fontGdiCharSet) {
            FontGdiCharSet = fontGdiCharSet;
        }

        public void SetPicture(object ID_Image) {
            this.ID_Image = ID_Image;
        }

        public void SetDisplayText(string displayText) {
            DisplayText = displayText;
        }

        public void SetStateImage(object ID_ImageState) {
            this.ID_ImageState = ID_ImageState;
        }

        public object GetStateImageID() {
            return ID_ImageState;
        }

        #endregion
    }
}
