/*
 * Dialog that checks a typed name and key with MyRegistry.IsValidKey; a valid pair is logged,
 * stored and closes it with OK, an invalid one keeps it open, and Cancel or Escape give Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public class UnlockForm : Form
{
    private Label lblName;
    private TextBox txtName;
    private Label lblKey;
    private TextBox txtKey;
    private Button btnUnlock;
    private Button btnCancel;

    public UnlockForm()
    {
        this.InitializeComponent();
    }

    private void btnUnlock_Click(object sender, EventArgs e)
    {
        if (!MyRegistry.IsValidKey(txtName.Text, txtKey.Text))
        {
            MessageBox.Show(this, "The unlock key is not valid for this name.",
                Constants.productName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            return;
        }
        LogFile.Write(String.Format("Unlocked for \"{0}\".", txtName.Text));
        // Stored so that MyRegistry.isUnlocked can check the same pair again on later runs.
        MyRegistry.SetValue("Name", txtName.Text);
        MyRegistry.SetValue("Key", txtKey.Text);
        this.DialogResult = DialogResult.OK;
        this.Close();
    }

    private void InitializeComponent()
    {
        this.lblName = new Label();
        this.txtName = new TextBox();
        this.lblKey = new Label();
        this.txtKey = new TextBox();
        this.btnUnlock = new Button();
        this.btnCancel = new Button();
        this.SuspendLayout();
        this.lblName.AutoSize = true;
        this.lblName.Location = new Point(12, 15);
        this.lblName.Name = "lblName";
        this.lblName.Text = "Name:";
        this.txtName.Location = new Point(90, 12);
        this.txtName.Name = "txtName";
        this.txtName.Size = new Size(300, 20);
        this.txtName.TabIndex = 0;
        this.lblKey.AutoSize = true;
        this.lblKey.Location = new Point(12, 41);
        this.lblKey.Name = "lblKey";
        this.lblKey.Text = "Unlock key:";
        this.txtKey.Location = new Point(90, 38);
        this.txtKey.Name = "txtKey";
        this.txtKey.Size = new Size(300, 20);
        this.txtKey.TabIndex = 1;
        this.btnUnlock.Location = new Point(184, 70);
        this.btnUnlock.Name = "btnUnlock";
        this.btnUnlock.Size = new Size(100, 25);
        this.btnUnlock.TabIndex = 2;
        this.btnUnlock.Text = "&Unlock";
        this.btnUnlock.Click += new EventHandler(this.btnUnlock_Click);
        this.btnCancel.DialogResult = DialogResult.Cancel;
        this.btnCancel.Location = new Point(290, 70);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new Size(100, 25);
        this.btnCancel.TabIndex = 3;
        this.btnCancel.Text = "Cancel";
        this.AcceptButton = this.btnUnlock;
        this.CancelButton = this.btnCancel;
        this.ClientSize = new Size(402, 107);
        this.Controls.Add(this.lblName);
        this.Controls.Add(this.txtName);
        this.Controls.Add(this.lblKey);
        this.Controls.Add(this.txtKey);
        this.Controls.Add(this.btnUnlock);
        this.Controls.Add(this.btnCancel);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "UnlockForm";
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Unlock " + Constants.productName;
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
