using System.Threading;
using System.Drawing;

using NordeNix.WhosNearMe.Client.WinMobile.UILogic.Soma;

namespace NordeNix.WhosNearMe.Client.WinMobile.UILogic.Soma
{
	/// <summary>
	///		This class is used to get the advertisement banner image from soma and facilitate with
	///		getter and setter method to set and show advt. banner image.
	///	</summary>
   
	public class SOMABanner
	{
		#region Private data members
			
		private string _clickThroughUrl;
		private string _imageType;
		private string _imageUrl;
		private string _textContent;
		private short _imgHeight;
		private short _imgWidth;
		private int _maxHeight;
		private int _maxWidth;
		private int _minHeight; 
		private int _minWidth;
		private Image _imgObj;
		private SOMAConstants.BannerPosition _position; 
		private bool _imgDownload;
		private Thread _threadDownload;
		private bool _threadProcessing;
		private ILogger _iLogger;
		private string _UUID;
		
		#endregion

		#region constructor
		/// <summary>
		///		This is default Constructor. This constructor initializes the height and width required
		///		for the image.
		///	</summary>
		public SOMABanner()
		{
			// Cleared so the first Show call finds no running download to abort.
			_threadProcessing = false;
			_imgHeight = 0;
			_imgWidth = 0;	
			_position = SOMAConstants.BannerPosition.SOLO;
			// The logger comes from the shared default environment, so all banners write to the
			// same logger.
			_iLogger = SOMAEnvironment.DefaultEnvironment().GetLogger();
		}


		/// <summary>
		///		This is parameterized Constructor. This constructor initializes the height and width
		///		required for the image.
		///	</summary>

		public SOMABanner(short height, short width)
		{
			_threadProcessing = false;
			_imgHeight = height;
			_imgWidth = width;	
			_position = SOMAConstants.BannerPosition.SOLO;
			_iLogger = SOMAEnvironment.DefaultEnvironment().GetLogger();
		}			
		#endregion

		#region Private methods

