using System.Collections;
using System.Runtime.InteropServices;

namespace CustomTreeListLib {
    /// <summary>
    /// Image collection.
    /// We use hashtable instead of arraylist to store state images,
    /// because a state image might be reference by multiple columns.
    /// </summary>
    [ComVisible(false)]
    internal class ImageCollection: Hashtable {
        public ImageCollection() {
        }

        /// <summary>
        /// Keys are compared by boxed equality, so an int ID and a long ID with the same number are
        /// different keys. Hashtable.Add throws on a duplicate ID.
        /// </summary>
        public void AddImage(object ID_Image, long lImage, int iImageType, int width, int height) {
            ImageContainer imageContainer = new ImageContainer(
                lImage, iImageType, width, height);
            this.Add(ID_Image, imageContainer);
        }

        /// <summary>
        /// A null ID, an unknown ID or an entry that is not a container all give null.
        /// </summary>
        public new ImageContainer this[object ID_Image] {
            get {
                if (ID_Image == null) {
                    return null;
                }
                return base[ID_Image] as ImageContainer;
            }
        }
    }

}
