namespace NordeNix.WhosNearMe.Client.WhosNearMeLib.DataLayer
{
    /// <summary>
    /// The device and profile a heartbeat is sent for.
    /// </summary>
    public class HeartbeatRequestData
    {
        public readonly string UniqueDeviceID;
        public readonly int DeviceProfileID;

        public HeartbeatRequestData(string uniqueDeviceID, int deviceProfileID)
        {
            UniqueDeviceID = uniqueDeviceID;
            DeviceProfileID = deviceProfileID;
        }
    }
}
