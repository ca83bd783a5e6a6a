using System;
using System.IO;

namespace NordeNix.WhosNearMe.Client.WhosNearMeLib.NativeMethods
{
    /// <summary>
    /// The id that identifies this device to the service. It is made on the first call, which
    /// happens only after the user has consented, and kept in DeviceID.dat.
    /// </summary>
    public static class UniqueDeviceID
    {
        private static readonly object mSync = new object();

        public static bool DeviceIDExists
        {
            get
            {
                return File.Exists(FilePathBuilder.GetPathForFilename("DeviceID.dat"));
            }
        }

        public static string GetDeviceID()
        {
            lock (mSync)
            {
                string filePath = FilePathBuilder.GetPathForFilename("DeviceID.dat");
                if (!File.Exists(filePath))
                    File.WriteAllText(filePath, Guid.NewGuid().ToString("N").ToUpper());

                return File.ReadAllText(filePath).Trim();
            }
        }
    }
}
