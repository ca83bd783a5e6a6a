/*
 * Data types carried in the SOAP messages of WhosNearMeDeviceEndpoint, each a plain set of
 * properties over private fields, read and written by XmlSerializer. Every type declares the same
 * XML namespace as the endpoint's requests, so its elements are qualified the way the endpoint's
 * messages are. Profiles travel both ways: ProfileEntity goes out through SaveUserProfile and
 * ProfileEntityEx comes back from GetUserProfileEx. MessageEntity arrays and
 * AdvertisementRequestCustomerDetails are return values of endpoint calls. Property names become
 * element names, so renaming one changes the message the service receives.
 */
namespace NordeNix.WhosNearMe.Client.WhosNearMeLib.WebServicesConnection {
    using System.Xml.Serialization;
    

    /// <summary>
    /// A user's profile as sent by SaveUserProfile. The XmlInclude of ProfileEntityEx lets the
    /// serializer write or read that subclass wherever a ProfileEntity is declared, marking it with
    /// xsi:type.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nordenix.com/WhosNearMe/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProfileEntityEx))]
    public class ProfileEntity {
        
        private int deviceProfileIDField;
        
        private string displayNameField;
        
        /// <summary>
        /// Values follow DataTypeLookup.GetGender: 2 reads Male, 3 reads Female, and anything else,
        /// 1 included, reads Unspecified.
        /// </summary>
        private int genderIDField;
        
        private System.Nullable<int> ageField;
        
        private string intrestsField;
        
        private string additionalInformationField;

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

        public int GenderID {
            get {
                return this.genderIDField;
            }
            set {
                this.genderIDField = value;
            }
        }

        /// <summary>
        /// Nullable with IsNullable=true, so an unknown age is sent as an explicit nil element
        /// rather than a number, and a nil element reads back as null.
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

        /// <summary>
        /// This name is the XML element name as it stands; the service matches it exactly.
        /// </summary>
        public string Intrests {
            get {
                return this.intrestsField;
            }
            set {
                this.intrestsField = value;
            }
        }

        public string AdditionalInformation {
            get {
                return this.additionalInformationField;
            }
            set {
                this.additionalInformationField = value;
            }
        }
    }

    /// <summary>
    /// The profile as returned by GetUserProfileEx, adding an image id and a last contact time to
    /// the base fields.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nordenix.com/WhosNearMe/")]
    public class ProfileEntityEx : ProfileEntity {
        
        private int displayImageIDField;
        
        private System.DateTime lastContactField;

        public int DisplayImageID {
            get {
                return this.displayImageIDField;
            }
            set {
                this.displayImageIDField = value;
            }
        }

        /// <summary>
        /// A non-nullable DateTime, so an element is always written; a field never set goes out as
        /// DateTime.MinValue.
        /// </summary>
        public System.DateTime LastContact {
            get {
                return this.lastContactField;
            }
            set {
                this.lastContactField = value;
            }
        }
    }

    /// <summary>
    /// One message of a conversation, returned in arrays by GetMessageConversation and
    /// GetMessageConversationSinceTime; it identifies the sender by display name only, not by
    /// profile id.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nordenix.com/WhosNearMe/")]
    public class MessageEntity {
        
        private string senderDisplayNameField;
        
        private System.DateTime messageTimestampField;
        
        private string messageField;

        public string SenderDisplayName {
            get {
                return this.senderDisplayNameField;
            }
            set {
                this.senderDisplayNameField = value;
            }
        }

        public System.DateTime MessageTimestamp {
            get {
                return this.messageTimestampField;
            }
            set {
                this.messageTimestampField = value;
            }
        }

        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
    }

    /// <summary>
    /// A summary of one conversation with another profile: counts and the time of the newest
    /// message, without any message text.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nordenix.com/WhosNearMe/")]
    public class MessageConversationEntity {
        
        private int otherPartyProfileIdField;
        
        private string otherPartyDisplayNameField;
        
        private int otherPartyDisplayImageIdField;
        
        private int totalMessageCountField;
        
        private int totalUnreadMessageCountField;
        
        /// <summary>
        /// DeletedMessagesManager.DeleteMessage takes a profile id and a last-message time, the
        /// same pair this entity carries in OtherPartyProfileId and LastMessageTimestamp.
        /// </summary>
        private System.DateTime lastMessageTimestampField;

        public int OtherPartyProfileId {
            get {
                return this.otherPartyProfileIdField;
            }
            set {
                this.otherPartyProfileIdField = value;
            }
        }

        public string OtherPartyDisplayName {
            get {
                return this.otherPartyDisplayNameField;
            }
            set {
                this.otherPartyDisplayNameField = value;
            }
        }

        public int OtherPartyDisplayImageId {
            get {
                return this.otherPartyDisplayImageIdField;
            }
            set {
                this.otherPartyDisplayImageIdField = value;
            }
        }

        public int TotalMessageCount {
            get {
                return this.totalMessageCountField;
            }
            set {
                this.totalMessageCountField = value;
            }
        }

        public int TotalUnreadMessageCount {
            get {
                return this.totalUnreadMessageCountField;
            }
            set {
                this.totalUnreadMessageCountField = value;
            }
        }

        public System.DateTime LastMessageTimestamp {
            get {
                return this.lastMessageTimestampField;
            }
            set {
                this.lastMessageTimestampField = value;
            }
        }
    }

    /// <summary>
    /// Location details returned by GetAdvertisementRequestCustomerDetails for a device id. Every
    /// field is a string, so any parsing, such as of Coordinates, falls to the caller.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nordenix.com/WhosNearMe/")]
    public class AdvertisementRequestCustomerDetails {
        
        private string cityField;
        
        private string stateField;
        
        private string zIPField;
        
        private string countryField;
        
        private string countryCodeField;
        
        private string coordinatesField;

        public string City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }

        public string State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }

        public string ZIP {
            get {
                return this.zIPField;
            }
            set {
                this.zIPField = value;
            }
        }

        public string Country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }

        public string CountryCode {
            get {
                return this.countryCodeField;
            }
            set {
                this.countryCodeField = value;
            }
        }

        public string Coordinates {
            get {
                return this.coordinatesField;
            }
            set {
                this.coordinatesField = value;
            }
        }
    }

    /// <summary>
    /// XmlSerializer writes enum members by name, so the words Miles and Kilometers travel in the
    /// message rather than 0 and 1; renaming a member changes the wire value.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nordenix.com/WhosNearMe/")]
    public enum UnitsOfMeasurment {
        
        Miles = 0,
        
        Kilometers = 1,
    }
}
