namespace NordeNix.WhosNearMe.Client.WinMobile.UILogic.Soma
{
	/// <summary>
	/// Watered down logger base class.
	/// </summary>
	class ILogger
	{
		public virtual void WriteLog(string message, int level)
		{
		}
	}
}
