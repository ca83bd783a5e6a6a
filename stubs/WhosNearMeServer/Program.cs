// Stand-in for the servers Who's Near Me talks to (not the real ones): the SOAP service, the photo
// handler, the update download and the ad server, all answered on one port by path only, so the
// client reaches it through an HTTP proxy setting whatever host it asks for.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading;

namespace WhosNearMeServer
{
    public class Program
    {
        #region Locals

        private static DeviceService mService;
        private static SoapEndpoint mSoapEndpoint;
        private static string mCabPath;

        #endregion

        #region Main

        public static int Main(string[] args)
        {
            int port = 8088;
            double latestVersion = 1.3;
            double requiredVersion = 1.0;
            string announcement = "";
            mCabPath = FileBeside("WhosNearMe.cab");

            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    switch (args[i])
                    {
                        case "--latest":
                            latestVersion = double.Parse(args[++i], CultureInfo.InvariantCulture);
                            break;
                        case "--required":
                            requiredVersion = double.Parse(args[++i], CultureInfo.InvariantCulture);
                            break;
                        case "--announce":
                            announcement = args[++i];
                            break;
                        case "--cab":
                            mCabPath = Path.GetFullPath(args[++i]);
                            break;
                        default:
                            if (i != 0)
                                throw new FormatException("unknown option " + args[i]);
                            port = int.Parse(args[i], CultureInfo.InvariantCulture);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                Console.Error.WriteLine("usage: mono WhosNearMeServer.exe [port] [--latest 1.3] [--required 1.0] [--announce text] [--cab file]");
                return 2;
            }

            mService = new DeviceService(latestVersion, requiredVersion, announcement, FileBeside("locations.txt"), FileBeside("strings.txt"));
            mSoapEndpoint = new SoapEndpoint(mService);

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            Console.WriteLine("listening on " + port);
            Console.Out.Flush();

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(new WaitCallback(HandleRequest), context);
            }
        }

        #endregion

        #region Request Handling

        private static void HandleRequest(object state)
        {
            HttpListenerContext context = (HttpListenerContext)state;
            try
            {
                string path = context.Request.Url.AbsolutePath.ToLowerInvariant();
                switch (path)
                {
                    case "/services/whosnearme/whosnearmedeviceendpoint.asmx":
                        mSoapEndpoint.Handle(context);
                        break;
                    case "/cdn/whosnearmeimage.ashx":
                        AnswerPhoto(context);
                        break;
                    case "/downloadmanager.ashx":
                        AnswerDownload(context);
                        break;
                    case "/getad.php5":
                        AnswerAd(context);
                        break;
                    case "/banner.png":
                        Answer(context, 200, "image/png", Pictures.MakeBanner());
                        break;
                    default:
                        Answer(context, 404, "text/plain", "Not found");
                        break;
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("error answering " + context.Request.RawUrl + ": " + ex);
                try
                {
                    Answer(context, 500, "text/plain", "Stand-in server error");
                }
                catch
                {
                }
            }
        }

        private static void AnswerPhoto(HttpListenerContext context)
        {
            int id;
            int height;
            int width = 0;
            if (!int.TryParse(context.Request.QueryString["id"], out id) || id % 9 != 0
                || !int.TryParse(context.Request.QueryString["h"], out height) || height <= 0
                || (context.Request.QueryString["w"] != null && !int.TryParse(context.Request.QueryString["w"], out width)))
            {
                Answer(context, 400, "text/plain", "Bad request");
                return;
            }

            byte[] image = id == 9 ? Pictures.MakeDefaultPicture() : mService.GetImage(id / 9);
            if (image == null)
                Answer(context, 404, "text/plain", "No such image");
            else
                Answer(context, 200, "image/png", Pictures.Scale(image, width, height));
        }

        private static void AnswerDownload(HttpListenerContext context)
        {
            if (context.Request.QueryString["download"] != "WhosNearMe" || !File.Exists(mCabPath))
            {
                Answer(context, 404, "text/plain", "No such download");
                return;
            }

            Answer(context, 200, "application/vnd.ms-cab-compressed", File.ReadAllBytes(mCabPath));
        }

        private static void AnswerAd(HttpListenerContext context)
        {
            string ad = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n"
                + "<ad><url>http://ads.mp.mydas.mobi/banner.png</url><clickUrl>http://www.example.com/</clickUrl></ad>\n";
            Answer(context, 200, "text/xml; charset=utf-8", ad);
        }

        public static void Answer(HttpListenerContext context, int status, string contentType, string text)
        {
            Answer(context, status, contentType, new System.Text.UTF8Encoding(false).GetBytes(text));
        }

        public static void Answer(HttpListenerContext context, int status, string contentType, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.OutputStream.Close();
        }

        private static string FileBeside(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        }

        #endregion
    }
}
