/*
 * Holds an image made from a native bitmap or icon handle, passed as a 64-bit integer, together
 * with the width and height to draw it at. CustomDrawer draws the image at its own size when
 * either stored dimension is zero or less.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace CustomTreeListLib {
    /// <summary>
    /// Image container.
    /// </summary>
    [ComVisible(false)]
    internal class ImageContainer {
        public Image Image;
        public int Width;
        public int Height;


        public ImageContainer(long lImage, int iImageType, int width, int height) {
            IntPtr hImage = new IntPtr(lImage);
            // Type codes other than Bitmap and Icon leave Image null, and CustomDrawer then draws
            // nothing for this key.
            ImageType imageType = (ImageType)iImageType;
            switch (imageType) {
                case ImageType.Bitmap:
                    Image = Image.FromHbitmap(hImage);
                    break;
                case ImageType.Icon:
                    Image = Bitmap.FromHicon(hImage);
                    break;
            }
            Width = width;
            Height = height;
        }

    }
}
