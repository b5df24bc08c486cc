using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WorldWeatherLite.Tests
{
  /// <summary>
  /// Opens the real Setup as the host does, in a fresh settings folder, and answers each modal
  /// dialog it shows as a user would: a timer records the dialog's text and acts on it.
  /// </summary>
  internal sealed class Driver : IDisposable
  {
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "weather-test-" + Guid.NewGuid().ToString("N"));
    public readonly List<string> Messages = new List<string>();
    // Acts on an open dialog; by default it presses the dialog's first button (OK or Yes).
    public Action<Form> Answer = form => Buttons(form).First().PerformClick();
    public Setup Window;
    private readonly Timer _timer = new Timer { Interval = 50 };

    public Driver()
    {
      Directory.CreateDirectory(Folder);
      Environment.SetEnvironmentVariable("MEDIAPORTAL_CONFIG_DIR", Folder);
      // The public-address lookup goes to a closed port on this machine, never outside.
      WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9");
      _timer.Tick += (sender, e) =>
      {
        foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !(f is Setup) && f.Visible).ToList())
        {
          FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
          Messages.Add(text != null ? (string)text.GetValue(form) : form.Text);
          Answer(form);
        }
      };
      _timer.Start();
    }

    public Setup Open()
    {
      if (Window != null)
        Window.Dispose();
      Window = new Setup();
      Window.Show();
      Application.DoEvents();
      return Window;
    }

    public T Get<T>(string name)
    {
      return (T)typeof(Setup).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Window);
    }

    public void Click(string button)
    {
      Get<Button>(button).PerformClick();
      Application.DoEvents();
    }

    public static IEnumerable<Button> Buttons(Form form)
    {
      return form.Controls.OfType<Button>().OrderBy(b => b.Left);
    }

    public MediaPortal.Profile.Settings File(string name)
    {
      return new MediaPortal.Profile.Settings(Path.Combine(Folder, name));
    }

    public void Dispose()
    {
      _timer.Dispose();
      if (Window != null)
        Window.Dispose();
      Directory.Delete(Folder, true);
    }
  }
}
