/*
 * Downloads web images into a shared Hashtable cache, starting one background thread for each URL
 * that is not yet cached. A LoadImage overload adds a null placeholder under the URL before
 * starting the thread, so repeat requests while the download is in flight start no second thread.
 * The thread stores the decoded bitmap, or the default image on any failure. It then notifies its
 * single target: it updates a list row, repaints a PictureBox, or hands an AspectRatioPictureBox a
 * copy on the UI thread.
 */
using NordeNix.WhosNearMe.Client.WinMobile.UILogic.Controls;
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace NordeNix.WhosNearMe.Client.WinMobile.UILogic.Images
{
    public class ImageLoadThread
    {
        private string m_url;
        /// <summary>
        /// The cache the caller passes in. This class reads and writes it from several threads.
        /// </summary>
        private Hashtable m_imageCache;
        /// <summary>
        /// Each loader gets exactly one target: this row, pictureBox or aspectPictureBox, set by
        /// whichever overload created it.
        /// </summary>
        private Resco.Controls.AdvancedList.Row m_row;
        private PictureBox pictureBox;
        private NordeNix.WhosNearMe.Client.WinMobile.UILogic.Controls.AspectRatioPictureBox aspectPictureBox;

        /// <summary>
        /// Compares the text between the last "id=" and the last "&amp;" with "1":
        /// "img?id=1&amp;s=2" gives "1", so true. Any exception from Substring, e.g. no "&amp;" in
        /// the URL, yields false.
        /// </summary>
        private static bool IsDefaultImage(string Url)
        {
            try
            {
                int startIdx = Url.LastIndexOf("id=") + 3;
                int endIdx = Url.LastIndexOf("&");

                string defImgId = Url.Substring(startIdx, endIdx - startIdx);

                if (defImgId == "1")
                    return true;
            }
            catch
            { }

            return false;
        }
        /// <summary>
        /// Unlike the other overloads, this one does not check IsDefaultImage here; the worker
        /// thread does. If the URL is already cached or in flight, nothing happens and the row is
        /// not updated by this call.
        /// </summary>
        public static void LoadImage(string url, Resco.Controls.AdvancedList.Row row, Hashtable imageCache)
        {
            try
            {
                ImageLoadThread loader = new ImageLoadThread();
                loader.m_url = url;
                loader.m_row = row;
                loader.m_imageCache = imageCache;

                // The null placeholder marks the URL as in flight. A failure between ContainsKey
                // and Add is swallowed by the surrounding catch.
                if (!imageCache.ContainsKey(url))
                {
                    imageCache.Add(url, null);
                    Thread th = new Thread(new ThreadStart(loader.LoadImageThread));
                    th.Start();
                }
            }
            catch { }
        }

        /// <summary>
        /// Default-image URLs are answered at once with the shared default image, without a thread.
        /// Otherwise the loader's thread only repaints the box when done.
        /// </summary>
        public static void LoadImage(string url, PictureBox control, Hashtable imageCache)
        {
            if (IsDefaultImage(url))
            {
                if (control != null)
                    control.Image = WebImages.m_defaultImage;

                return;
            }

            ImageLoadThread loader = new ImageLoadThread();
            loader.m_url = url;
            loader.pictureBox = control;
            loader.m_imageCache = imageCache;

            if (!imageCache.ContainsKey(url))
            {
                imageCache.Add(url, null);
                Thread th = new Thread(new ThreadStart(loader.LoadPictureBoxImageThread));
                th.Start();
            }
        }

        /// <summary>
        /// Same flow as the PictureBox overload, but the control receives its own copy of the
        /// default image.
        /// </summary>
        public static void LoadImage(string url, NordeNix.WhosNearMe.Client.WinMobile.UILogic.Controls.AspectRatioPictureBox control, Hashtable imageCache)
        {
            if (IsDefaultImage(url))
            {
                if (control != null)
                    control.Photo = new Bitmap(WebImages.m_defaultImage);
                
                return;
            }

            ImageLoadThread loader = new ImageLoadThread();
            loader.m_url = url;
            loader.aspectPictureBox = control;
            loader.m_imageCache = imageCache;

            if (!imageCache.ContainsKey(url))
            {
                imageCache.Add(url, null);
                Thread th = new Thread(new ThreadStart(loader.LoadAspectRatioPictureBoxImageThread));
                th.Start();
            }
        }

        /// <summary>
        /// Worker for the row overload. Once it ends, the cache entry holds a bitmap or the default
        /// image, never the null placeholder.
        /// </summary>
        public void LoadImageThread()
        {
            try
            {
                if (IsDefaultImage(m_url))
                {
                    m_imageCache[m_url] = WebImages.m_defaultImage;
                }
                else
                {
                    WebRequest r = WebRequest.Create(m_url);
                    Bitmap img;
                    using (WebResponse o = r.GetResponse())
                    {
                        Stream s = o.GetResponseStream();
                        img = new Bitmap(s);
                    }

                    m_imageCache[m_url] = img;
                }
            }
            catch
            {
                m_imageCache[m_url] = WebImages.m_defaultImage;
            }

            // Called on the worker thread.
            if (m_row != null)
                m_row.Update();
        }

        /// <summary>
        /// Gives the anonymous methods a concrete delegate type, which Control.Invoke requires.
        /// </summary>
        private delegate void MethodInvoker();
        /// <summary>
        /// Worker for the PictureBox overload; it fills the cache the same way as LoadImageThread,
        /// then asks the box to repaint.
        /// </summary>
        public void LoadPictureBoxImageThread()
        {
            try
            {
                if (IsDefaultImage(m_url))
                {
                    m_imageCache[m_url] = WebImages.m_defaultImage;
                }
                else
                {
                    WebRequest r = WebRequest.Create(m_url);
                    Bitmap img;
                    using (WebResponse o = r.GetResponse())
                    {
                        Stream s = o.GetResponseStream();
                        img = new Bitmap(s);
                    }

                    m_imageCache[m_url] = img;
                }
            }
            catch
            {
                m_imageCache[m_url] = WebImages.m_defaultImage;
            }

            // Control calls must run on the UI thread, so the repaint is marshalled with Invoke. A
            // control whose form was closed before the photo arrived has no window to invoke on.
            try
            {
                if (pictureBox != null)
                    pictureBox.Invoke((MethodInvoker)delegate { pictureBox.Update(); });
            }
            catch (InvalidOperationException)
            { }
        }

        /// <summary>
        /// Worker for the AspectRatioPictureBox overload. After filling the cache, it assigns the
        /// photo on the UI thread.
        /// </summary>
        public void LoadAspectRatioPictureBoxImageThread()
        {
            try
            {
                if (IsDefaultImage(m_url))
                {
                    m_imageCache[m_url] = WebImages.m_defaultImage;
                }
                else
                {
                    WebRequest r = WebRequest.Create(m_url);
                    Bitmap img;
                    using (WebResponse o = r.GetResponse())
                    {
                        Stream s = o.GetResponseStream();
                        img = new Bitmap(s);
                    }

                    m_imageCache[m_url] = img;
                }
            }
            catch
            {
                m_imageCache[m_url] = WebImages.m_defaultImage;
            }

            try
            {
                if (aspectPictureBox != null)
                    aspectPictureBox.Invoke((MethodInvoker)delegate { aspectPictureBox.Photo = new Bitmap((Image)m_imageCache[m_url]); });
            }
            catch (InvalidOperationException)
            { }
        }
    }
}
