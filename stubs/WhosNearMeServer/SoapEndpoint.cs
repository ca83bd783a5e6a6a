// Stand-in for the Who's Near Me SOAP service (not the real one): reads SOAP 1.1
// document/literal wrapped requests, calls DeviceService and writes the answers the client proxy
// (WhosNearMeDeviceEndpoint) expects, or a SOAP fault with HTTP status 500.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using NordeNix.WhosNearMe.Client.WhosNearMeLib.WebServicesConnection;

namespace WhosNearMeServer
{
    public class SoapEndpoint
    {
        #region Locals

        public const string ServiceNamespace = "http://nordenix.com/WhosNearMe/";
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly object NoResult = new object();

        private readonly DeviceService mService;
        private readonly Dictionary<string, XmlSerializer> mSerializers = new Dictionary<string, XmlSerializer>();

        #endregion

        #region Constructors

        public SoapEndpoint(DeviceService service)
        {
            mService = service;
        }

        #endregion

        #region Methods

        public void Handle(HttpListenerContext context)
        {
            if (context.Request.HttpMethod != "POST")
            {
                Program.Answer(context, 200, "text/plain", "Who's Near Me stand-in service: POST SOAP 1.1 requests here.");
                return;
            }

            string operationName = "";
            try
            {
                XmlDocument request = new XmlDocument();
                request.Load(context.Request.InputStream);
                XmlElement operation = FirstElement(FirstElement(request.DocumentElement));
                if (operation == null || operation.NamespaceURI != ServiceNamespace)
                    throw new ServiceFault("The request holds no Who's Near Me operation.");

                operationName = operation.LocalName;
                object result = Invoke(operation, context.Request.RemoteEndPoint.Address);
                AnswerResult(context, operationName, result);
            }
            catch (ServiceFault fault)
            {
                AnswerFault(context, fault.Message);
            }
            catch (Exception ex)
            {
                if (ex is XmlException || ex is FormatException || ex is InvalidOperationException || ex is OverflowException)
                    AnswerFault(context, "Server was unable to read request " + operationName + ": " + ex.Message);
                else
                    throw;
            }
        }

        private object Invoke(XmlElement op, IPAddress caller)
        {
            switch (op.LocalName)
            {
                case "DoDeviceConnection":
                    return mService.DoDeviceConnection(Text(op, "uniqueDeviceID"), Text(op, "version"), Text(op, "platform"),
                        Number(op, "cellID"), Number(op, "mobileCountryCode"), Number(op, "mobileNetworkCode"), Number(op, "locationCode"),
                        (SearchPreferenceEntity)Read(op, "searchPreferences", typeof(SearchPreferenceEntity)), caller);
                case "DoDeviceHeartbeat":
                    return mService.DoDeviceHeartbeat(Text(op, "uniqueDeviceID"), Number(op, "deviceProfileID"),
                        Number(op, "cellID"), Number(op, "mobileCountryCode"), Number(op, "mobileNetworkCode"), Number(op, "locationCode"),
                        (SearchPreferenceEntity)Read(op, "searchPreferences", typeof(SearchPreferenceEntity)), caller);
                case "GetAdvertisementRequestCustomerDetails":
                    return mService.GetAdvertisementRequestCustomerDetails(Text(op, "uniqueDeviceID"));
                case "SaveUserProfile":
                    mService.SaveUserProfile(Text(op, "uniqueDeviceID"), (ProfileEntity)Read(op, "profile", typeof(ProfileEntity)));
                    return NoResult;
                case "QueryForStringResponse":
                    return mService.QueryForStringResponse(Text(op, "requestName"), Strings(op, "parameters"));
                case "GetUserProfileEx":
                    return mService.GetUserProfileEx(Number(op, "userProfileID"));
                case "UploadNewProfileImage":
                    string imageData = Text(op, "imageData");
                    mService.UploadNewProfileImage(imageData == null ? null : Convert.FromBase64String(imageData), Text(op, "uniqueDeviceID"), Number(op, "profileID"));
                    return NoResult;
                case "ResetProfileImage":
                    mService.ResetProfileImage(Text(op, "uniqueDeviceID"), Number(op, "profileID"));
                    return NoResult;
                case "BlockUser":
                    mService.BlockUser(Text(op, "uniqueDeviceID"), Number(op, "profileID"));
                    return NoResult;
                case "LogClientError":
                    mService.LogClientError(Text(op, "version"), Text(op, "issueType"), Text(op, "issue"), Text(op, "comments"));
                    return NoResult;
                case "GetMessageConversation":
                    return mService.GetMessageConversation(Text(op, "uniqueDeviceID"), Number(op, "profileID"));
                case "GetMessageConversationSinceTime":
                    return mService.GetMessageConversationSinceTime(Text(op, "uniqueDeviceID"), Number(op, "profileID"), Time(op, "sinceTime"));
                case "SendMessage":
                    mService.SendMessage(Text(op, "uniqueDeviceID"), Number(op, "profileID"), Text(op, "message"));
                    return NoResult;
                default:
                    throw new ServiceFault("Unknown operation " + op.LocalName + ".");
            }
        }

