using System;
using System.Globalization;
using System.Net;

namespace WorldWeather.Core.Globals.Tools
{
  /// <summary>
  /// Conversions of the texts that web services send.
  /// </summary>
  public static class Conversion
  {
    /// <summary>
    /// Upper-cases the first letter of each word and lower-cases the rest: "SAN JOSE" gives
    /// "San Jose".
    /// </summary>
    public static string Capitalize(string text)
    {
      return string.IsNullOrEmpty(text) ? text : CultureInfo.InvariantCulture.TextInfo.ToTitleCase(text.ToLowerInvariant());
    }

    /// <summary>
    /// Reads a number written with a decimal point, whatever the user's culture. A text that is
    /// no number gives 0.
    /// </summary>
    public static double ToDouble(string text)
    {
      double value;
      return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
    }
  }

  /// <summary>
  /// A WebClient whose Timeout, in milliseconds, applies to every request it makes.
  /// </summary>
  public class WebTimeoutClient : WebClient
  {
    private int timeout = 100000;

    public int Timeout
    {
      get
      {
        return this.timeout;
      }
      set
      {
        this.timeout = value;
      }
    }

    protected override WebRequest GetWebRequest(Uri address)
    {
      WebRequest request = base.GetWebRequest(address);
      request.Timeout = this.timeout;
      return request;
    }
  }
}
