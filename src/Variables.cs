namespace WorldWeather
{
  /// <summary>
  /// Shared plugin types: the plugin's names and files, and the weather providers whose keys the
  /// settings window stores.
  /// </summary>
  public static class Variables
  {
    /// <summary>
    /// Names and files of the plugin, filled by Setup.initPlugin.
    /// </summary>
    public struct PluginReference
    {
      public int Number;
      public string Name;
      public string NameInternal;
      public string NameDisplay;
      public string Suffix;
      public string Author;
      public string SkinFile;
      public string ConfigurationFile;
      public string ProfileFile;
      public string HoverImage;
      public string Year;
    }

    /// <summary>
    /// One key slot each, in the item order of Setup.keyProvider. The values run from 0 to n-1.
    /// </summary>
    public enum WeatherProvider
    {
      Google,
      Yahoo,
      WeatherUnderground,
      WorldWeatherOnline
    }
  }
}
