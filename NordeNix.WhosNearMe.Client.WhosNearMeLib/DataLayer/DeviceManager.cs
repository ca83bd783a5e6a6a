/*
 * Connects a mobile device to the WhosNearMe web service and keeps the session alive. The static
 * PerformInitialConnection configures one shared endpoint adapter, picks a location provider and
 * sends the connection request. The constructor is private, so that method is the only way to get
 * an instance, and the instance is seeded from the reply. From then on a thread-pool timer calls
 * DoHeartbeatThread every two minutes; it stores each reply in LatestHeartbeatResponse and raises
 * HeartbeatCompleted, and a busy flag guarded by a lock on the timer stops heartbeats from
 * overlapping. The other static members pass profile, image, blocking, messaging and error-report
 * calls to the same adapter, identifying the device with the ID from UniqueDeviceID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NordeNix.WhosNearMe.Client.WhosNearMeLib.WebServicesConnection;
using NordeNix.WhosNearMe.Client.WhosNearMeLib.NativeMethods;

namespace NordeNix.WhosNearMe.Client.WhosNearMeLib.DataLayer
{
    public class DeviceManager
    {
        #region Locals

        /// <summary>
        /// Static, so every instance and every static method share one adapter; the Url,
        /// AllowAutoRedirect and UserAgent set on it apply to all later calls.
        /// </summary>
        private static WhosNearMeDeviceEndpointAdapter mWhosNearMeEndpoint = new WhosNearMeDeviceEndpointAdapter();
        /// <summary>
        /// Filled once in the constructor from the connection reply's announcement and version
        /// fields; the reference is readonly but the object is handed out through
        /// InitialConnectionInfo.
        /// </summary>
        private readonly ConnectionInfo mInitialConnectionInfo = new ConnectionInfo();
        /// <summary>
        /// Holds responses keyed by request name alone; only QueryServerForStringResponse adds to
        /// it, and only when its caller allows caching, and this class never removes entries.
        /// </summary>
        private Hashtable mQueryResponseCache = new Hashtable();

        private readonly ProfileEntity mCurrentUserProfile;
        private DeviceHeartbeatResponseEntity mLatestHeartbeatResponse;
        /// <summary>
        /// True while one heartbeat request is running; read and written only through
        /// HeartbeatInProgress under the timer lock.
        /// </summary>
        private bool mHeartbeatInProgress;
        /// <summary>
        /// Created in the constructor with a due time and a period of 120000 ms, so the first
        /// heartbeat fires two minutes after connecting; DoHeartbeat reschedules it.
        /// </summary>
        private System.Threading.Timer mHeartbeatTimer;

        private SettingsEntity mAppSettings;
        private readonly AdvertisementRequestCustomerDetails mAdvertiserCustomerDetails;

        #endregion

        #region Properties

        /// <summary>
        /// Locks on the timer object, the same lock DoHeartbeatThread holds while it tests and sets
        /// the flag; Monitor locks are reentrant, so the nested lock there does not block.
        /// </summary>
        private bool HeartbeatInProgress
        {
            get
            {
                lock (mHeartbeatTimer)
                    return mHeartbeatInProgress;
            }
            set
            {
                lock (mHeartbeatTimer)
                    mHeartbeatInProgress = value;
            }
        }

        /// <summary>
        /// Reads and writes the shared static adapter, so a change made through one instance
        /// affects every request, static ones included.
        /// </summary>
        public string UserAgent
        {
            get
            {
                return mWhosNearMeEndpoint.UserAgent;
            }
            set
            {
                mWhosNearMeEndpoint.UserAgent = value;
            }
        }

        public ConnectionInfo InitialConnectionInfo
        {
            get
            {
                return mInitialConnectionInfo;
            }
        }

        /// <summary>
        /// Set from the connection reply at construction, then replaced by each successful
        /// heartbeat on the timer thread; callers get the stored reply object itself.
        /// </summary>
        public DeviceHeartbeatResponseEntity LatestHeartbeatResponse
        {
            get
            {
                lock (mLatestHeartbeatResponse)
                    return mLatestHeartbeatResponse;
            }
            private set
            {
                lock (mLatestHeartbeatResponse)
                    mLatestHeartbeatResponse = value;
            }
        }

        public ProfileEntity CurrentUserProfile
        {
            get
            {
                return mCurrentUserProfile;
            }
        }

        public SettingsEntity AppSettings
        {
            get
            {
                lock (mAppSettings)
                    return mAppSettings;
            }
            set
            {
                lock (mAppSettings)
                    mAppSettings = value;
            }
        }

        public AdvertisementRequestCustomerDetails AdvertiserCustomerDetails
        {
            get
            {
                return mAdvertiserCustomerDetails;
            }
        }

        /// <summary>
        /// Returns the static value chosen by the most recent PerformInitialConnection, and Unknown
        /// before that call.
        /// </summary>
        public LocationProvider CurrentLocationProvider
        {
            get
            {
                return locationProvider;
            }
        }

        /// <summary>
        /// Computed on every read from the current profile's DeviceProfileID through
        /// FriendManager.ConvertToFriendID.
        /// </summary>
        public string FriendID
        {
            get
            {
                return FriendManager.ConvertToFriendID(CurrentUserProfile.DeviceProfileID);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised on a thread-pool thread, and only after a heartbeat reply has been received and
        /// stored; a failed heartbeat raises nothing.
        /// </summary>
        public event EventHandler HeartbeatCompleted;

        #endregion

        #region Constructors

        /// <summary>
        /// The heartbeat request data captures the device ID and profile ID once here, so every
        /// timed heartbeat sends those same values.
        /// </summary>
        private DeviceManager(DeviceConnectionResponseEntity response, SettingsEntity settings, AdvertisementRequestCustomerDetails advertiserCustomerDetails)
        {
            mAppSettings = settings;

            mCurrentUserProfile = response.DeviceProfile;
            mLatestHeartbeatResponse = response.HeartbeatResponse;
            mInitialConnectionInfo.IsAnouncement = response.IsAnouncement;
            mInitialConnectionInfo.AnoncementText = response.AnoncementText;
            mInitialConnectionInfo.LatestVersion = response.LatestVersion;
            mInitialConnectionInfo.RequiredVersion = response.RequiredVersion;
            mAdvertiserCustomerDetails = advertiserCustomerDetails;

            mHeartbeatTimer = new System.Threading.Timer(new System.Threading.TimerCallback(DoHeartbeatThread), new HeartbeatRequestData(UniqueDeviceID.GetDeviceID(), response.DeviceProfile.DeviceProfileID), 120000, 120000);
        }

        #endregion

        #region Methods

        /// <summary>
        /// A due time of 0 makes the timer fire at once and then every 120000 ms; if a heartbeat is
        /// already running, the extra callback sees the busy flag and returns without sending.
        /// </summary>
        public void DoHeartbeat()
        {
            mHeartbeatTimer.Change(0, 120000);
        }

        /// <summary>
        /// Sends the profile object as it stands, so callers change CurrentUserProfile's members
        /// first and then call this.
        /// </summary>
        public void SaveProfile()
        {
            mWhosNearMeEndpoint.SaveUserProfile(UniqueDeviceID.GetDeviceID(), mCurrentUserProfile);
        }

        /// <summary>
        /// With CanCache true, a later call with the same RequestName returns the first stored
        /// response, whatever Params it passes. Any failure returns an empty string and stores
        /// nothing, so the next call asks the server again.
        /// </summary>
        public string QueryServerForStringResponse(string RequestName, string[] Params, bool CanCache)
        {
            if (CanCache && mQueryResponseCache.Contains(RequestName))
                return mQueryResponseCache[RequestName] as string;
            else
            {
                string response;
                try
                {
                    response = mWhosNearMeEndpoint.QueryForStringResponse(RequestName, Params);

                    if (CanCache)
                        mQueryResponseCache.Add(RequestName, response);
                }
                catch
                {
                    response = "";
                }

                return response;
            }
        }

        #endregion

        #region Thread Methods

        /// <summary>
        /// The flag is tested and set inside one lock, so two overlapping callbacks cannot both
        /// send. Only the callback that set the flag clears it in finally, so a skipped callback
        /// leaves a running heartbeat marked busy. Location data is read afresh on each run, and
        /// exceptions from the request or from event handlers are swallowed.
        /// </summary>
        private void DoHeartbeatThread(object requestData)
        {
            bool startHeartbeat;
            lock (mHeartbeatTimer)
            {
                startHeartbeat = !HeartbeatInProgress;
                HeartbeatInProgress = true;
            }
            if (startHeartbeat)
            {
                HeartbeatRequestData heartbeatRequest = (HeartbeatRequestData)requestData;

                try
                {
                    try
                    {
                        GeoDataEntity geoData = new GeoDataEntity();
                        LatestHeartbeatResponse = mWhosNearMeEndpoint.DoDeviceHeartbeat(heartbeatRequest.UniqueDeviceID, heartbeatRequest.DeviceProfileID, geoData.CellID, geoData.MobileCountryCode, geoData.MobileNetworkCode, geoData.LocationCode, AppSettings.GetSearchPreferencesEntity());
                        OnHeartbeatComplete();
                    }
                    catch { }
                }
                finally
                {
                    HeartbeatInProgress = false;
                }
            }
        }

        private void OnHeartbeatComplete()
        {
            if (HeartbeatCompleted != null)
                HeartbeatCompleted(this, new EventArgs());
        }

        #endregion

        #region Static Members

        private static LocationProvider locationProvider = LocationProvider.Unknown;

        /// <summary>
        /// Exceptions from loading settings or from either service call reach the caller, and no
        /// instance is created.
        /// </summary>
        public static DeviceManager PerformInitialConnection()
        {
            // 1.3.ToString() follows the current culture, so where the decimal separator is a
            // comma it yields "1,3"; Replace turns that into "1.3" before sending.
            string version = 1.3.ToString().Replace(",", ".");
            SettingsEntity settings = SettingsEntity.LoadSettings();
            // An empty saved user agent leaves the adapter's current value in place.
            if (settings.UserAgent.Length > 0)
                mWhosNearMeEndpoint.UserAgent = settings.UserAgent;

            mWhosNearMeEndpoint.Url = "http://www.nordenix.com/services/whosnearme/WhosNearMeDeviceEndpoint.asmx";
            mWhosNearMeEndpoint.AllowAutoRedirect = true;
            AdvertisementRequestCustomerDetails advertiserDetails;
            DeviceConnectionResponseEntity response;
            GeoDataEntity geoData = new GeoDataEntity();

            // A zero cell ID together with a zero location code counts as no cell data. For
            // example, CellID 0 with LocationCode 0 gives IPAddress, while CellID 0 with
            // LocationCode 12 gives CellTower.
            if (geoData.CellID == 0 && geoData.LocationCode == 0)
                locationProvider = LocationProvider.IPAddress;
            else
                locationProvider = LocationProvider.CellTower;

            response = mWhosNearMeEndpoint.DoDeviceConnection(UniqueDeviceID.GetDeviceID(), version, System.Environment.OSVersion.Platform.ToString() + " - " + System.Environment.OSVersion.Version.ToString(), geoData.CellID, geoData.MobileCountryCode, geoData.MobileNetworkCode, geoData.LocationCode, settings.GetSearchPreferencesEntity());
            advertiserDetails = mWhosNearMeEndpoint.GetAdvertisementRequestCustomerDetails(UniqueDeviceID.GetDeviceID());

            return new DeviceManager(response, settings, advertiserDetails);
        }

        public static ProfileEntityEx GetProfile(int UserProfileID)
        {
            return mWhosNearMeEndpoint.GetUserProfileEx(UserProfileID);
        }

        public static void SaveProfileImage(int profileId, byte[] imageData)
        {
            // Returns as soon as the upload has started, without waiting for it to finish.
            mWhosNearMeEndpoint.BeginUploadNewProfileImage(imageData, UniqueDeviceID.GetDeviceID(), profileId, PhotoUploadComplete, new object());
        }

        private static void PhotoUploadComplete(IAsyncResult result)
        {
        }

        public static void ResetProfileImage(int profileId)
        {
            mWhosNearMeEndpoint.ResetProfileImage(UniqueDeviceID.GetDeviceID(), profileId);
        }

        public static void BlockUser(int profileId)
        {
            mWhosNearMeEndpoint.BlockUser(UniqueDeviceID.GetDeviceID(), profileId);
        }

        /// <summary>
        /// Every exception from the logging call is swallowed, so reporting a problem does not
        /// throw from the service call.
        /// </summary>
        public static void SendErrorReport(string IssueType, string Issue, string Comments)
        {
            string version = 1.3.ToString().Replace(",", ".");
            try
            {
                mWhosNearMeEndpoint.LogClientError(version, IssueType, Issue, Comments);
            }
            catch
            {
            }
        }

        public static List<MessageEntity> GetMessageConversation(int ProfileID)
        {
            // Copies the array returned by the adapter into a new list on every call.
            return new List<MessageEntity>(mWhosNearMeEndpoint.GetMessageConversation(UniqueDeviceID.GetDeviceID(), ProfileID));
        }
        /// <summary>
        /// Overload that also passes SinceTime to the service's since-time query; the result is
        /// copied into a new list in the same way.
        /// </summary>
        public static List<MessageEntity> GetMessageConversation(int ProfileID, DateTime SinceTime)
        {
            return new List<MessageEntity>(mWhosNearMeEndpoint.GetMessageConversationSinceTime(UniqueDeviceID.GetDeviceID(), ProfileID, SinceTime));
        }

        public static void SendMessage(int ProfileID, string Message)
        {
            mWhosNearMeEndpoint.SendMessage(UniqueDeviceID.GetDeviceID(), ProfileID, Message);
        }

        #endregion
    }
}
