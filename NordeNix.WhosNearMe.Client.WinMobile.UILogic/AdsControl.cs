/*
 * Shows a rotating banner ad fetched over HTTP. Setting RotateAds to true arms a one-shot timer
 * whose callback, RefreshAd, runs on a pool thread. It posts the request built by BuildRequestUrl,
 * reads the image link, click target and beacon URLs from the XML reply, and downloads the image
 * into the static AdImage. RotateBannerAd then copies that image into the picture box on the UI
 * thread, and ScheduleNextRefresh re-arms the timer. Every network call holds the static _adSync
 * lock, so requests from all instances run one at a time, and all instances share one ad image and
 * click target.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using NordeNix.WhosNearMe.Client.WinMobile.UILogic;
using NordeNix.WhosNearMe.Client.WinMobile.UILogic.Soma;
using Timer=System.Threading.Timer;

namespace NordeNix.WhosNearMe.Client.WinMobile.UILogic
{
	public class AdsControl : UserControl
	{
		private IContainer components;

		private Controls.AspectRatioPictureBox aspectRatioPictureBox1;

		/// <summary>
		/// Static lock held around every HTTP call in this class, so at most one request runs at a
		/// time across all AdsControl instances.
		/// </summary>
		private static object _adSync;

		/// <summary>
		/// Latest downloaded ad, shared by all instances; RotateBannerAd shows a copy of it, never
		/// this bitmap itself.
		/// </summary>
		private static Image AdImage;

		/// <summary>
		/// Click target read from the "target" attribute of the reply's "action" element; replaced
		/// on each successful refresh.
		/// </summary>
		private static string CurrentAdUrl;

		/// <summary>
		/// One-shot timer that drives rotation; null means rotation is off, and ScheduleNextRefresh
		/// checks for that.
		/// </summary>
		private Timer refreshTimer;

		private bool mRotateAds;

		/// <summary>
		/// Gives the click handler a target before any ad has loaded.
		/// </summary>
		static AdsControl()
		{
			AdsControl._adSync = new object();
			AdsControl.CurrentAdUrl = "http://www.vendor-site.example/";
		}

		public AdsControl()
		{
			this.InitializeComponent();
			this.mRotateAds = false;
		}

		/// <summary>
		/// Returns only the query string, starting with "?"; LoadRequestXml appends it to
		/// SOMAEnvironment.RequestURL.
		/// </summary>
		private string BuildRequestUrl()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("?adspace=YOUR_ADSPACE_ID");
			stringBuilder.Append("&pub=YOUR_PUBLISHER_ID");
			stringBuilder.Append("&beacon=true");
			stringBuilder.Append("&format=IMG");
			stringBuilder.Append("&response=XML");
			stringBuilder.Append("&user=900");
			// DeviceID has no default in SOMAEnvironment, so until it is set string.Concat writes
			// an empty value here.
			stringBuilder.Append(string.Concat("&deviceid=", SOMAEnvironment.DeviceID));
			stringBuilder.Append(string.Concat("&height=", SOMAEnvironment.DeviceHeight));
			stringBuilder.Append(string.Concat("&width=", SOMAEnvironment.DeviceWidth));
			stringBuilder.Append("&client=somaapi-318");
			stringBuilder.Append(string.Concat("&key=", SOMAEnvironment.SecurityToken));
			stringBuilder.Append(string.Concat("&ownid=", SOMAEnvironment.DeviceID));
			// The registry or fallback user agent can hold spaces and punctuation, so it is
			// encoded, e.g. "Windows CE" becomes "Windows+CE".
			stringBuilder.Append(string.Concat("&device=", UrlEncode(SOMAEnvironment.UserAgent)));

			// Optional fields are added only when non-empty. Zip is appended without passing
			// through UrlEncode.
			if (!string.IsNullOrEmpty(SOMAEnvironment.ContentKeyWords))
			{
				stringBuilder.Append(string.Concat("&kws=", UrlEncode(SOMAEnvironment.ContentKeyWords)));
			}
			if (!string.IsNullOrEmpty(SOMAEnvironment.City))
			{
				stringBuilder.Append(string.Concat("&city=", UrlEncode(SOMAEnvironment.City)));
			}
			if (!string.IsNullOrEmpty(SOMAEnvironment.Country))
			{
				stringBuilder.Append(string.Concat("&country=", UrlEncode(SOMAEnvironment.Country)));
			}
			if (!string.IsNullOrEmpty(SOMAEnvironment.Zip))
			{
				stringBuilder.Append(string.Concat("&zip=", SOMAEnvironment.Zip));
			}
			if (!string.IsNullOrEmpty(SOMAEnvironment.GpsVal))
			{
				stringBuilder.Append(string.Concat("&gps=", UrlEncode(SOMAEnvironment.GpsVal)));
			}
			stringBuilder.Append(string.Concat("&age=", SOMAEnvironment.Age));
			// Sends the first letter of the enum name, lowercased: Male gives "m", Female gives
			// "f".
			stringBuilder.Append(string.Concat("&gender=", SOMAEnvironment.Gender.ToString().Substring(0, 1).ToLower()));
			stringBuilder.Append(string.Concat("&adcount=", 1));
			// The enum is concatenated by name, so the request carries "SOLO", not its numeric
			// value.
			stringBuilder.Append(string.Concat("&position=", SOMAConstants.BannerPosition.SOLO));
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Reads a UTF-8 body line by line under _adSync, with line breaks dropped: a body "a\r\nb"
		/// comes back as "ab".
		/// </summary>
		private string DownloadHtml(string htmlUrl)
		{
			StringBuilder stringBuilder = new StringBuilder();
			Monitor.Enter(AdsControl._adSync);
			try
			{
				HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(new Uri(htmlUrl));
				httpWebRequest.AllowAutoRedirect = true;
				httpWebRequest.KeepAlive = false;
				HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse();
				Stream responseStream = response.GetResponseStream();
				try
				{
					StreamReader streamReader = new StreamReader(responseStream, Encoding.UTF8);
					try
					{
						while (!streamReader.EndOfStream)
						{
							stringBuilder.Append(streamReader.ReadLine());
						}
						streamReader.Close();
					}
					finally
					{
						if (streamReader != null)
						{
							streamReader.Dispose();
						}
					}
				}
				finally
				{
					if (responseStream != null)
					{
						responseStream.Dispose();
					}
				}
				response.Close();
			}
			finally
			{
				Monitor.Exit(AdsControl._adSync);
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Builds a 240x42 layout: the picture box fills the top 40 pixels and a 2-pixel coloured
		/// label is docked along the bottom as a divider.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.Label _label1 = new System.Windows.Forms.Label();
			ComponentResourceManager _resources = new ComponentResourceManager(typeof(AdsControl));
			this.aspectRatioPictureBox1 = new NordeNix.WhosNearMe.Client.WinMobile.UILogic.Controls.AspectRatioPictureBox();
			this.SuspendLayout();
			_label1.BackColor = System.Drawing.Color.FromArgb(27, 160, 188);
			_label1.Dock = System.Windows.Forms.DockStyle.Bottom;
			_label1.Location = new System.Drawing.Point(0, 40);
			_label1.Name = "label1";
			_label1.Size = new System.Drawing.Size(240, 2);
			_label1.Text = "label1";
			this.aspectRatioPictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.aspectRatioPictureBox1.Location = new System.Drawing.Point(0, 0);
			this.aspectRatioPictureBox1.Name = "aspectRatioPictureBox1";
			this.aspectRatioPictureBox1.Photo = (System.Drawing.Bitmap)_resources.GetObject("aspectRatioPictureBox1.Photo");
			this.aspectRatioPictureBox1.Restrict = false;
			this.aspectRatioPictureBox1.Size = new System.Drawing.Size(240, 40);
			this.aspectRatioPictureBox1.TabIndex = 4;
			this.aspectRatioPictureBox1.Text = "aspectRatioPictureBox1";
			this.aspectRatioPictureBox1.Click += new System.EventHandler(this.aspectRatioPictureBox1_Click);
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.aspectRatioPictureBox1);
			this.Controls.Add(_label1);
			this.Name = "AdsControl";
			this.Size = new System.Drawing.Size(240, 42);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// A reply counts as valid when a "response" element exists and the text of its first child
		/// is not "error".
		/// </summary>
		private static bool IsValidResponse(XmlDocument xmlDocument)
		{
			XmlNode item = xmlDocument.GetElementsByTagName("response").Item(0);
			if (item == null)
			{
				return false;
			}
			// A "response" element with no children makes FirstChild null and throws; RefreshAd
			// catches that and treats it as a failed pass.
			if (item.FirstChild.InnerText.Equals("error"))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Posts the ad request and parses the reply as XML while holding _adSync; network and
		/// parse errors reach the caller.
		/// </summary>
		private XmlDocument LoadRequestXml()
		{
			XmlDocument xmlDocument = new XmlDocument();
			// With no resolver, the parser fetches no external DTDs or entities the reply refers
			// to.
			xmlDocument.XmlResolver = null;
			Monitor.Enter(AdsControl._adSync);
			try
			{
				// The parameters travel in the URL query; the POST sends no body.
				HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(new Uri(SOMAEnvironment.RequestURL + this.BuildRequestUrl()));
				httpWebRequest.ContentType = "application/x-www-form-urlencoded";
				httpWebRequest.Method = "POST";
				httpWebRequest.AllowWriteStreamBuffering = true;
				httpWebRequest.AllowAutoRedirect = true;
				httpWebRequest.KeepAlive = false;
				HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse();
				Stream responseStream = response.GetResponseStream();
				try
				{
					xmlDocument.Load(responseStream);
					responseStream.Close();
				}
				finally
				{
					if (responseStream != null)
					{
						responseStream.Dispose();
					}
					response.Close();
				}
			}
			finally
			{
				Monitor.Exit(AdsControl._adSync);
			}
			return xmlDocument;
		}

		/// <summary>
		/// Text of the first element with the given tag, or an empty string when there is none.
		/// </summary>
		private static string GetNodeValue(XmlDocument xmlDocument, string nodeName)
		{
			XmlNode item = xmlDocument.GetElementsByTagName(nodeName).Item(0);
			if (item == null)
			{
				return string.Empty;
			}
			return item.InnerText;
		}

		/// <summary>
		/// Texts of every element with the given tag, in document order; returns null rather than
		/// an empty array when none match, so callers must check for null.
		/// </summary>
		private static string[] GetNodeValue(XmlDocument xmlDocument, string nodeName, int alrType)
		{
			XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName(nodeName);
			if (elementsByTagName == null || elementsByTagName.Count == 0)
			{
				return null;
			}
			string[] values = new string[elementsByTagName.Count];
			for (int i = 0; i < elementsByTagName.Count; i++)
			{
				values[i] = elementsByTagName[i].InnerText;
			}
			return values;
		}

		/// <summary>
		/// Value of the named attribute on the first matching element; an empty string when the
		/// element is missing.
		/// </summary>
		private static string GetNodeValue(XmlDocument xmlDocument, string nodeName, string strattributeName)
		{
			XmlNode item = xmlDocument.GetElementsByTagName(nodeName).Item(0);
			if (item == null)
			{
				return string.Empty;
			}
			// If the element exists but lacks the attribute, the indexer yields null and this line
			// throws.
			return item.Attributes[strattributeName].Value;
		}

		/// <summary>
		/// Parses the first "id" element as an integer. Any failure gives -1, including a missing
		/// element: "" fails to parse, so -1, while "42" gives 42.
		/// </summary>
		private static int GetSomaUserID(XmlDocument xmlDocument)
		{
			int userId;
			try
			{
				userId = int.Parse(AdsControl.GetNodeValue(xmlDocument, "id"));
			}
			catch
			{
				userId = -1;
			}
			return userId;
		}

		/// <summary>
		/// Timer callback, run on a pool thread. On success, RotateBannerAd re-arms the timer after
		/// updating the picture.
		/// </summary>
		private void RefreshAd(object requestData)
		{
			try
			{
				XmlDocument requestXml = this.LoadRequestXml();
				if (AdsControl.IsValidResponse(requestXml))
				{
					string imageUrl = AdsControl.GetNodeValue(requestXml, "link");
					AdsControl.CurrentAdUrl = AdsControl.GetNodeValue(requestXml, "action", "target");
					AdsControl.AdImage = this.DownloadImage(imageUrl);
					// Beacon URLs are fetched only to register the view; the bitmaps are
					// disposed. The first failure skips the remaining beacons but does not hide
					// the new ad.
					string[] beaconUrls = AdsControl.GetNodeValue(requestXml, "beacon", 1);
					if (beaconUrls != null)
					{
						try
						{
							for (int i = 0; i < beaconUrls.Length; i++)
							{
								this.DownloadImage(beaconUrls[i]).Dispose();
							}
						}
						catch
						{
						}
					}
					this.RotateBannerAd();
					return;
				}
			}
			catch (Exception)
			{
			}
			// Reached on an invalid reply or any exception; no new ad is shown, but the timer is
			// still re-armed so rotation continues.
			this.ScheduleNextRefresh();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			// Stops the rotation, so no timer pass reaches the disposed control.
			if (disposing && this.refreshTimer != null)
			{
				this.refreshTimer.Dispose();
				this.refreshTimer = null;
			}
			base.Dispose(disposing);
		}

		private void ScheduleNextRefresh()
		{
			// Rotation was turned off, or the control disposed, while this pass ran.
			if (this.refreshTimer == null)
			{
				return;
			}
			if (base.InvokeRequired)
			{
				base.Invoke(new AdsControl.DelegateStandardPattern(this.ScheduleNextRefresh));
				return;
			}
			// One-shot timer (period Timeout.Infinite). The next pass starts 45000 ms after this
			// one finishes, so the interval grows with request time.
			this.refreshTimer.Change(45000, Timeout.Infinite);
		}

		/// <summary>
		/// Downloads and decodes one image while holding _adSync. Failures throw to the caller and
		/// are not returned as null.
		/// </summary>
		private Bitmap DownloadImage(string imageUrl)
		{
			Bitmap bitmap = null;
			Monitor.Enter(AdsControl._adSync);
			try
			{
				HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(new Uri(imageUrl));
				httpWebRequest.AllowAutoRedirect = true;
				HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse();
				Stream responseStream = response.GetResponseStream();
				try
				{
					bitmap = new Bitmap(responseStream);
					responseStream.Close();
				}
				finally
				{
					if (responseStream != null)
					{
						responseStream.Dispose();
					}
					response.Close();
				}
			}
			finally
			{
				Monitor.Exit(AdsControl._adSync);
			}
			return bitmap;
		}

		/// <summary>
		/// Must run on the UI thread because it sets a control property, so calls from the timer
		/// thread are re-posted with Invoke.
		/// </summary>
		private void RotateBannerAd()
		{
			if (base.InvokeRequired)
			{
				base.Invoke(new AdsControl.DelegateStandardPattern(this.RotateBannerAd));
				return;
			}
			try
			{
				// The control gets its own copy, so a later refresh replacing AdImage does not
				// change the bitmap on screen. If the copy fails, the old photo stays and rotation
				// still continues.
				this.aspectRatioPictureBox1.Photo = new Bitmap(AdsControl.AdImage);
			}
			catch
			{
			}
			this.ScheduleNextRefresh();
		}

		/// <summary>
		/// Opens the current ad target through the shell, letting the device's default handler open
		/// the URL.
		/// </summary>
		private void aspectRatioPictureBox1_Click(object sender, EventArgs e)
		{
			// Only the scheme check is case-insensitive; the URL is launched with its original
			// casing.
			string target = AdsControl.CurrentAdUrl.ToLower();
			if (AdsControl.CurrentAdUrl.Length > 0 && (target.StartsWith("http://") || target.StartsWith("https://")))
			{
				using (Process process = new Process())
				{
					process.StartInfo.UseShellExecute = true;
					process.StartInfo.FileName = AdsControl.CurrentAdUrl;
					process.Start();
				}
			}
		}

		/// <summary>
		/// Turning rotation on schedules the first refresh 5000 ms later; later refreshes follow
		/// ScheduleNextRefresh's 45000 ms delay.
		/// </summary>
		public bool RotateAds
		{
			get
			{
				return this.mRotateAds;
			}
			set
			{
				this.mRotateAds = value;
				if (value)
				{
					this.refreshTimer = new Timer(new TimerCallback(this.RefreshAd), null, 5000, Timeout.Infinite);
					return;
				}
				// A pass that reaches ScheduleNextRefresh after this stops there instead of
				// re-arming.
				this.refreshTimer = null;
			}
		}

		/// <summary>
		/// Whitespace becomes "+", letters, digits and "-._~" stay as they are, and anything else
		/// becomes "%" plus two or more lowercase hex digits of the character code, e.g. "New
		/// York,NY" becomes "New+York%2cNY".
		/// </summary>
		private static string UrlEncode(string value)
		{
			StringBuilder stringBuilder = new StringBuilder();
			char[] charArray = value.ToCharArray();
			for (int i = 0; i < charArray.Length; i++)
			{
				char chr = charArray[i];
				if (!char.IsWhiteSpace(chr))
				{
					if (!char.IsLetterOrDigit(chr))
					{
						switch (chr)
						{
							case '-':
							case '.':
							case '_':
							case '~':
							{
								stringBuilder.Append(chr);
								break;
							}
							default:
							{
								stringBuilder.Append(string.Format("%{0:x2}", Convert.ToUInt32(chr)));
								break;
							}
						}
					}
					else
					{
						stringBuilder.Append(chr);
					}
				}
				else
				{
					stringBuilder.Append("+");
				}
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Parameterless delegate that lets Invoke re-post ScheduleNextRefresh and RotateBannerAd
		/// on the UI thread.
		/// </summary>
		public delegate void DelegateStandardPattern();
	}
}
