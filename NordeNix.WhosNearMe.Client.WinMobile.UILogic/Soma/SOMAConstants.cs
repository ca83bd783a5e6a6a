/*
 * Groups enums for ad settings. BannerPosition and UserGender reach AdsControl's request by member
 * name, so renaming a member changes the text sent.
 */
namespace NordeNix.WhosNearMe.Client.WinMobile.UILogic.Soma
{
	public class SOMAConstants
	{
		public enum AppLoggerLevel
		{
			Off,
			Error,
			Warning,
			Info,
			All
		}

		public enum AppLoggerType
		{
			ConsoleLog = 2,
			FileLog = 1
		}

		public enum AppServer
		{
			LiveServer,
			DevServer
		}

		public enum BannerPosition
		{
			TOP,
			CONTENT,
			BOTTOM,
			SOLO
		}

		public enum UserGender : int
		{
			Female = 128,
			Male = 127
		}

		public SOMAConstants()
		{
		}
	}
}
