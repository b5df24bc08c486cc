using System;
using System.Windows.Forms;
using WorldWeatherLite;

namespace Example
{
  /// <summary>
  /// Does the host's part: creates the settings window and shows it as a modal dialog.
  /// </summary>
  internal static class Program
  {
    [STAThread]
    private static void Main()
    {
      Application.EnableVisualStyles();
      using (Setup setup = new Setup())
      {
        setup.ShowDialog();
      }
    }
  }
}
