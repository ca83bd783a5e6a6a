using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using Resco.Controls.AdvancedList;
using System.Reflection;
namespace NordeNix.WhosNearMe.Client.WinMobile.UILogic.Images
{
    /// <summary>
    /// Process-wide image cache. A null value means a download is still running; both loaders treat
    /// it as a miss.
    /// </summary>
    public class WebImages
    {
        public static Hashtable m_imageCache;
        public static Image m_defaultImage;
        public static Image m_loadingImage;
        static WebImages()
        {
            // Synchronized, as the download threads write to it while the UI thread reads it.
            m_imageCache = Hashtable.Synchronized(new Hashtable());
            // Manifest names are the default namespace plus the file name; a rename breaks this
            // lookup, and the Bitmap constructor then fails.
            var fileStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("NordeNix.WhosNearMe.Client.WinMobile.UILogic.default_image.png");
            m_defaultImage = new Bitmap(fileStream);

            var loadingImg = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("NordeNix.WhosNearMe.Client.WinMobile.UILogic.loading-photo.png");
            m_loadingImage = new Bitmap(loadingImg);
        }

        public static void LoadImageToPictureBox(string ImageUrl, PictureBox PictureBoxControl)
        {
            Image img = m_imageCache[ImageUrl] as Image;

            // On a miss the default image is shown and the download starts; a later call for the
            // same URL picks up the downloaded image.
            if (img == null)
            {
                ImageLoadThread.LoadImage(ImageUrl, PictureBoxControl, m_imageCache);
                //Default image
                img = m_defaultImage;
            }
            else
            {
                PictureBoxControl.Tag = "";
            }

            // The control gets its own copy, as in the overload below.
            PictureBoxControl.Image = new Bitmap(img);
        }

        public static void LoadImageToPictureBox(string ImageUrl, NordeNix.WhosNearMe.Client.WinMobile.UILogic.Controls.AspectRatioPictureBox PictureBoxControl)
        {
            Image img = m_imageCache[ImageUrl] as Image;

            if (img == null)
            {
                ImageLoadThread.LoadImage(ImageUrl, PictureBoxControl, m_imageCache);
                //Default image
                img = m_defaultImage;
            }
            else
            {
                PictureBoxControl.Tag = "";
            }

            // The control gets its own copy, so disposing cache entries in ResetImageCache leaves
            // this photo intact; the copy it replaces is disposed.
            Bitmap previous = PictureBoxControl.Photo;
            PictureBoxControl.Photo = new Bitmap(img);
            if (previous != null)
                previous.Dispose();
        }

        public static void ResetImageCache()
        {
            lock (m_imageCache.SyncRoot)
            {
                foreach (object obj in m_imageCache.Values)
                {
                    // The type check skips null in-flight entries, and the shared default image
                    // that failed downloads leave is kept. Clearing lets those URLs be downloaded
                    // again.
                    if (obj is Bitmap && obj != m_defaultImage)
                    {
                        ((Bitmap)obj).Dispose();
                    }
                }

                m_imageCache.Clear();
            }
        }

        public static string GetImageUrl(int DisplayImageID, bool IsLarge)
        {
            // The id is sent multiplied by 9: 5 gives "id=45". IsLarge selects h=480, otherwise
            // h=48.
            DisplayImageID = DisplayImageID * 3 * 3;
            return "http://www.vendor-site.example/cdn/WhosNearMeImage.ashx?id=" + DisplayImageID + "&size=3&h=" + (IsLarge ? "480" : "48");
        }
        public static string GetImageUrl(int DisplayImageID, int width, int height)
        {
            // Same ×9 id with explicit sizes: (12, 100, 80) gives "id=108&size=2&w=100&h=80".
            DisplayImageID = DisplayImageID * 3 * 3;
            return "http://www.vendor-site.example/cdn/WhosNearMeImage.ashx?id=" + DisplayImageID + "&size=2&w=" + width + "&h=" + height;
        }
        
    }
}
