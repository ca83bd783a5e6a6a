using System;
using System.Drawing;
using NordeNix.WhosNearMe.Client.WinMobile.UILogic.Images;
using Resco.Controls.AdvancedList;

namespace NordeNix.WhosNearMe.Client.WinMobile.UILogic.Controls {
    /// <summary>
    /// Allows caching of the web images using the ImageLoadThread
    /// </summary>
    public class WebImageCell : Resco.Controls.AdvancedList.ImageCell {
        public WebImageCell(Resco.Controls.AdvancedList.ImageCell cell)
            : base(cell) {
        }

        //Display logic comes from ImageCell computecontents call which calls getimage for data associated to cell.
        protected override Image GetImage(object data) {
            if (data == null) {
                // A cell with no data gets the default image and never starts a load.
                return Images.WebImages.m_defaultImage;
            }

            //if we have the image already just return it.
            Image imageCached = Images.WebImages.m_imageCache[data] as Image;
            if (imageCached == null) {
                //Since we didn't have the image cached and assume that the view is a web image we need to load it in the background.
                ImageLoadThread.LoadImage(Convert.ToString(data), base.CurrentRow, Images.WebImages.m_imageCache);
                // The loading placeholder is shown until then; it is never stored in the cache, so
                // each miss before the load finishes queues another load.
                imageCached = Images.WebImages.m_loadingImage;
            }

            if (imageCached != null) {
                return imageCached;
            } else {
                return null;
            }

        }

        /// <summary>
        /// There is no real access to the GetImage.  This lets you get the image directly from a cell.
        /// </summary>
        /// <param name="data">The URL of the image before preparation for loading</param>
        /// <returns>Image associated to the URL </returns>
        public Image GetImageFromData(object data)
        {
            // Goes through the same cache and load path as list rendering, so calling it can also
            // start a background load.
            return GetImage( data);
        }
    }
}
