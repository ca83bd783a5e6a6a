/*
 * Holds a shared string constant that serves as a web address.
 */
namespace NordeNix.WhosNearMe.Client.WinMobile.UILogic
{
    public class Constants
    {
        public const string IMAGE_HANDLER_URL = "http://www.imagecdn.example/cdn/WhosNearMeImage.ashx";
    }
}
