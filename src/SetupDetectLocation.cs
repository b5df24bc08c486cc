/*
 * Shows the locations a detection found, one line each, and after the dialog closes reports by
 * index which line the user picked.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace WorldWeatherLite
{
  /// <summary>
  /// Lists the detected locations. OK returns DialogResult.OK with the chosen index into
  /// LocationList in LocationSelection.
  /// </summary>
  public class SetupDetectLocation : Form
  {
    public SetupDetectLocation(string title)
    {
      InitializeComponent();
      this.Text = title;
    }

    public List<DetectGeoLocation.GeoLocation> LocationList
    {
      set
      {
        // Each entry shows its city, region and country, leaving out the empty ones.
        listLocations.Items.Clear();
        // A location with city Brno, an empty region and country Czechia shows as Brno, Czechia.
        foreach (DetectGeoLocation.GeoLocation location in value)
          listLocations.Items.Add(string.Join(Constants.SEPARATOR, new[] { location.City, location.Region, location.Country }.Where(part => !string.IsNullOrEmpty(part))));
        // The list must hold at least one location, because on an empty list selecting index 0
        // throws.
        listLocations.SelectedIndex = 0;
      }
    }

    public int LocationSelection
    {
      get { return listLocations.SelectedIndex; }
    }

    #region Designer

    private ListBox listLocations;
    private Button buttonOk;
    private Button buttonCancel;

    private void InitializeComponent()
    {
      this.listLocations = new System.Windows.Forms.ListBox();
      this.buttonOk = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // listLocations
      // 
      this.listLocations.Location = new System.Drawing.Point(12, 12);
      this.listLocations.Name = "listLocations";
      this.listLocations.Size = new System.Drawing.Size(320, 160);
      this.listLocations.TabIndex = 0;
      // 
      // buttonOk
      // 
      this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOk.Location = new System.Drawing.Point(176, 182);
      this.buttonOk.Name = "buttonOk";
      this.buttonOk.Size = new System.Drawing.Size(75, 23);
      this.buttonOk.TabIndex = 1;
      this.buttonOk.Text = "&Ok";
      this.buttonOk.UseVisualStyleBackColor = true;
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(257, 182);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(75, 23);
      this.buttonCancel.TabIndex = 2;
      this.buttonCancel.Text = "&Cancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      // 
      // SetupDetectLocation
      // 
      this.AcceptButton = this.buttonOk;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(344, 217);
      this.Controls.Add(this.listLocations);
      this.Controls.Add(this.buttonOk);
      this.Controls.Add(this.buttonCancel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SetupDetectLocation";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.ResumeLayout(false);
    }

    #endregion
  }
}
