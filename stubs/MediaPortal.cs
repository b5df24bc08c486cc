// Stand-in for the part of the host program's API that the settings window calls: the host's
// configuration folder and its XML settings files. Not the host's code.
using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace MediaPortal.Configuration
{
  public static class Config
  {
    public enum Dir
    {
      Config
    }

    /// <summary>
    /// The folder named by the environment variable MEDIAPORTAL_CONFIG_DIR, else a folder in the
    /// user's application data. It is created when missing.
    /// </summary>
    public static string GetFolder(Dir dir)
    {
      string folder = Environment.GetEnvironmentVariable("MEDIAPORTAL_CONFIG_DIR");
      if (string.IsNullOrEmpty(folder))
        folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MediaPortal");
      Directory.CreateDirectory(folder);
      return folder;
    }
  }
}

namespace MediaPortal.Profile
{
  /// <summary>
  /// An XML file of sections and entries: &lt;profile&gt;&lt;section name=".."&gt;&lt;entry
  /// name=".."&gt;value&lt;/entry&gt;. It is read when created and written on Dispose.
  /// </summary>
  public class Settings : IDisposable
  {
    private readonly string _path;
    private readonly XmlDocument _document = new XmlDocument();
    private bool _changed;

    public Settings(string path)
    {
      _path = path;
      if (File.Exists(path))
        _document.Load(path);
      else
        _document.AppendChild(_document.CreateElement("profile"));
    }

    public string GetValueAsString(string section, string entry, string value)
    {
      XmlElement element = Find(section, entry, false);
      return element != null ? element.InnerText : value;
    }

    public int GetValueAsInt(string section, string entry, int value)
    {
      int result;
      return int.TryParse(GetValueAsString(section, entry, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : value;
    }

    public bool GetValueAsBool(string section, string entry, bool value)
    {
      bool result;
      return bool.TryParse(GetValueAsString(section, entry, null), out result) ? result : value;
    }

    public void SetValue(string section, string entry, object value)
    {
      Find(section, entry, true).InnerText = Convert.ToString(value, CultureInfo.InvariantCulture);
      _changed = true;
    }

    public void SetValueAsBool(string section, string entry, bool value)
    {
      SetValue(section, entry, value);
    }

    public void RemoveEntry(string section, string entry)
    {
      XmlElement element = Find(section, entry, false);
      if (element != null)
      {
        element.ParentNode.RemoveChild(element);
        _changed = true;
      }
    }

    public void Dispose()
    {
      if (_changed)
        _document.Save(_path);
      _changed = false;
    }

    /// <summary>
    /// Every instance writes its file on Dispose, so no cache is left to write.
    /// </summary>
    public static void SaveCache()
    {
    }

    private XmlElement Find(string section, string entry, bool create)
    {
      XmlElement parent = _document.DocumentElement;
      foreach (string name in new[] { section, entry })
      {
        XmlElement found = null;
        foreach (XmlElement child in parent.ChildNodes)
          if (child.GetAttribute("name") == name)
            found = child;
        if (found == null)
        {
          if (!create)
            return null;
          found = _document.CreateElement(parent == _document.DocumentElement ? "section" : "entry");
          found.SetAttribute("name", name);
          parent.AppendChild(found);
        }
        parent = found;
      }
      return parent;
    }
  }
}