        #endregion

        #region Reading

        private static XmlElement FirstElement(XmlNode parent)
        {
            if (parent != null)
            {
                foreach (XmlNode node in parent.ChildNodes)
                {
                    if (node is XmlElement && !(node.LocalName == "Header" && node.NamespaceURI == SoapNamespace))
                        return (XmlElement)node;
                }
            }
            return null;
        }

        private static XmlElement Child(XmlElement op, string name)
        {
            foreach (XmlNode node in op.ChildNodes)
            {
                if (node is XmlElement && node.LocalName == name)
                    return (XmlElement)node;
            }
            return null;
        }

        private static string Text(XmlElement op, string name)
        {
            XmlElement element = Child(op, name);
            if (element == null || element.GetAttribute("nil", XmlSchema.InstanceNamespace) == "true")
                return null;
            return element.InnerText;
        }

        private static int Number(XmlElement op, string name)
        {
            string text = Text(op, name);
            return text == null ? 0 : XmlConvert.ToInt32(text);
        }

        /// <summary>
        /// Reads a time in UTC, whether it came with an offset, with Z or with no zone at all (then
        /// it is taken as UTC, as the service hands out UTC times).
        /// </summary>
        private static DateTime Time(XmlElement op, string name)
        {
            DateTime time = XmlConvert.ToDateTime(Text(op, name), XmlDateTimeSerializationMode.RoundtripKind);
            if (time.Kind == DateTimeKind.Local)
                return time.ToUniversalTime();
            return DateTime.SpecifyKind(time, DateTimeKind.Utc);
        }

        private static string[] Strings(XmlElement op, string name)
        {
            List<string> values = new List<string>();
            XmlElement element = Child(op, name);
            if (element != null)
            {
                foreach (XmlNode node in element.ChildNodes)
                {
                    if (node is XmlElement)
                        values.Add(node.InnerText);
                }
            }
            return values.ToArray();
        }

        private object Read(XmlElement op, string name, Type type)
        {
            XmlElement element = Child(op, name);
            if (element == null)
                return null;
            return Serializer(type, name).Deserialize(new XmlNodeReader(element));
        }

        #endregion

        #region Writing

        private XmlSerializer Serializer(Type type, string elementName)
        {
            lock (mSerializers)
            {
                string key = type.FullName + " " + elementName;
                XmlSerializer serializer;
                if (!mSerializers.TryGetValue(key, out serializer))
                {
                    XmlRootAttribute root = new XmlRootAttribute(elementName);
                    root.Namespace = ServiceNamespace;
                    serializer = new XmlSerializer(type, root);
                    mSerializers.Add(key, serializer);
                }
                return serializer;
            }
        }

        private void AnswerResult(HttpListenerContext context, string operationName, object result)
        {
            MemoryStream stream = new MemoryStream();
            using (XmlWriter writer = StartEnvelope(stream))
            {
                writer.WriteStartElement(operationName + "Response", ServiceNamespace);
                if (result is string)
                    writer.WriteElementString(operationName + "Result", ServiceNamespace, (string)result);
                else if (result != null && result != NoResult)
                    Serializer(result.GetType(), operationName + "Result").Serialize(writer, result);
                writer.WriteEndDocument();
            }
            Program.Answer(context, 200, "text/xml; charset=utf-8", stream.ToArray());
        }

        private void AnswerFault(HttpListenerContext context, string message)
        {
            MemoryStream stream = new MemoryStream();
            using (XmlWriter writer = StartEnvelope(stream))
            {
                writer.WriteStartElement("soap", "Fault", SoapNamespace);
                writer.WriteElementString("faultcode", "soap:Server");
                writer.WriteElementString("faultstring", message);
                writer.WriteElementString("detail", "");
                writer.WriteEndDocument();
            }
            Program.Answer(context, 500, "text/xml; charset=utf-8", stream.ToArray());
        }

        private static XmlWriter StartEnvelope(Stream stream)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            XmlWriter writer = XmlWriter.Create(stream, settings);
            writer.WriteStartDocument();
            writer.WriteStartElement("soap", "Envelope", SoapNamespace);
            writer.WriteAttributeString("xmlns", "xsi", null, XmlSchema.InstanceNamespace);
            writer.WriteAttributeString("xmlns", "xsd", null, XmlSchema.Namespace);
            writer.WriteStartElement("soap", "Body", SoapNamespace);
            return writer;
        }

        #endregion
    }
}
