// Stand-in for the Who's Near Me SOAP service (not the real one): the operations of
// WhosNearMeDeviceEndpoint on profiles, locations, photos, blocks and messages, kept in memory
// while the stand-in runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using NordeNix.WhosNearMe.Client.WhosNearMeLib.WebServicesConnection;

namespace WhosNearMeServer
{
    /// <summary>
    /// An error the caller is told about as a SOAP fault.
    /// </summary>
    public class ServiceFault : Exception
    {
        public ServiceFault(string message)
            : base(message)
        {
        }
    }

    public class DeviceService
    {
        #region Types

        private class Member
        {
            public string DeviceID;
            public ProfileEntityEx Profile;
            public Place Location;
        }

        private class StoredMessage
        {
            public int FromID;
            public int ToID;
            public DateTime Timestamp;
            public string Text;
            public bool IsRead;
        }

        #endregion

        #region Locals

        private const int DefaultImageID = 1;

        private readonly object mSync = new object();
        private readonly Dictionary<string, Member> mMembersByDevice = new Dictionary<string, Member>();
        private readonly Dictionary<int, Member> mMembersByID = new Dictionary<int, Member>();
        private readonly List<StoredMessage> mMessages = new List<StoredMessage>();
        private readonly List<string> mBlocks = new List<string>();
        private readonly Dictionary<int, byte[]> mImages = new Dictionary<int, byte[]>();
        private int mNextProfileID = 1;
        private int mNextImageID = DefaultImageID + 1;
        private DateTime mLastMessageTime = DateTime.MinValue;

        private readonly double mLatestVersion;
        private readonly double mRequiredVersion;
        private readonly string mAnnouncement;
        private readonly Places mPlaces;
        private readonly Dictionary<string, string> mStrings = new Dictionary<string, string>();

        #endregion

        #region Constructors

        public DeviceService(double latestVersion, double requiredVersion, string announcement, string locationsFile, string stringsFile)
        {
            mLatestVersion = latestVersion;
            mRequiredVersion = requiredVersion;
            mAnnouncement = announcement;
            mPlaces = new Places(locationsFile);

            foreach (string line in File.ReadAllLines(stringsFile))
            {
                int equals = line.IndexOf('=');
                if (equals > 0 && !line.StartsWith("#"))
                    mStrings[line.Substring(0, equals)] = line.Substring(equals + 1);
            }
        }

        #endregion

        #region Connection and Heartbeat

        public DeviceConnectionResponseEntity DoDeviceConnection(string uniqueDeviceID, string version, string platform, int cellID, int mobileCountryCode, int mobileNetworkCode, int locationCode, SearchPreferenceEntity searchPreferences, IPAddress caller)
        {
            if (string.IsNullOrEmpty(uniqueDeviceID))
                throw new ServiceFault("A device id is required.");

            lock (mSync)
            {
                Member member;
                if (!mMembersByDevice.TryGetValue(uniqueDeviceID, out member))
                {
                    member = new Member();
                    member.DeviceID = uniqueDeviceID;
                    member.Profile = new ProfileEntityEx();
                    member.Profile.DeviceProfileID = mNextProfileID++;
                    member.Profile.DisplayName = "Anonymous";
                    member.Profile.GenderID = 1;
                    member.Profile.Intrests = "";
                    member.Profile.AdditionalInformation = "";
                    member.Profile.DisplayImageID = DefaultImageID;
                    mMembersByDevice.Add(uniqueDeviceID, member);
                    mMembersByID.Add(member.Profile.DeviceProfileID, member);
                }

                DeviceConnectionResponseEntity response = new DeviceConnectionResponseEntity();
                response.HeartbeatResponse = Beat(member, mPlaces.Find(mobileCountryCode, mobileNetworkCode, locationCode, cellID, caller), searchPreferences);
                response.DeviceProfile = CopyProfile(member.Profile, new ProfileEntity());
                response.LatestVersion = mLatestVersion;
                response.RequiredVersion = mRequiredVersion;
                response.IsAnouncement = mAnnouncement.Length > 0;
                response.AnoncementText = mAnnouncement;
                return response;
            }
        }

