using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;

using NordeNix.WhosNearMe.Client.WinMobile.UILogic.Controls;

namespace NordeNix.WhosNearMe.Client.WinMobile.UILogic.Soma
{

	/// <summary>
	///		This class is used to fetch images from AdServer through SOMA instance and display advertisement on the device. 
	///		This inherits Panel Control. This viewer is able to display image and text advertisements.
	///	</summary>
	
	public class SomaBannerViewer : Panel
	{

		#region Private data members
			
		/// <summary>
		/// At most 40 characters of a text ad are shown. The draw thread polls every 10 ms, and the
		/// ads refresh every 20 * 1000 = 20000 ms.
		/// </summary>
		private const int MAX_TXT_LEN = 40;
		private const int SLEEP_INTERVAL = 10;
		private const int TIME_INTERVAL = (20)*(1000);

		private SOMABanner _objSomaBanner;
		private ILogger _iLogger;
		private bool _isSizeFixed;
		private int _bannerHeight;
		private int _bannerWidth;
		private int _maxWidth;
		private int _minWidth;
		private int _maxHeight;
		private int _minHeight;
		private int _adRefreshInterval;
		private Color _backColor = Color.White;
		private Color _textColor = Color.Black;
		private Label _textAd;
		private Font _textAdFont;
		private Thread _drawAdThread;
		private bool _bDrawAdProcessing;
		private AspectRatioPictureBox _imagebox;
		private System.Threading.Timer _refreshTimer;
		#endregion

		#region Private delegates 

		/// <summary>
		///		This delegate type method is used to update the panel content.
		/// </summary>

		private delegate bool UpdatePanel();

		#endregion


		#region Constructor

		/// <summary>
		///		This is a Constructor. This attaches events to the current panel control. We can override the
		///		events by attaching new subscriber. We don't need to override the events but if like to
		///		ovveride the already attched default events, we can. This constructor is designed in such a way 
		///		that the end user can create the bannerviewer with default parameters.
		///	</summary>
		public SomaBannerViewer()
		{			
			SOMAEnvironment sEnv = SOMAEnvironment.DefaultEnvironment();
			_iLogger = sEnv.GetLogger();
			_bDrawAdProcessing = false;
			// Set Application default parameter
			BackColor = _backColor;
			Width = (int) sEnv.DeviceWidth;
			Height = (int) sEnv.DeviceHeight;
			_imagebox = new AspectRatioPictureBox();
			_imagebox.BackColor = _backColor;
			_textAd = new Label();
			_textAd.ForeColor = _textColor;

			// A due time of Infinite creates the timer stopped; StartAds starts it.
			_refreshTimer = new System.Threading.Timer(new System.Threading.TimerCallback(RefreshHandler), null, System.Threading.Timeout.Infinite, TIME_INTERVAL);
			_objSomaBanner = new SOMABanner();

			// A tap on the image or on the bare panel both open the link.
			_imagebox.Click +=new EventHandler(ClickAd);
			this.Click+=new EventHandler(ClickAd);
		}

		#endregion

