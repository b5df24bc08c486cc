using System.Drawing;

namespace WorldWeatherLite
{
  /// <summary>
  /// The window's images. Blank placeholders: the real images are missing.
  /// </summary>
  internal static class ResourceStrings
  {
    internal static Image icon
    {
      get { return new Bitmap(70, 70); }
    }

    internal static Image logo
    {
      get { return new Bitmap(70, 70); }
    }

    internal static Image sponsors
    {
      get { return new Bitmap(230, 160); }
    }
  }
}
