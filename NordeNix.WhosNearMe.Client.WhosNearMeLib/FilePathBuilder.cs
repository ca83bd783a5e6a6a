using System.IO;
using System.Reflection;

namespace NordeNix.WhosNearMe.Client.WhosNearMeLib
{
  /// <summary>
  /// Builds paths to the files the application keeps in its own folder.
  /// </summary>
  public static class FilePathBuilder
  {
    /// <summary>
    /// Returns the full path of a file in the application's folder.
    /// </summary>
    public static string GetPathForFilename(string filename)
    {
      return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), filename);
    }
  }
}