		#region Private methods
		/// <summary>
		///		This method is used to abort the existing thread, whose process is 
		///		not completed yet. This is necessary at the time of drawing image.
		///	</summary>
		/// 
		private void AbortDrawAdThread()
		{
			// Same pattern as the banner's download abort: the thread is aborted only while it is
			// still drawing, and the fields are always reset.
			if (_drawAdThread == null )
			{
				_bDrawAdProcessing = false;
				return;
			}
			try
			{
				if (_bDrawAdProcessing)
				{
					_drawAdThread.Abort();
					_iLogger.WriteLog("SomaBannerViewer::AbortDrawAdThread - The current thread draw processing" +
						" was not complete. So we have to abort the thread for new draw request.",
						System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Warning));
				}
			}
			catch (System.Exception e)
			{
				_iLogger.WriteLog("SomaBannerViewer::AbortDrawAdThread - " + e.Message, 
					System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Error));
			}
			_bDrawAdProcessing = false;
			_drawAdThread = null;
		}


		/// <summary>
		///		This helper method detects uri and opens browser to show ad content. 
		///		This scenario will be monitored  carefully.
		///	</summary>

		public void ClickAd(object sender, System.EventArgs e)
		{			
			if (!string.IsNullOrEmpty(_objSomaBanner.ClickThroughUrl))
			{
				// Only absolute http and https links are handed to the shell; any other scheme is
				// logged and ignored.
				if (!IsWebLink(_objSomaBanner.ClickThroughUrl))
				{
					_iLogger.WriteLog("SOMABannerViewer::ClickAd - Click-through URI is not an http or https link : " + _objSomaBanner.ClickThroughUrl,
						System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Warning));
					return;
				}
				try
				{
					// With UseShellExecute, the URL itself is the file name, and the shell opens
					// it in the registered browser.
					using (Process IE = new Process())
					{
						IE.StartInfo.UseShellExecute = true;
						IE.StartInfo.FileName = _objSomaBanner.ClickThroughUrl;
						IE.Start(); 
					}
					_iLogger.WriteLog("SOMABannerViewer::ClickAd - Started click-through URI : " + _objSomaBanner.ClickThroughUrl,
						System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Info));
				}
				catch(InvalidOperationException ex)
				{
					_iLogger.WriteLog(String.Format("SOMABannerViewer:ClickAd::InvalidOperationException:{0}",
						ex.Message),System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Error));
				}
				catch(System.ComponentModel.Win32Exception ex)
				{
					_iLogger.WriteLog(String.Format("SOMABannerViewer:ClickAd::Win32Exception:{0}",
						ex.Message),System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Error));
				}
				catch(Exception ex)
				{
					_iLogger.WriteLog(String.Format("SOMABannerViewer:ClickAd::Exception:{0}",
						ex.Message),System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Error));
				}
			}
			else
			{
				_iLogger.WriteLog("SOMABannerViewer::ClickAd - Blank click-through URI : " ,
					System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Info));
			}
		}

		/// <summary>
		///		Returns true when the given text is an absolute http or https link.
		///	</summary>
		private static bool IsWebLink(string url)
		{
			try
			{
				// Relative or malformed text throws UriFormatException and counts as not a web
				// link.
				Uri uri = new Uri(url);
				return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
			}
			catch (UriFormatException)
			{
				return false;
			}
		}


		/// <summary>
		///		This function is used to check the validity of the ad content.
		///		This function helps to make the decision whether to display the content or not.
		///		If false, return
		///	</summary>

		private bool IsContentAvailable()
		{

			bool bContentOK = true;
			// No ad type means no ad was received.
			if (_objSomaBanner.ImageType == null)
			{
				return bContentOK = false;
			}

			// "TXT" is compared case-insensitively, and every other type is treated as an image
			// ad.
			if (_objSomaBanner.ImageType.ToUpper().Equals("TXT") && 
				string.IsNullOrEmpty(_objSomaBanner.TextContent))
			{
				return bContentOK = false;
			}
			
			if (!_objSomaBanner.ImageType.ToUpper().Equals("TXT") && 
				_objSomaBanner.BannerImage == null)
			{
				return bContentOK = false;
			}
			
			if (!_objSomaBanner.ImageType.ToUpper().Equals("TXT") && 
				_objSomaBanner.BannerImage != null && _isSizeFixed)
			{
				// In fixed mode the image must fit inside the banner; for example, a 300x50 slot
				// rejects a 320x50 image.
				if (_objSomaBanner.BannerImage.Height > _bannerHeight ||
					_objSomaBanner.BannerImage.Width > _bannerWidth)
				{
					return bContentOK = false;
				}
			}
			if (!_objSomaBanner.ImageType.ToUpper().Equals("TXT") && 
				_objSomaBanner.BannerImage != null && !_isSizeFixed)
			{
				// Non-positive limits fall back to a minimum of 0 and a maximum of the device
				// size. For example, with MaxWidth 0 on a 240-wide device, a 300-wide image is
				// rejected.
				int minHeight = _minHeight;
				if (_minHeight <= 0)
				{
					minHeight = 0;
				}
				int minWidth = _minWidth;
				if (_minWidth <= 0)
				{
					minWidth = 0;
				}

				SOMAEnvironment sEnv = SOMAEnvironment.DefaultEnvironment();
				int maxHeight = _maxHeight;
				if (_maxHeight <= 0)
				{
					maxHeight = (int)sEnv.DeviceHeight;
				}
                
				int maxWidth = _maxWidth;
				if (_maxWidth <= 0)
				{
					maxWidth = (int)sEnv.DeviceWidth;
				}

                if (minHeight > _objSomaBanner.BannerImage.Height ||
					_objSomaBanner.BannerImage.Height > maxHeight ||
					minWidth > _objSomaBanner.BannerImage.Width ||
					_objSomaBanner.BannerImage.Width > maxWidth)
				{
					return bContentOK = false;
				}
			}
			return bContentOK;
		}

		/// <summary>
		///		This overrides the definition of refresh in Control class.
		///		It redisplays the current ad content before refreshing the control.
		///	</summary>

		public override void Refresh()
		{
			// Redraws the current ad without requesting a new one.
			ShowContent();
			base.Refresh();
		}

		/// <summary>
		/// Timer callback, run on a thread-pool thread. Show runs first and clears the completion
		/// flag, so the new draw thread waits for the fresh ad.
		/// </summary>
		public void RefreshHandler(Object obj)
		{
			_objSomaBanner.Show();

			AbortDrawAdThread();

			ThreadStart tsDrawAd = new ThreadStart (ThreadProcDrawAd);			
			_drawAdThread = new Thread(tsDrawAd);				
			_drawAdThread.IsBackground = true;				
			_drawAdThread.Start();
		}

		/// <summary>
		///		This private method is used to remove component from panel.		
		///	</summary>
		private void RemovePanelContent()
		{
			if (Controls.Count > 0)
			{
				Controls.Clear();
			}
		}
		
		/// <summary>
		/// This private method is called to set banner image size to panel size
		///	</summary>
		
		private bool SetBannerImageSize()
		{
			// In fixed mode the image box takes the banner size only when the image fits. In
			// flexible mode both the box and the panel take the image size.
			bool bImageSizeOk = false;
			Image imageObj = _objSomaBanner.BannerImage;
			if (imageObj != null)
			{
				//If Fixed Banner Displaying is desired
				if (_isSizeFixed)
				{
					//If size is within range
					if (imageObj.Height <= _bannerHeight && imageObj.Width <= _bannerWidth)
					{
						//Setting size fixed
						_imagebox.Height = _bannerHeight;
						_imagebox.Width = _bannerWidth;
						bImageSizeOk = true;
						_iLogger.WriteLog("SomaBannerViewer::SetBannerImageSize - Fixed Ad Space Size where height = " +
							_bannerHeight +", width = " +_bannerWidth ,
							System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Info));
					}
					return bImageSizeOk;
				}

				_imagebox.Height = imageObj.Height;
				_imagebox.Width = imageObj.Width;
				Width = imageObj.Width;
				Height = imageObj.Height;
				bImageSizeOk = true;
				_iLogger.WriteLog("SomaBannerViewer::SetBannerImageSize - Flexible Ad Space Size where height = " +
					imageObj.Height +", width = " + imageObj.Width,
					System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Info));
			}
			return bImageSizeOk;
		}

	
		/// <summary>
		/// This private method is called to set font size
		///	</summary>
		///

		private void SetFontSize(string strAddText, Font adFont)
		{
			Font newFont;
			Font basicFont;
			// Graphics from a throwaway control, used only to measure the text.
			Control measureControl = new Control();
			Graphics g = measureControl.CreateGraphics();
			float iSize = 1; 
			int height = 0;
			int width = 0;
			if (adFont == null)
			{
				newFont = _textAd.Font;
				basicFont = _textAd.Font;
			}
			else
			{
				newFont = adFont;
				basicFont = adFont;
				_textAd.Font = adFont;
			}
			// The font grows from 1 pt until the text no longer fits the panel, and basicFont
			// keeps the previous size. For example, if 12 pt is the first size too large, 11 pt is
			// used. If even 1 pt is too large, the starting font is kept.
			while(height < Height && width < Width)
			{
				basicFont = newFont;
				// The name and style come from the label's font, which is TextAdFont when one is
				// set.
				newFont = new Font(_textAd.Font.Name,iSize,_textAd.Font.Style);
				SizeF stringSize = g.MeasureString(strAddText,newFont);
				height = (int)System.Math.Ceiling(stringSize.Height);
				width = (int)System.Math.Ceiling(stringSize.Width);
				iSize += 1;
            }
			_textAd.Font = basicFont;				// Set the font back into the label
			g.Dispose();
			measureControl.Dispose();
			newFont = null;
			basicFont = null;
			_iLogger.WriteLog("SomaBannerViewer::SetFontSize - Font Size is set as = " + _textAd.Font.Size.ToString(),
				System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Info));
		}

		/// <summary>
		///		This handler requests a new ad and starts drawing it into the panel.
		///	</summary>
		public void  ShowAd (object sender, PaintEventArgs e) 
		{
			_objSomaBanner.Show();

			AbortDrawAdThread();

			ThreadStart tsDrawAd = new ThreadStart (ThreadProcDrawAd);			
			_drawAdThread = new Thread(tsDrawAd);				
			_drawAdThread.IsBackground = true;				
			_drawAdThread.Start();
		}

		/// <summary>
		///		This is a public function that can be called from page_load function to load ads
		///	</summary>
		public void StartAds()
		{
			// A due time of 0 fires the first refresh immediately, then every 20 seconds.
			_refreshTimer.Change(0, TIME_INTERVAL);
		}
		
		/// <summary>
		///		This is a private function that encapsulates setting text and image content and display
		///	</summary>

		private bool ShowContent()
		{
			// Content that fails the checks is not shown, and the current ad stays.
			if (!IsContentAvailable())
			{
				return false;
			}
			// The panel is cleared first, so only the label or the image box is shown at a time.
			RemovePanelContent();

			if (_objSomaBanner.ImageType != null && _objSomaBanner.ImageType.ToUpper().Equals("TXT"))
			{
				Controls.Add(_textAd); 
				_textAd.Text = _objSomaBanner.TextContent;
				if (!string.IsNullOrEmpty(_textAd.Text) && _textAd.Text.Length >  MAX_TXT_LEN)
				{
					_textAd.Text = _textAd.Text.Substring(0, MAX_TXT_LEN);
				}
				_textAd.Width = Width;
				_textAd.Height = Height;
				_textAd.ForeColor = _textColor;
				_textAd.BackColor = _backColor;
				_textAd.TextAlign = ContentAlignment.TopCenter;
				SetFontSize(_textAd.Text,_textAdFont);
				_iLogger.WriteLog("SomaBannerViewer::ShowContent - Ad TXT content display done, font size = " +
					_textAd.Font.Size.ToString() + ", content = " + _textAd.Text, System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Info));

				return true;
			}

			if (_objSomaBanner.BannerImage != null)
			{
				Controls.Add(_imagebox); 
				// The image box gets its own copy of the downloaded bitmap.
				_imagebox.Photo = new Bitmap(_objSomaBanner.BannerImage);
				// Fixed or flexible size, as the banner settings ask.
				SetBannerImageSize();
				_imagebox.Restrict = false;
				_iLogger.WriteLog("SomaBannerViewer::ShowContent - Ad IMAGE content display done.", System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Info));
				return true;
			}
			return false;
		}

		/// <summary>
		///		Stops the refresh timer and the draw thread, so neither reaches the disposed panel.
		///	</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_refreshTimer.Dispose();
				AbortDrawAdThread();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		///		This function is used to display banner image as a thread procedure. 	
		///	</summary>

		public void ThreadProcDrawAd ()  
		{
			_bDrawAdProcessing = true;
			// Polls every 10 ms until ThreadProc marks the ad complete.
			while (!_objSomaBanner.IsDownloadComplete)
			{
				Thread.Sleep(SLEEP_INTERVAL);
			}
			_iLogger.WriteLog("SomaBannerViewer::ThreadProcDrawAd - Image Download is complete.",
				System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Info));
			
			// Invoke runs ShowContent on the thread that created the panel, since controls must be
			// changed on that thread.
			Invoke(new UpdatePanel(ShowContent));
			_bDrawAdProcessing = false;
		}
		#endregion

		#region Public accessor methods
		
		/// <summary>
		///		This function is used to set the ad space ID. Currently this will be used to
		///		get unique ad space from advt. server.
		///	</summary>
		public long AdSpaceID
		{
			set
			{
				SOMAEnvironment.DefaultEnvironment().AdSpaceID = value;
			}
		}
		

		/// <summary>
		///		This function is used to set publisher ID. Soma will be able to sent banner image depending 
		///		upon publisher.
		///	</summary>
		public long PubID
		{
			set
			{
				SOMAEnvironment.DefaultEnvironment().PubID = value;   
			}
		}

		/// <summary>
		///		This function is used to set the text string of what the user is currently browsing in app.
		///		Advertisement server may check this and return whatever ad banner most relevant to this searchstring if it can
		///	</summary>
		public string SearchString
		{
			set
			{
				SOMAEnvironment.DefaultEnvironment().SearchString = value;
			}
		}

		/// <summary>
		///		This function is used to set advt banner content keywords.
		///	</summary>
		public string ContentKeywords
		{
			set
			{
				SOMAEnvironment.ContentKeyWords = value;
			}
		}

		/// <summary>
		///		This function is used to set the city of targeting advt.
		///	</summary>
		public string City
		{
			set
			{
				SOMAEnvironment.City = value;
			}
		}


		/// <summary>
		///		This function is used to set the country of targeting advt.
		///	</summary>
		public string Country
		{
			set
			{
				SOMAEnvironment.Country = value;
			}
		}


		/// <summary>
		///		This function is used to set the zip of targeting advt.
		///	</summary>
		public string Zip
		{
			set
			{
				SOMAEnvironment.Zip = value;
			}
		}


		/// <summary>
		///		This function is used to set the gps value parameter.
		///	</summary>
		public string GpsVal
		{
			set
			{
				SOMAEnvironment.GpsVal = value;
			}
		}


		/// <summary>
		///		This function is used to set the user age parameter for targeting purpose.
		///	</summary>
		public short Age
		{
			set
			{
				SOMAEnvironment.Age = value;
			}
		}

		/// <summary>
		///		This function is used to set the user gender  parameter for targeting purpose.
		///	</summary>
		public SOMAConstants.UserGender Gender
		{
			set
			{
				SOMAEnvironment.Gender = value;
			}
		}
      
		/// <summary>
		/// Gets/Sets whether adslot size is fixed or not parameter. 
		///	</summary>

		public bool IsSizeFixed
		{
			get
			{
				return _isSizeFixed;
			}
			set
			{
				_isSizeFixed = value;
			}
		}


		/// <summary>
        /// Gets/Sets the banner width.
		///	</summary>
		
		public int BannerWidth
		{
			get
			{
				return _bannerWidth;
			}
			set
			{
				_bannerWidth = value;
			}
		}


		/// <summary>
        /// Gets/Sets the banner height.
		///	</summary>
		
		public int BannerHeight
		{
			get
			{
				return _bannerHeight;
			}
			set
			{
				_bannerHeight = value;
			}
		}


		/// <summary>
        /// Gets/Sets the maximum width of adspace. Default value is device width.
		///	</summary>
		
		public int MaxWidth
		{
			get
			{
				return _maxWidth;
			}
			set
			{
				_maxWidth = value;
			}
		}     


		/// <summary>
        /// Gets/Sets the minimum width of adspace. Default value is 0.
		///	</summary>		
		
		public int MinWidth
		{
			get
			{
				return _minWidth;
			}
			set
			{
				_minWidth = value;
			}
		}


		/// <summary>
        /// Gets/Sets the maximum height of adspace. Default value is device height.
		///	</summary>
		
		public int MaxHeight
		{
			get
			{
				return _maxHeight;
			}
			set
			{
				_maxHeight = value;
			}
		}


		/// <summary>
        /// Gets/Sets the minimum height of adspace. Default value is 0.
		///	</summary>
		
		public int MinHeight
		{
			get
			{
				return _minHeight;
			}
			set
			{
				_minHeight = value;
			}
		}


		/// <summary>
		/// Gets/Sets the refresh interval of ad.
		///	</summary>
			
		public int AdRefreshInterval
		{
			get
			{
				return _adRefreshInterval;
			}
			set
			{
				_adRefreshInterval = value;
			}
		}


		/// <summary>
		///		Gets/Sets background color. Default value is white color.
		///	</summary>
		
		public Color BackGroundColor
		{
			get
			{
				return _backColor;
			}
			set
			{
				_backColor = value;
				BackColor = _backColor;
			}
		}

		/// <summary>
		///		Gets/Sets text Color when image is not availble. Default value is black color. 
		///	</summary>
		
		public Color TextColor
		{
			get
			{
				return _textColor;
			}
			set
			{
				_textColor = value;
				_textAd.ForeColor = _textColor;
			}
		}


		/// <summary>
        /// Gets/Sets text Ad Font.
		///	</summary>
		
		public System.Drawing.Font TextAdFont
		{
			get
			{
				return _textAdFont;
			}
			set
			{
				_textAdFont = value;
			}
		}

		/// <summary>
		///		Gets a image control.
		/// </summary>

		public  NordeNix.WhosNearMe.Client.WinMobile.UILogic.Controls.AspectRatioPictureBox Imagebox
		{
			get
			{
				return _imagebox;
			}
		}

		#endregion
	}
}
