/*
 * Holds static settings that AdsControl.BuildRequestUrl reads to build an ad request. The static
 * constructor sets defaults and computes SecurityToken once. UserAgent is read from the registry
 * on first access and cached, while screen size is read on each call. DeviceID has no default and
 * stays null until assigned.
 */
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;
using NordeNix.WhosNearMe.Client.WinMobile.UILogic.Soma;

namespace NordeNix.WhosNearMe.Client.WinMobile.UILogic.Soma
{
	public class SOMAEnvironment
	{
		private static string mUserAgent;

		private static short mAge;

		private static string mCity;

		private static string mContentKeyWords;

		private static string mCountry;

		private static string mDeviceID;

		private static SOMAConstants.UserGender mGender;

		private static string mSecurityToken;

		private static string mZip;

		private static string mGpsVal;

		static SOMAEnvironment()
		{
			// Set to empty rather than left null, because the UserAgent getter tests its Length to
			// decide whether to read the registry.
			mUserAgent = "";
			Country = "";
			City = "";
			Zip = string.Empty;
			Gender = SOMAConstants.UserGender.Male;
			Age = 30;
			GpsVal = string.Empty;
			ContentKeyWords = "mobile";
			SecurityToken = GetSecurityToken();
		}

		/// <summary>
		/// Hashes the seed string with MD5 and writes the 16 bytes as lowercase hex with "x2",
		/// giving a 32-character token. The bytes come from Encoding.Default, so they follow the
		/// platform code page.
		/// </summary>
		private static string GetSecurityToken()
		{
			MD5 md5 = MD5.Create();
			string SecretKey = "YOUR_SOMA_KEY_SEED";
			byte[] hash = md5.ComputeHash(Encoding.Default.GetBytes(SecretKey));
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < hash.Length; i++)
			{
				stringBuilder.Append(hash[i].ToString("x2"));
			}
			return stringBuilder.ToString();
		}

		public static short Age
		{
			get
			{
				return mAge;
			}
			set
			{
				mAge = value;
			}
		}

		public static string City
		{
			get
			{
				return mCity;
			}
			set
			{
				mCity = value;
			}
		}

		public static string ContentKeyWords
		{
			get
			{
				return mContentKeyWords;
			}
			set
			{
				mContentKeyWords = value;
			}
		}

		public static string Country
		{
			get
			{
				return mCountry;
			}
			set
			{
				mCountry = value;
			}
		}

		/// <summary>
		/// Read from the primary screen on every access and cast to short.
		/// </summary>
		public static short DeviceHeight
		{
			get
			{
				return (short)System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
			}
		}

		public static string DeviceID
		{
			get
			{
				return mDeviceID;
			}
			set
			{
				mDeviceID = value;
			}
		}

		/// <summary>
		/// First address the host name resolves to; throws when resolution fails or returns no
		/// addresses.
		/// </summary>
		public static string DeviceIP
		{
			get
			{
				return System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName()).AddressList[0].ToString();
			}
		}

		/// <summary>
		/// Reads the "Platform" value from the registry on the first call only, and keeps the
		/// result or the fallback from then on.
		/// </summary>
		public static string UserAgent
		{
			get
			{
				if (mUserAgent.Length == 0)
				{
					try
					{
						using (RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Internet Settings\\5.0\\User Agent", false))
							mUserAgent = key.GetValue("Platform").ToString();
					}
					catch
					{
						// Also reached when the key is absent, because OpenSubKey then returns
						// null and the call on it throws.
						mUserAgent = "Windows CE";
					}
				}
				return mUserAgent;
			}
		}

		public static short DeviceWidth
		{
			get
			{
				return (short)System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
			}
		}

		public static SOMAConstants.UserGender Gender
		{
			get
			{
				return mGender;
			}
			set
			{
				mGender = value;
			}
		}

		/// <summary>
		/// Base request address; BuildRequestUrl supplies the query that is appended to it.
		/// </summary>
		public static string RequestURL
		{
			get
			{
				return "http://soma.smaato.com/oapi/reqAd.jsp";
			}
		}

		public static string SDKVer
		{
			get
			{
				return "somaapi-316";
			}
		}

		public static string SecurityToken
		{
			get
			{
				return mSecurityToken;
			}
			private set
			{
				mSecurityToken = value;
			}
		}

		public static string Zip
		{
			get
			{
				return mZip;
			}
			set
			{
				mZip = value;
			}
		}

		public static string GpsVal
		{
			get
			{
				return mGpsVal;
			}
			set
			{
				mGpsVal = value;
			}
		}
	}
}
