/*
 * Opens the real settings window through Driver in an empty temporary settings folder and checks
 * what it shows, which dialogs it raises and what it writes. Tests seed the shared file or the
 * profile file through Driver.File and open a window. They then act on its private controls, found
 * by field name, and read back the controls, the recorded dialog texts or the files. Driver
 * presses the first button of every dialog unless Answer is replaced, so a test that must type
 * into a dialog or press Cancel sets Answer before the click that opens it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace WorldWeatherLite.Tests
{
  public class SetupTests : IDisposable
  {
    /// <summary>
    /// Gives WeatherProfile.xml; Slot0 and Slot2 give the sections Weather_0 and Weather_2, which
    /// are the first and third entries of the slot list.
    /// </summary>
    private const string Profile = Constants.NAME_INTERNAL + Constants.PROFILE_FILE;
    private const string Slot0 = Constants.NAME_INTERNAL + Constants.UNDERSCORE + "0";
    private const string Slot2 = Constants.NAME_INTERNAL + Constants.UNDERSCORE + "2";
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets its own folder, timer and
    /// message list.
    /// </summary>
    private readonly Driver _ui = new Driver();

    public void Dispose()
    {
      _ui.Dispose();
    }

    [Fact]
    public void OpeningLoadsSharedSettingsKeysAndSlotZero()
    {
      Encryption encryption = new Encryption();
      using (MediaPortal.Profile.Settings config = _ui.File(Constants.CONFIG_FILE))
      {
        // A stored scale of 1 comes back as index 1 of keyProviderPrimary, as asserted below.
        config.SetValue(Constants.NAME, Constants.TEMPERATURESCALE, 1);
        config.SetValue(Constants.NAME, Constants.REFRESHBAD, 45);
        // Keys are stored encrypted with the machine's secret key as the password. The window
        // decrypts this one into _providerkeys[2], the WeatherUnderground position in
        // WeatherProvider order.
        config.SetValue(Constants.NAME, "WeatherUnderground" + Constants.APIKEYS, encryption.Encrypt("secret", encryption.GetSecretKey()));
      }
      using (MediaPortal.Profile.Settings profile = _ui.File(Profile))
      {
        profile.SetValue(Slot0, Constants.USERNAME, "Prague");
        profile.SetValue(Slot0, Constants.ZIPCODE, "11000");
      }

      _ui.Open();

      Assert.Equal("Prague", _ui.Get<TextBox>("tbZipLocation").Text);
      Assert.Equal("11000", _ui.Get<TextBox>("tbZipCode").Text);
      ComboBox slots = _ui.Get<ComboBox>("zipLocation");
      Assert.Equal(0, slots.SelectedIndex);
      // Ten slots are listed; only the first has a name, and the other nine show Undefined.
      Assert.Equal(new[] { "Prague" }.Concat(Enumerable.Repeat(Constants.Undefined, 9)), slots.Items.Cast<string>());
      Assert.Equal(1, _ui.Get<ComboBox>("keyProviderPrimary").SelectedIndex);
      Assert.Equal(45, _ui.Get<NumericUpDown>("refreshBadNumeric").Value);
      Assert.Equal("secret", _ui.Get<string[]>("_providerkeys")[2]);
      Assert.Empty(_ui.Messages);
    }

    [Fact]
    public void StoredValuesOutsideTheirRangeFallBack()
    {
      using (MediaPortal.Profile.Settings config = _ui.File(Constants.CONFIG_FILE))
      {
        // Per the asserts below, none of these three values is kept: 601, -1 and 9 come back as 0,
        // 5 and 30, with no message.
        config.SetValue(Constants.NAME, Constants.REFRESHTIME, 601);
        config.SetValue(Constants.NAME, Constants.REFRESHINTERNET, -1);
        config.SetValue(Constants.NAME, Constants.REFRESHBAD, 9);
      }
      using (MediaPortal.Profile.Settings profile = _ui.File(Profile))
        profile.SetValue(Slot0, Constants.TIMEZONELOCATION, TimeZoneInfo.GetSystemTimeZones().Count);

      _ui.Open();

      Assert.Equal(0, _ui.Get<NumericUpDown>("refreshTimeNumeric").Value);
      Assert.Equal(5, _ui.Get<NumericUpDown>("refreshInternetNumeric").Value);
      Assert.Equal(30, _ui.Get<NumericUpDown>("refreshBadNumeric").Value);
      Assert.Equal(0, _ui.Get<ComboBox>("zipTimezone").SelectedIndex);
      Assert.Empty(_ui.Messages);
    }

    [Fact]
    public void UnreadableUnitsAreRemovedAndReported()
    {
      using (MediaPortal.Profile.Settings config = _ui.File(Constants.CONFIG_FILE))
        config.SetValue(Constants.NAME, Constants.SPEEDUNIT, 9);

      _ui.Open();

      Assert.Equal(new[] { Constants.SETTINGS_MSG }, _ui.Messages);
      using (MediaPortal.Profile.Settings config = _ui.File(Constants.CONFIG_FILE))
        Assert.Equal(-1, config.GetValueAsInt(Constants.NAME, Constants.SPEEDUNIT, -1));
    }

    [Fact]
    public void StandaloneMarkerClosesTheWindow()
    {
      // The marker sits beside the assembly that holds Setup, which is where the window looks for
      // it.
      string marker = string.Format(Constants.STANDALONE_MEDIAPORTAL, Path.GetDirectoryName(typeof(Setup).Assembly.Location));
      File.WriteAllText(marker, string.Empty);
      try
      {
        _ui.Window = new Setup();
        // Uses ShowDialog rather than Open because the window closes itself while loading.
        // Driver's timer keeps ticking in the modal loop and answers the message box.
        _ui.Window.ShowDialog();
      }
      finally
      {
        // Deleted in finally so that a failing assert cannot leave later windows closing
        // themselves.
        File.Delete(marker);
      }

      Assert.Equal(new[] { Constants.STANDALONE_MSG }, _ui.Messages);
      Assert.False(_ui.Window.Visible);
    }

    [Fact]
    public void SavingWritesTheSlotAndNamesItInTheList()
    {
      _ui.Open();
      _ui.Get<TextBox>("tbZipLocation").Text = "Brno";
      _ui.Get<TextBox>("tbZipCode").Text = "60200";

      _ui.Click("buttonZipSave");

      // The message numbers slots from one, so slot index 0 is reported as Location 1.
      Assert.Equal(new[] { Constants.SAVE_MSG + 1 + Constants.SAVE_MSG2 }, _ui.Messages);
      Assert.Equal("Brno", _ui.Get<ComboBox>("zipLocation").Items[0]);
      using (MediaPortal.Profile.Settings profile = _ui.File(Profile))
      {
        Assert.Equal("Brno", profile.GetValueAsString(Slot0, Constants.USERNAME, null));
        Assert.Equal("60200", profile.GetValueAsString(Slot0, Constants.ZIPCODE, null));
      }
    }

    [Fact]
    public void SavingWithoutANameWritesNothing()
    {
      _ui.Open();
      _ui.Get<TextBox>("tbZipCode").Text = "60200";

      _ui.Click("buttonZipSave");

      Assert.Equal(new[] { Constants.SAVE_EMPTY }, _ui.Messages);
      // No profile file exists afterwards, so the empty name stopped the save before anything was
      // written.
      Assert.False(File.Exists(Path.Combine(_ui.Folder, Profile)));
    }

    [Fact]
    public void PickingASlotLoadsItsFields()
    {
      using (MediaPortal.Profile.Settings profile = _ui.File(Profile))
      {
        profile.SetValue(Slot0, Constants.USERNAME, "Prague");
        profile.SetValue(Slot2, Constants.USERNAME, "Plzen");
        profile.SetValue(Slot2, Constants.WOEID, "EZXX0012");
      }
      _ui.Open();
      ComboBox slots = _ui.Get<ComboBox>("zipLocation");

      slots.SelectedIndex = 2;
      Assert.Equal("Plzen", _ui.Get<TextBox>("tbZipLocation").Text);
      Assert.Equal("EZXX0012", _ui.Get<TextBox>("tbZipWOEID").Text);

      // A slot with no saved section clears every field instead of keeping the previous slot's
      // values.
      slots.SelectedIndex = 1;
      Assert.Equal(string.Empty, _ui.Get<TextBox>("tbZipLocation").Text);
      Assert.Equal(string.Empty, _ui.Get<TextBox>("tbZipWOEID").Text);
      Assert.Empty(_ui.Messages);
    }

    [Fact]
    public void ClearingEmptiesTheSlot()
    {
      using (MediaPortal.Profile.Settings profile = _ui.File(Profile))
      {
        profile.SetValue(Slot0, Constants.USERNAME, "Prague");
        profile.SetValue(Slot0, Constants.ZIPCODE, "11000");
      }
      _ui.Open();

      _ui.Click("buttonZipClear");

      // A single message shows that no confirmation question came before the clear, since Driver
      // would have recorded that too.
      Assert.Equal(new[] { Constants.SAVE_MSG + 1 + Constants.SAVE_MSG3 }, _ui.Messages);
      Assert.Equal(string.Empty, _ui.Get<TextBox>("tbZipLocation").Text);
      Assert.Equal(string.Empty, _ui.Get<TextBox>("tbZipCode").Text);
      Assert.Equal(Constants.Undefined, _ui.Get<ComboBox>("zipLocation").Items[0]);
      // The name is gone from the file, not only from the window.
      Assert.DoesNotContain("Prague", File.ReadAllText(Path.Combine(_ui.Folder, Profile)));
    }

    [Fact]
    public void DetectingAsksByNameOrByThePublicAddressAndReportsNoLocation()
    {
      // The proxy on this machine reads the request line and hangs up, so no lookup leaves it.
      TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);
      proxy.Start();
      // Every request the window makes now goes to this listener, on a port the system chose.
      WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port);
      // Captures only the first line of the first request, then closes the connection.
      var request = proxy.AcceptTcpClientAsync().ContinueWith(client =>
      {
        using (client.Result)
          return new StreamReader(client.Result.GetStream()).ReadLine();
      });
      try
      {
        _ui.Open();
        _ui.Get<TextBox>("tbZipLocation").Text = "Olomouc";
        _ui.Click("buttonZipInfo");
        // A lookup by a typed name sends nothing through the proxy within half a second.
        Assert.False(request.Wait(500));

        _ui.Get<TextBox>("tbZipLocation").Text = string.Empty;
        _ui.Click("buttonZipInfo");
        // With the name empty, the window asks for the public address, and that request reaches
        // the proxy.
        Assert.True(request.Wait(5000));
      }
      finally
      {
        proxy.Stop();
      }

      Assert.Equal("GET " + Constants.IP_URL + " HTTP/1.1", request.Result);
      // Both lookups end in the same no-location message, and the zip code stays empty.
      Assert.Equal(Enumerable.Repeat(Constants.NAME_DISPLAY + Constants.LOCATION_MSG, 2), _ui.Messages);
      Assert.Equal(string.Empty, _ui.Get<TextBox>("tbZipCode").Text);
    }

    [Fact]
    public void KeyButtonIsEnabledOnlyForTheThirdAndFourthProvider()
    {
      _ui.Open();
      ComboBox providers = _ui.Get<ComboBox>("keyProvider");
      Button button = _ui.Get<Button>("buttonKeyInfo");

      // Only positions 2 and 3, WeatherUnderground and WorldWeatherOnline, enable the key button.
      Assert.Equal(new[] { false, false, true, true }, Enumerable.Range(0, 4).Select(i =>
      {
        providers.SelectedIndex = i;
        return button.Enabled;
      }));
    }

    [Fact]
    public void EditingAKeyKeepsTheTypedKeyOnOkAndTheOldOneOnCancel()
    {
      _ui.Open();
      _ui.Get<ComboBox>("keyProvider").SelectedIndex = 3;
      string shown = null;

      // The first dialog shows an empty key because none is stored; OK keeps the typed abc in
      // _providerkeys[3].
      _ui.Answer = TypeKey("abc", true, text => shown = text);
      _ui.Click("buttonKeyInfo");
      Assert.Equal(string.Empty, shown);
      Assert.Equal("abc", _ui.Get<string[]>("_providerkeys")[3]);

      // The second dialog is shown the current key abc, and Cancel discards the typed xyz.
      _ui.Answer = TypeKey("xyz", false, text => shown = text);
      _ui.Click("buttonKeyInfo");
      Assert.Equal("abc", shown);
      Assert.Equal("abc", _ui.Get<string[]>("_providerkeys")[3]);
      // Each dialog's title, for example Weather - WorldWeatherOnline Key, is recorded once.
      Assert.Equal(Enumerable.Repeat(Constants.NAME_DISPLAY + Constants.KEY_MSG + "WorldWeatherOnline" + Constants.KEY_MSG2, 2), _ui.Messages);
    }

    [Fact]
    public void OkSavesEverythingThatTheNextWindowShows()
    {
      _ui.Open();
      _ui.Get<ComboBox>("keyProviderPrimary").SelectedIndex = 1;
      _ui.Get<ComboBox>("keyProviderSecondary").SelectedIndex = 2;
      _ui.Get<ComboBox>("keyFormat").SelectedIndex = 2;
      _ui.Get<NumericUpDown>("refreshTimeNumeric").Value = 120;
      _ui.Get<NumericUpDown>("refreshInternetNumeric").Value = 7;
      _ui.Get<NumericUpDown>("refreshBadNumeric").Value = 60;
      _ui.Get<TextBox>("tbZipLocation").Text = "Ostrava";
      _ui.Get<ComboBox>("keyProvider").SelectedIndex = 2;
      _ui.Answer = TypeKey("abc", true, text => { });
      _ui.Click("buttonKeyInfo");

      // OK writes the settings and closes the window, and the key is not stored as plain element
      // text.
      _ui.Click("buttonOk");
      Assert.False(_ui.Window.Visible);
      Assert.DoesNotContain(">abc<", File.ReadAllText(Path.Combine(_ui.Folder, Constants.CONFIG_FILE)));

      // A second window reads every value back from the files the first one wrote.
      _ui.Open();
      Assert.Equal(1, _ui.Get<ComboBox>("keyProviderPrimary").SelectedIndex);
      Assert.Equal(2, _ui.Get<ComboBox>("keyProviderSecondary").SelectedIndex);
      Assert.Equal(2, _ui.Get<ComboBox>("keyFormat").SelectedIndex);
      Assert.Equal(120, _ui.Get<NumericUpDown>("refreshTimeNumeric").Value);
      Assert.Equal(7, _ui.Get<NumericUpDown>("refreshInternetNumeric").Value);
      Assert.Equal(60, _ui.Get<NumericUpDown>("refreshBadNumeric").Value);
      Assert.Equal("Ostrava", _ui.Get<TextBox>("tbZipLocation").Text);
      Assert.Equal("abc", _ui.Get<string[]>("_providerkeys")[2]);
    }

    [Fact]
    public void CancelClosesAndSavesNothing()
    {
      _ui.Open();
      _ui.Get<NumericUpDown>("refreshTimeNumeric").Value = 120;
      _ui.Get<TextBox>("tbZipLocation").Text = "Ostrava";

      _ui.Click("buttonCancel");

      Assert.False(_ui.Window.Visible);
      // Cancel leaves the folder without any file, so neither settings file was written.
      Assert.Empty(Directory.GetFiles(_ui.Folder));
    }

    [Fact]
    public void LinksStartTheRegisteredBrowserWithTheirTarget()
    {
      // Mono keeps its registry in files, and this variable moves them into the test folder so the
      // test's keys stay there.
      Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(_ui.Folder, "registry"));
      string browser = Path.Combine(_ui.Folder, "browser.exe");
      string opened = Path.Combine(_ui.Folder, "opened.txt");
      // The fake browser is a shell script that writes its arguments to opened.txt; chmod makes it
      // executable.
      File.WriteAllText(browser, "#!/bin/sh\necho \"$@\" > '" + opened + "'\n");
      Process.Start("chmod", "+x " + browser).WaitForExit();
      _ui.Open();
      LinkLabel link = _ui.Get<LinkLabel>("linkHomepage");
      MethodInfo click = typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance);

      // With no browser named, nothing starts and no error shows.
      click.Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
      Assert.Empty(_ui.Messages);

      // The default value of this key names the browser that the window starts with the link's
      // target.
      using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(Constants.BROWSE_REG))
        key.SetValue(null, browser);
      try
      {
        click.Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
        // The script runs as its own process, so the test polls up to 100 times at 50 ms, five
        // seconds in all, for its output.
        for (int i = 0; i < 100 && !File.Exists(opened); i++)
          Thread.Sleep(50);
      }
      finally
      {
        // Removed in finally so that later tests see no registered browser.
        Registry.ClassesRoot.DeleteSubKeyTree(Constants.BROWSE_REG);
      }

      Assert.Equal(Constants.HOMEPAGE, File.ReadAllText(opened).Trim());
      Assert.True(link.Links[0].Visited);
    }

    /// <summary>
    /// Answers SetupProviderKey: reports the key it shows, types a new one and presses OK or Cancel.
    /// </summary>
    private static Action<Form> TypeKey(string key, bool ok, Action<string> shown)
    {
      // Buttons are ordered by Left, so First is OK at 176 and Last is Cancel at 257, as
      // SetupProviderKey places them.
      return form =>
      {
        TextBox box = form.Controls.OfType<TextBox>().Single();
        shown(box.Text);
        box.Text = key;
        (ok ? Driver.Buttons(form).First() : Driver.Buttons(form).Last()).PerformClick();
      };
    }
  }
}