        public DeviceHeartbeatResponseEntity DoDeviceHeartbeat(string uniqueDeviceID, int deviceProfileID, int cellID, int mobileCountryCode, int mobileNetworkCode, int locationCode, SearchPreferenceEntity searchPreferences, IPAddress caller)
        {
            lock (mSync)
            {
                Member member = OwnerOf(uniqueDeviceID, deviceProfileID);
                return Beat(member, mPlaces.Find(mobileCountryCode, mobileNetworkCode, locationCode, cellID, caller), searchPreferences);
            }
        }

        public AdvertisementRequestCustomerDetails GetAdvertisementRequestCustomerDetails(string uniqueDeviceID)
        {
            lock (mSync)
            {
                Place place = DeviceMember(uniqueDeviceID).Location;
                AdvertisementRequestCustomerDetails details = new AdvertisementRequestCustomerDetails();
                details.City = place.City;
                details.State = place.State;
                details.ZIP = place.ZIP;
                details.Country = place.Country;
                details.CountryCode = place.CountryCode;
                details.Coordinates = place.Latitude.ToString("0.######", CultureInfo.InvariantCulture) + "," + place.Longitude.ToString("0.######", CultureInfo.InvariantCulture);
                return details;
            }
        }

        /// <summary>
        /// Records the contact and answers the nearby users that pass the preferences and the
        /// conversations of the member.
        /// </summary>
        private DeviceHeartbeatResponseEntity Beat(Member me, Place place, SearchPreferenceEntity preferences)
        {
            if (preferences == null)
            {
                preferences = new SearchPreferenceEntity();
                preferences.MaxAge = int.MaxValue;
                preferences.MaxDistance = int.MaxValue;
            }

            int myID = me.Profile.DeviceProfileID;
            DateTime previousContact = me.Profile.LastContact;
            me.Profile.LastContact = DateTime.UtcNow;
            me.Location = place;

            DeviceHeartbeatResponseEntity response = new DeviceHeartbeatResponseEntity();
            List<NearbyUserEntity> nearby = new List<NearbyUserEntity>();
            foreach (Member other in mMembersByID.Values)
            {
                ProfileEntityEx profile = other.Profile;
                if (other == me || IsBlocked(myID, profile.DeviceProfileID) || IsBlocked(profile.DeviceProfileID, myID))
                    continue;
                if ((preferences.GenderPreferenceID == 1 && profile.GenderID != 2) || (preferences.GenderPreferenceID == 2 && profile.GenderID != 3))
                    continue;
                if (profile.Age.HasValue && (profile.Age.Value < preferences.MinAge || profile.Age.Value > preferences.MaxAge))
                    continue;
                if (preferences.OnlyWithPhoto && profile.DisplayImageID == DefaultImageID)
                    continue;
                string name = (profile.DisplayName ?? "").Trim();
                if (preferences.OnlyWithName && (name.Length == 0 || name == "Anonymous"))
                    continue;
                double distance = Places.Distance(place, other.Location, preferences.UnitsMeasure == UnitsOfMeasurment.Kilometers);
                if (distance > preferences.MaxDistance)
                    continue;

                NearbyUserEntity user = new NearbyUserEntity();
                user.DeviceProfileID = profile.DeviceProfileID;
                user.DisplayName = profile.DisplayName;
                user.DisplayImageID = profile.DisplayImageID;
                user.Age = profile.Age;
                user.GenderID = profile.GenderID;
                user.Distance = distance;
                nearby.Add(user);
            }
            nearby.Sort(delegate(NearbyUserEntity a, NearbyUserEntity b) { return a.Distance.CompareTo(b.Distance); });
            response.NearbyUsers = nearby.ToArray();

            Dictionary<int, MessageConversationEntity> conversations = new Dictionary<int, MessageConversationEntity>();
            foreach (StoredMessage message in mMessages)
            {
                if (message.FromID != myID && message.ToID != myID)
                    continue;

                int otherID = message.FromID == myID ? message.ToID : message.FromID;
                MessageConversationEntity conversation;
                if (!conversations.TryGetValue(otherID, out conversation))
                {
                    conversation = new MessageConversationEntity();
                    conversation.OtherPartyProfileId = otherID;
                    conversation.OtherPartyDisplayName = mMembersByID[otherID].Profile.DisplayName;
                    conversation.OtherPartyDisplayImageId = mMembersByID[otherID].Profile.DisplayImageID;
                    conversations.Add(otherID, conversation);
                }
                conversation.TotalMessageCount++;
                if (message.ToID == myID && !message.IsRead)
                    conversation.TotalUnreadMessageCount++;
                if (message.Timestamp > conversation.LastMessageTimestamp)
                    conversation.LastMessageTimestamp = message.Timestamp;
                if (message.ToID == myID && message.Timestamp > previousContact)
                    response.NewMessageCount++;
            }
            List<MessageConversationEntity> conversationList = new List<MessageConversationEntity>(conversations.Values);
            conversationList.Sort(delegate(MessageConversationEntity a, MessageConversationEntity b) { return b.LastMessageTimestamp.CompareTo(a.LastMessageTimestamp); });
            response.Messages = conversationList.ToArray();
            return response;
        }

