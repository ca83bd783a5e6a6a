using System;
using System.IO;
using System.Net;

namespace NordeNix.WhosNearMe.Client.WhosNearMeLib
{
  /// <summary>
  /// Class that checks for and performs updates.
  /// </summary>
  public static class UpdateManager
  {
    /// <summary>
    /// Write the latest CAB file to disk, ready for installation.
    /// </summary>
    /// <returns>True if the CAB was placed ready for installation.</returns>
    public static bool DownloadLatestCab()
    {
      try
      {
        // setup the request
        HttpWebRequest wr = (HttpWebRequest)WebRequest.Create("http://www.downloads.example/DownloadManager.ashx?download=WhosNearMe");
        wr.Method = "GET";
        // get the response
        HttpWebResponse ws = (HttpWebResponse)wr.GetResponse();
        // get write the response to disk for further processing.
        Stream stream = ws.GetResponseStream();

        // open a write stream and write the file contents to disk
        string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "WhosNearMe.cab");
        if (File.Exists(filePath)) File.Delete(filePath);
        using (ws)
        using (stream)
        using (FileStream output = new FileStream(filePath, FileMode.Create))
        {
          byte[] buffer = new byte[4096];
          int read = stream.Read(buffer, 0, buffer.Length);
          while (read > 0)
          {
            output.Write(buffer, 0, read);
            read = stream.Read(buffer, 0, buffer.Length);
          }
          stream.Close();
          output.Close();
        }
        return true;
      }
      catch
      {
        // failed to write to file system. (Out of storage space, etc.)
        return false;
      }
    }
  }
}
