namespace NordeNix.WhosNearMe.Client.WinMobile.UILogic.Soma
{
	/// <summary>
	/// Watered down Logger.
	/// </summary>
	class FauxLogger:ILogger
	{
		/// <summary>
		/// Discards every message, so code that writes to this logger runs without producing any
		/// log output.
		/// </summary>
		public override void WriteLog(string message, int level)
		{
		}
		
	}
}
