using System;
using System.IO;
using System.Reflection;
using NordeNix.WhosNearMe.Client.WhosNearMeLib.NativeMethods;
using NordeNix.WhosNearMe.Client.WhosNearMeLib.WebServicesConnection;

namespace NordeNix.WhosNearMe.Client.WhosNearMeLib
{
  /// <summary>
  /// An enity used to store client settings
  /// </summary>
  public class SettingsEntity
  {
    #region Fields
    public int GenderPreferenceID;
    /// <summary>
    /// These defaults stay in effect when the file is missing or a line fails to parse.
    /// </summary>
    public int MinAge = 13;
    public int MaxAge = 135;
    public bool OnlyWithPhoto;
    public bool OnlyWithName;
    public bool ShowNotifications = true;
    public int UnitsMeasure;
    public int MaxDistance = 10000;
    public string UserAgent = "";
    #endregion Fields

    #region Constructor
    /// <summary>
    /// Private default constructor
    /// </summary>
    private SettingsEntity()
    {
    }
    #endregion Constructor

    #region Methods
    /// <summary>
    /// Loads the user settings from the INI file
    /// </summary>
    /// <returns>A user settings entity</returns>
    public static SettingsEntity LoadSettings()
    {
      SettingsEntity settings = new SettingsEntity();
      string filePath = FilePathBuilder.GetPathForFilename("WhosNearMe.ini");

      if (File.Exists(filePath))
      {
        using (StreamReader sr = new StreamReader(filePath))
        {
          while (!sr.EndOfStream)
          {
            // The try is per line, so one bad value keeps its default without stopping the rest of
            // the file.
            try
            {
              string rowData = sr.ReadLine();
              // Keys must match the public field names exactly, because SaveSettings writes each
              // field under its own name. A line without "=" makes IndexOf return -1, so Substring
              // throws and the catch skips that line.
              string paramName = rowData.Substring(0, rowData.IndexOf("="));
              // Only the first "=" splits the line, so a value such as UserAgent may itself
              // contain "=".
              string paramValue = rowData.Substring(rowData.IndexOf("=") + 1); ;
              // Unknown keys, including the "Version" line SaveSettings writes, fall through and
              // are ignored.
              switch (paramName)
              {
                case "GenderPreferenceID":
                  settings.GenderPreferenceID = int.Parse(paramValue);
                  break;
                case "MinAge":
                  settings.MinAge = int.Parse(paramValue);
                  break;
                case "MaxAge":
                  settings.MaxAge = int.Parse(paramValue);
                  break;
                case "OnlyWithPhoto":
                  settings.OnlyWithPhoto = bool.Parse(paramValue);
                  break;
                case "OnlyWithName":
                  settings.OnlyWithName = bool.Parse(paramValue);
                  break;
                // Both spellings set the same field.
                case "ShowNotification":
                case "ShowNotifications":
                  settings.ShowNotifications = bool.Parse(paramValue);
                  break;
                case "UnitsMeasure":
                  settings.UnitsMeasure = int.Parse(paramValue);
                  break;
                case "MaxDistance":
                  settings.MaxDistance = int.Parse(paramValue);
                  break;
                case "UserAgent":
                  settings.UserAgent = paramValue;
                  break;
              }
            }
            catch
            {
              // invalid param value. Just ignore on load.
            }
          }
          sr.Close();
        }
      }

      return settings;
    }
    /// <summary>
    /// Saves the current settings to disk
    /// </summary>
    public void SaveSettings()
    {
      // build the filename
      string filePath = FilePathBuilder.GetPathForFilename("WhosNearMe.ini");

      // open the file for write
      using (StreamWriter sw = new StreamWriter(filePath, false))
      {
        // write the version number
        sw.WriteLine("Version=" + 1.3);

        // write each param / value pair
        FieldInfo[] props = this.GetType().GetFields();
        // GetFields returns only public instance fields, so every public field added here is
        // written out and needs a matching case in LoadSettings.
        foreach (FieldInfo prop in props)
        {
          // bool.ToString writes "True"/"False", which bool.Parse reads back.
          sw.WriteLine(prop.Name + "=" + prop.GetValue(this).ToString());
        }
        sw.Close();
      }
    }
    /// <summary>
    /// Builds a SearchPreferenceEntity from the local settings.
    /// </summary>
    /// <returns>A search preferences entity</returns>
    public SearchPreferenceEntity GetSearchPreferencesEntity()
    {
      SearchPreferenceEntity spe = new SearchPreferenceEntity();
      spe.GenderPreferenceID = GenderPreferenceID;
      spe.MaxAge = MaxAge;
      spe.MaxDistance = MaxDistance;
      spe.MinAge = MinAge;
      spe.OnlyWithName = OnlyWithName;
      spe.OnlyWithPhoto = OnlyWithPhoto;
      spe.UnitsMeasure = (UnitsOfMeasurment)UnitsMeasure;

      return spe;
    }
    #endregion Methods Settings

    #region Properties
    /// <summary>
    /// Returns if user has consented to device identification.
    /// </summary>
    public static bool IsConsented
    {
      get
      {
        return UniqueDeviceID.DeviceIDExists;
      }
    }
    #endregion Properties
  }
}
