/*
 * Shows a rotating banner ad fetched over HTTP and opens its link when tapped. When RotateAds is
 * turned on, a one-shot thread-pool timer calls RotateAd. RotateAd requests an XML ad description
 * built from device, demographic and optional location data, reads the click target and image URL
 * from it, downloads the image and hands it to the UI thread. After each pass, whether it
 * succeeded or failed, the timer is re-armed for 30 seconds later, so a pass finishes before the
 * next one is timed. The downloaded image and the request lock are static and shared by every
 * instance.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net;
using System.Xml;
using System.IO;
using System.Threading;
using NordeNix.WhosNearMe.Client.WinMobile.UILogic.Controls;
namespace NordeNix.WhosNearMe.Client.WinMobile.UILogic {
  public class MMAdControl : UserControl {
    private IContainer components;
    private AspectRatioPictureBox aspectRatioPictureBox1;
    /// <summary>
    /// Static, so the latest downloaded banner is shared by all instances; UpdateImage copies it
    /// into a fresh Bitmap rather than showing it directly.
    /// </summary>
    private static Image AdImage;
    private System.Threading.Timer refreshTimer;

    public MMAdControl() {
      InitializeComponent();
      mRotateAds = false;
    }

    private void InitializeComponent() {
      Label label1;
      ComponentResourceManager resources = new ComponentResourceManager(typeof(MMAdControl));
      aspectRatioPictureBox1 = new AspectRatioPictureBox();
      label1 = new Label();
      this.SuspendLayout();
      // 
      // label1
      // 
      label1.BackColor = Color.FromArgb(27, 160, 188);
      label1.Dock = DockStyle.Bottom;
      label1.Location = new Point(0, 40);
      label1.Name = "label1";
      label1.Size = new Size(240, 2);
      label1.Text = "label1";
      // 
      // aspectRatioPictureBox1
      // 
      aspectRatioPictureBox1.Dock = DockStyle.Fill;
      aspectRatioPictureBox1.Location = new Point(0, 0);
      aspectRatioPictureBox1.Name = "aspectRatioPictureBox1";
      aspectRatioPictureBox1.Photo = (Bitmap)resources.GetObject("aspectRatioPictureBox1.Photo");
      aspectRatioPictureBox1.Restrict = false;
      aspectRatioPictureBox1.Size = new Size(240, 40);
      aspectRatioPictureBox1.TabIndex = 5;
      aspectRatioPictureBox1.Text = "aspectRatioPictureBox1";
      aspectRatioPictureBox1.Click += new EventHandler(aspectRatioPictureBox1_Click);
      // 
      // MMAdControl
      // 
      this.AutoScaleDimensions = new SizeF(96F, 96F);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.BackColor = Color.White;
      this.Controls.Add(aspectRatioPictureBox1);
      this.Controls.Add(label1);
      this.ForeColor = Color.Black;
      this.Name = "MMAdControl";
      this.Size = new Size(240, 42);
      this.ResumeLayout(false);
    }

    public bool RotateAds {
      get {
        return mRotateAds;
      }
      set {
        mRotateAds = value;
        if (value) {
          // One-shot: the first pass runs after 5 seconds and the timer has no period, so
          // ScheduleNextRefresh must re-arm it after each pass.
          refreshTimer = new System.Threading.Timer(new TimerCallback(RotateAd), null, 5000, Timeout.Infinite);
        }
        else {
          // A null timer makes ScheduleNextRefresh stop re-arming, so rotation ends after any pass
          // still running.
          refreshTimer = null;
        }
      }
    }

    public bool UseIp {
      get {
        return mUseIp;
      }
      set {
        mUseIp = value;
      }
    }

    public int State {
      get {
        return mState;
      }
      set {
        mState = value;
      }
    }

    public int Zip {
      get {
        return mZip;
      }
      set {
        mZip = value;
      }
    }

    private void aspectRatioPictureBox1_Click(object sender, EventArgs e) {
      // Only absolute http or https targets are opened; a relative path, an empty string from a
      // missing clickUrl node, or another scheme is ignored.
      if (!IsWebUrl(ClickUrl)) {
        return;
      }
      using (Process p = new Process()) {
        // Shell execution hands the URL to the device's default handler for it.
        p.StartInfo.UseShellExecute = true;
        p.StartInfo.FileName = ClickUrl;
        p.Start();
      }
    }

    private static bool IsWebUrl(string url) {
      Uri uri;
      return Uri.TryCreate(url, UriKind.Absolute, out uri)
        && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
    }

    public delegate void DelegateStandardPattern();

    /// <summary>
    /// Runs on a thread-pool thread. Any network, XML or image-decoding failure skips the display
    /// update and only reschedules, so the previous banner stays.
    /// </summary>
    private void RotateAd(object data) {
      try {
        XmlDocument xmlDocument = this.RequestXml();
        this.ClickUrl = GetNodeValue(xmlDocument, "clickUrl");
        AdImage = this.DownloadImage(GetNodeValue(xmlDocument, "url"));
        // On success, UpdateImage does the rescheduling itself once the picture is swapped.
        UpdateImage();
      }
      catch (Exception) {
        ScheduleNextRefresh();
      }
    }

    private void UpdateImage() {
      if (InvokeRequired) {
        // We're not in the UI thread, so we need to call Invoke
        Invoke(new DelegateStandardPattern(UpdateImage));
        return;
      }
      try {
        Bitmap previous = aspectRatioPictureBox1.Photo;
        // The old bitmap is disposed only after the new one is assigned, so the picture box never
        // holds a disposed image.
        aspectRatioPictureBox1.Photo = new Bitmap(AdImage);
        if (previous != null)
          previous.Dispose();
      }
      catch {

      }
      ScheduleNextRefresh();
    }

    private XmlDocument RequestXml() {
      XmlDocument xmlDocument = new XmlDocument();

      lock (_adSync) {
        // Shares the static lock with DownloadImage, so across all instances at most one ad
        // request or image download is in flight.
        HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(new System.Uri("http://ads.mp.mydas.mobi/getAd.php5?" + BuildRequestUrl()));
        httpWebRequest.Method = "GET";
        httpWebRequest.AllowAutoRedirect = true;

        using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
        using (Stream stream = httpWebResponse.GetResponseStream()) {
          xmlDocument.Load(stream);
          stream.Close();
        }
      }
      return xmlDocument;
    }

    private string BuildRequestUrl() {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("apid=YOUR_APID");
      stringBuilder.Append("&auid=" + MMEnvironment.DeviceID);
      stringBuilder.Append("&ua=" + MMEnvironment.UserAgent);
      stringBuilder.Append("&age=" + MMEnvironment.Age);
      stringBuilder.Append("&gender=" + MMEnvironment.Gender);
      // Location of 0,0 means we haven't found a location yet. Don't send it.
      if (MMEnvironment.Latitude != "0" && MMEnvironment.Longitude != "0") {
        stringBuilder.Append("&lat=" + MMEnvironment.Latitude);
        stringBuilder.Append("&long=" + MMEnvironment.Longitude);
      }
      // The state and ZIP code of the location found by IP go along when asked.
      if (mUseIp) {
        // For example, State 5 and Zip 10001 append "&state=5&zip=10001".
        stringBuilder.Append("&state=" + mState);
        stringBuilder.Append("&zip=" + mZip);
      }

      return stringBuilder.ToString();
    }

    private static string GetNodeValue(XmlDocument xmlDocument, string nodeName) {
      // The XmlNodeList indexer yields null when no element has that name, so a missing node gives
      // an empty string; only the first match is used.
      XmlNode node = xmlDocument.GetElementsByTagName(nodeName)[0];
      if (node != null) {
        return node.InnerText;
      }
      return String.Empty;
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      // Stops the rotation, so no timer pass reaches the disposed control.
      if (disposing && refreshTimer != null) {
        refreshTimer.Dispose();
        refreshTimer = null;
      }
      base.Dispose(disposing);
    }

    private Bitmap DownloadImage(string imageUrl) {
      Bitmap image = null;

      lock (_adSync) {
        // An empty URL from a missing url node makes request creation throw; RotateAd catches that
        // and reschedules.
        HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(imageUrl);
        httpWebRequest.AllowAutoRedirect = true;
        using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
        using (Stream stream = httpWebResponse.GetResponseStream()) {
          image = new Bitmap(stream);
          stream.Close();
        }
      }

      return image;
    }

    private void ScheduleNextRefresh() {
      // Rotation was turned off, or the control disposed, while this pass ran.
      if (refreshTimer == null) {
        return;
      }
      if (InvokeRequired) {
        // We're not in the UI thread, so we need to call Invoke
        Invoke(new DelegateStandardPattern(ScheduleNextRefresh));
        return;
      }
      // Set thread to wait 30 seconds to be reasked
      refreshTimer.Change(30000, Timeout.Infinite);
    }

    static object _adSync = new object();

    string ClickUrl = "http://www.homepage.example";

    private bool mRotateAds;

    private bool mUseIp;

    private int mState;

    private int mZip;
  }
}
