/*
 * Holds static targeting values for ad requests, set to defaults on first use: male gender, age
 * "30", a random device id and a latitude and longitude of "0". All values are plain strings.
 * UserAgent returns a fixed string that is already percent-encoded.
 */
using System;
using System.Text;

namespace NordeNix.WhosNearMe.Client.WinMobile.UILogic
{
	public class MMEnvironment
	{
		private static string mAge;

		private static string mDeviceID;

		private static string mGender;

		private static string mLatitude;

		private static string mLongitude;

		static MMEnvironment()
		{
			Gender = "male";
			Age = "30";
			// Guid text without hyphens, giving 32 hex characters that differ on each run unless
			// DeviceID is reassigned.
			DeviceID = Guid.NewGuid().ToString().Replace("-", "");
			Latitude = "0";
			Longitude = "0";
		}

		public static string Age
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
		/// Already encoded, so it must not go through UrlEncode again, or each "%" would become
		/// "%25".
		/// </summary>
		public static string UserAgent
		{
			get
			{
				return "Mozilla%2f4.0+(compatible%3b+MSIE+6.0%3b+MS+.NET+CF+Web+Services+Client+Protocol+2.0.7045.0)";
			}
		}

		public static string Gender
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

		public static string Latitude
		{
			get
			{
				return mLatitude;
			}
			set
			{
				mLatitude = value;
			}
		}

		public static string Longitude
		{
			get
			{
				return mLongitude;
			}
			set
			{
				mLongitude = value;
			}
		}

		/// <summary>
		/// Applies the same rules as AdsControl.UrlEncode: whitespace becomes "+", "-._~" and
		/// letters or digits stay, and other characters become lowercase "%xx".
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
	}
}
