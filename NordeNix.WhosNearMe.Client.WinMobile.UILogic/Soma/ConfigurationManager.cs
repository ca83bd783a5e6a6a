/*
 * GetKeyValue hands back the key it was given, unchanged, with no lookup.
 */
namespace NordeNix.WhosNearMe.Client.WinMobile.UILogic.Soma
{
	class ConfigurationManager
	{
		public static string GetKeyValue(string Key)
		{
			return Key;
		}
	}
}
