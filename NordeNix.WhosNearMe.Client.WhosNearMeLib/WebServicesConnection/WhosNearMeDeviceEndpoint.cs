/*
 * A synchronous SOAP client for the device service, built on SoapHttpClientProtocol. Each public
 * method packs its arguments into an object array in parameter order and passes it, with the
 * operation name, to Invoke. It then casts element 0 of the reply to its return type. The
 * attribute above each method fixes its SOAP action and its literal, wrapped document style.
 * Callers block until the HTTP round trip ends, so a call from a UI thread freezes that thread for
 * the duration. The image upload also has an asynchronous Begin/End pair.
 */
namespace NordeNix.WhosNearMe.Client.WhosNearMeLib.WebServicesConnection {
    using System.Xml.Serialization;


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="WhosNearMeDeviceEndpointSoap", Namespace="http://nordenix.com/WhosNearMe/")]
    public class WhosNearMeDeviceEndpoint : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Every instance starts pointed at the service's fixed address; setting Url afterwards
        /// redirects all calls made through that instance.
        /// </summary>
        public WhosNearMeDeviceEndpoint() {
            this.Url = "http://www.nordenix.com/services/whosnearme/WhosNearMeDeviceEndpoint.asmx";
        }

        // Every method below calls this, so a derived proxy can wrap each call.
        protected new virtual object[] Invoke(string methodName, object[] parameters) {
            // base.Invoke serializes the array in order, posts it, waits for the reply and returns
            // its values with the return value first; a SOAP fault surfaces as a SoapException.
            return base.Invoke(methodName, parameters);
        }

        /// <summary>
        /// Sends the device id, client version and platform, followed by the four cell values in
        /// the order GeoDataEntity holds them: cell id, country code, network code, location code.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://nordenix.com/WhosNearMe/DoDeviceConnection", RequestNamespace="http://nordenix.com/WhosNearMe/", ResponseNamespace="http://nordenix.com/WhosNearMe/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DeviceConnectionResponseEntity DoDeviceConnection(string uniqueDeviceID, string version, string platform, int cellID, int mobileCountryCode, int mobileNetworkCode, int locationCode, SearchPreferenceEntity searchPreferences) {
            object[] results = this.Invoke("DoDeviceConnection", new object[] {
                        uniqueDeviceID, version, platform, cellID, mobileCountryCode, mobileNetworkCode, locationCode, searchPreferences});
            return ((DeviceConnectionResponseEntity)(results[0]));
        }

        /// <summary>
        /// Unlike the connection call, this adds the profile id and drops version and platform;
        /// HeartbeatRequestData holds exactly the device id and profile id it needs besides the
        /// radio values.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://nordenix.com/WhosNearMe/DoDeviceHeartbeat", RequestNamespace="http://nordenix.com/WhosNearMe/", ResponseNamespace="http://nordenix.com/WhosNearMe/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DeviceHeartbeatResponseEntity DoDeviceHeartbeat(string uniqueDeviceID, int deviceProfileID, int cellID, int mobileCountryCode, int mobileNetworkCode, int locationCode, SearchPreferenceEntity searchPreferences) {
            object[] results = this.Invoke("DoDeviceHeartbeat", new object[] {
                        uniqueDeviceID, deviceProfileID, cellID, mobileCountryCode, mobileNetworkCode, locationCode, searchPreferences});
            return ((DeviceHeartbeatResponseEntity)(results[0]));
        }

        /// <summary>
        /// Looks up location details by the device id alone.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://nordenix.com/WhosNearMe/GetAdvertisementRequestCustomerDetails", RequestNamespace="http://nordenix.com/WhosNearMe/", ResponseNamespace="http://nordenix.com/WhosNearMe/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AdvertisementRequestCustomerDetails GetAdvertisementRequestCustomerDetails(string uniqueDeviceID) {
            object[] results = this.Invoke("GetAdvertisementRequestCustomerDetails", new object[] {
                        uniqueDeviceID});
            return ((AdvertisementRequestCustomerDetails)(results[0]));
        }

        /// <summary>
        /// The profile may also be a ProfileEntityEx, which the XmlInclude on ProfileEntity lets
        /// the serializer write. Nothing is returned, so success is simply the absence of an
        /// exception.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://nordenix.com/WhosNearMe/SaveUserProfile", RequestNamespace="http://nordenix.com/WhosNearMe/", ResponseNamespace="http://nordenix.com/WhosNearMe/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SaveUserProfile(string uniqueDeviceID, ProfileEntity profile) {
            this.Invoke("SaveUserProfile", new object[] {
                        uniqueDeviceID, profile});
        }

        /// <summary>
        /// A general call: requestName selects the query and the string array carries its arguments
        /// in order. The service gives both their meaning, and the answer comes back as one string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://nordenix.com/WhosNearMe/QueryForStringResponse", RequestNamespace="http://nordenix.com/WhosNearMe/", ResponseNamespace="http://nordenix.com/WhosNearMe/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string QueryForStringResponse(string requestName, string[] parameters) {
            object[] results = this.Invoke("QueryForStringResponse", new object[] {
                        requestName, parameters});
            return ((string)(results[0]));
        }

        /// <summary>
        /// Takes only a profile id, with no device id, unlike the calls made on this device's
        /// behalf.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://nordenix.com/WhosNearMe/GetUserProfileEx", RequestNamespace="http://nordenix.com/WhosNearMe/", ResponseNamespace="http://nordenix.com/WhosNearMe/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProfileEntityEx GetUserProfileEx(int userProfileID) {
            object[] results = this.Invoke("GetUserProfileEx", new object[] {
                        userProfileID});
            return ((ProfileEntityEx)(results[0]));
        }

        /// <summary>
        /// The base64Binary data type makes the image bytes travel as base64 text inside the SOAP
        /// body, about four characters for every three bytes.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://nordenix.com/WhosNearMe/UploadNewProfileImage", RequestNamespace="http://nordenix.com/WhosNearMe/", ResponseNamespace="http://nordenix.com/WhosNearMe/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UploadNewProfileImage([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] imageData, string uniqueDeviceID, int profileID) {
            this.Invoke("UploadNewProfileImage", new object[] {
                        imageData, uniqueDeviceID, profileID});
        }

        /// <summary>
        /// Starts the same upload without blocking. BeginInvoke finds the SOAP settings by the name
        /// UploadNewProfileImage, so that method's attribute applies here too. It calls BeginInvoke
        /// directly, so an override of Invoke does not see this call.
        /// </summary>
        public System.IAsyncResult BeginUploadNewProfileImage(byte[] imageData, string uniqueDeviceID, int profileID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UploadNewProfileImage", new object[] {
                        imageData, uniqueDeviceID, profileID}, callback, asyncState);
        }

        /// <summary>
        /// Must be given the IAsyncResult returned by BeginUploadNewProfileImage; it waits if the
        /// call is still running and throws any error the call met.
        /// </summary>
        public void EndUploadNewProfileImage(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }

        /// <summary>
        /// Takes the device id and a profile id, the same arguments as BlockUser; neither call
        /// returns a value.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://nordenix.com/WhosNearMe/ResetProfileImage", RequestNamespace="http://nordenix.com/WhosNearMe/", ResponseNamespace="http://nordenix.com/WhosNearMe/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ResetProfileImage(string uniqueDeviceID, int profileID) {
            this.Invoke("ResetProfileImage", new object[] {
                        uniqueDeviceID, profileID});
        }

        /// <summary>
        /// Names the other profile by id and this device by its id; the reply carries no data, so
        /// failure shows only as an exception.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://nordenix.com/WhosNearMe/BlockUser", RequestNamespace="http://nordenix.com/WhosNearMe/", ResponseNamespace="http://nordenix.com/WhosNearMe/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void BlockUser(string uniqueDeviceID, int profileID) {
            this.Invoke("BlockUser", new object[] {
                        uniqueDeviceID, profileID});
        }

        /// <summary>
        /// Carries no device id among its four strings, so a report does not identify the device
        /// that sent it.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://nordenix.com/WhosNearMe/LogClientError", RequestNamespace="http://nordenix.com/WhosNearMe/", ResponseNamespace="http://nordenix.com/WhosNearMe/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void LogClientError(string version, string issueType, string issue, string comments) {
            this.Invoke("LogClientError", new object[] {
                        version, issueType, issue, comments});
        }

        /// <summary>
        /// Returns every message exchanged with profileID as one array, with senders named by
        /// display name.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://nordenix.com/WhosNearMe/GetMessageConversation", RequestNamespace="http://nordenix.com/WhosNearMe/", ResponseNamespace="http://nordenix.com/WhosNearMe/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MessageEntity[] GetMessageConversation(string uniqueDeviceID, int profileID) {
            object[] results = this.Invoke("GetMessageConversation", new object[] {
                        uniqueDeviceID, profileID});
            return ((MessageEntity[])(results[0]));
        }

        /// <summary>
        /// Takes the same arguments as GetMessageConversation plus sinceTime, which the SOAP
        /// message carries as an xs:dateTime value.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://nordenix.com/WhosNearMe/GetMessageConversationSinceTime", RequestNamespace="http://nordenix.com/WhosNearMe/", ResponseNamespace="http://nordenix.com/WhosNearMe/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MessageEntity[] GetMessageConversationSinceTime(string uniqueDeviceID, int profileID, System.DateTime sinceTime) {
            object[] results = this.Invoke("GetMessageConversationSinceTime", new object[] {
                        uniqueDeviceID, profileID, sinceTime});
            return ((MessageEntity[])(results[0]));
        }

        /// <summary>
        /// Sends the text to profileID for this device id; nothing comes back, so a failure shows
        /// only as an exception from Invoke.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://nordenix.com/WhosNearMe/SendMessage", RequestNamespace="http://nordenix.com/WhosNearMe/", ResponseNamespace="http://nordenix.com/WhosNearMe/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SendMessage(string uniqueDeviceID, int profileID, string message) {
            this.Invoke("SendMessage", new object[] {
                        uniqueDeviceID, profileID, message});
        }
    }
}
