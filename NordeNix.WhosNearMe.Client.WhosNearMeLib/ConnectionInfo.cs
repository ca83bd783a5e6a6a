namespace NordeNix.WhosNearMe.Client.WhosNearMeLib
{
  /// <summary>
  /// What the service answered on the initial connection: versions and any announcement.
  /// </summary>
  public class ConnectionInfo
  {
    public bool IsAnouncement;
    public string AnoncementText;
    public double LatestVersion;
    public double RequiredVersion;
  }
}
