/*
 * Defines the XML-serializable data objects exchanged with the WhosNearMe web service. Each class
 * is a set of private fields behind get/set properties, and XmlType puts it in the service's XML
 * namespace so that XmlSerializer maps elements to properties by name.
 * DeviceConnectionResponseEntity is the reply to the first connection and carries a
 * DeviceHeartbeatResponseEntity, which holds arrays of NearbyUserEntity and message conversations.
 * SearchPreferenceEntity goes the other way, sent with the connection and with each heartbeat. No
 * setter validates or converts its value.
 */
namespace NordeNix.WhosNearMe.Client.WhosNearMeLib.WebServicesConnection {
    using System.Xml.Serialization;
    

    /// <summary>
    /// Serializable allows runtime serialization, DebuggerStepThrough makes the debugger step over
    /// these accessors, and DesignerCategory("code") opens the class in code view rather than in a
    /// designer.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nordenix.com/WhosNearMe/")]
    public class NearbyUserEntity {
        
        private int deviceProfileIDField;
        
        private string displayNameField;
        
        private int displayImageIDField;
        
        /// <summary>
        /// Nullable so that a user with no age can be represented; see Age.
        /// </summary>
        private System.Nullable<int> ageField;
        
        private int genderIDField;
        
        /// <summary>
        /// No unit is fixed here; the value is kept exactly as deserialized.
        /// </summary>
        private double distanceField;

        public int DeviceProfileID {
            get {
                return this.deviceProfileIDField;
            }
            set {
                this.deviceProfileIDField = value;
            }
        }

        public string DisplayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }

        public int DisplayImageID {
            get {
                return this.displayImageIDField;
            }
            set {
                this.displayImageIDField = value;
            }
        }
        
        
        /// <summary>
        /// IsNullable=true makes XmlSerializer write a null Age as an element marked xsi:nil rather
        /// than leaving it out, and read such an element back as null.
        /// </summary>
        [System.Xml.Serialization.XmlElement(IsNullable=true)]
        public System.Nullable<int> Age {
            get {
                return this.ageField;
            }
            set {
                this.ageField = value;
            }
        }

        public int GenderID {
            get {
                return this.genderIDField;
            }
            set {
                this.genderIDField = value;
            }
        }

        public double Distance {
            get {
                return this.distanceField;
            }
            set {
                this.distanceField = value;
            }
        }
    }

    /// <summary>
    /// One heartbeat reply, which DeviceManager stores whole as LatestHeartbeatResponse, both from
    /// the connection reply and from each timed heartbeat. When an array's element is absent from
    /// the XML, XmlSerializer leaves the array null, so readers must handle null as well as empty.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nordenix.com/WhosNearMe/")]
    public class DeviceHeartbeatResponseEntity {
        
        private NearbyUserEntity[] nearbyUsersField;
        
        private MessageConversationEntity[] messagesField;
        
        private int newMessageCountField;

        public NearbyUserEntity[] NearbyUsers {
            get {
                return this.nearbyUsersField;
            }
            set {
                this.nearbyUsersField = value;
            }
        }

        public MessageConversationEntity[] Messages {
            get {
                return this.messagesField;
            }
            set {
                this.messagesField = value;
            }
        }
        
        /// <summary>
        /// A separate count from the service; nothing here ties it to the length of Messages.
        /// </summary>
        public int NewMessageCount {
            get {
                return this.newMessageCountField;
            }
            set {
                this.newMessageCountField = value;
            }
        }
    }

    /// <summary>
    /// Reply to the first connection. DeviceManager's constructor takes DeviceProfile as the
    /// current profile and HeartbeatResponse as the first latest heartbeat, and copies the version
    /// and announcement fields into its ConnectionInfo.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nordenix.com/WhosNearMe/")]
    public class DeviceConnectionResponseEntity {
        
        private ProfileEntity deviceProfileField;
        
        private DeviceHeartbeatResponseEntity heartbeatResponseField;
        
        private double latestVersionField;
        
        private double requiredVersionField;
        
        private bool isAnouncementField;
        
        private string anoncementTextField;

        public ProfileEntity DeviceProfile {
            get {
                return this.deviceProfileField;
            }
            set {
                this.deviceProfileField = value;
            }
        }

        public DeviceHeartbeatResponseEntity HeartbeatResponse {
            get {
                return this.heartbeatResponseField;
            }
            set {
                this.heartbeatResponseField = value;
            }
        }

        /// <summary>
        /// Versions arrive as doubles here, while the client sends its own version as a string with
        /// a dot separator.
        /// </summary>
        public double LatestVersion {
            get {
                return this.latestVersionField;
            }
            set {
                this.latestVersionField = value;
            }
        }

        public double RequiredVersion {
            get {
                return this.requiredVersionField;
            }
            set {
                this.requiredVersionField = value;
            }
        }

        /// <summary>
        /// The property names are the XML element names, so renaming IsAnouncement or
        /// AnoncementText would stop them matching the service's elements.
        /// </summary>
        public bool IsAnouncement {
            get {
                return this.isAnouncementField;
            }
            set {
                this.isAnouncementField = value;
            }
        }

        public string AnoncementText {
            get {
                return this.anoncementTextField;
            }
            set {
                this.anoncementTextField = value;
            }
        }
    }


    /// <summary>
    /// Search filters sent to the service; DeviceManager gets one from
    /// SettingsEntity.GetSearchPreferencesEntity for the connection and for every heartbeat. The
    /// class enforces no rules between its values, so a MinAge above MaxAge or a negative
    /// MaxDistance passes through unchanged.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nordenix.com/WhosNearMe/")]
    public class SearchPreferenceEntity {
        
        private int genderPreferenceIDField;
        
        private int minAgeField;
        
        private int maxAgeField;
        
        private bool onlyWithPhotoField;
        
        private bool onlyWithNameField;
        
        private UnitsOfMeasurment unitsMeasureField;
        
        private int maxDistanceField;

        public int GenderPreferenceID {
            get {
                return this.genderPreferenceIDField;
            }
            set {
                this.genderPreferenceIDField = value;
            }
        }

        public int MinAge {
            get {
                return this.minAgeField;
            }
            set {
                this.minAgeField = value;
            }
        }

        public int MaxAge {
            get {
                return this.maxAgeField;
            }
            set {
                this.maxAgeField = value;
            }
        }

        public bool OnlyWithPhoto {
            get {
                return this.onlyWithPhotoField;
            }
            set {
                this.onlyWithPhotoField = value;
            }
        }

        public bool OnlyWithName {
            get {
                return this.onlyWithNameField;
            }
            set {
                this.onlyWithNameField = value;
            }
        }

        /// <summary>
        /// An enum, so XmlSerializer writes the member's name rather than its number.
        /// </summary>
        public UnitsOfMeasurment UnitsMeasure {
            get {
                return this.unitsMeasureField;
            }
            set {
                this.unitsMeasureField = value;
            }
        }

        public int MaxDistance {
            get {
                return this.maxDistanceField;
            }
            set {
                this.maxDistanceField = value;
            }
        }
    }
}
