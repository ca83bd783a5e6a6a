namespace NordeNix.WhosNearMe.Client.WhosNearMeLib.DataLayer
{
    /// <summary>
    /// Display text for the service's ids.
    /// </summary>
    public static class DataTypeLookup
    {
        /// <summary>
        /// GenderID is the profile combo's index + 1: 1 Unspecified, 2 Male, 3 Female.
        /// </summary>
        public static string GetGender(int genderId)
        {
            switch (genderId)
            {
                case 2:
                    return "Male";
                case 3:
                    return "Female";
                default:
                    return "Unspecified";
            }
        }
    }
}
