// Stand-in for the Who's Near Me service's location look-up (not the real one): places by cell
// ("mcc,mnc,lac,cellid") or by IP address, read from locations.txt, and great-circle distances.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;

namespace WhosNearMeServer
{
    public class Place
    {
        public double Latitude;
        public double Longitude;
        public string City;
        public string State;
        public string ZIP;
        public string Country;
        public string CountryCode;
    }

    public class Places
    {
        #region Locals

        private const string FallbackKey = "default";
        private readonly Dictionary<string, Place> mPlaces = new Dictionary<string, Place>();

        #endregion

        #region Constructors

        /// <summary>
        /// Reads lines "key|latitude|longitude|city|state|zip|country|country code"; blank lines and
        /// lines starting with # are skipped.
        /// </summary>
        public Places(string filePath)
        {
            foreach (string line in File.ReadAllLines(filePath))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#"))
                    continue;

                string[] parts = line.Split('|');
                Place place = new Place();
                place.Latitude = double.Parse(parts[1], CultureInfo.InvariantCulture);
                place.Longitude = double.Parse(parts[2], CultureInfo.InvariantCulture);
                place.City = parts[3];
                place.State = parts[4];
                place.ZIP = parts[5];
                place.Country = parts[6];
                place.CountryCode = parts[7];
                mPlaces[parts[0].Trim()] = place;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The place of the cell when it is known (CellID or LAC not zero), else of the IP address;
        /// the fallback entry for anything not listed.
        /// </summary>
        public Place Find(int mobileCountryCode, int mobileNetworkCode, int locationCode, int cellID, IPAddress address)
        {
            string key;
            if (cellID != 0 || locationCode != 0)
                key = mobileCountryCode + "," + mobileNetworkCode + "," + locationCode + "," + cellID;
            else
            {
                if (address.IsIPv4MappedToIPv6)
                    address = address.MapToIPv4();
                key = address.ToString();
            }

            Place place;
            if (mPlaces.TryGetValue(key, out place))
                return place;
            return mPlaces[FallbackKey];
        }

        public static double Distance(Place from, Place to, bool inKilometers)
        {
            double radius = inKilometers ? 6371.0 : 3958.8;
            double lat1 = from.Latitude * Math.PI / 180;
            double lat2 = to.Latitude * Math.PI / 180;
            double dLat = lat2 - lat1;
            double dLong = (to.Longitude - from.Longitude) * Math.PI / 180;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(dLong / 2) * Math.Sin(dLong / 2);
            return Math.Round(2 * radius * Math.Asin(Math.Min(1, Math.Sqrt(a))), 2);
        }

        #endregion
    }
}
