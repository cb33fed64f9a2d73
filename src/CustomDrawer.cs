/*
 * Draws cell pictures and state images taken by key from a shared ImageCollection. Each draw puts
 * the image at the left of a rectangle, or centered for pictures, and centers it vertically. It
 * then narrows the rectangle passed by ref so the caller can draw the next item in the space that
 * remains. A hot variant is built per draw as a temporary copy in which pure white turns
 * transparent.
 */
using System.Drawing;
using System.Runtime.InteropServices;

namespace CustomTreeListLib {
    /// <summary>
    /// Custom drawer.
    /// </summary>
    [ComVisible(false)]
    internal class CustomDrawer {
        /// <summary>
        /// The lookup of images by key that NeedCustomDraw and both draw methods read from.
        /// </summary>
        private ImageCollection       imageCollection;

        public CustomDrawer() {
            imageCollection =  new ImageCollection();
        }

        public CustomDrawer(ImageCollection imageCollection) {
            this.imageCollection = imageCollection;
        }

        /// <summary>
        /// Copies the bitmap pixel by pixel. Pixels with zero alpha are skipped and keep the new
        /// bitmap's initial value. Pure white (255, 255, 255) pixels get alpha 0, and all others
        /// keep their color. The result is a new bitmap that the caller must dispose.
        /// </summary>
        public Bitmap GetHotImage( Bitmap bitmap ) {
            if (bitmap == null) {
                return null;
            }
            
            Bitmap hotBitmap = new Bitmap( bitmap.Width, bitmap.Height );
            
            for (int i = 0; i < bitmap.Width; i++) {
                for (int j = 0; j < bitmap.Height; j++) {
                    Color pixel = bitmap.GetPixel( i, j );
                    if (pixel.A != 0) {
                        Color color = pixel;
                        if (pixel.R == 255 && pixel.G == 255 && pixel.B == 255) {
                            color = Color.FromArgb(0, pixel.R, pixel.G, pixel.B);
                        }
                        hotBitmap.SetPixel(i, j, color);
                    }
                }
            }

            return hotBitmap;
        }

        public void DrawPicture(Graphics g, ref Rectangle r, object ID_Image) {
            DrawPicture(g, ref r, ID_Image, false, false);
        }

        /// <summary>
        /// Draws nothing and leaves r untouched when the key is unknown or no hot copy can be made.
        /// A container width or height of zero or less means the image is drawn at its own size.
        /// </summary>
        public void DrawPicture(Graphics g, ref Rectangle r, object ID_Image, bool Hot, bool bHoriCenter) {
            ImageContainer imageContainer = imageCollection[ID_Image];
            if (imageContainer == null) {
                return;
            }
            Image image = imageContainer.Image;
            if (Hot) {
                try {
                    // A non-Bitmap image gives null here, and any exception while building the
                    // copy is also turned into null. Both cases stop the draw below.
                    image = GetHotImage(image as Bitmap);
                } catch {
                    image = null;
                }
            }
            if (image == null) {
                return;
            }
            int imageW = imageContainer.Width;
            int imageH = imageContainer.Height;
            bool bDrawUnscaledImg = imageW <= 0 || imageH <= 0;
            if (bDrawUnscaledImg) {
                imageW = image.Width;
                imageH = image.Height;
            }

            int x;
            if (!bHoriCenter) {
                x = r.X;
            } else {
                // Example: a 100-pixel-wide rectangle and a 16-pixel image give offsetX 42. An
                // image wider than the rectangle is clamped to offset 0 rather than moved left of
                // r.X.
                int offsetX = (r.Width - imageW) / 2;
                if (offsetX < 0) offsetX = 0;
                x = r.X + offsetX;
            }

            int offsetY = (r.Height- imageH) / 2;
            if (offsetY < 0) offsetY = 0;
            int y = r.Y + offsetY;

            if (bDrawUnscaledImg) {
                g.DrawImageUnscaled( image, x, y );
            } else {
                g.DrawImage(image, x, y, imageW, imageH);
            }
            // Only the temporary hot copy is disposed. The image held by the container stays in
            // use for later draws.
            if (Hot) {
                image.Dispose();
            }

            // Consumes the image's width from the left of r for whatever the caller draws next.
            r.X += imageW;
            r.Width -= imageW;
        }

        /// <summary>
        /// True when the style names a picture or a state image that is present in the collection.
        /// Null keys count as absent.
        /// </summary>
        public bool NeedCustomDraw(CellStyle style) {
            return (style != null &&
                (imageCollection[style.ID_Image] != null ||
                imageCollection[style.ID_ImageState] != null));
        }

        /// <summary>
        /// Works like DrawPicture without horizontal centering, and also writes the drawn bounds
        /// into rCross. On an early return rCross keeps its previous values.
        /// </summary>
        public void DrawStateImage(Graphics g, ref Rectangle r, object ID_ImageState, bool Hot, ref Rect rCross) {
            ImageContainer imageContainer = imageCollection[ID_ImageState];
            if (imageContainer == null) {
                return;
            }
            Image image = imageContainer.Image;
            if (Hot) {
                try {
                    image = GetHotImage(image as Bitmap);
                } catch {
                    image = null;
                }
            }
            if (image == null) {
                return;
            }

            int imageW = imageContainer.Width;
            int imageH = imageContainer.Height;
            bool bDrawUnscaledImg = imageW <= 0 || imageH <= 0;
            if (bDrawUnscaledImg) {
                imageW = image.Width;
                imageH = image.Height;
            }

            int x = r.X;

            int offsetY = (r.Height - imageH) / 2;
            if (offsetY < 0) offsetY = 0;
            int y = r.Y + offsetY;

            if (bDrawUnscaledImg) {
                g.DrawImageUnscaled(image, x, y);
            } else {
                g.DrawImage(image, x, y, imageW, imageH);
            }
            if (Hot) {
                image.Dispose();
            }

            // Save the rect of state image to rCross.
            rCross.X = x;
            rCross.Y = y;
            rCross.Width = imageW;
            rCross.Height = imageH;

            r.X += imageW;
            r.Width -= imageW;
        }

    }
}
