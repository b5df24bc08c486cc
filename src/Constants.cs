/*
 * Collects the fixed texts of the settings window, many of them fragments that callers join at run
 * time rather than whole values. The settings tests build the profile file name as NAME_INTERNAL
 * plus PROFILE_FILE. They keep shared settings in the section NAME of CONFIG_FILE and name each
 * location slot's section NAME_INTERNAL, UNDERSCORE and the slot index. Dialog texts are built
 * from NAME_DISPLAY or a slot number and the message fragments below.
 */
namespace WorldWeatherLite
{
  /// <summary>
  /// Names, files, settings keys, links and texts of the settings window.
  /// </summary>
  public static class Constants
  {
    #region Plugin

    public const string NAME = "Weather";
    public const string NAME_INTERNAL = "Weather";
    public const string NAME_DISPLAY = "Weather";
    public const string SUFFIX = "#";
    public const string AUTHOR = "Plugin Author";
    public const string YEAR = "2026";
    public const string SKIN_FILE = ".xml";
    /// <summary>
    /// Holds the shared settings, such as units, refresh times, format and the encrypted provider
    /// keys, as entries of the section NAME.
    /// </summary>
    public const string CONFIG_FILE = "MediaPortal.xml";
    /// <summary>
    /// Prefixed with NAME_INTERNAL it gives WeatherProfile.xml, the file that holds the location
    /// slots.
    /// </summary>
    public const string PROFILE_FILE = "Profile.xml";
    public const string HOVER_FILE = "hover_{0}.png";
    // Marker file beside the assembly; {0} is the assembly's folder.
    public const string STANDALONE_MEDIAPORTAL = "{0}/standalone.txt";

    #endregion

    #region Settings Keys

    /// <summary>
    /// Joins NAME_INTERNAL and a zero-based slot index into a section name, so the first slot is
    /// Weather_0.
    /// </summary>
    public const string UNDERSCORE = "_";
    public const string USERNAME = "Name";
    public const string WOEID = "WOEID";
    public const string ZIPCODE = "ZipCode";
    public const string ZIPCODE2 = "ZipCode2";
    public const string ZIPCODE3 = "Code";
    public const string COUNTRY = "Country";
    public const string TIMEZONE = "Timezone";
    public const string TIMEZONEKEY = "TimezoneKey";
    public const string TIMEZONELANG = "TimezoneLanguage";
    public const string TIMEZONELOCATION = "TimezoneLocation";
    public const string TIMEZONECOUNTRY = "TimezoneCountry";
    public const string TIMEZONELON = "Longitude";
    public const string TIMEZONELAT = "Latitude";
    public const string TEMPERATURESCALE = "TemperatureScale";
    public const string SPEEDUNIT = "SpeedUnit";
    public const string FORMAT = "Format";
    public const string REFRESHTIME = "RefreshTime";
    public const string REFRESHINTERNET = "RefreshInternet";
    public const string REFRESHBAD = "RefreshBad";
    /// <summary>
    /// Appended to a provider name to name its encrypted key entry: WeatherUnderground plus Keys
    /// gives WeatherUndergroundKeys.
    /// </summary>
    public const string APIKEYS = "Keys";

    #endregion

    #region Links

    public const string OPENWEATHERMAP = "http://openweathermap.org/";
    public const string WEATHERUNDERGROUND = "http://www.wunderground.com/";
    public const string WEATHERBUG = "http://weather.weatherbug.com/";
    public const string YAHOO = "http://weather.yahoo.com/";
    public const string WORLDWEATHERONLINE = "http://www.worldweatheronline.com/";
    public const string GOOGLE = "http://www.google.com/";
    public const string EMAIL = "mailto:author@example.com";
    public const string HOMEPAGE = "http://www.example.com/";
    /// <summary>
    /// Requested to learn the public address when location detection runs with no name typed.
    /// </summary>
    public const string IP_URL = "http://api.ipify.org/";
    // The browser's command is the default value of this key under HKEY_CLASSES_ROOT.
    public const string BROWSE_REG = @"http\shell\open\command";
    public const string EXE = ".exe";
    public const string EXE_KEY = ".exe\"";
    public const string IEXPLORE_EXE = "iexplore.exe";

    #endregion

    #region Texts

    /// <summary>
    /// Shown in the slot list for each slot that has no saved name.
    /// </summary>
    public const string Undefined = "Undefined";
    public const string POINT = ".";
    public const string SEPARATOR = ", ";
    public const string TITLE = "{0} Setup";
    public const string VERSION_TEXT = "{0} version {1}";
    public const string AUTHOR_TEXT = "(c) {0} {1}";
    public const string DETECT_TITLE = " - Detect Location";
    /// <summary>
    /// Appended to NAME_DISPLAY, giving Weather: no location was found.
    /// </summary>
    public const string LOCATION_MSG = ": no location was found.";
    public const string SINGLE_MSG = ": one location was found: ";
    public const string INCLUDE_MSG = ". Use it?";
    /// <summary>
    /// The key dialog's title is NAME_DISPLAY, KEY_MSG, the provider name and KEY_MSG2, for example
    /// Weather - WorldWeatherOnline Key.
    /// </summary>
    public const string KEY_MSG = " - ";
    public const string KEY_MSG2 = " Key";
    /// <summary>
    /// Followed by the slot number counted from one and then SAVE_MSG2 or SAVE_MSG3, so saving the
    /// first slot shows Location 1 was saved.
    /// </summary>
    public const string SAVE_MSG = "Location ";
    public const string SAVE_MSG2 = " was saved.";
    public const string SAVE_MSG3 = " was cleared.";
    public const string SAVE_EMPTY = "Type a location name before saving.";
    public const string TOOL_MSG = "The location could not be loaded.";
    /// <summary>
    /// Shown when a stored unit cannot be read; the unreadable entry is then removed from the file.
    /// </summary>
    public const string SETTINGS_MSG = "The settings could not be loaded; the units were reset.";
    public const string STANDALONE_MSG = "This setup runs only from its host program.";

    #endregion
  }
}
