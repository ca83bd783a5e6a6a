using NordeNix.WhosNearMe.Client.WhosNearMeLib.WebServicesConnection;

namespace NordeNix.WhosNearMe.Client.WhosNearMeLib
{
  /// <summary>
  /// A WhosNearMeService class that locks all web-service calls
  /// to occur in sequence (doesn't allow more than one at a time)
  /// </summary>
  public class WhosNearMeDeviceEndpointAdapter : WhosNearMeDeviceEndpoint
  {
    public object AbsoluteConnectionLock = new object();
    protected override object[] Invoke(string methodName, object[] parameters)
    {
      object[] results;
      lock (AbsoluteConnectionLock)
      {
        try
        {
          results = base.Invoke(methodName, parameters);
        }
        catch
        {
          // retry once in case the connection wasn't open
          results = base.Invoke(methodName, parameters);
        }
      }
      return results;
    }
  }
}
