/*
 * Asks for one provider's key in a masked text box; the caller fills Password with the current key
 * before showing the dialog and reads it back after OK.
 */
using System.Windows.Forms;

namespace WorldWeatherLite
{
  /// <summary>
  /// Asks for one provider's key. OK returns DialogResult.OK with the typed key in Password.
  /// </summary>
  public class SetupProviderKey : Form
  {
    public SetupProviderKey(string title)
    {
      InitializeComponent();
      this.Text = title;
    }

    public string Password
    {
      get { return textBoxKey.Text; }
      set { textBoxKey.Text = value; }
    }

    #region Designer

    private TextBox textBoxKey;
    private Button buttonOk;
    private Button buttonCancel;

    private void InitializeComponent()
    {
      this.textBoxKey = new System.Windows.Forms.TextBox();
      this.buttonOk = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // textBoxKey
      // 
      this.textBoxKey.Location = new System.Drawing.Point(12, 12);
      this.textBoxKey.Name = "textBoxKey";
      this.textBoxKey.Size = new System.Drawing.Size(320, 20);
      this.textBoxKey.TabIndex = 0;
      this.textBoxKey.UseSystemPasswordChar = true;
      // 
      // buttonOk
      // 
      this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOk.Location = new System.Drawing.Point(176, 42);
      this.buttonOk.Name = "buttonOk";
      this.buttonOk.Size = new System.Drawing.Size(75, 23);
      this.buttonOk.TabIndex = 1;
      this.buttonOk.Text = "&Ok";
      this.buttonOk.UseVisualStyleBackColor = true;
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(257, 42);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(75, 23);
      this.buttonCancel.TabIndex = 2;
      this.buttonCancel.Text = "&Cancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      // 
      // SetupProviderKey
      // 
      this.AcceptButton = this.buttonOk;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(344, 77);
      this.Controls.Add(this.textBoxKey);
      this.Controls.Add(this.buttonOk);
      this.Controls.Add(this.buttonCancel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SetupProviderKey";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
