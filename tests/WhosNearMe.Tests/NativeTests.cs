/*
 * Sets the radio's cell through the RIL_CELLTOWER variable, as country code, network code,
 * location code and cell id, and checks how connections are placed by it. Dispose clears the
 * variable and deletes DeviceID.dat, so later tests start with neither.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using NordeNix.WhosNearMe.Client.WhosNearMeLib;
using NordeNix.WhosNearMe.Client.WhosNearMeLib.DataLayer;
using NordeNix.WhosNearMe.Client.WhosNearMeLib.NativeMethods;
using NordeNix.WhosNearMe.Client.WhosNearMeLib.WebServicesConnection;
using Xunit;

namespace WhosNearMe.Tests
{
    /// <summary>
    /// The phone's native DLLs through their stand-ins: the radio's cell (RIL_CELLTOWER) and
    /// coredll's ShowWindow.
    /// </summary>
    public class NativeTests : IDisposable
    {
        private readonly string mDeviceIdPath = FilePathBuilder.GetPathForFilename("DeviceID.dat");

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("RIL_CELLTOWER", null);
            File.Delete(mDeviceIdPath);
        }

        /// <summary>
        /// Deleting DeviceID.dat before connecting makes each call connect as a separate device in
        /// the cell given.
        /// </summary>
        private static DeviceManager ConnectInCell(string cell)
        {
            Environment.SetEnvironmentVariable("RIL_CELLTOWER", cell);
            File.Delete(FilePathBuilder.GetPathForFilename("DeviceID.dat"));
            return DeviceManager.PerformInitialConnection();
        }

        [Fact]
        public void GeoDataEntityReadsTheCellOfTheRadio()
        {
            Environment.SetEnvironmentVariable("RIL_CELLTOWER", "310,260,7033,20611");
            GeoDataEntity geoData = new GeoDataEntity();
            Assert.Equal(310, geoData.MobileCountryCode);
            Assert.Equal(260, geoData.MobileNetworkCode);
            Assert.Equal(7033, geoData.LocationCode);
            Assert.Equal(20611, geoData.CellID);
        }

        [Fact]
        public void TheServicePlacesDevicesByTheirCells()
        {
            StandInServer server = StandInServer.Default;
            DeviceManager far = ConnectInCell("310,410,7004,1005");
            Assert.Equal(LocationProvider.CellTower, far.CurrentLocationProvider);
            // Connecting with a cell makes the location provider CellTower, and the advertiser's
            // city then follows from that cell.
            Assert.Equal("Jefferson", far.AdvertiserCustomerDetails.City);

            DeviceManager near = ConnectInCell("310,410,7001,1001");
            ManualResetEvent completed = new ManualResetEvent(false);
            // The handler is attached before DoHeartbeat starts so the completion cannot be
            // missed; the wait allows 15 seconds.
            near.HeartbeatCompleted += delegate { completed.Set(); };
            near.DoHeartbeat();
            Assert.True(completed.WaitOne(15000));
            NearbyUserEntity seen = near.LatestHeartbeatResponse.NearbyUsers.Single(u => u.DeviceProfileID == far.CurrentUserProfile.DeviceProfileID);
            // The other device is expected about 200 away, allowing one either side.
            Assert.InRange(seen.Distance, 199, 201);

            Environment.SetEnvironmentVariable("RIL_CELLTOWER", null);
            File.Delete(mDeviceIdPath);
            // With the variable cleared and no device id, a new connection falls back to IPAddress
            // as its location provider.
            Assert.Equal(LocationProvider.IPAddress, DeviceManager.PerformInitialConnection().CurrentLocationProvider);
        }
    }
}
