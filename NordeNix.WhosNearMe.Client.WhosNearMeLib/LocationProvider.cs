namespace NordeNix.WhosNearMe.Client.WhosNearMeLib
{
  /// <summary>
  /// Where the service takes the device's location from.
  /// </summary>
  public enum LocationProvider
  {
    Unknown,
    GPS,
    CellTower,
    IPAddress
  }
}
