using System;

namespace NordeNix.WhosNearMe.Client.WhosNearMeLib
{
  /// <summary>
  /// Converts between profile ids and the Friend IDs users give each other: the profile id
  /// followed by a check digit, so a mistyped Friend ID is refused.
  /// </summary>
  public static class FriendManager
  {
    public static string ConvertToFriendID(int profileId)
    {
      string digits = profileId.ToString();
      return digits + CheckDigit(digits);
    }

    /// <summary>
    /// Returns the profile id of a Friend ID; text that is no Friend ID throws a FormatException.
    /// </summary>
    public static int ConvertFromFriendID(string friendId)
    {
      if (friendId == null || friendId.Length < 2)
        throw new FormatException("Invalid Friend ID");
      string digits = friendId.Substring(0, friendId.Length - 1);
      int profileId = int.Parse(digits);
      if (profileId <= 0 || ConvertToFriendID(profileId) != friendId)
        throw new FormatException("Invalid Friend ID");
      return profileId;
    }

    /// <summary>
    /// Luhn check digit of a string of digits.
    /// </summary>
    private static int CheckDigit(string digits)
    {
      int sum = 0;
      for (int i = 0; i < digits.Length; i++)
      {
        int d = digits[digits.Length - 1 - i] - '0';
        if (i % 2 == 0)
        {
          d *= 2;
          if (d > 9) d -= 9;
        }
        sum += d;
      }
      return (10 - sum % 10) % 10;
    }
  }
}