		/// <summary>
		///		This method is used to abort the existing thread, whose process is 
		///		not completed yet. This is necessary at the time of creating new thread
		///		for download image, beacon url. We can not create 2 thread for image and beacon url
		///		download at a time. so we have to abort the existing thread.	
		///	</summary>
		private void AbortProcessingThread()
		{
			// There is no download thread yet, so there is nothing to abort and only the flag is
			// reset.
			if (_threadDownload == null )
			{
				_threadProcessing = false;
				return;
			}
			try
			{
				if (_threadProcessing)
				{
					// A thread is aborted only while ThreadProc is between setting and clearing
					// the flag; a finished thread is simply dropped.
					_threadDownload.Abort();
					_iLogger.WriteLog("SOMABanner::AbortProcessingThread - The current thread download processing" +
						" was not complete. So we have to abort the thread for new download request.",
						System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Warning));
				}
			}
			catch (System.Exception e)
			{
				// Abort can throw for a thread in an unexpected state; this is logged and
				// swallowed so Show can still start the new download.
				_iLogger.WriteLog("SOMABanner::AbortProcessingThread - "+e.Message,
					System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Error));
			}
			// Always reset here, so the next download starts from a known state whether or not the
			// abort succeeded.
			_threadProcessing = false;
			_threadDownload = null;
		}


		/// <summary>
		///		This method is used to return the image size in Size format.
		///	</summary>

		public Size BannerSize()
		{
			// Returns 0x0 rather than null when no image has been downloaded yet.
			Size sz = new Size(0,0); 
			if (_imgObj != null)
			{
				sz.Height = _imgObj.Height; 
				sz.Width = _imgObj.Width;  					
			}
			return sz;
		}


		/// <summary>
		///		This method is used to create the URL which need to send to soma through HTTP request
		///		to get the banner image.
		///	</summary>

		private string CreateRequestURL()
		{
			SOMAEnvironment sEnvObj = SOMAEnvironment.DefaultEnvironment();
			System.Text.StringBuilder stringbuilderobj = new System.Text.StringBuilder();
			// The other parameters are appended straight after RequestURL, so it must already end
			// with the query separator.
			stringbuilderobj.Append(sEnvObj.RequestURL);
			stringbuilderobj.Append("adspace=" + sEnvObj.AdSpaceID.ToString());
			stringbuilderobj.Append("&pub=" + sEnvObj.PubID.ToString());
			stringbuilderobj.Append("&beacon=true");
			stringbuilderobj.Append("&format=IMG");
			stringbuilderobj.Append("&response=XML");			
			// These fixed parameters are sent on every request, whatever the targeting data is.
			stringbuilderobj.Append("&user=900"); 
			stringbuilderobj.Append("&deviceid=" + sEnvObj.DeviceID);
			stringbuilderobj.Append("&height=" + sEnvObj.DeviceHeight);
			stringbuilderobj.Append("&width=" + sEnvObj.DeviceWidth);
			stringbuilderobj.Append("&client=" + sEnvObj.SDKVer);
			stringbuilderobj.Append("&key=" + sEnvObj.SecurityToken);
			// Optional targeting values are added only when set, so empty parameters are never
			// sent.
			if (!string.IsNullOrEmpty(SOMAEnvironment.ContentKeyWords))
			{
				stringbuilderobj.Append("&kws=" + SOMAEnvironment.ContentKeyWords);
			}
			
			if (!string.IsNullOrEmpty(SOMAEnvironment.City))
			{
				stringbuilderobj.Append("&city=" + SOMAEnvironment.City);
			}

			if (!string.IsNullOrEmpty(SOMAEnvironment.Country))
			{
				stringbuilderobj.Append("&country=" + SOMAEnvironment.Country);
			}

			if (!string.IsNullOrEmpty(SOMAEnvironment.Zip))
			{
				stringbuilderobj.Append("&zip=" + SOMAEnvironment.Zip);
			}

			if (!string.IsNullOrEmpty(SOMAEnvironment.GpsVal))
			{
				stringbuilderobj.Append("&gps=" + SOMAEnvironment.GpsVal);
			}

			// Age, gender and position are always sent, even when unset; the enum values are
			// written by their names.
			stringbuilderobj.Append("&age=" + SOMAEnvironment.Age);
			stringbuilderobj.Append("&gender=" + SOMAEnvironment.Gender);
			stringbuilderobj.Append("&adcount=1");
			stringbuilderobj.Append("&position=" + _position);
			
			string strResultURL = stringbuilderobj.ToString();
			// The security token is masked in the log. The Replace is skipped when the token is
			// empty, because Replace throws when the old value is empty.
			string strLogURL = string.IsNullOrEmpty(sEnvObj.SecurityToken) ? strResultURL : strResultURL.Replace(sEnvObj.SecurityToken, "****");
			_iLogger.WriteLog("SOMABanner::ShowImage - Requested URL is : "+strLogURL,
				System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Info));
			
			// The log shows the unescaped URL. EscapeUriString leaves characters such as & and =
			// as they are, so a targeting value that contains them adds extra query parameters.
			return System.Uri.EscapeUriString(strResultURL);

		}
	
		#endregion

		#region Public accessor methods
		/// <summary>
		///		This method is used to set the Display Position Parameter.
		/// </summary>

		public void SetDisplayPosition(SOMAConstants.BannerPosition pos)
		{
			_position = pos;
		}


		/// <summary>
		///		This method is used to initiate to get the banner image as a thread procedure. 
		///	</summary>

		public void Show()
		{
					
			// Cleared before the new request so that the viewer's draw thread waits for this ad,
			// not the previous one.
			_imgDownload = false;
			// Only one download thread runs at a time.
			AbortProcessingThread();
			ThreadStart tsdownload = new ThreadStart(ThreadProc);
			_threadDownload = new Thread(tsdownload);				
			// Background, so a pending download does not keep the process alive on exit.
			_threadDownload.IsBackground = true;				
			_threadDownload.Start();						
		}

		/// <summary>
		///		This method is the thread procedure to get and set image from soma.
		///	</summary>

		public void ThreadProc()  
		{			
			_threadProcessing = true;
			SOMACommunicator communicator = new SOMACommunicator();
			string strRequestURL = CreateRequestURL();
			// Short-circuit: IsValidResponse runs only after the document has been loaded. On
			// failure IsDownloadComplete stays false.
			if (!communicator.SendRequest(strRequestURL) || !communicator.IsValidResponse())
			{
				_threadProcessing = false;
				_iLogger.WriteLog("SOMABanner::ShowImage - SendRequest returned invalid response.",
					System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Error));
				return;
			}
			
			// Each lookup returns an empty string when the element is missing.
			_imageType = communicator.GetNodeValue("ad","type");
			_imageUrl = communicator.GetNodeValue("link");
			_textContent = communicator.GetNodeValue("adtext");
			_clickThroughUrl = communicator.GetNodeValue("action", "target");
			// The second argument only selects the overload that returns every beacon element.
			string[] arrBeacon = communicator.GetNodeValue("beacon", 1);
			
			// GetNodeValue returns an empty string rather than null, so comparing with Empty is
			// enough here.
			if (_imageUrl != string.Empty)
			{
				// DownloadImage returns null on any failure, yet the ad is still marked complete;
				// the viewer then finds no image and shows nothing.
				_imgObj = communicator.DownloadImage(_imageUrl);
				_imgDownload = true;
				_iLogger.WriteLog("SOMABanner::ShowImage - Ad Image is received.",
					System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Info));
			}
			
			// Text-only ads are marked complete without any image.
			if (_textContent != null && !_textContent.Equals(string.Empty))
			{
				_imgDownload = true;
				_iLogger.WriteLog("SOMABanner::ShowImage - Ad Text is received.",
					System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Info));
			}
			
			// Beacons are fetched after the completion flag is set, so drawing can start while
			// they are still loading. The returned bitmaps are disposed.
			if (arrBeacon != null && arrBeacon.Length != 0)
			{
				for(int i = 0; i < arrBeacon.Length; i++)
				{
					Bitmap beacon = communicator.DownloadImage(arrBeacon[i]);
					if (beacon != null)
						beacon.Dispose();
				}	
			}
			_iLogger.WriteLog("SOMABanner::ShowImage - Image and Beacon download completed.",
				System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Info));
			_threadProcessing = false;
		}

		/// <summary>
		///		This function is used to set the ad space ID.
		///	</summary>
		public long AdSpaceID
		{
			set
			{
				SOMAEnvironment.DefaultEnvironment().AdSpaceID = value;
			}
		}


		/// <summary>
		///		This function is used to set publisher ID.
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
		///		This function is used to set the user gender parameter for targeting purpose.
		///	</summary>
		public SOMAConstants.UserGender Gender
		{
			set
			{
				SOMAEnvironment.Gender = value;
			}
		}
		#endregion

		#region Established Properties
		/// <summary>
		/// Gets/Sets the Soma Banner Image Object 
		///	</summary>
		public Image BannerImage
		{
			get
			{
				return _imgObj;
			}
			set
			{
				_imgObj = value;
			}
		}

	
		/// <summary>
		/// Gets/Sets the image width
		///	</summary>
		public short Width
		{
			get
			{
				return _imgWidth;
			}
			set
			{
				_imgWidth = value;
			}
		}


		/// <summary>
		/// Gets/Sets the image height
		///	</summary>
		
		public short Height
		{
			get
			{
				return _imgHeight;
			}
			set
			{
				_imgHeight = value;
			}
		}



		/// <summary>
		/// Gets/Sets the image type
		///	</summary>
		
		public string ImageType
		{
			get
			{
				return _imageType;
			}
			set
			{
				_imageType = value;
			}
		}

	
		/// <summary>
		/// Gets/Sets the image url
		///	</summary>
		
		public string ImageUrl
		{
			get
			{
				return _imageUrl;
			}
			set
			{
				_imageUrl = value;
			}
		}

		
		/// <summary>
		/// Gets the flag which specifies whether the current thread is 
		/// in process. If it is true, it means the existing thread is busy, no need to create a new thread.
		/// If false, means it is free, a new thread is ready to created.
		///	</summary>
		
		public bool IsThreadInProcess
		{
			get
			{
				return _threadProcessing;
			}
		}

	
		/// <summary>
		/// Gets/Sets the maximum height of the image.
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
		/// Gets/Sets the maximum width of the image.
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
		/// Gets/Sets the minimum height of the image.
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
		/// Gets/Sets the minimum width of the image.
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
		/// Gets/Sets the text content.
		///	</summary>
		
		public string TextContent
		{
			get
			{
				return _textContent;
			}
			set
			{
				_textContent = value;
			}
		}


		/// <summary>
		/// Gets/Sets the Click Through URL.
		///	</summary>

		public string ClickThroughUrl
		{
			get
			{
				return _clickThroughUrl;
			}
			set
			{
				_clickThroughUrl = value;
			}
		}

		/// <summary>
		/// Gets/Sets the application specific User ID.
		///	</summary>

		public string UUID
		{
			get
			{
				return _UUID;
			}

			set
			{
				_UUID = value;
			}
		}


		/// <summary>
		/// Gets a flag value whether the image has been downloaded completely or not.
		///	</summary>

		public bool IsDownloadComplete
		{
			get
			{
				// True only after ThreadProc has found an image link or ad text; it stays false
				// when the response has neither.
				return _imgDownload ;
			}
		}
	
		/// <summary>

        /// Gets/Sets the Display Position.
		///	</summary>

		public SOMAConstants.BannerPosition Position
		{
			get
			{
				return _position;
			}
			set
			{
				_position = value;
			}
		}


        #endregion
    }
}
