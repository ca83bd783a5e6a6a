using System;
using System.Drawing;
using System.Xml;
using System.IO;

using NordeNix.WhosNearMe.Client.WinMobile.UILogic.Soma;

namespace NordeNix.WhosNearMe.Client.WinMobile.UILogic.Soma
{

	class SOMACommunicator
	{
		private XmlDocument _xd;
		private ILogger _iLogger = SOMAEnvironment.DefaultEnvironment().GetLogger();

		/// <summary>
		/// This method sends the HTTP Request to the URL and gets the data back in the 
		/// XmlDocument class level data memeber
		/// </summary>
		public bool SendRequest(string strUrl)
		{
			_xd = new XmlDocument();
			// A null resolver stops the document from fetching external DTDs or entities.
			_xd.XmlResolver = null;
			// Load fetches the URL. Network or parse errors propagate to the caller, so true is
			// returned only after a successful load.
			_xd.Load(strUrl);
			return true;
		}
		

		/// <summary>
		/// This function checks if the XML response from the server is a valid one or if 
		/// it is the error XML
		/// </summary>
		public bool IsValidResponse()
		{
			// Only the first response element is checked. When its first child's text is "error",
			// children 0 and 1 are logged as the error id and description.
			XmlNode Node = _xd.GetElementsByTagName("response")[0];

			if (Node != null)
			{
                if (Node.FirstChild.InnerText.Equals("error"))
				{
					_iLogger.WriteLog("SOMACommunicator:IsValidResponse()- Error Response from the server. Error ID = " + Node.ChildNodes[0].InnerText + ", Description = " + Node.ChildNodes[1].InnerText,
						System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Error));
					return false;
				}
                else
				    return true;
			}
			return false;
		}


		/// <summary>
		/// This method returns the multiple node value to called as a string array object.
		///	</summary>

		public string [] GetNodeValue(string nodeName, int arrType)
		{
			// arrType is not read. Null is returned when no element matches, otherwise the inner
			// text of each element in document order.
			XmlNodeList nodeList = _xd.GetElementsByTagName(nodeName);
			if (nodeList == null || nodeList.Count == 0)
			{
				return null;
			}
			string [] strArray = new string[nodeList.Count];
			for(int i=0; i < nodeList.Count; i++)
			{
				strArray[i] = nodeList[i].InnerText;
			}
			return strArray;
		}


		/// <summary>
		/// This method returns the value of the node with the given name
		/// </summary>
		public string GetNodeValue(string nodeName)
		{
			// The indexer yields null on an empty list, which gives an empty string here. Only the
			// first matching element is read.
			XmlNode Node = _xd.GetElementsByTagName(nodeName)[0];

			if (Node != null)
			{
				return Node.InnerText;
			}
			return string.Empty;
		}


		/// <summary>
		/// This method returns the value of the given attribute of the node with the given name
		/// </summary>
		public string GetNodeValue(string nodeName, string strattributeName)
		{
			XmlNode Node = _xd.GetElementsByTagName(nodeName)[0];

			if (Node != null)
			{
				// An element without the attribute gives an empty string, as a missing element does.
				return ((XmlElement)Node).GetAttribute(strattributeName);
			}
			return string.Empty;
		}


		/// <summary>
		/// This function downloads the image from the given url
		/// </summary>
		public Bitmap DownloadImage(string strImgUrl)
		{
			try
			{
				// Also used for beacon URLs. Every failure is logged and returns null.
				System.Net.WebRequest webReq = System.Net.WebRequest.Create(strImgUrl);
				System.Net.WebResponse webResp = webReq.GetResponse();
				try
				{
					Stream imgStream = webResp.GetResponseStream();

					// The bitmap is decoded from the stream before the response is closed.
					Bitmap img = new Bitmap(imgStream);
					return img;
				}
				finally
				{
					webResp.Close();
				}
			}
			catch(NotSupportedException ex)
			{
				_iLogger.WriteLog("SOMACommunicator:NotSupportedException - "+ex.Message,
					System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Error));
			}
			catch(ArgumentException ex)
			{
				_iLogger.WriteLog("SOMACommunicator:ArgumentException - "+ex.Message,
					System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Error));
			}
			catch(System.Security.SecurityException ex)
			{
				_iLogger.WriteLog("SOMACommunicator:SecurityException - "+ex.Message,
					System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Error));
			}
			catch(System.UriFormatException ex)
			{
				_iLogger.WriteLog("SOMACommunicator:UriFormatException - "+ex.Message,
					System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Error));
			}
			catch(Exception ex)
			{
				_iLogger.WriteLog("SOMACommunicator:Exception - "+ex.Message,
					System.Convert.ToInt32(SOMAConstants.AppLoggerLevel.Error));
			}
			return null;
		}
	}
}