        #endregion

        #region Profiles

        public void SaveUserProfile(string uniqueDeviceID, ProfileEntity profile)
        {
            if (profile == null)
                throw new ServiceFault("No profile was sent.");

            lock (mSync)
            {
                Member member = OwnerOf(uniqueDeviceID, profile.DeviceProfileID);
                member.Profile.DisplayName = profile.DisplayName ?? "";
                member.Profile.GenderID = profile.GenderID;
                member.Profile.Age = profile.Age;
                member.Profile.Intrests = profile.Intrests ?? "";
                member.Profile.AdditionalInformation = profile.AdditionalInformation ?? "";
            }
        }

        public ProfileEntityEx GetUserProfileEx(int userProfileID)
        {
            lock (mSync)
            {
                ProfileEntityEx profile = (ProfileEntityEx)CopyProfile(ProfileMember(userProfileID).Profile, new ProfileEntityEx());
                return profile;
            }
        }

        public void UploadNewProfileImage(byte[] imageData, string uniqueDeviceID, int profileID)
        {
            lock (mSync)
            {
                Member member = OwnerOf(uniqueDeviceID, profileID);
                if (imageData == null || !Pictures.IsPicture(imageData))
                    throw new ServiceFault("The image could not be read.");

                int imageID = mNextImageID++;
                mImages.Add(imageID, imageData);
                member.Profile.DisplayImageID = imageID;
            }
        }

        public void ResetProfileImage(string uniqueDeviceID, int profileID)
        {
            lock (mSync)
                OwnerOf(uniqueDeviceID, profileID).Profile.DisplayImageID = DefaultImageID;
        }

        /// <summary>
        /// The kept photo of an image id, or null when there is none.
        /// </summary>
        public byte[] GetImage(int displayImageID)
        {
            lock (mSync)
            {
                byte[] image;
                mImages.TryGetValue(displayImageID, out image);
                return image;
            }
        }

        public void BlockUser(string uniqueDeviceID, int profileID)
        {
            lock (mSync)
            {
                int myID = DeviceMember(uniqueDeviceID).Profile.DeviceProfileID;
                ProfileMember(profileID);
                if (!IsBlocked(myID, profileID))
                    mBlocks.Add(myID + ">" + profileID);
            }
        }

        #endregion

        #region Messages

        public void SendMessage(string uniqueDeviceID, int profileID, string message)
        {
            lock (mSync)
            {
                Member sender = DeviceMember(uniqueDeviceID);
                Member recipient;
                if (!mMembersByID.TryGetValue(profileID, out recipient))
                    throw new ServiceFault("The recipient does not exist.");
                if (IsBlocked(profileID, sender.Profile.DeviceProfileID))
                    throw new ServiceFault("The recipient does not accept your messages.");

                // Times are kept to the millisecond and never repeat, so "since" queries with a
                // time handed out earlier neither miss nor repeat a message.
                DateTime now = DateTime.UtcNow;
                now = new DateTime(now.Ticks - now.Ticks % TimeSpan.TicksPerMillisecond, DateTimeKind.Utc);
                if (now <= mLastMessageTime)
                    now = mLastMessageTime.AddMilliseconds(1);
                mLastMessageTime = now;

                StoredMessage stored = new StoredMessage();
                stored.FromID = sender.Profile.DeviceProfileID;
                stored.ToID = profileID;
                stored.Timestamp = now;
                stored.Text = message ?? "";
                mMessages.Add(stored);
            }
        }

