using System;
using System.IO;
using NordeNix.WhosNearMe.Client.WhosNearMeLib.DataLayer;

namespace NordeNix.WhosNearMe.Client.WhosNearMeLib
{
  /// <summary>
  /// Appends errors to the log file in the application's folder.
  /// </summary>
  public static class ErrorLogFile
  {
    /// <summary>
    /// Logs the exception, and when asked also sends it to the service.
    /// </summary>
    public static void LogError(Exception ex, bool sendReport)
    {
      WriteExceptionToLog(ex);
      if (sendReport)
        DeviceManager.SendErrorReport("Logged Error", ex.ToString(), "");
    }

    /// <summary>
    /// Appends the time and the exception to ErrorLog.txt.
    /// </summary>
    public static void WriteExceptionToLog(Exception ex)
    {
      try
      {
        using (StreamWriter sw = new StreamWriter(FilePathBuilder.GetPathForFilename("ErrorLog.txt"), true))
        {
          sw.WriteLine(DateTime.Now.ToString() + ": " + ex.ToString());
          sw.Close();
        }
      }
      catch
      {
        // the log itself could not be written (Out of storage space, etc.)
      }
    }
  }
}
