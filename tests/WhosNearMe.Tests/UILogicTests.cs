/*
 * Drives the Windows Forms UI helpers against the shared local server: the ad banner, photo
 * loading through WebImages into picture boxes and list cells, text measuring, and window
 * minimizing. A single Form per test hosts the controls and is disposed afterwards along with
 * DeviceID.dat. ProfileWithPhoto gives photo tests a profile whose uploaded image the service has
 * already processed. Waits use Ui.WaitFor, which pumps the message loop so asynchronous image
 * loads can finish on the UI thread.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NordeNix.WhosNearMe.Client.WhosNearMeLib;
using NordeNix.WhosNearMe.Client.WhosNearMeLib.DataLayer;
using NordeNix.WhosNearMe.Client.WinMobile.UILogic;
using NordeNix.WhosNearMe.Client.WinMobile.UILogic.Controls;
using NordeNix.WhosNearMe.Client.WinMobile.UILogic.Images;
using NordeNix.WhosNearMe.Client.WinMobile.UILogic.NativeMethods;
using NordeNix.WhosNearMe.Client.WinMobile.UILogic.NativeMethods.MeasureStringSample;
using Xunit;

namespace WhosNearMe.Tests
{
    /// <summary>
    /// The UI library's jobs: the banner, the photos from the photo handler, text measuring and
    /// minimizing through coredll.
    /// </summary>
    public class UILogicTests : IDisposable
    {
        private readonly Form mForm = new Form();

        public UILogicTests()
        {
            StandInServer server = StandInServer.Default;
        }

        public void Dispose()
        {
            mForm.Dispose();
            File.Delete(FilePathBuilder.GetPathForFilename("DeviceID.dat"));
        }

        /// <summary>A profile with an uploaded 100x50 photo; returns its DisplayImageID.</summary>
        private static int ProfileWithPhoto()
        {
            // Removing the file first keeps the connection from picking up a device id left by an
            // earlier test.
            File.Delete(FilePathBuilder.GetPathForFilename("DeviceID.dat"));
            DeviceManager manager = DeviceManager.PerformInitialConnection();
            using (Bitmap photo = new Bitmap(100, 50))
            using (MemoryStream png = new MemoryStream())
            {
                photo.Save(png, ImageFormat.Png);
                DeviceManager.SaveProfileImage(manager.CurrentUserProfile.DeviceProfileID, png.ToArray());
            }
            int imageId = 1;
            // The lambda stores each polled id, so imageId holds the first value other than 1 when
            // the wait ends.
            Ui.WaitFor(() => (imageId = DeviceManager.GetProfile(manager.CurrentUserProfile.DeviceProfileID).DisplayImageID) != 1);
            return imageId;
        }

        [Fact]
        public void TheBannerFromTheAdServerIsShown()
        {
            MMAdControl ads = new MMAdControl();
            mForm.Controls.Add(ads);
            mForm.Show();
            // Single asserts that the ad control holds exactly one picture box, before rotation
            // starts.
            AspectRatioPictureBox banner = Ui.All<AspectRatioPictureBox>(ads).Single();
            ads.RotateAds = true;
            Ui.WaitFor(() => banner.Photo.Width == 240 && banner.Photo.Height == 40);
        }

        [Fact]
        public void AProfilePhotoIsLoadedIntoTheCacheAndThePictureBox()
        {
            string url = WebImages.GetImageUrl(ProfileWithPhoto(), false);
            AspectRatioPictureBox box = new AspectRatioPictureBox();
            mForm.Controls.Add(box);
            mForm.Show();

            WebImages.LoadImageToPictureBox(url, box);
            // WaitFor pumps messages up to 15 s, so the load can complete. The 100x50 photo is
            // expected scaled to 96x48.
            Ui.WaitFor(() => box.Photo.Width == 96 && box.Photo.Height == 48);
            Assert.IsAssignableFrom<Image>(WebImages.m_imageCache[url]);

            // a photo that can't be loaded leaves the default image, which a reset of the cache keeps
            string missing = WebImages.GetImageUrl(987654, false);
            WebImages.LoadImageToPictureBox(missing, box);
            // Waiting for a cache entry shows the failed load has finished before the cache is
            // reset.
            Ui.WaitFor(() => WebImages.m_imageCache[missing] != null);
            WebImages.ResetImageCache();
            WebImages.LoadImageToPictureBox(missing, box);
            // The check runs right after the load call, so it sees what the box shows straight
            // away.
            Assert.Equal(WebImages.m_defaultImage.Size, box.Photo.Size);
        }

        [Fact]
        public void AListCellShowsLoadingThenThePhoto()
        {
            string url = WebImages.GetImageUrl(ProfileWithPhoto(), true);
            WebImageCell cell = new WebImageCell(new Resco.Controls.AdvancedList.ImageCell());

            // A URL not yet cached yields the shared loading image at once while the fetch runs.
            Assert.Same(WebImages.m_loadingImage, cell.GetImageFromData(url));
            Ui.WaitFor(() => WebImages.m_imageCache[url] != null);
            // Once cached, the list-size image is expected to be 480 pixels high.
            Assert.Equal(480, cell.GetImageFromData(url).Height);
            Assert.Same(WebImages.m_defaultImage, cell.GetImageFromData(null));
        }

        [Fact]
        public void ALongerTextNeedsMoreHeight()
        {
            Label label = new Label();
            // A fixed width of 100 makes the long text wrap onto more lines than the single word.
            label.Width = 100;
            Size shortText = CFMeasureString.MeasureString(label, "Hiking", label.ClientRectangle);
            Size longText = CFMeasureString.MeasureString(label, "Hiking, climbing, sailing, reading and long walks on the beach", label.ClientRectangle);
            Assert.True(longText.Height > shortText.Height);
        }

        [Fact]
        public void MinimizeGetsThroughShowWindow()
        {
            mForm.Show();
            MinimizeWindow.Minimize(mForm);
            // Minimizing is expected to leave the form with a FixedDialog border style.
            Assert.Equal(FormBorderStyle.FixedDialog, mForm.FormBorderStyle);
        }
    }
}