        public MessageEntity[] GetMessageConversation(string uniqueDeviceID, int profileID)
        {
            return GetMessageConversationSinceTime(uniqueDeviceID, profileID, DateTime.MinValue);
        }

        /// <summary>
        /// The messages between the caller and the profile newer than the time (UTC), oldest first;
        /// the ones to the caller are marked read.
        /// </summary>
        public MessageEntity[] GetMessageConversationSinceTime(string uniqueDeviceID, int profileID, DateTime sinceTime)
        {
            lock (mSync)
            {
                int myID = DeviceMember(uniqueDeviceID).Profile.DeviceProfileID;
                ProfileMember(profileID);

                List<MessageEntity> thread = new List<MessageEntity>();
                foreach (StoredMessage message in mMessages)
                {
                    bool inThread = (message.FromID == myID && message.ToID == profileID) || (message.FromID == profileID && message.ToID == myID);
                    if (!inThread || message.Timestamp <= sinceTime)
                        continue;

                    if (message.ToID == myID)
                        message.IsRead = true;
                    MessageEntity entity = new MessageEntity();
                    entity.SenderDisplayName = mMembersByID[message.FromID].Profile.DisplayName;
                    entity.MessageTimestamp = message.Timestamp;
                    entity.Message = message.Text;
                    thread.Add(entity);
                }
                return thread.ToArray();
            }
        }

        #endregion

        #region Other

        public void LogClientError(string version, string issueType, string issue, string comments)
        {
            lock (mSync)
            {
                Console.WriteLine("client error report: version " + version + ", type " + issueType);
                Console.WriteLine("  issue: " + issue);
                Console.WriteLine("  comments: " + comments);
                Console.Out.Flush();
            }
        }

        public string QueryForStringResponse(string requestName, string[] parameters)
        {
            string text;
            if (requestName == null || !mStrings.TryGetValue(requestName, out text))
                throw new ServiceFault("Unknown request name " + requestName + ".");

            try
            {
                return string.Format(CultureInfo.InvariantCulture, text, (object[])parameters);
            }
            catch (FormatException)
            {
                throw new ServiceFault("Wrong parameters for " + requestName + ".");
            }
        }

        #endregion

        #region Helpers

        private Member DeviceMember(string uniqueDeviceID)
        {
            Member member;
            if (uniqueDeviceID == null || !mMembersByDevice.TryGetValue(uniqueDeviceID, out member))
                throw new ServiceFault("Unknown device; connect first.");
            return member;
        }

        private Member ProfileMember(int profileID)
        {
            Member member;
            if (!mMembersByID.TryGetValue(profileID, out member))
                throw new ServiceFault("Unknown profile " + profileID + ".");
            return member;
        }

        private Member OwnerOf(string uniqueDeviceID, int profileID)
        {
            Member member = DeviceMember(uniqueDeviceID);
            if (member.Profile.DeviceProfileID != profileID)
                throw new ServiceFault("This device does not own profile " + profileID + ".");
            return member;
        }

        private bool IsBlocked(int blockerID, int blockedID)
        {
            return mBlocks.Contains(blockerID + ">" + blockedID);
        }

        private static ProfileEntity CopyProfile(ProfileEntityEx from, ProfileEntity to)
        {
            to.DeviceProfileID = from.DeviceProfileID;
            to.DisplayName = from.DisplayName;
            to.GenderID = from.GenderID;
            to.Age = from.Age;
            to.Intrests = from.Intrests;
            to.AdditionalInformation = from.AdditionalInformation;
            ProfileEntityEx toEx = to as ProfileEntityEx;
            if (toEx != null)
            {
                toEx.DisplayImageID = from.DisplayImageID;
                toEx.LastContact = from.LastContact;
            }
            return to;
        }

        #endregion
    }
}
