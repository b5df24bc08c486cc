/*
 * Provides a Windows Forms configuration window for the weather plugin, and reads and writes
 * everything through MediaPortal.Profile.Settings files in the MediaPortal config folder. The
 * constructor runs a fixed sequence: it builds the controls, fills the plugin identity, sizes the
 * key array, lists the timezones, fills ten location slots, loads the general settings and
 * decrypted provider keys, and then shows slot 0. Each location slot is stored in the profile file
 * under its own section, named NameInternal plus UNDERSCORE plus the slot index. General settings
 * and provider keys go to the configuration file, under the plugin's Name section. Ok writes the
 * settings, the keys and the current slot, then closes the window.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MediaPortal.Configuration;
using Microsoft.Win32;
using Variables = WorldWeather.Variables;

#endregion

namespace WorldWeatherLite
{
  /// <summary>
  /// The window's state lives in _plugin, _providerkeys and the controls. Most helpers read
  /// _plugin, so initPlugin must run before them.
  /// </summary>
  public class Setup : Form
  {
    #region Variables

    // Private Variables
    private Variables.PluginReference _plugin;
    /// <summary>
    /// Holds one plaintext key per WeatherProvider value, indexed by that value as an int. initKeys
    /// sizes it, settingsSecretKeysLoad fills it, buttonKeyInfo_Click edits it in memory, and
    /// settingsSecretKeysSave writes it back encrypted.
    /// </summary>
    private string[] _providerkeys;

    #endregion

    #region Constructors

    /// <summary>
    /// The order of these calls matters. initPlugin supplies the section and file names that every
    /// later step reads. initKeys must size the array before the keys are loaded. initTimezone must
    /// fill zipTimezone before a stored timezone index can be selected. populateLocations must add
    /// the ten items before index 0 can be selected.
    /// </summary>
    public Setup()
    {
      // Initialize Component
      InitializeComponent();

      // Initialize Plugin
      initPlugin();

      // Initialize Keys
      initKeys();

      // Initialize Timezone
      initTimezone();

      // Populate Locations
      populateLocations();

      // Load Settings
      settingsLoad();

      // Load Provider Keys
      settingsSecretKeysLoad();

      // Load first Location
      onLocationLoad(0);
      // Changing the selection from -1 to 0 raises zipLocation_SelectedIndexChanged, which loads
      // slot 0 through onLocationLoad again.
      setLocationIndex(0);

      // Update Key Button
      updateKeyButton();

      // Register Link Events
      registerEvents();
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Adds the display names in GetSystemTimeZones order. A stored TIMEZONELOCATION value is a
    /// position in this list, and GetTimezoneCount gives the bound used to check it.
    /// </summary>
    private void initTimezone()
    {
      ReadOnlyCollection<TimeZoneInfo> systemzones = TimeZoneInfo.GetSystemTimeZones();

      foreach (TimeZoneInfo zone in systemzones)
      {
        zipTimezone.Items.Add(zone.DisplayName);
      }
    }

    /// <summary>
    /// Rebuilds the ten slot entries from the profile and shows Constants.Undefined for any slot
    /// without a name.
    /// </summary>
    private void populateLocations()
    {
      string[] profilelocations = getLocations();

      // Items.Clear resets SelectedIndex to -1, so the current slot is remembered and then
      // restored. Restoring it raises SelectedIndexChanged, which reloads that slot's fields from
      // the profile.
      int lastSelected = zipLocation.SelectedIndex;
      zipLocation.Items.Clear();

      // The bound of 10 must match the length of the array that getLocations returns.
      for (int i = 0; i < 10; i++)
        zipLocation.Items.Add((!string.IsNullOrEmpty(profilelocations[i])) ? profilelocations[i] : Constants.Undefined);

      setLocationIndex(lastSelected);
    }

    /// <summary>
    /// Returns the upper limit, plus one, for the range check on the timezone index in
    /// onLocationLoad.
    /// </summary>
    public int GetTimezoneCount()
    {
      return TimeZoneInfo.GetSystemTimeZones().Count;
    }

    private string GetConfigFolder()
    {
      return Config.GetFolder(Config.Dir.Config);
    }

    /// <summary>
    /// Downloads the text at Constants.IP_URL and keeps the first dotted address found in it. Any
    /// exception returns an empty string, and the finally block disposes the client on every path.
    /// </summary>
    private string GetIPAddress()
    {
      WebClient client = new WebClient();
      try
      {
        string ip = client.DownloadString(Constants.IP_URL);
        ip = new Regex("([0-9]{1,3}\\.){3}[0-9]{1,3}").Match(ip).Value;
        return ip;
      }
      catch { return string.Empty; }
      finally { client.Dispose(); }
    }

    /// <summary>
    /// Reads the default value of the Constants.BROWSE_REG key under HKEY_CLASSES_ROOT. A missing
    /// key or an empty value both fall back to Constants.IEXPLORE_EXE.
    /// </summary>
    private string BrowserDefault()
    {
      RegistryKey key = Registry.ClassesRoot.OpenSubKey(Constants.BROWSE_REG, false);

      if (key != null)
      {
        string browser = key.GetValue(null, string.Empty).ToString();
        key.Close();
        if (!string.IsNullOrEmpty(browser))
        {
          // When the value does not end in Constants.EXE, it is cut five characters past the start
          // of the last Constants.EXE_KEY and trimmed, which drops whatever follows. If EXE_KEY is
          // absent, LastIndexOf returns -1 and only the first four characters are kept.
          if (!browser.EndsWith(Constants.EXE))
            browser = browser.Substring(0, browser.LastIndexOf(Constants.EXE_KEY, StringComparison.Ordinal) + 5).Trim();
          return browser;
        }
        return Constants.IEXPLORE_EXE;
      }
      return Constants.IEXPLORE_EXE;
    }

    /// <summary>
    /// Starts the browser from BrowserDefault with the url as its argument. Every exception is
    /// swallowed, so a failed launch does nothing visible.
    /// </summary>
    private void LaunchWebPage(string url)
    {
      try
      {
        Process prc = new Process();
        prc.StartInfo.UseShellExecute = true;
        prc.StartInfo.FileName = BrowserDefault();
        prc.StartInfo.Arguments = url;
        prc.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
        prc.Start();
      }
      catch { }
    }

    /// <summary>
    /// Both bounds are inclusive. For example, (600, 0, 600, 5) gives 600, while (700, 0, 600, 5)
    /// and (-1, 0, 600, 5) both give 5.
    /// </summary>
    private int WithinRange(int value, int min, int max, int defaultvalue)
    {
      return (value >= min && value <= max) ? value : defaultvalue;
    }

    /// <summary>
    /// Returns null rather than an empty array when the assembly has no custom attributes.
    /// </summary>
    private object[] GetAssemblyAttribute(Assembly assembly)
    {
      object[] attr = assembly.GetCustomAttributes(true);
      return attr.Length > 0 ? attr : null;
    }

    #endregion

    #region Settings

    /// <summary>
    /// The overloads that take no section use _plugin.Name as the section, so they only work after
    /// initPlugin has set it.
    /// </summary>
    public bool GetSettingAsBool(MediaPortal.Profile.Settings reader, string name, bool value)
    {
      return GetSettingAsBool(reader, _plugin.Name, name, value);
    }

    public bool GetSettingAsBool(MediaPortal.Profile.Settings reader, string section, string name, bool value)
    {
      return (reader.GetValueAsBool(section, name, value));
    }

    public int GetSettingAsNumber(MediaPortal.Profile.Settings reader, string name, int value)
    {
      return GetSettingAsNumber(reader, _plugin.Name, name, value);
    }

    public int GetSettingAsNumber(MediaPortal.Profile.Settings reader, string section, string name, int value)
    {
      return (reader.GetValueAsInt(section, name, value));
    }

    public int GetSettingAsNumber(MediaPortal.Profile.Settings reader, string name, int value, int min, int max, int defaultvalue)
    {
      return GetSettingAsNumber(reader, _plugin.Name, name, value, min, max, defaultvalue);
    }

    /// <summary>
    /// The range check applies to the returned value, whether it came from the file or from the
    /// fallback. For example, with fallback 30 and range 10..600, a stored 5 becomes 30 and a
    /// missing entry also gives 30.
    /// </summary>
    public int GetSettingAsNumber(MediaPortal.Profile.Settings reader, string section, string name, int value, int min, int max, int defaultvalue)
    {
      return WithinRange(reader.GetValueAsInt(section, name, value), min, max, defaultvalue);
    }

    public string GetSettingAsString(MediaPortal.Profile.Settings reader, string name, string value)
    {
      return GetSettingAsString(reader, _plugin.Name, name, value);
    }

    public string GetSettingAsString(MediaPortal.Profile.Settings reader, string section, string name, string value)
    {
      return (reader.GetValueAsString(section, name, value));
    }

    public void SetSettingAsBool(MediaPortal.Profile.Settings writer, string name, bool value)
    {
      SetSettingAsBool(writer, _plugin.Name, name, value);
    }

    public void SetSettingAsBool(MediaPortal.Profile.Settings writer, string section, string name, bool value)
    {
      writer.SetValueAsBool(section, name, value);
    }

    public void SetSettingAsNumber(MediaPortal.Profile.Settings writer, string name, int value)
    {
      SetSettingAsNumber(writer, _plugin.Name, name, value);
    }

    /// <summary>
    /// Accepts NumericUpDown.Value directly, so settingsSave needs no cast.
    /// </summary>
    public void SetSettingAsNumber(MediaPortal.Profile.Settings writer, string name, decimal value)
    {
      SetSettingAsNumber(writer, _plugin.Name, name, value);
    }

    public void SetSettingAsNumber(MediaPortal.Profile.Settings writer, string name, double value)
    {
      SetSettingAsNumber(writer, _plugin.Name, name, value);
    }

    public void SetSettingAsNumber(MediaPortal.Profile.Settings writer, string section, string name, int value)
    {
      writer.SetValue(section, name, value);
    }

    public void SetSettingAsNumber(MediaPortal.Profile.Settings writer, string section, string name, decimal value)
    {
      writer.SetValue(section, name, value);
    }

    public void SetSettingAsNumber(MediaPortal.Profile.Settings writer, string section, string name, double value)
    {
      writer.SetValue(section, name, value);
    }

    public void SetSettingAsString(MediaPortal.Profile.Settings writer, string name, string value)
    {
      SetSettingAsString(writer, _plugin.Name, name, value);
    }

    public void SetSettingAsString(MediaPortal.Profile.Settings writer, string section, string name, string value)
    {
      writer.SetValue(section, name, value);
    }

    /// <summary>
    /// Removing an entry makes the next read return the caller's fallback value.
    /// </summary>
    public void RemoveSetting(MediaPortal.Profile.Settings writer, string name)
    {
      RemoveSetting(writer, _plugin.Name, name);
    }

    public void RemoveSetting(MediaPortal.Profile.Settings writer, string section, string name)
    {
      writer.RemoveEntry(section, name);
    }

    #endregion

    #region Events

    /// <summary>
    /// An empty city means detection by the public IP; otherwise the text is looked up by name. A
    /// null result and a result with zero non-null entries both show the same error.
    /// </summary>
    private void detectLocation(string city)
    {
      Cursor = Cursors.WaitCursor;
      DetectGeoLocation get = new DetectGeoLocation();
      var locations = !string.IsNullOrEmpty(city) ? get.GetGeoLocationByName(city) : get.GetGeoLocationByIP(GetIPAddress());
      Cursor = Cursors.Default;

      if (locations != null)
      {
        // Null entries are not counted, so a list that holds only nulls is treated the same as a
        // null result.
        int count = locations.Count(t => t != null);

        switch (count)
        {
          case 0:
            MessageBox.Show(_plugin.NameDisplay + Constants.LOCATION_MSG, _plugin.NameDisplay, MessageBoxButtons.OK, MessageBoxIcon.Error);
            break;

          case 1:
            // A single match needs the user's confirmation before it fills the fields.
            if (MessageBox.Show(_plugin.NameDisplay + Constants.SINGLE_MSG + locations[0].City + Constants.SEPARATOR + locations[0].Country + Constants.INCLUDE_MSG, _plugin.NameDisplay, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
              populateZip(locations[0]);
            break;

          default:
            // With two or more matches, the user picks one in a dialog, and LocationSelection is
            // used as the index into the same list.
            SetupDetectLocation setup = new SetupDetectLocation(_plugin.NameDisplay + Constants.DETECT_TITLE);
            setup.LocationList = locations;
            if (setup.ShowDialog() == DialogResult.OK)
              populateZip(locations[setup.LocationSelection]);
            // The dialog is disposed whether the user accepted it or not.
            setup.Dispose();
            break;
        }
      }
      else
        MessageBox.Show(_plugin.NameDisplay + Constants.LOCATION_MSG, _plugin.NameDisplay, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    /// <summary>
    /// Copies a detected location into the slot fields. A missing city code, postal code or country
    /// leaves its field empty.
    /// </summary>
    private void populateZip(DetectGeoLocation.GeoLocation location)
    {
      // The hidden tbZipLonlit and tbZipLatlit boxes below hold the coordinates, so that
      // saveLocation can store them with the other slot fields.
      tbZipLocation.Text = location.City;
      tbZipWOEID.Text = !string.IsNullOrEmpty(location.CityCode) ? location.CityCode : string.Empty;
      tbZipCode.Text = !string.IsNullOrEmpty(location.PostalCode) ? location.PostalCode : string.Empty;
      cbZipCountry.Text = !string.IsNullOrEmpty(location.Country) ? location.Country : string.Empty;
      // Formats invariantly and then swaps its point for the current decimal separator, so the
      // text matches what the user's culture expects. For example, 14.42 is shown as "14,42" under
      // a comma-decimal culture.
      tbZipLonlit.Text = location.Longitude.ToString(CultureInfo.InvariantCulture).Replace(Constants.POINT, NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
      tbZipLatlit.Text = location.Latitude.ToString(CultureInfo.InvariantCulture).Replace(Constants.POINT, NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
    }

    /// <summary>
    /// The link spans the whole label text. LinkData carries the action string, which onLinkClicked
    /// passes to LaunchWebPage.
    /// </summary>
    private void RegisterLink(LinkLabel linklabel, string action)
    {
      LinkLabel.Link link = new LinkLabel.Link(0, linklabel.Text.Length, action);
      linklabel.Links.Add(link);
    }

    /// <summary>
    /// Attaches an action to each of the eight link labels. Without this, LinkData would be null
    /// when onLinkClicked handles a click.
    /// </summary>
    private void registerEvents()
    {
      RegisterLink(linkOpenWeatherMap, Constants.OPENWEATHERMAP);
      RegisterLink(linkWeatherUnderground, Constants.WEATHERUNDERGROUND);
      RegisterLink(linkWeatherBug, Constants.WEATHERBUG);
      RegisterLink(linkYahoo, Constants.YAHOO);
      RegisterLink(linkWorldWeatherOnline, Constants.WORLDWEATHERONLINE);
      RegisterLink(linkGoogle, Constants.GOOGLE);
      RegisterLink(linkEmail, Constants.EMAIL);
      RegisterLink(linkHomepage, Constants.HOMEPAGE);
    }

    private void onLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      LaunchWebPage(e.Link.LinkData.ToString());
      // The link is marked visited even when the launch failed, because LaunchWebPage hides its
      // errors.
      e.Link.Visited = true;
    }

    #endregion

    #region Designer

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private TabPage tabInfo;
    private PictureBox iconInfo;
    private Label labelUser;
    private Label labelDescription;
    private GroupBox groupGeneral;
    private GroupBox groupPluginInfo;
    private RichTextBox textBoxMain;
    private RichTextBox textBoxDescription;
    private PictureBox iconPlugin;
    private TabPage tabLocation;
    private Button buttonOk;
    private Button buttonCancel;
    private GroupBox zipGroup;
    private Button buttonZipClear;
    private Button buttonZipSave;
    private ComboBox zipLocation;
    private Label labelZipLocation;
    private TabControl tabs;
    private ComboBox cbZipCountry;
    private Button buttonZipInfo;
    private TextBox tbZipCountry;
    private TextBox tbZipCode;
    private TextBox tbZipWOEID;
    private TextBox tbZipLocation;
    private Label labelZipLocationText;
    private Label labelZipWOEIDText;
    private Label labelZipCodeText;
    private ComboBox zipTimezone;
    private Label labelZipTimezoneText;
    private Label labelZipCountryText;
    private Label labelZipNameText;
    private GroupBox keyGroup;
    private ComboBox zipCodeLanguage;
    private ComboBox zipTimezoneLanguage;
    private ComboBox zipTimezoneMode;
    private ComboBox zipKeyLanguage;
    private Label labelZipLocationLanguageText;
    private Label labelZipCodeLonlit;
    private Label labelZipTimezoneModeText;
    private Label labelZipTimezoneLanguageText;
    private Label labelZipLocationLanguage;
    private Button buttonKeyInfo;
    private ComboBox keyProvider;
    private Label keyProviderText;
    private ComboBox keyProviderSecondary;
    private ComboBox keyProviderPrimary;
    private Label keyProviderSecondaryText;
    private Label keyProviderPrimaryText;
    private GroupBox locationGroup;
    private ComboBox keyFormat;
    private Label keyFormatText;
    private TabPage tabConfigs;
    private GroupBox groupProvider;
    private LinkLabel linkGoogle;
    private LinkLabel linkWorldWeatherOnline;
    private LinkLabel linkYahoo;
    private LinkLabel linkWeatherBug;
    private PictureBox pictureProviders;
    private LinkLabel linkWeatherUnderground;
    private LinkLabel linkOpenWeatherMap;
    private Label labelProvider2;
    private Label labelProvider1;
    private GroupBox groupLinks;
    private LinkLabel linkEmail;
    private GroupBox refreshGroup;
    private NumericUpDown refreshBadNumeric;
    private Label refreshBadText;
    private Label refreshInternetText;
    private NumericUpDown refreshInternetNumeric;
    private NumericUpDown refreshTimeNumeric;
    private Label refreshTimeText2;
    private Label refreshTimeText1;
    private Label refreshBadText2;
    private Label refreshInternetText2;
    private LinkLabel linkHomepage;
    private TextBox tbZipLonlit;
    private TextBox tbZipLatlit;

    /// <summary>
    /// Disposes the designer container, and with it the components it holds, before the base form
    /// is disposed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout and wires every event handler used in this class. The refresh spinners
    /// allow 0..600, except refreshBadNumeric, which allows 10..600. settingsLoad keeps loaded
    /// values inside these same bounds.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Setup));
      this.tabInfo = new System.Windows.Forms.TabPage();
      this.iconInfo = new System.Windows.Forms.PictureBox();
      this.labelUser = new System.Windows.Forms.Label();
      this.labelDescription = new System.Windows.Forms.Label();
      this.groupGeneral = new System.Windows.Forms.GroupBox();
      this.groupPluginInfo = new System.Windows.Forms.GroupBox();
      this.textBoxMain = new System.Windows.Forms.RichTextBox();
      this.textBoxDescription = new System.Windows.Forms.RichTextBox();
      this.iconPlugin = new System.Windows.Forms.PictureBox();
      this.tabLocation = new System.Windows.Forms.TabPage();
      this.locationGroup = new System.Windows.Forms.GroupBox();
      this.keyFormat = new System.Windows.Forms.ComboBox();
      this.keyFormatText = new System.Windows.Forms.Label();
      this.keyGroup = new System.Windows.Forms.GroupBox();
      this.buttonKeyInfo = new System.Windows.Forms.Button();
      this.keyProvider = new System.Windows.Forms.ComboBox();
      this.keyProviderText = new System.Windows.Forms.Label();
      this.keyProviderSecondary = new System.Windows.Forms.ComboBox();
      this.keyProviderPrimary = new System.Windows.Forms.ComboBox();
      this.keyProviderSecondaryText = new System.Windows.Forms.Label();
      this.keyProviderPrimaryText = new System.Windows.Forms.Label();
      this.buttonOk = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.zipGroup = new System.Windows.Forms.GroupBox();
      this.zipCodeLanguage = new System.Windows.Forms.ComboBox();
      this.zipTimezoneLanguage = new System.Windows.Forms.ComboBox();
      this.zipTimezoneMode = new System.Windows.Forms.ComboBox();
      this.zipKeyLanguage = new System.Windows.Forms.ComboBox();
      this.labelZipLocationLanguageText = new System.Windows.Forms.Label();
      this.labelZipCodeLonlit = new System.Windows.Forms.Label();
      this.labelZipTimezoneModeText = new System.Windows.Forms.Label();
      this.labelZipTimezoneLanguageText = new System.Windows.Forms.Label();
      this.labelZipLocationLanguage = new System.Windows.Forms.Label();
      this.cbZipCountry = new System.Windows.Forms.ComboBox();
      this.buttonZipInfo = new System.Windows.Forms.Button();
      this.tbZipCountry = new System.Windows.Forms.TextBox();
      this.tbZipCode = new System.Windows.Forms.TextBox();
      this.tbZipWOEID = new System.Windows.Forms.TextBox();
      this.tbZipLocation = new System.Windows.Forms.TextBox();
      this.labelZipLocationText = new System.Windows.Forms.Label();
      this.labelZipWOEIDText = new System.Windows.Forms.Label();
      this.labelZipCodeText = new System.Windows.Forms.Label();
      this.zipTimezone = new System.Windows.Forms.ComboBox();
      this.labelZipTimezoneText = new System.Windows.Forms.Label();
      this.labelZipCountryText = new System.Windows.Forms.Label();
      this.labelZipNameText = new System.Windows.Forms.Label();
      this.buttonZipClear = new System.Windows.Forms.Button();
      this.buttonZipSave = new System.Windows.Forms.Button();
      this.zipLocation = new System.Windows.Forms.ComboBox();
      this.labelZipLocation = new System.Windows.Forms.Label();
      this.tbZipLatlit = new System.Windows.Forms.TextBox();
      this.tbZipLonlit = new System.Windows.Forms.TextBox();
      this.tabs = new System.Windows.Forms.TabControl();
      this.tabConfigs = new System.Windows.Forms.TabPage();
      this.refreshGroup = new System.Windows.Forms.GroupBox();
      this.refreshBadNumeric = new System.Windows.Forms.NumericUpDown();
      this.refreshBadText = new System.Windows.Forms.Label();
      this.refreshInternetText = new System.Windows.Forms.Label();
      this.refreshInternetNumeric = new System.Windows.Forms.NumericUpDown();
      this.refreshTimeNumeric = new System.Windows.Forms.NumericUpDown();
      this.refreshTimeText2 = new System.Windows.Forms.Label();
      this.refreshTimeText1 = new System.Windows.Forms.Label();
      this.refreshBadText2 = new System.Windows.Forms.Label();
      this.refreshInternetText2 = new System.Windows.Forms.Label();
      this.groupLinks = new System.Windows.Forms.GroupBox();
      this.linkHomepage = new System.Windows.Forms.LinkLabel();
      this.linkEmail = new System.Windows.Forms.LinkLabel();
      this.groupProvider = new System.Windows.Forms.GroupBox();
      this.linkWeatherUnderground = new System.Windows.Forms.LinkLabel();
      this.linkOpenWeatherMap = new System.Windows.Forms.LinkLabel();
      this.labelProvider2 = new System.Windows.Forms.Label();
      this.labelProvider1 = new System.Windows.Forms.Label();
      this.linkGoogle = new System.Windows.Forms.LinkLabel();
      this.linkWorldWeatherOnline = new System.Windows.Forms.LinkLabel();
      this.linkYahoo = new System.Windows.Forms.LinkLabel();
      this.linkWeatherBug = new System.Windows.Forms.LinkLabel();
      this.pictureProviders = new System.Windows.Forms.PictureBox();
      this.tabInfo.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.iconInfo)).BeginInit();
      this.groupPluginInfo.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.iconPlugin)).BeginInit();
      this.tabLocation.SuspendLayout();
      this.locationGroup.SuspendLayout();
      this.keyGroup.SuspendLayout();
      this.zipGroup.SuspendLayout();
      this.tabs.SuspendLayout();
      this.tabConfigs.SuspendLayout();
      this.refreshGroup.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.refreshBadNumeric)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.refreshInternetNumeric)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.refreshTimeNumeric)).BeginInit();
      this.groupLinks.SuspendLayout();
      this.groupProvider.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureProviders)).BeginInit();
      this.SuspendLayout();
      // 
      // tabInfo
      // 
      this.tabInfo.Controls.Add(this.iconInfo);
      this.tabInfo.Controls.Add(this.labelUser);
      this.tabInfo.Controls.Add(this.labelDescription);
      this.tabInfo.Controls.Add(this.groupGeneral);
      this.tabInfo.Controls.Add(this.groupPluginInfo);
      this.tabInfo.Location = new System.Drawing.Point(4, 22);
      this.tabInfo.Name = "tabInfo";
      this.tabInfo.Padding = new System.Windows.Forms.Padding(3);
      this.tabInfo.Size = new System.Drawing.Size(410, 460);
      this.tabInfo.TabIndex = 1;
      this.tabInfo.Text = "General";
      this.tabInfo.UseVisualStyleBackColor = true;
      // 
      // iconInfo
      // 
      this.iconInfo.ErrorImage = null;
      this.iconInfo.Image = ResourceStrings.icon;
      this.iconInfo.InitialImage = null;
      this.iconInfo.Location = new System.Drawing.Point(17, 20);
      this.iconInfo.Name = "iconInfo";
      this.iconInfo.Size = new System.Drawing.Size(70, 70);
      this.iconInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.iconInfo.TabIndex = 8;
      this.iconInfo.TabStop = false;
      // 
      // labelUser
      // 
      this.labelUser.AutoSize = true;
      this.labelUser.Location = new System.Drawing.Point(94, 68);
      this.labelUser.Name = "labelUser";
      this.labelUser.Size = new System.Drawing.Size(66, 13);
      this.labelUser.TabIndex = 2;
      this.labelUser.Text = "labelPluginName";
      // 
      // labelDescription
      // 
      this.labelDescription.AutoSize = true;
      this.labelDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelDescription.Location = new System.Drawing.Point(94, 33);
      this.labelDescription.MaximumSize = new System.Drawing.Size(475, 0);
      this.labelDescription.Name = "labelDescription";
      this.labelDescription.Size = new System.Drawing.Size(77, 13);
      this.labelDescription.TabIndex = 1;
      this.labelDescription.Text = "labelPluginName";
      // 
      // groupGeneral
      // 
      this.groupGeneral.Location = new System.Drawing.Point(11, 8);
      this.groupGeneral.Name = "groupGeneral";
      this.groupGeneral.Size = new System.Drawing.Size(390, 90);
      this.groupGeneral.TabIndex = 0;
      this.groupGeneral.TabStop = false;
      // 
      // groupPluginInfo
      // 
      this.groupPluginInfo.Controls.Add(this.textBoxMain);
      this.groupPluginInfo.Controls.Add(this.textBoxDescription);
      this.groupPluginInfo.Controls.Add(this.iconPlugin);
      this.groupPluginInfo.Location = new System.Drawing.Point(11, 101);
      this.groupPluginInfo.Name = "groupPluginInfo";
      this.groupPluginInfo.Size = new System.Drawing.Size(390, 351);
      this.groupPluginInfo.TabIndex = 3;
      this.groupPluginInfo.TabStop = false;
      // 
      // textBoxMain
      // 
      this.textBoxMain.BackColor = System.Drawing.SystemColors.Window;
      this.textBoxMain.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.textBoxMain.Cursor = System.Windows.Forms.Cursors.Default;
      this.textBoxMain.Location = new System.Drawing.Point(15, 94);
      this.textBoxMain.Name = "textBoxMain";
      this.textBoxMain.ReadOnly = true;
      this.textBoxMain.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      this.textBoxMain.Size = new System.Drawing.Size(358, 124);
      this.textBoxMain.TabIndex = 1;
      this.textBoxMain.Text = resources.GetString("textBoxMain.Text");
      // 
      // textBoxDescription
      // 
      this.textBoxDescription.BackColor = System.Drawing.SystemColors.Window;
      this.textBoxDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.textBoxDescription.Cursor = System.Windows.Forms.Cursors.Default;
      this.textBoxDescription.Location = new System.Drawing.Point(91, 34);
      this.textBoxDescription.Name = "textBoxDescription";
      this.textBoxDescription.ReadOnly = true;
      this.textBoxDescription.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      this.textBoxDescription.Size = new System.Drawing.Size(282, 40);
      this.textBoxDescription.TabIndex = 0;
      this.textBoxDescription.Text = "";
      // 
      // iconPlugin
      // 
      this.iconPlugin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.iconPlugin.ErrorImage = null;
      this.iconPlugin.Image = ResourceStrings.logo;
      this.iconPlugin.InitialImage = null;
      this.iconPlugin.Location = new System.Drawing.Point(6, 15);
      this.iconPlugin.Name = "iconPlugin";
      this.iconPlugin.Size = new System.Drawing.Size(70, 70);
      this.iconPlugin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
      this.iconPlugin.TabIndex = 5;
      this.iconPlugin.TabStop = false;
      // 
      // tabLocation
      // 
      this.tabLocation.Controls.Add(this.locationGroup);
      this.tabLocation.Controls.Add(this.keyGroup);
      this.tabLocation.Controls.Add(this.buttonOk);
      this.tabLocation.Controls.Add(this.buttonCancel);
      this.tabLocation.Controls.Add(this.zipGroup);
      this.tabLocation.Controls.Add(this.tbZipLatlit);
      this.tabLocation.Controls.Add(this.tbZipLonlit);
      this.tabLocation.Location = new System.Drawing.Point(4, 22);
      this.tabLocation.Name = "tabLocation";
      this.tabLocation.Padding = new System.Windows.Forms.Padding(3);
      this.tabLocation.Size = new System.Drawing.Size(410, 460);
      this.tabLocation.TabIndex = 3;
      this.tabLocation.Text = Constants.UNDERSCORE;
      this.tabLocation.UseVisualStyleBackColor = true;
      // 
      // locationGroup
      // 
      this.locationGroup.Controls.Add(this.keyFormat);
      this.locationGroup.Controls.Add(this.keyFormatText);
      this.locationGroup.Location = new System.Drawing.Point(11, 377);
      this.locationGroup.Name = "locationGroup";
      this.locationGroup.Size = new System.Drawing.Size(390, 50);
      this.locationGroup.TabIndex = 2;
      this.locationGroup.TabStop = false;
      this.locationGroup.Text = "Forecast Provider";
      // 
      // keyFormat
      // 
      this.keyFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.keyFormat.FormattingEnabled = true;
      this.keyFormat.Items.AddRange(new object[] {
            "OpenWeatherMap",
            "WeatherUnderground",
            "WorldWeatherOnline"});
      this.keyFormat.Location = new System.Drawing.Point(90, 19);
      this.keyFormat.Name = "keyFormat";
      this.keyFormat.Size = new System.Drawing.Size(140, 21);
      this.keyFormat.TabIndex = 1;
      // 
      // keyFormatText
      // 
      this.keyFormatText.AutoSize = true;
      this.keyFormatText.Location = new System.Drawing.Point(10, 23);
      this.keyFormatText.Name = "keyFormatText";
      this.keyFormatText.Size = new System.Drawing.Size(73, 13);
      this.keyFormatText.TabIndex = 0;
      this.keyFormatText.Text = "Formatted";
      // 
      // keyGroup
      // 
      this.keyGroup.Controls.Add(this.buttonKeyInfo);
      this.keyGroup.Controls.Add(this.keyProvider);
      this.keyGroup.Controls.Add(this.keyProviderText);
      this.keyGroup.Controls.Add(this.keyProviderSecondary);
      this.keyGroup.Controls.Add(this.keyProviderPrimary);
      this.keyGroup.Controls.Add(this.keyProviderSecondaryText);
      this.keyGroup.Controls.Add(this.keyProviderPrimaryText);
      this.keyGroup.Location = new System.Drawing.Point(11, 275);
      this.keyGroup.Name = "keyGroup";
      this.keyGroup.Size = new System.Drawing.Size(390, 95);
      this.keyGroup.TabIndex = 1;
      this.keyGroup.TabStop = false;
      this.keyGroup.Text = "";
      // 
      // buttonKeyInfo
      // 
      this.buttonKeyInfo.Location = new System.Drawing.Point(236, 62);
      this.buttonKeyInfo.Name = "buttonKeyInfo";
      this.buttonKeyInfo.Size = new System.Drawing.Size(44, 23);
      this.buttonKeyInfo.TabIndex = 6;
      this.buttonKeyInfo.Text = "";
      this.buttonKeyInfo.UseVisualStyleBackColor = true;
      this.buttonKeyInfo.Click += new System.EventHandler(this.buttonKeyInfo_Click);
      // 
      // keyProvider
      // 
      this.keyProvider.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.keyProvider.FormattingEnabled = true;
      this.keyProvider.Items.AddRange(new object[] {
            "Google",
            "Yahoo",
            "WeatherUnderground",
            "WorldWeatherOnline"});
      this.keyProvider.Location = new System.Drawing.Point(90, 63);
      this.keyProvider.Name = "keyProvider";
      this.keyProvider.Size = new System.Drawing.Size(140, 21);
      this.keyProvider.TabIndex = 5;
      this.keyProvider.SelectedIndexChanged += new System.EventHandler(this.keyProvider_SelectedIndexChanged);
      // 
      // keyProviderText
      // 
      this.keyProviderText.AutoSize = true;
      this.keyProviderText.Location = new System.Drawing.Point(10, 68);
      this.keyProviderText.Name = "keyProviderText";
      this.keyProviderText.Size = new System.Drawing.Size(25, 13);
      this.keyProviderText.TabIndex = 4;
      this.keyProviderText.Text = Constants.APIKEYS;
      // 
      // keyProviderSecondary
      // 
      this.keyProviderSecondary.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.keyProviderSecondary.FormattingEnabled = true;
      this.keyProviderSecondary.Items.AddRange(new object[] {
            "Google",
            "Yahoo",
            "WeatherUnderground",
            "WorldWeatherOnline"});
      this.keyProviderSecondary.Location = new System.Drawing.Point(236, 36);
      this.keyProviderSecondary.Name = "keyProviderSecondary";
      this.keyProviderSecondary.Size = new System.Drawing.Size(140, 21);
      this.keyProviderSecondary.TabIndex = 3;
      // 
      // keyProviderPrimary
      // 
      this.keyProviderPrimary.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.keyProviderPrimary.FormattingEnabled = true;
      this.keyProviderPrimary.Items.AddRange(new object[] {
            "Google",
            "Yahoo",
            "WeatherUnderground",
            "WorldWeatherOnline"});
      this.keyProviderPrimary.Location = new System.Drawing.Point(90, 36);
      this.keyProviderPrimary.Name = "keyProviderPrimary";
      this.keyProviderPrimary.Size = new System.Drawing.Size(140, 21);
      this.keyProviderPrimary.TabIndex = 2;
      // 
      // keyProviderSecondaryText
      // 
      this.keyProviderSecondaryText.AutoSize = true;
      this.keyProviderSecondaryText.Location = new System.Drawing.Point(233, 20);
      this.keyProviderSecondaryText.Name = "keyProviderSecondaryText";
      this.keyProviderSecondaryText.Size = new System.Drawing.Size(94, 13);
      this.keyProviderSecondaryText.TabIndex = 1;
      this.keyProviderSecondaryText.Text = "";
      // 
      // keyProviderPrimaryText
      // 
      this.keyProviderPrimaryText.AutoSize = true;
      this.keyProviderPrimaryText.Location = new System.Drawing.Point(87, 20);
      this.keyProviderPrimaryText.Name = "keyProviderPrimaryText";
      this.keyProviderPrimaryText.Size = new System.Drawing.Size(87, 13);
      this.keyProviderPrimaryText.TabIndex = 0;
      this.keyProviderPrimaryText.Text = "";
      // 
      // buttonOk
      // 
      this.buttonOk.Location = new System.Drawing.Point(245, 433);
      this.buttonOk.Name = "buttonOk";
      this.buttonOk.Size = new System.Drawing.Size(75, 23);
      this.buttonOk.TabIndex = 5;
      this.buttonOk.Text = "&Ok";
      this.buttonOk.UseVisualStyleBackColor = true;
      this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
      // 
      // buttonCancel
      // 
      this.buttonCancel.Location = new System.Drawing.Point(326, 433);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(75, 23);
      this.buttonCancel.TabIndex = 6;
      this.buttonCancel.Text = "&Cancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // zipGroup
      // 
      this.zipGroup.Controls.Add(this.zipCodeLanguage);
      this.zipGroup.Controls.Add(this.zipTimezoneLanguage);
      this.zipGroup.Controls.Add(this.zipTimezoneMode);
      this.zipGroup.Controls.Add(this.zipKeyLanguage);
      this.zipGroup.Controls.Add(this.labelZipLocationLanguageText);
      this.zipGroup.Controls.Add(this.labelZipCodeLonlit);
      this.zipGroup.Controls.Add(this.labelZipTimezoneModeText);
      this.zipGroup.Controls.Add(this.labelZipTimezoneLanguageText);
      this.zipGroup.Controls.Add(this.labelZipLocationLanguage);
      this.zipGroup.Controls.Add(this.cbZipCountry);
      this.zipGroup.Controls.Add(this.buttonZipInfo);
      this.zipGroup.Controls.Add(this.tbZipCountry);
      this.zipGroup.Controls.Add(this.tbZipCode);
      this.zipGroup.Controls.Add(this.tbZipWOEID);
      this.zipGroup.Controls.Add(this.tbZipLocation);
      this.zipGroup.Controls.Add(this.labelZipLocationText);
      this.zipGroup.Controls.Add(this.labelZipWOEIDText);
      this.zipGroup.Controls.Add(this.labelZipCodeText);
      this.zipGroup.Controls.Add(this.zipTimezone);
      this.zipGroup.Controls.Add(this.labelZipTimezoneText);
      this.zipGroup.Controls.Add(this.labelZipCountryText);
      this.zipGroup.Controls.Add(this.labelZipNameText);
      this.zipGroup.Controls.Add(this.buttonZipClear);
      this.zipGroup.Controls.Add(this.buttonZipSave);
      this.zipGroup.Controls.Add(this.zipLocation);
      this.zipGroup.Controls.Add(this.labelZipLocation);
      this.zipGroup.Location = new System.Drawing.Point(11, 8);
      this.zipGroup.Name = "zipGroup";
      this.zipGroup.Size = new System.Drawing.Size(390, 260);
      this.zipGroup.TabIndex = 0;
      this.zipGroup.TabStop = false;
      this.zipGroup.Text = "Location";
      // 
      // zipCodeLanguage
      // 
      this.zipCodeLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.zipCodeLanguage.FormattingEnabled = true;
      this.zipCodeLanguage.Items.AddRange(new object[] {
            "Use Profile Timezone",
            "Use System Timezone",
            "Use OS Timezone",
            "Use Zone",
            ""});
      this.zipCodeLanguage.Location = new System.Drawing.Point(236, 190);
      this.zipCodeLanguage.Name = "zipCodeLanguage";
      this.zipCodeLanguage.Size = new System.Drawing.Size(140, 21);
      this.zipCodeLanguage.TabIndex = 21;
      // 
      // zipTimezoneLanguage
      // 
      this.zipTimezoneLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.zipTimezoneLanguage.FormattingEnabled = true;
      this.zipTimezoneLanguage.Items.AddRange(new object[] {
            "Postal Code",
            "WOE ID"});
      this.zipTimezoneLanguage.Location = new System.Drawing.Point(236, 230);
      this.zipTimezoneLanguage.Name = "zipTimezoneLanguage";
      this.zipTimezoneLanguage.Size = new System.Drawing.Size(140, 21);
      this.zipTimezoneLanguage.TabIndex = 25;
      // 
      // zipTimezoneMode
      // 
      this.zipTimezoneMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.zipTimezoneMode.FormattingEnabled = true;
      this.zipTimezoneMode.Items.AddRange(new object[] {
            "Basque",
            "Bulgarian",
            "Chinese",
            "Czech",
            "Dutch"});
      this.zipTimezoneMode.Location = new System.Drawing.Point(90, 230);
      this.zipTimezoneMode.Name = "zipTimezoneMode";
      this.zipTimezoneMode.Size = new System.Drawing.Size(140, 21);
      this.zipTimezoneMode.TabIndex = 24;
      // 
      // zipKeyLanguage
      // 
      this.zipKeyLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.zipKeyLanguage.FormattingEnabled = true;
      this.zipKeyLanguage.Items.AddRange(new object[] {
            "IP Address",
            "Rack #",
            "Rack #",
            "Rack #",
            "Rack #"});
      this.zipKeyLanguage.Location = new System.Drawing.Point(90, 190);
      this.zipKeyLanguage.Name = "zipKeyLanguage";
      this.zipKeyLanguage.Size = new System.Drawing.Size(140, 21);
      this.zipKeyLanguage.TabIndex = 20;
      // 
      // labelZipLocationLanguageText
      // 
      this.labelZipLocationLanguageText.AutoSize = true;
      this.labelZipLocationLanguageText.Location = new System.Drawing.Point(10, 174);
      this.labelZipLocationLanguageText.Name = "labelZipLocationLanguageText";
      this.labelZipLocationLanguageText.Size = new System.Drawing.Size(31, 13);
      this.labelZipLocationLanguageText.TabIndex = 17;
      this.labelZipLocationLanguageText.Text = "Rack";
      // 
      // labelZipCodeLonlit
      // 
      this.labelZipCodeLonlit.AutoSize = true;
      this.labelZipCodeLonlit.Location = new System.Drawing.Point(233, 174);
      this.labelZipCodeLonlit.Name = "labelZipCodeLonlit";
      this.labelZipCodeLonlit.Size = new System.Drawing.Size(32, 13);
      this.labelZipCodeLonlit.TabIndex = 19;
      this.labelZipCodeLonlit.Text = "Zone:";
      // 
      // labelZipTimezoneModeText
      // 
      this.labelZipTimezoneModeText.AutoSize = true;
      this.labelZipTimezoneModeText.Location = new System.Drawing.Point(90, 214);
      this.labelZipTimezoneModeText.Name = "labelZipTimezoneModeText";
      this.labelZipTimezoneModeText.Size = new System.Drawing.Size(48, 13);
      this.labelZipTimezoneModeText.TabIndex = 22;
      this.labelZipTimezoneModeText.Text = "Source:";
      // 
      // labelZipTimezoneLanguageText
      // 
      this.labelZipTimezoneLanguageText.AutoSize = true;
      this.labelZipTimezoneLanguageText.Location = new System.Drawing.Point(233, 214);
      this.labelZipTimezoneLanguageText.Name = "labelZipTimezoneLanguageText";
      this.labelZipTimezoneLanguageText.Size = new System.Drawing.Size(49, 13);
      this.labelZipTimezoneLanguageText.TabIndex = 23;
      this.labelZipTimezoneLanguageText.Text = "";
      // 
      // labelZipLocationLanguage
      // 
      this.labelZipLocationLanguage.AutoSize = true;
      this.labelZipLocationLanguage.Location = new System.Drawing.Point(87, 174);
      this.labelZipLocationLanguage.Name = "labelZipLocationLanguage";
      this.labelZipLocationLanguage.Size = new System.Drawing.Size(67, 13);
      this.labelZipLocationLanguage.TabIndex = 18;
      this.labelZipLocationLanguage.Text = "Use Zone Set";
      // 
      // cbZipCountry
      // 
      this.cbZipCountry.DropDownHeight = 95;
      this.cbZipCountry.FormattingEnabled = true;
      this.cbZipCountry.IntegralHeight = false;
      this.cbZipCountry.Items.AddRange(new object[] {
            "Czech Republic",
            "Slovakia",
            "Slovak Republic",
            "Bulgaria",
            "Poland",
            "Turkey",
            "Russia",
            "Hungary",
            "Romania",
            "Finland",
            "Switzerland",
            "Norway",
            "Serbia",
            "Croatia",
            "Slovenia",
            "Albania",
            "Moldova",
            "Portugal",
            "Belgium",
            "Greece",
            "Ukraine",
            "Italy",
            "Spain",
            "Denmark",
            "Germany",
            "France",
            "Belarus",
            "Kosovo",
            "Lithuania",
            "Austria",
            "Netherlands",
            "Ireland",
            "Latvia",
            "Estonia",
            "Sweden",
            "United Kingdom",
            "Luxembourg",
            "Montenegro",
            "Bosnia and Herzegovina",
            "Macedonia",
            "Guernsey",
            "Jersey",
            "Isle of Man",
            "Channel Islands",
            "",
            "",
            ""});
      this.cbZipCountry.Location = new System.Drawing.Point(90, 117);
      this.cbZipCountry.Name = "cbZipCountry";
      this.cbZipCountry.Size = new System.Drawing.Size(105, 21);
      this.cbZipCountry.TabIndex = 12;
      // 
      // buttonZipInfo
      // 
      this.buttonZipInfo.Location = new System.Drawing.Point(320, 63);
      this.buttonZipInfo.Name = "buttonZipInfo";
      this.buttonZipInfo.Size = new System.Drawing.Size(56, 23);
      this.buttonZipInfo.TabIndex = 6;
      this.buttonZipInfo.Text = "Info";
      this.buttonZipInfo.UseVisualStyleBackColor = true;
      this.buttonZipInfo.Click += new System.EventHandler(this.buttonZipInfo_Click);
      // 
      // tbZipCountry
      // 
      this.tbZipCountry.Location = new System.Drawing.Point(271, 117);
      this.tbZipCountry.Name = "tbZipCountry";
      this.tbZipCountry.Size = new System.Drawing.Size(105, 20);
      this.tbZipCountry.TabIndex = 14;
      // 
      // tbZipCode
      // 
      this.tbZipCode.Location = new System.Drawing.Point(271, 91);
      this.tbZipCode.Name = "tbZipCode";
      this.tbZipCode.Size = new System.Drawing.Size(105, 20);
      this.tbZipCode.TabIndex = 10;
      // 
      // tbZipWOEID
      // 
      this.tbZipWOEID.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
      this.tbZipWOEID.Location = new System.Drawing.Point(90, 91);
      this.tbZipWOEID.Name = "tbZipWOEID";
      this.tbZipWOEID.Size = new System.Drawing.Size(105, 20);
      this.tbZipWOEID.TabIndex = 8;
      // 
      // tbZipLocation
      // 
      this.tbZipLocation.Location = new System.Drawing.Point(90, 65);
      this.tbZipLocation.Name = "tbZipLocation";
      this.tbZipLocation.Size = new System.Drawing.Size(224, 20);
      this.tbZipLocation.TabIndex = 5;
      // 
      // labelZipLocationText
      // 
      this.labelZipLocationText.AutoSize = true;
      this.labelZipLocationText.Location = new System.Drawing.Point(202, 94);
      this.labelZipLocationText.Name = "labelZipLocationText";
      this.labelZipLocationText.Size = new System.Drawing.Size(63, 13);
      this.labelZipLocationText.TabIndex = 9;
      this.labelZipLocationText.Text = "WOEID Set:";
      // 
      // labelZipWOEIDText
      // 
      this.labelZipWOEIDText.AutoSize = true;
      this.labelZipWOEIDText.Location = new System.Drawing.Point(202, 120);
      this.labelZipWOEIDText.Name = "labelZipWOEIDText";
      this.labelZipWOEIDText.Size = new System.Drawing.Size(60, 13);
      this.labelZipWOEIDText.TabIndex = 13;
      this.labelZipWOEIDText.Text = Constants.ZIPCODE3;
      // 
      // labelZipCodeText
      // 
      this.labelZipCodeText.AutoSize = true;
      this.labelZipCodeText.Location = new System.Drawing.Point(10, 94);
      this.labelZipCodeText.Name = "labelZipCodeText";
      this.labelZipCodeText.Size = new System.Drawing.Size(51, 13);
      this.labelZipCodeText.TabIndex = 7;
      this.labelZipCodeText.Text = "Postcode:";
      // 
      // zipTimezone
      // 
      this.zipTimezone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.zipTimezone.FormattingEnabled = true;
      this.zipTimezone.Location = new System.Drawing.Point(90, 144);
      this.zipTimezone.Name = "zipTimezone";
      this.zipTimezone.Size = new System.Drawing.Size(286, 21);
      this.zipTimezone.TabIndex = 16;
      // 
      // labelZipTimezoneText
      // 
      this.labelZipTimezoneText.AutoSize = true;
      this.labelZipTimezoneText.Location = new System.Drawing.Point(10, 148);
      this.labelZipTimezoneText.Name = "labelZipTimezoneText";
      this.labelZipTimezoneText.Size = new System.Drawing.Size(56, 13);
      this.labelZipTimezoneText.TabIndex = 15;
      this.labelZipTimezoneText.Text = "";
      // 
      // labelZipCountryText
      // 
      this.labelZipCountryText.AutoSize = true;
      this.labelZipCountryText.Location = new System.Drawing.Point(10, 120);
      this.labelZipCountryText.Name = "labelZipCountryText";
      this.labelZipCountryText.Size = new System.Drawing.Size(43, 13);
      this.labelZipCountryText.TabIndex = 11;
      this.labelZipCountryText.Text = Constants.COUNTRY;
      // 
      // labelZipNameText
      // 
      this.labelZipNameText.AutoSize = true;
      this.labelZipNameText.Location = new System.Drawing.Point(10, 68);
      this.labelZipNameText.Name = "labelZipNameText";
      this.labelZipNameText.Size = new System.Drawing.Size(24, 13);
      this.labelZipNameText.TabIndex = 4;
      this.labelZipNameText.Text = Constants.USERNAME;
      // 
      // buttonZipClear
      // 
      this.buttonZipClear.Location = new System.Drawing.Point(320, 18);
      this.buttonZipClear.Name = "buttonZipClear";
      this.buttonZipClear.Size = new System.Drawing.Size(56, 24);
      this.buttonZipClear.TabIndex = 3;
      this.buttonZipClear.Text = "";
      this.buttonZipClear.UseVisualStyleBackColor = true;
      this.buttonZipClear.Click += new System.EventHandler(this.zipLocationClear_Click);
      // 
      // buttonZipSave
      // 
      this.buttonZipSave.Location = new System.Drawing.Point(258, 18);
      this.buttonZipSave.Name = "buttonZipSave";
      this.buttonZipSave.Size = new System.Drawing.Size(56, 24);
      this.buttonZipSave.TabIndex = 2;
      this.buttonZipSave.Text = "";
      this.buttonZipSave.UseVisualStyleBackColor = true;
      this.buttonZipSave.Click += new System.EventHandler(this.zipLocationSave_Click);
      // 
      // zipLocation
      // 
      this.zipLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.zipLocation.FormattingEnabled = true;
      this.zipLocation.Location = new System.Drawing.Point(90, 20);
      this.zipLocation.Name = "zipLocation";
      this.zipLocation.Size = new System.Drawing.Size(162, 21);
      this.zipLocation.TabIndex = 1;
      this.zipLocation.SelectedIndexChanged += new System.EventHandler(this.zipLocation_SelectedIndexChanged);
      // 
      // labelZipLocation
      // 
      this.labelZipLocation.AutoSize = true;
      this.labelZipLocation.Location = new System.Drawing.Point(10, 24);
      this.labelZipLocation.Name = "labelZipLocation";
      this.labelZipLocation.Size = new System.Drawing.Size(36, 13);
      this.labelZipLocation.TabIndex = 0;
      this.labelZipLocation.Text = Constants.UNDERSCORE;
      // 
      // tbZipLatlit
      // 
      this.tbZipLatlit.Location = new System.Drawing.Point(51, 433);
      this.tbZipLatlit.Name = "tbZipLatlit";
      this.tbZipLatlit.Size = new System.Drawing.Size(34, 20);
      this.tbZipLatlit.TabIndex = 4;
      this.tbZipLatlit.Visible = false;
      // 
      // tbZipLonlit
      // 
      this.tbZipLonlit.Location = new System.Drawing.Point(11, 433);
      this.tbZipLonlit.Name = "tbZipLonlit";
      this.tbZipLonlit.Size = new System.Drawing.Size(34, 20);
      this.tbZipLonlit.TabIndex = 3;
      this.tbZipLonlit.Visible = false;
      // 
      // tabs
      // 
      this.tabs.Controls.Add(this.tabLocation);
      this.tabs.Controls.Add(this.tabConfigs);
      this.tabs.Controls.Add(this.tabInfo);
      this.tabs.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabs.Location = new System.Drawing.Point(0, 0);
      this.tabs.Name = "tabs";
      this.tabs.SelectedIndex = 0;
      this.tabs.Size = new System.Drawing.Size(418, 486);
      this.tabs.TabIndex = 0;
      // 
      // tabConfigs
      // 
      this.tabConfigs.Controls.Add(this.refreshGroup);
      this.tabConfigs.Controls.Add(this.groupLinks);
      this.tabConfigs.Controls.Add(this.groupProvider);
      this.tabConfigs.Location = new System.Drawing.Point(4, 22);
      this.tabConfigs.Name = "tabConfigs";
      this.tabConfigs.Size = new System.Drawing.Size(410, 460);
      this.tabConfigs.TabIndex = 4;
      this.tabConfigs.Text = "Providers";
      this.tabConfigs.UseVisualStyleBackColor = true;
      // 
      // refreshGroup
      // 
      this.refreshGroup.Controls.Add(this.refreshBadNumeric);
      this.refreshGroup.Controls.Add(this.refreshBadText);
      this.refreshGroup.Controls.Add(this.refreshInternetText);
      this.refreshGroup.Controls.Add(this.refreshInternetNumeric);
      this.refreshGroup.Controls.Add(this.refreshTimeNumeric);
      this.refreshGroup.Controls.Add(this.refreshTimeText2);
      this.refreshGroup.Controls.Add(this.refreshTimeText1);
      this.refreshGroup.Controls.Add(this.refreshBadText2);
      this.refreshGroup.Controls.Add(this.refreshInternetText2);
      this.refreshGroup.Location = new System.Drawing.Point(11, 348);
      this.refreshGroup.Name = "refreshGroup";
      this.refreshGroup.Size = new System.Drawing.Size(390, 104);
      this.refreshGroup.TabIndex = 2;
      this.refreshGroup.TabStop = false;
      this.refreshGroup.Text = "Refresh";
      // 
      // refreshBadNumeric
      // 
      this.refreshBadNumeric.Location = new System.Drawing.Point(107, 73);
      this.refreshBadNumeric.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
      this.refreshBadNumeric.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
      this.refreshBadNumeric.Name = "refreshBadNumeric";
      this.refreshBadNumeric.Size = new System.Drawing.Size(45, 20);
      this.refreshBadNumeric.TabIndex = 7;
      this.refreshBadNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.refreshBadNumeric.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
      // 
      // refreshBadText
      // 
      this.refreshBadText.AutoSize = true;
      this.refreshBadText.Location = new System.Drawing.Point(157, 75);
      this.refreshBadText.Name = "refreshBadText";
      this.refreshBadText.Size = new System.Drawing.Size(47, 13);
      this.refreshBadText.TabIndex = 8;
      this.refreshBadText.Text = "seconds";
      // 
      // refreshInternetText
      // 
      this.refreshInternetText.AutoSize = true;
      this.refreshInternetText.Location = new System.Drawing.Point(9, 76);
      this.refreshInternetText.Name = "refreshInternetText";
      this.refreshInternetText.Size = new System.Drawing.Size(45, 13);
      this.refreshInternetText.TabIndex = 6;
      this.refreshInternetText.Text = "Retries";
      // 
      // refreshInternetNumeric
      // 
      this.refreshInternetNumeric.Location = new System.Drawing.Point(107, 48);
      this.refreshInternetNumeric.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
      this.refreshInternetNumeric.Name = "refreshInternetNumeric";
      this.refreshInternetNumeric.Size = new System.Drawing.Size(45, 20);
      this.refreshInternetNumeric.TabIndex = 4;
      this.refreshInternetNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // refreshTimeNumeric
      // 
      this.refreshTimeNumeric.Location = new System.Drawing.Point(107, 22);
      this.refreshTimeNumeric.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
      this.refreshTimeNumeric.Name = "refreshTimeNumeric";
      this.refreshTimeNumeric.Size = new System.Drawing.Size(45, 20);
      this.refreshTimeNumeric.TabIndex = 1;
      this.refreshTimeNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // refreshTimeText2
      // 
      this.refreshTimeText2.AutoSize = true;
      this.refreshTimeText2.Location = new System.Drawing.Point(157, 50);
      this.refreshTimeText2.Name = "refreshTimeText2";
      this.refreshTimeText2.Size = new System.Drawing.Size(115, 13);
      this.refreshTimeText2.TabIndex = 5;
      this.refreshTimeText2.Text = "seconds (00 to disable)";
      // 
      // refreshTimeText1
      // 
      this.refreshTimeText1.AutoSize = true;
      this.refreshTimeText1.Location = new System.Drawing.Point(9, 50);
      this.refreshTimeText1.Name = "refreshTimeText1";
      this.refreshTimeText1.Size = new System.Drawing.Size(91, 13);
      this.refreshTimeText1.TabIndex = 3;
      this.refreshTimeText1.Text = "Internet Updates";
      // 
      // refreshBadText2
      // 
      this.refreshBadText2.AutoSize = true;
      this.refreshBadText2.Location = new System.Drawing.Point(157, 25);
      this.refreshBadText2.Name = "refreshBadText2";
      this.refreshBadText2.Size = new System.Drawing.Size(115, 13);
      this.refreshBadText2.TabIndex = 2;
      this.refreshBadText2.Text = "seconds (00 to disable)";
      // 
      // refreshInternetText2
      // 
      this.refreshInternetText2.AutoSize = true;
      this.refreshInternetText2.Location = new System.Drawing.Point(9, 25);
      this.refreshInternetText2.Name = "refreshInternetText2";
      this.refreshInternetText2.Size = new System.Drawing.Size(77, 13);
      this.refreshInternetText2.TabIndex = 0;
      this.refreshInternetText2.Text = "Refresh Rate";
      // 
      // groupLinks
      // 
      this.groupLinks.Controls.Add(this.linkHomepage);
      this.groupLinks.Controls.Add(this.linkEmail);
      this.groupLinks.Location = new System.Drawing.Point(11, 222);
      this.groupLinks.Name = "groupLinks";
      this.groupLinks.Size = new System.Drawing.Size(390, 120);
      this.groupLinks.TabIndex = 1;
      this.groupLinks.TabStop = false;
      this.groupLinks.Text = "Links";
      // 
      // linkHomepage
      // 
      this.linkHomepage.AutoSize = true;
      this.linkHomepage.Location = new System.Drawing.Point(9, 40);
      this.linkHomepage.Name = "linkHomepage";
      this.linkHomepage.Size = new System.Drawing.Size(140, 13);
      this.linkHomepage.TabIndex = 1;
      this.linkHomepage.TabStop = true;
      this.linkHomepage.Text = "Visit Plugin Homepage";
      this.linkHomepage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.onLinkClicked);
      // 
      // linkEmail
      // 
      this.linkEmail.AutoSize = true;
      this.linkEmail.Location = new System.Drawing.Point(9, 20);
      this.linkEmail.Name = "linkEmail";
      this.linkEmail.Size = new System.Drawing.Size(120, 13);
      this.linkEmail.TabIndex = 0;
      this.linkEmail.TabStop = true;
      this.linkEmail.Text = "Send email to the author";
      this.linkEmail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.onLinkClicked);
      // 
      // groupProvider
      // 
      this.groupProvider.Controls.Add(this.linkWeatherUnderground);
      this.groupProvider.Controls.Add(this.linkOpenWeatherMap);
      this.groupProvider.Controls.Add(this.labelProvider2);
      this.groupProvider.Controls.Add(this.labelProvider1);
      this.groupProvider.Controls.Add(this.linkGoogle);
      this.groupProvider.Controls.Add(this.linkWorldWeatherOnline);
      this.groupProvider.Controls.Add(this.linkYahoo);
      this.groupProvider.Controls.Add(this.linkWeatherBug);
      this.groupProvider.Controls.Add(this.pictureProviders);
      this.groupProvider.Location = new System.Drawing.Point(11, 8);
      this.groupProvider.Name = "groupProvider";
      this.groupProvider.Size = new System.Drawing.Size(390, 207);
      this.groupProvider.TabIndex = 0;
      this.groupProvider.TabStop = false;
      this.groupProvider.Text = "World Weather API";
      // 
      // linkWeatherUnderground
      // 
      this.linkWeatherUnderground.AutoSize = true;
      this.linkWeatherUnderground.Location = new System.Drawing.Point(255, 170);
      this.linkWeatherUnderground.Name = "linkWeatherUnderground";
      this.linkWeatherUnderground.Size = new System.Drawing.Size(113, 13);
      this.linkWeatherUnderground.TabIndex = 7;
      this.linkWeatherUnderground.TabStop = true;
      this.linkWeatherUnderground.Text = "WorldWeatherOnline";
      this.linkWeatherUnderground.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.onLinkClicked);
      // 
      // linkOpenWeatherMap
      // 
      this.linkOpenWeatherMap.AutoSize = true;
      this.linkOpenWeatherMap.Location = new System.Drawing.Point(255, 150);
      this.linkOpenWeatherMap.Name = "linkOpenWeatherMap";
      this.linkOpenWeatherMap.Size = new System.Drawing.Size(112, 13);
      this.linkOpenWeatherMap.TabIndex = 6;
      this.linkOpenWeatherMap.TabStop = true;
      this.linkOpenWeatherMap.Text = "WeatherUnderground";
      this.linkOpenWeatherMap.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.onLinkClicked);
      // 
      // labelProvider2
      // 
      this.labelProvider2.AutoSize = true;
      this.labelProvider2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelProvider2.Location = new System.Drawing.Point(253, 21);
      this.labelProvider2.Name = "labelProvider2";
      this.labelProvider2.Size = new System.Drawing.Size(73, 13);
      this.labelProvider2.TabIndex = 0;
      this.labelProvider2.Text = "";
      // 
      // labelProvider1
      // 
      this.labelProvider1.AutoSize = true;
      this.labelProvider1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelProvider1.Location = new System.Drawing.Point(255, 131);
      this.labelProvider1.Name = "labelProvider1";
      this.labelProvider1.Size = new System.Drawing.Size(75, 13);
      this.labelProvider1.TabIndex = 5;
      this.labelProvider1.Text = "";
      // 
      // linkGoogle
      // 
      this.linkGoogle.AutoSize = true;
      this.linkGoogle.Location = new System.Drawing.Point(255, 40);
      this.linkGoogle.Name = "linkGoogle";
      this.linkGoogle.Size = new System.Drawing.Size(38, 13);
      this.linkGoogle.TabIndex = 1;
      this.linkGoogle.TabStop = true;
      this.linkGoogle.Text = "Yahoo";
      this.linkGoogle.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.onLinkClicked);
      // 
      // linkWorldWeatherOnline
      // 
      this.linkWorldWeatherOnline.AutoSize = true;
      this.linkWorldWeatherOnline.Location = new System.Drawing.Point(255, 60);
      this.linkWorldWeatherOnline.Name = "linkWorldWeatherOnline";
      this.linkWorldWeatherOnline.Size = new System.Drawing.Size(112, 13);
      this.linkWorldWeatherOnline.TabIndex = 2;
      this.linkWorldWeatherOnline.TabStop = true;
      this.linkWorldWeatherOnline.Text = "WeatherUnderground";
      this.linkWorldWeatherOnline.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.onLinkClicked);
      // 
      // linkYahoo
      // 
      this.linkYahoo.AutoSize = true;
      this.linkYahoo.Location = new System.Drawing.Point(255, 80);
      this.linkYahoo.Name = "linkYahoo";
      this.linkYahoo.Size = new System.Drawing.Size(113, 13);
      this.linkYahoo.TabIndex = 3;
      this.linkYahoo.TabStop = true;
      this.linkYahoo.Text = "WorldWeatherOnline";
      this.linkYahoo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.onLinkClicked);
      // 
      // linkWeatherBug
      // 
      this.linkWeatherBug.AutoSize = true;
      this.linkWeatherBug.Location = new System.Drawing.Point(255, 100);
      this.linkWeatherBug.Name = "linkWeatherBug";
      this.linkWeatherBug.Size = new System.Drawing.Size(31, 13);
      this.linkWeatherBug.TabIndex = 4;
      this.linkWeatherBug.TabStop = true;
      this.linkWeatherBug.Text = "Google";
      this.linkWeatherBug.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.onLinkClicked);
      // 
      // pictureProviders
      // 
      this.pictureProviders.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.pictureProviders.Image = ResourceStrings.sponsors;
      this.pictureProviders.Location = new System.Drawing.Point(9, 24);
      this.pictureProviders.Name = "pictureProviders";
      this.pictureProviders.Size = new System.Drawing.Size(230, 160);
      this.pictureProviders.TabIndex = 0;
      this.pictureProviders.TabStop = false;
      // 
      // Setup
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(418, 486);
      this.Controls.Add(this.tabs);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Setup";
      this.ShowInTaskbar = false;
      this.Text = "labelPluginName";
      this.Shown += new System.EventHandler(this.Setup_Shown);
      this.tabInfo.ResumeLayout(false);
      this.tabInfo.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.iconInfo)).EndInit();
      this.groupPluginInfo.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.iconPlugin)).EndInit();
      this.tabLocation.ResumeLayout(false);
      this.tabLocation.PerformLayout();
      this.locationGroup.ResumeLayout(false);
      this.locationGroup.PerformLayout();
      this.keyGroup.ResumeLayout(false);
      this.keyGroup.PerformLayout();
      this.zipGroup.ResumeLayout(false);
      this.zipGroup.PerformLayout();
      this.tabs.ResumeLayout(false);
      this.tabConfigs.ResumeLayout(false);
      this.refreshGroup.ResumeLayout(false);
      this.refreshGroup.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.refreshBadNumeric)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.refreshInternetNumeric)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.refreshTimeNumeric)).EndInit();
      this.groupLinks.ResumeLayout(false);
      this.groupLinks.PerformLayout();
      this.groupProvider.ResumeLayout(false);
      this.groupProvider.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureProviders)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    /// <summary>
    /// Runs once the window is first displayed. If the formatted standalone marker file exists next
    /// to this assembly, it shows an error and closes the window.
    /// </summary>
    private void Setup_Shown(object sender, EventArgs e)
    {
      // Close when running standalone.
      if (File.Exists(string.Format(Constants.STANDALONE_MEDIAPORTAL, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location))))
      {
        MessageBox.Show(Constants.STANDALONE_MSG, _plugin.NameDisplay, MessageBoxButtons.OK, MessageBoxIcon.Error);
        // Calling Close here ends the dialog before the user can change or save anything.
        Close();
      }
    }

    #region Plugin Keys

    private void initKeys()
    {
      // Indexing by the enum's int values only works if they run from 0 to the number of values
      // minus one.
      _providerkeys = new string[Enum.GetValues(typeof(Variables.WeatherProvider)).Length];
    }

    private int getLocationIndex()
    {
      return zipLocation.SelectedIndex;
    }

    private void setLocationIndex(int index)
    {
      // This raises SelectedIndexChanged whenever the index really changes, which reloads the
      // slot.
      zipLocation.SelectedIndex = index;
    }

    /// <summary>
    /// Save Location Query
    /// </summary>
    private void zipLocationSave_Click(object sender, EventArgs e)
    {
      // A slot with an empty name is refused, because getLocations and populateLocations identify
      // a slot by its name.
      if (!string.IsNullOrEmpty(tbZipLocation.Text))
      {
        saveLocation(getLocationIndex());

        // Load dropbox.
        populateLocations();

        // The message shows the slot number counting from one, so index 2 is shown as 3.
        MessageBox.Show(Constants.SAVE_MSG + (getLocationIndex() + 1) + Constants.SAVE_MSG2, _plugin.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      else
        MessageBox.Show(Constants.SAVE_EMPTY, _plugin.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    /// <summary>
    /// Clear Location Query
    /// </summary>
    private void zipLocationClear_Click(object sender, EventArgs e)
    {
      // After the entries are removed, onLocationLoad sets every field back to its fallback: empty
      // text and index 0.
      removeLocation(getLocationIndex());

      // Load query
      onLocationLoad(getLocationIndex());

      // Load dropbox.
      populateLocations();

      MessageBox.Show(Constants.SAVE_MSG + (getLocationIndex() + 1) + Constants.SAVE_MSG3, _plugin.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    /// <summary>
    /// Load Location Query
    /// </summary>
    private void zipLocation_SelectedIndexChanged(object sender, EventArgs e)
    {
      onLocationLoad(getLocationIndex());
    }

    /// <summary>
    /// Detect Location
    /// </summary>
    private void buttonZipInfo_Click(object sender, EventArgs e)
    {
      // An empty name makes detectLocation look up the public IP instead.
      detectLocation(!string.IsNullOrEmpty(tbZipLocation.Text) ? tbZipLocation.Text : string.Empty);
    }

    private void keyProvider_SelectedIndexChanged(object sender, EventArgs e)
    {
      updateKeyButton();
    }

    /// <summary>
    /// Edit Provider Key
    /// </summary>
    private void buttonKeyInfo_Click(object sender, EventArgs e)
    {
      // The dialog changes only the array in memory, and nothing is written until Ok runs
      // settingsSecretKeysSave.
      SetupProviderKey setup = new SetupProviderKey(_plugin.NameDisplay + Constants.KEY_MSG + keyProvider.Text + Constants.KEY_MSG2);
      setup.Password = _providerkeys[keyProvider.SelectedIndex];
      if (setup.ShowDialog() == DialogResult.OK)
        _providerkeys[keyProvider.SelectedIndex] = setup.Password;
      setup.Dispose();
    }

    /// <summary>
    /// The keyProvider indexes are compared with WeatherProvider values, so the order of the
    /// combo's items must follow the enum's order.
    /// </summary>
    private void updateKeyButton()
    {
      // Only the WeatherUnderground and WorldWeatherOnline keys can be edited.
      buttonKeyInfo.Enabled = keyProvider.SelectedIndex == (int)Variables.WeatherProvider.WeatherUnderground || keyProvider.SelectedIndex == (int)Variables.WeatherProvider.WorldWeatherOnline;
    }

    #endregion

    #region ZIP Dropbox

    /// <summary>
    /// Gets the zip queries.
    /// </summary>
    private string[] getLocations()
    {
      // Reads only the name entry of sections NameInternal_0 to NameInternal_9 from the profile
      // file, giving an empty string for each unset slot.
      string[] zips = new string[10];
      MediaPortal.Profile.Settings reader = new MediaPortal.Profile.Settings(Path.Combine(GetConfigFolder(), _plugin.ProfileFile));
      try
      {
        for (int i = 0; i < 10; i++)
        {
          zips[i] = GetSettingAsString(reader, _plugin.NameInternal + Constants.UNDERSCORE + i, Constants.USERNAME, string.Empty);
        }
      }
      finally
      {
        reader.Dispose();
      }

      return zips;
    }

    /// <summary>
    /// Saves the zip query.
    /// </summary>
    private void saveLocation(int zip)
    {
      // Writes twelve entries for the slot. Unlike the Save button, this method itself does not
      // check that the name is non-empty.
      string zipname = _plugin.NameInternal + Constants.UNDERSCORE + zip;
      MediaPortal.Profile.Settings writer = new MediaPortal.Profile.Settings(Path.Combine(GetConfigFolder(), _plugin.ProfileFile));
      try
      {
        SetSettingAsString(writer, zipname, Constants.USERNAME, tbZipLocation.Text);
        SetSettingAsString(writer, zipname, Constants.WOEID, tbZipWOEID.Text);
        SetSettingAsString(writer, zipname, Constants.ZIPCODE, tbZipCode.Text);
        SetSettingAsString(writer, zipname, Constants.COUNTRY, cbZipCountry.Text);
        SetSettingAsString(writer, zipname, Constants.ZIPCODE3, tbZipCountry.Text);
        // An unselected combo stores -1, and onLocationLoad later accepts -1 as "no selection".
        SetSettingAsNumber(writer, zipname, Constants.TIMEZONEKEY, zipKeyLanguage.SelectedIndex);
        SetSettingAsNumber(writer, zipname, Constants.ZIPCODE2, zipCodeLanguage.SelectedIndex);
        SetSettingAsNumber(writer, zipname, Constants.TIMEZONE, zipTimezoneMode.SelectedIndex);
        SetSettingAsNumber(writer, zipname, Constants.TIMEZONELANG, zipTimezoneLanguage.SelectedIndex);
        SetSettingAsNumber(writer, zipname, Constants.TIMEZONELOCATION, zipTimezone.SelectedIndex);
        SetSettingAsString(writer, zipname, Constants.TIMEZONELON, tbZipLonlit.Text);
        SetSettingAsString(writer, zipname, Constants.TIMEZONELAT, tbZipLatlit.Text);
      }
      finally
      {
        writer.Dispose();
      }
    }

    /// <summary>
    /// Loads the zip query.
    /// </summary>
    private void onLocationLoad(int zip)
    {
      // Only the timezone index is range-checked. Any other stored index outside its combo's items
      // throws, and the catch shows TOOL_MSG and leaves the later fields as they were.
      try
      {
        string zipname = _plugin.NameInternal + Constants.UNDERSCORE + zip;
        MediaPortal.Profile.Settings reader = new MediaPortal.Profile.Settings(Path.Combine(GetConfigFolder(), _plugin.ProfileFile));
        try
        {
          tbZipLocation.Text = GetSettingAsString(reader, zipname, Constants.USERNAME, string.Empty);
          tbZipWOEID.Text = GetSettingAsString(reader, zipname, Constants.WOEID, string.Empty);
          tbZipCode.Text = GetSettingAsString(reader, zipname, Constants.ZIPCODE, string.Empty);
          cbZipCountry.Text = GetSettingAsString(reader, zipname, Constants.COUNTRY, string.Empty);
          tbZipCountry.Text = GetSettingAsString(reader, zipname, Constants.ZIPCODE3, string.Empty);
          zipKeyLanguage.SelectedIndex = GetSettingAsNumber(reader, zipname, Constants.TIMEZONEKEY, 0);
          zipCodeLanguage.SelectedIndex = GetSettingAsNumber(reader, zipname, Constants.ZIPCODE2, 0);
          zipTimezoneMode.SelectedIndex = GetSettingAsNumber(reader, zipname, Constants.TIMEZONE, 0);
          zipTimezoneLanguage.SelectedIndex = GetSettingAsNumber(reader, zipname, Constants.TIMEZONELANG, 0);
          // Stored timezone indexes outside 0..GetTimezoneCount() - 1 fall back to 0.
          zipTimezone.SelectedIndex = GetSettingAsNumber(reader, zipname, Constants.TIMEZONELOCATION, 0, 0, GetTimezoneCount() - 1, 0);
          tbZipLonlit.Text = GetSettingAsString(reader, zipname, Constants.TIMEZONELON, string.Empty);
          tbZipLatlit.Text = GetSettingAsString(reader, zipname, Constants.TIMEZONELAT, string.Empty);
        }
        finally
        {
          reader.Dispose();
        }
      }
      catch
      {
        MessageBox.Show(Constants.TOOL_MSG, _plugin.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Removes the zip query.
    /// </summary>
    private void removeLocation(int zip)
    {
      // Removes thirteen entries, one more than saveLocation writes, so TIMEZONECOUNTRY is cleared
      // as well.
      string zipname = _plugin.NameInternal + Constants.UNDERSCORE + zip;
      MediaPortal.Profile.Settings writer = new MediaPortal.Profile.Settings(Path.Combine(GetConfigFolder(), _plugin.ProfileFile));
      try
      {
        RemoveSetting(writer, zipname, Constants.USERNAME);
        RemoveSetting(writer, zipname, Constants.WOEID);
        RemoveSetting(writer, zipname, Constants.ZIPCODE);
        RemoveSetting(writer, zipname, Constants.COUNTRY);
        RemoveSetting(writer, zipname, Constants.ZIPCODE3);
        RemoveSetting(writer, zipname, Constants.TIMEZONEKEY);
        RemoveSetting(writer, zipname, Constants.ZIPCODE2);
        RemoveSetting(writer, zipname, Constants.TIMEZONE);
        RemoveSetting(writer, zipname, Constants.TIMEZONELANG);
        RemoveSetting(writer, zipname, Constants.TIMEZONELOCATION);
        RemoveSetting(writer, zipname, Constants.TIMEZONECOUNTRY);
        RemoveSetting(writer, zipname, Constants.TIMEZONELON);
        RemoveSetting(writer, zipname, Constants.TIMEZONELAT);
      }
      finally
      {
        writer.Dispose();
      }
      // Flushes the cached profile writes so the removal reaches the file.
      MediaPortal.Profile.Settings.SaveCache();
    }

    #endregion

    #region Plugin Settings

    /// <summary>
    /// Fills the plugin's names and files, and the window's title and texts.
    /// </summary>
    private void initPlugin()
    {
      _plugin.Number = 79770;
      _plugin.Name = Constants.NAME;
      _plugin.NameInternal = Constants.NAME_INTERNAL;
      _plugin.NameDisplay = Constants.NAME_DISPLAY;
      // Suffix and ProfileFile are both built from NameInternal, so NameInternal must be assigned
      // first.
      _plugin.Suffix = Constants.SUFFIX + _plugin.NameInternal + Constants.POINT;
      _plugin.Author = Constants.AUTHOR;
      _plugin.SkinFile = (_plugin.NameInternal + Constants.SKIN_FILE).ToLower();
      _plugin.ConfigurationFile = Constants.CONFIG_FILE;
      _plugin.ProfileFile = _plugin.NameInternal + Constants.PROFILE_FILE;
      _plugin.HoverImage = string.Format(Constants.HOVER_FILE, _plugin.NameInternal).ToLower();
      _plugin.Year = Constants.YEAR;


      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = string.Format(Constants.TITLE, _plugin.NameDisplay);
      // The description shows the display name together with the form's ProductVersion.
      this.labelDescription.Text = string.Format(Constants.VERSION_TEXT, _plugin.NameDisplay, this.ProductVersion);
      this.labelUser.Text = string.Format(Constants.AUTHOR_TEXT, _plugin.Year, _plugin.Author);
    }

    #endregion

    #region Setup Buttons

    /// <summary>
    /// Saves the settings and closes the window.
    /// </summary>
    private void buttonOk_Click(object sender, EventArgs e)
    {
      // Settings and keys are written before the current slot. Only the slot shown at that moment
      // is saved; other slots keep their last saved state.
      settingsSave();
      settingsSecretKeysSave();

      // Save Queries.
      saveLocation(getLocationIndex());

      Close();
    }
    
    /// <summary>
    /// Closes the window without saving.
    /// </summary>
    private void buttonCancel_Click(object sender, EventArgs e)
    {
      Close();
    }

    #endregion

    #region Settings

    /// <summary>
    /// Loads the settings.
    /// </summary>
    private void settingsLoad()
    {
      // Reads from the configuration file under the _plugin.Name section.
      try
      {
        // Load configuration settings from profile.
        MediaPortal.Profile.Settings reader = new MediaPortal.Profile.Settings(Path.Combine(GetConfigFolder(), _plugin.ConfigurationFile));
        try
        {
          // These indexes are not range-checked, so a stored value outside the combo's items
          // throws and is handled by the catch below.
          keyProviderPrimary.SelectedIndex = GetSettingAsNumber(reader, Constants.TEMPERATURESCALE, 0);
          keyProviderSecondary.SelectedIndex = GetSettingAsNumber(reader, Constants.SPEEDUNIT, 0);
          keyFormat.SelectedIndex = GetSettingAsNumber(reader, Constants.FORMAT, 0);
          // WithinRange keeps each value inside its spinner's Minimum and Maximum, because setting
          // Value outside them throws. For example, a stored REFRESHBAD of 5 loads as 30.
          refreshTimeNumeric.Value = GetSettingAsNumber(reader, Constants.REFRESHTIME, 0, 0, 600, 0);
          refreshInternetNumeric.Value = GetSettingAsNumber(reader, Constants.REFRESHINTERNET, 5, 0, 600, 5);
          refreshBadNumeric.Value = GetSettingAsNumber(reader, Constants.REFRESHBAD, 30, 10, 600, 30);
        }
        finally
        {
          reader.Dispose();
        }
      }
      catch
      {
        // Any failure removes TEMPERATURESCALE and SPEEDUNIT, so the next load falls back to index
        // 0 for both, and then reports the error.
        settingsInit();
        MessageBox.Show(Constants.SETTINGS_MSG, _plugin.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Loads the provider keys.
    /// </summary>
    private void settingsSecretKeysLoad()
    {
      // Load Secret Provider Keys also using Profile.Settings class.
      MediaPortal.Profile.Settings reader = new MediaPortal.Profile.Settings(Path.Combine(GetConfigFolder(), _plugin.ConfigurationFile));
      try
      {
        Encryption decrypt = new Encryption();

        foreach (int key in Enum.GetValues(typeof(Variables.WeatherProvider)))
        {
          // Each entry is named after the provider's enum name plus Constants.APIKEYS, with an
          // empty string as the fallback before decryption.
          _providerkeys[key] = (decrypt.Decrypt(GetSettingAsString(reader, ((Variables.WeatherProvider)key) + Constants.APIKEYS, string.Empty), decrypt.GetSecretKey(), Encryption.EncryptionType.Rijndael, true));
        }
      }
      finally
      {
        reader.Dispose();
      }
      // This raises keyProvider_SelectedIndexChanged, which sets whether the key button is enabled
      // for the first provider.
      keyProvider.SelectedIndex = 0;
    }

    /// <summary>
    /// Saves the settings.
    /// </summary>
    private void settingsSave()
    {
      // Save configuration settings to profile.
      MediaPortal.Profile.Settings writer = new MediaPortal.Profile.Settings(Path.Combine(GetConfigFolder(), _plugin.ConfigurationFile));
      try
      {
        SetSettingAsNumber(writer, Constants.TEMPERATURESCALE, keyProviderPrimary.SelectedIndex);
        SetSettingAsNumber(writer, Constants.SPEEDUNIT, keyProviderSecondary.SelectedIndex);
        SetSettingAsNumber(writer, Constants.FORMAT, keyFormat.SelectedIndex);
        // The NumericUpDown values are stored through the decimal overload.
        SetSettingAsNumber(writer, Constants.REFRESHTIME, refreshTimeNumeric.Value);
        SetSettingAsNumber(writer, Constants.REFRESHINTERNET, refreshInternetNumeric.Value);
        SetSettingAsNumber(writer, Constants.REFRESHBAD, refreshBadNumeric.Value);
      }
      finally
      {
        writer.Dispose();
      }
      // Since this is and external plugin change do this:
      MediaPortal.Profile.Settings.SaveCache();
    }

    /// <summary>
    /// Saves the provider keys.
    /// </summary>
    private void settingsSecretKeysSave()
    {
      // Save Secret Provider Keys also using Profile.Settings class.
      MediaPortal.Profile.Settings writer = new MediaPortal.Profile.Settings(Path.Combine(GetConfigFolder(), _plugin.ConfigurationFile));
      try
      {
        Encryption encrypt = new Encryption();

        foreach (int key in Enum.GetValues(typeof(Variables.WeatherProvider)))
        {
          // Every provider's key is encrypted and written, including keys the user never edited.
          SetSettingAsString(writer, ((Variables.WeatherProvider)key) + Constants.APIKEYS, encrypt.Encrypt(_providerkeys[key],
                             encrypt.GetSecretKey(), Encryption.EncryptionType.Rijndael, true));
        }
      }
      finally
      {
        writer.Dispose();
      }
    }

    /// <summary>
    /// Initialises the settings.
    /// </summary>
    private void settingsInit()
    {
      // Removes only two entries; every other setting keeps its stored value.
      MediaPortal.Profile.Settings writer = new MediaPortal.Profile.Settings(Path.Combine(GetConfigFolder(), _plugin.ConfigurationFile));
      try
      {
        RemoveSetting(writer, Constants.TEMPERATURESCALE);
        RemoveSetting(writer, Constants.SPEEDUNIT);
      }
      finally
      {
        writer.Dispose();
      }
      // Since this is and external plugin change do this:
      MediaPortal.Profile.Settings.SaveCache();
    }
    #endregion
  }
}
