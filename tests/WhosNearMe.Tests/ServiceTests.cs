/*
 * Exercises the client's service calls end to end against a local server process, with each test
 * making fresh devices so that profiles, nearby lists and messages don't mix between tests. A
 * device is chosen by writing its id into DeviceID.dat. Static DeviceManager calls act as
 * whichever device is in that file, which is why tests rewrite it before each such call. Heartbeat
 * turns the event-based heartbeat into a blocking call. The constructor and Dispose bracket each
 * test so the real device id on disk survives.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web.Services.Protocols;
using NordeNix.WhosNearMe.Client.WhosNearMeLib;
using NordeNix.WhosNearMe.Client.WhosNearMeLib.DataLayer;
using NordeNix.WhosNearMe.Client.WhosNearMeLib.WebServicesConnection;
using Xunit;

namespace WhosNearMe.Tests
{
    /// <summary>
    /// The program's jobs against the service, through DeviceManager and the stand-in server. A
    /// test acts as a device by writing its id into DeviceID.dat, which is put back afterwards.
    /// </summary>
    public class ServiceTests : IDisposable
    {
        private readonly string mDeviceIdPath = FilePathBuilder.GetPathForFilename("DeviceID.dat");
        private readonly string mSavedDeviceId;

        /// <summary>
        /// Reading StandInServer.Default starts the shared server on first use and points
        /// WebRequest.DefaultWebProxy back at it. This resets any proxy change a previous test left
        /// behind.
        /// </summary>
        public ServiceTests()
        {
            StandInServer server = StandInServer.Default;
            if (File.Exists(mDeviceIdPath))
                mSavedDeviceId = File.ReadAllText(mDeviceIdPath);
        }

        public void Dispose()
        {
            // A file that existed before the test gets its text back. Otherwise the test's id is
            // removed so no later run picks it up.
            if (mSavedDeviceId != null)
                File.WriteAllText(mDeviceIdPath, mSavedDeviceId);
            else
                File.Delete(mDeviceIdPath);
        }

        private string UseDevice(string deviceId)
        {
            File.WriteAllText(mDeviceIdPath, deviceId);
            return deviceId;
        }

        private DeviceManager Connect(string deviceId)
        {
            UseDevice(deviceId);
            return DeviceManager.PerformInitialConnection();
        }

        private DeviceManager ConnectNewDevice()
        {
            // Format "N" gives 32 hex digits without hyphens. A new id per call gives each manager
            // its own new profile.
            return Connect(Guid.NewGuid().ToString("N").ToUpper());
        }

        /// <summary>
        /// Subscribes before calling DoHeartbeat so a heartbeat that completes at once still sets
        /// the event. The handler is removed afterwards so repeated heartbeats on one manager don't
        /// pile up handlers.
        /// </summary>
        private static DeviceHeartbeatResponseEntity Heartbeat(DeviceManager manager)
        {
            ManualResetEvent completed = new ManualResetEvent(false);
            EventHandler handler = delegate { completed.Set(); };
            manager.HeartbeatCompleted += handler;
            manager.DoHeartbeat();
            Assert.True(completed.WaitOne(15000), "no heartbeat");
            manager.HeartbeatCompleted -= handler;
            return manager.LatestHeartbeatResponse;
        }

        private static int Id(DeviceManager manager)
        {
            return manager.CurrentUserProfile.DeviceProfileID;
        }

        private static bool Sees(DeviceHeartbeatResponseEntity response, DeviceManager other)
        {
            // True when the other device's profile id is among the nearby users of this response.
            return response.NearbyUsers.Any(u => u.DeviceProfileID == Id(other));
        }

        [Fact]
        public void FirstConnectionGivesAnAnonymousProfileLocatedByIP()
        {
            DeviceManager manager = ConnectNewDevice();
            Assert.True(Id(manager) > 0);
            Assert.Equal("Anonymous", manager.CurrentUserProfile.DisplayName);
            Assert.Null(manager.CurrentUserProfile.Age);
            Assert.Equal(LocationProvider.IPAddress, manager.CurrentLocationProvider);
            Assert.Equal(1.0, manager.InitialConnectionInfo.RequiredVersion);
            Assert.False(manager.InitialConnectionInfo.IsAnouncement);
            Assert.Equal("1", manager.AdvertiserCustomerDetails.CountryCode);
            Assert.Equal(53, int.Parse(manager.AdvertiserCustomerDetails.State));
            Assert.Equal("47.6062,-122.3321", manager.AdvertiserCustomerDetails.Coordinates);
        }

        [Fact]
        public void HeartbeatSeesTheOtherDeviceUnlessTheFilterExcludesIt()
        {
            DeviceManager first = ConnectNewDevice();
            DeviceManager second = ConnectNewDevice();
            // Single also checks that the first device is listed exactly once. Both devices
            // connect from the same place, so the expected distance is 0.0.
            NearbyUserEntity seen = Heartbeat(second).NearbyUsers.Single(u => u.DeviceProfileID == Id(first));
            Assert.Equal(0.0, seen.Distance);
            Assert.Equal("Anonymous", seen.DisplayName);

            // The first device still has no name, so with this filter set the next heartbeat
            // should leave it out.
            second.AppSettings.OnlyWithName = true;
            Assert.False(Sees(Heartbeat(second), first));
        }

        [Fact]
        public void SavedProfileIsReadBack()
        {
            DeviceManager manager = ConnectNewDevice();
            manager.CurrentUserProfile.DisplayName = "Ada";
            manager.CurrentUserProfile.Age = 36;
            manager.CurrentUserProfile.GenderID = 3;
            manager.CurrentUserProfile.Intrests = "chess maths";
            manager.SaveProfile();

            ProfileEntityEx profile = DeviceManager.GetProfile(Id(manager));
            Assert.Equal("Ada", profile.DisplayName);
            Assert.Equal(36, profile.Age);
            Assert.Equal(3, profile.GenderID);
            Assert.Equal("chess maths", profile.Intrests);
            // Compared in UTC so the local time zone of the test machine doesn't matter. One
            // minute of slack either side allows for clock and call delays.
            Assert.InRange(profile.LastContact.ToUniversalTime(), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
            // A fault from the service arrives here as a SoapException.
            Assert.Throws<SoapException>(() => DeviceManager.GetProfile(-1));

            // calls to the service go one at a time: one waits while another holds the connection
            object connection = Ui.Get<WhosNearMeDeviceEndpointAdapter>(manager, "mWhosNearMeEndpoint").AbsoluteConnectionLock;
            ProfileEntityEx waited = null;
            // The test relies on the static GetProfile going through the same endpoint adapter
            // whose lock is held here.
            Thread call = new Thread(() => waited = DeviceManager.GetProfile(Id(manager)));
            lock (connection)
            {
                call.Start();
                // Join(1000) returning false shows the call still waits after a second while the
                // lock is taken.
                Assert.False(call.Join(1000));
            }
            // Once the lock is released, the waiting call must finish within 15 s and return the
            // saved profile.
            Assert.True(call.Join(15000));
            Assert.Equal("Ada", waited.DisplayName);
        }

        [Fact]
        public void UploadedPhotoIsServedScaledUntilItIsReset()
        {
            DeviceManager manager = ConnectNewDevice();
            byte[] photo;
            using (Bitmap bitmap = new Bitmap(100, 50))
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                photo = stream.ToArray();
            }
            DeviceManager.SaveProfileImage(Id(manager), photo);

            // The image id starts at 1, the value a profile shows with no photo, as the reset at
            // the end checks. The loop polls every 100 ms, about 10 s at most, until the upload
            // shows up.
            int imageId = 1;
            for (int i = 0; i < 100 && imageId == 1; i++)
            {
                Thread.Sleep(100);
                imageId = DeviceManager.GetProfile(Id(manager)).DisplayImageID;
            }
            Assert.True(imageId > 1);
            using (WebResponse response = WebRequest.Create("http://www.vendor-site.example/cdn/WhosNearMeImage.ashx?id=" + imageId * 9 + "&size=3&h=48").GetResponse())
            using (Bitmap served = new Bitmap(response.GetResponseStream()))
            {
                // The photo is 100x50. Asked for 48 pixels high, it comes back 96 wide, keeping
                // the 2:1 ratio.
                Assert.Equal(48, served.Height);
                Assert.Equal(96, served.Width);
            }

            DeviceManager.ResetProfileImage(Id(manager));
            Assert.Equal(1, DeviceManager.GetProfile(Id(manager)).DisplayImageID);
        }

        [Fact]
        public void BlockedUsersLeaveEachOthersListAndCannotMessage()
        {
            string firstDevice = Guid.NewGuid().ToString("N");
            DeviceManager first = Connect(firstDevice);
            // Connecting the second device overwrites DeviceID.dat. From here the static calls act
            // as the second device until the first id is written back.
            DeviceManager second = ConnectNewDevice();
            Assert.True(Sees(Heartbeat(first), second));

            // the second device blocks the first, which then can't message it either
            DeviceManager.BlockUser(Id(first));
            // Both directions are checked: the blocked user no longer sees the blocker, and the
            // blocker no longer sees it.
            Assert.False(Sees(Heartbeat(first), second));
            Assert.False(Sees(Heartbeat(second), first));
            UseDevice(firstDevice);
            Assert.Throws<SoapException>(() => DeviceManager.SendMessage(Id(second), "hello?"));
        }

        [Fact]
        public void MessagesArriveAndAreReadInOrder()
        {
            string firstDevice = Guid.NewGuid().ToString("N");
            DeviceManager first = Connect(firstDevice);
            string secondDevice = Guid.NewGuid().ToString("N");
            DeviceManager second = Connect(secondDevice);

            // The file held the second id after its connection. Switching back makes the messages
            // come from the first device.
            UseDevice(firstDevice);
            DeviceManager.SendMessage(Id(second), "Hello");
            DeviceManager.SendMessage(Id(second), "Anyone near?");
            DeviceHeartbeatResponseEntity heartbeat = Heartbeat(second);
            Assert.Equal(2, heartbeat.NewMessageCount);
            MessageConversationEntity conversation = heartbeat.Messages.Single();
            Assert.Equal(Id(first), conversation.OtherPartyProfileId);
            Assert.Equal(2, conversation.TotalUnreadMessageCount);

            UseDevice(secondDevice);
            var thread = DeviceManager.GetMessageConversation(Id(first));
            Assert.Equal(new[] { "Hello", "Anyone near?" }, thread.Select(m => m.Message));
            Assert.Equal("Anonymous", thread[0].SenderDisplayName);
            // Reading the conversation as the second device marks its messages read, so the next
            // heartbeat reports none unread.
            Assert.Equal(0, Heartbeat(second).Messages.Single().TotalUnreadMessageCount);

            DeviceManager.SendMessage(Id(first), "Yes, me");
            // Passing the timestamp of the last message read returns only later ones. Passing the
            // newest timestamp therefore yields an empty list.
            var since = DeviceManager.GetMessageConversation(Id(first), thread[1].MessageTimestamp);
            Assert.Equal("Yes, me", since.Single().Message);
            Assert.Empty(DeviceManager.GetMessageConversation(Id(first), since[0].MessageTimestamp));
        }

        [Fact]
        public void ErrorReportReachesTheService()
        {
            // A unique text means a match in the server output can only come from this report.
            string issue = "issue " + Guid.NewGuid();
            DeviceManager.SendErrorReport("Crash", issue, "while testing");
            Assert.True(StandInServer.Default.WaitForOutput(issue));
        }

        [Fact]
        public void StringQueriesAreAnsweredAndCached()
        {
            DeviceManager manager = ConnectNewDevice();
            Assert.Equal("Welcome to Who's Near Me, Ada!", manager.QueryServerForStringResponse("Welcome", new[] { "Ada" }, false));
            Assert.Equal("", manager.QueryServerForStringResponse("NoSuchString", null, false));
            // a query that fails while the service can't be reached is not cached: it is asked again
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", 1);
            // With caching on, the failed call returns the empty string rather than throwing.
            Assert.Equal("", manager.QueryServerForStringResponse("Welcome", new[] { "Ada" }, true));
            StandInServer.Default.UseAsProxy();
            manager.QueryServerForStringResponse("Welcome", new[] { "Ada" }, true);
            // The answer still holds the first call's argument, so the cache is expected to match
            // on the string name, not on the arguments.
            Assert.Equal("Welcome to Who's Near Me, Ada!", manager.QueryServerForStringResponse("Welcome", new[] { "Bob" }, true));
        }

        [Fact]
        public void RequiredUpdateIsAnnouncedAndDownloaded()
        {
            string cabPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "WhosNearMe.cab");
            // Any existing cab is kept in memory and written back in the finally block, so the
            // download doesn't destroy it.
            byte[] savedCab = File.Exists(cabPath) ? File.ReadAllBytes(cabPath) : null;
            // Disposing this server kills it and points the proxy back at Default for the tests
            // after it.
            using (StandInServer.Start("--required", "2.0", "--announce", "Please update"))
            {
                DeviceManager manager = ConnectNewDevice();
                Assert.Equal(2.0, manager.InitialConnectionInfo.RequiredVersion);
                Assert.Equal("Please update", manager.InitialConnectionInfo.AnoncementText);
                try
                {
                    Assert.True(UpdateManager.DownloadLatestCab());
                    Assert.Contains("placeholder", File.ReadAllText(cabPath));
                }
                finally
                {
                    File.Delete(cabPath);
                    if (savedCab != null)
                        File.WriteAllBytes(cabPath, savedCab);
                }
            }
        }
    }
}
