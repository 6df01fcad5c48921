using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

public class NagForm : Form
{
  private IContainer components;
  private Label lblNotice;
  private Panel pnlHeader;
  private Label lblVersion;
  private Label label2;
  private PictureBox pictureBox1;
  private Label label3;
  private PictureBox pictureBox2;
  private Label label1;
  private Button button1;
  private Button button2;
  private Button button3;

  public NagForm()
  {
	LogFile.Write(string.Format(LogMessages.NagFormCreating));
	this.InitializeComponent();
	if (Branding.Resources != null)
	{
	  Icon icon = (Icon) Branding.Resources.GetObject("main_icon");
	  if (icon != null)
		this.Icon = icon;
	  icon = (Icon) Branding.Resources.GetObject("main_icon_48");
	  if (icon != null)
		this.pictureBox1.Image = (Image) icon.ToBitmap();
	  Bitmap bitmap = (Bitmap) Branding.Resources.GetObject("nag_form");
	  if (bitmap != null)
	  {
		this.pictureBox1.Visible = false;
		label2.Visible = false;
		lblVersion.Visible = false;
		pnlHeader.BackgroundImage = (Image) bitmap;
		// The header grows to the branding image's height and everything below it moves down by
		// the same amount, e.g. a 100 px image on the 72 px header gives 28. Bottom-anchored
		// controls follow the new form height on their own, so only the two top-anchored labels
		// are moved by hand.
		int num = bitmap.Height - pnlHeader.Height;
		pnlHeader.Height = bitmap.Height;
		this.Height += num;
		lblNotice.Top += num;
		label3.Top += num;
	  }
	}
	label2.Text = "MP3 Speed Changer";
	lblVersion.Text = "3.01";
	int daysLeft = Trial.GetDaysLeft();
	// Zero days left still counts as trial; only a negative count means expired.
	if (0 <= daysLeft)
	{
	  this.Text = "MP3 Speed Changer - Trial - " + daysLeft + " days left";
	  lblNotice.Text = "TRIAL version of MP3 Speed Changer";
	  label3.Text = "This is trial version of MP3 Speed Changer and will expire in " + daysLeft + " days.\nClick the Order Now button to get the full unrestricted version.";
	  label1.Text = daysLeft + " days left";
	}
	else
	{
	  this.Text = "MP3 Speed Changer - TRIAL HAS EXPIRED";
	  label2.Text += " - EXPIRED";
	  lblNotice.Text = "Your evalution copy of MP3 Speed Changer has expired.";
	  label3.Text = "If you wish to continue using it, click the Order Now button.\nIf you've already purchased a license, click the Unlock button.";
	  label1.Text = "EXPIRED";
	  // After expiry, OK can only come from a successful unlock.
	  button3.Enabled = false;
	}
	// Closing the window any other way reports Cancel.
	this.DialogResult = DialogResult.Cancel;
	LogFile.Write(string.Format(LogMessages.NagFormCreated));
  }

  private void btnContinue_Click(object sender, EventArgs e)
  {
	this.DialogResult = DialogResult.OK;
	this.Close();
  }

  private void btnOrder_Click(object sender, EventArgs e)
  {
	Helpers.BuyOnline((Form) this);
  }

  private void btnUnlock_Click(object sender, EventArgs e)
  {
	UnlockForm unlockForm = new UnlockForm();
	DialogResult dialogResult = unlockForm.ShowDialog((IWin32Window) this);
	// A cancelled unlock leaves the reminder open.
	if (dialogResult != DialogResult.OK)
	  return;
	this.DialogResult = DialogResult.OK;
	this.Close();
  }

  protected override void Dispose(bool disposing)
  {
	if (disposing && this.components != null)
	  this.components.Dispose();
	base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
	ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (NagForm));
	this.lblNotice = new Label();
	this.pnlHeader = new Panel();
	this.lblVersion = new Label();
	this.label2 = new Label();
	this.pictureBox1 = new PictureBox();
	this.label3 = new Label();
	this.pictureBox2 = new PictureBox();
	this.label1 = new Label();
	this.button1 = new Button();
	this.button2 = new Button();
	this.button3 = new Button();
	this.pnlHeader.SuspendLayout();
	((ISupportInitialize) this.pictureBox1).BeginInit();
	((ISupportInitialize) this.pictureBox2).BeginInit();
	this.SuspendLayout();
	this.lblNotice.AutoSize = true;
	this.lblNotice.Font = new Font("Microsoft Sans Serif", 13f, FontStyle.Bold, GraphicsUnit.Pixel, (byte) 238);
	this.lblNotice.Location = new Point(12, 99);
	this.lblNotice.Margin = new Padding(3);
	this.lblNotice.Name = "lblNotice";
	this.lblNotice.Size = new Size(182, 16);
	this.lblNotice.TabIndex = 1;
	this.lblNotice.Text = "@TRIAL version of M3SC";
	this.pnlHeader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
	this.pnlHeader.BackColor = Color.White;
	this.pnlHeader.BorderStyle = BorderStyle.FixedSingle;
	this.pnlHeader.Controls.Add((Control) this.lblVersion);
	this.pnlHeader.Controls.Add((Control) this.label2);
	this.pnlHeader.Controls.Add((Control) this.pictureBox1);
	this.pnlHeader.ForeColor = SystemColors.ControlText;
	this.pnlHeader.Location = new Point(-1, -1);
	this.pnlHeader.Name = "pnlHeader";
	this.pnlHeader.Size = new Size(531, 72);
	this.pnlHeader.TabIndex = 0;
	this.lblVersion.AutoSize = true;
	this.lblVersion.Font = new Font("Microsoft Sans Serif", 13f, FontStyle.Bold, GraphicsUnit.Pixel, (byte) 238);
	this.lblVersion.Location = new Point(84, 44);
	this.lblVersion.Name = "lblVersion";
	this.lblVersion.Size = new Size(51, 16);
	this.lblVersion.TabIndex = 1;
	this.lblVersion.Text = "@1.00";
	this.label2.AutoSize = true;
	this.label2.Font = new Font("Microsoft Sans Serif", 21f, FontStyle.Bold, GraphicsUnit.Pixel, (byte) 238);
	this.label2.Location = new Point(66, 12);
	this.label2.Name = "lblProgramName";
	this.label2.Size = new Size(97, 25);
	this.label2.TabIndex = 0;
	this.label2.Text = "@M3SC";
	this.pictureBox1.Image = (Image) componentResourceManager.GetObject("pbxIcon.Image");
	this.pictureBox1.Location = new Point(12, 12);
	this.pictureBox1.Name = "pbxIcon";
	this.pictureBox1.Size = new Size(48, 48);
	this.pictureBox1.TabIndex = 0;
	this.pictureBox1.TabStop = false;
	this.label3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
	this.label3.Font = new Font("Microsoft Sans Serif", 13f, FontStyle.Regular, GraphicsUnit.Pixel, (byte) 238);
	this.label3.Location = new Point(12, 121);
	this.label3.Margin = new Padding(3);
	this.label3.Name = "lblText";
	this.label3.Size = new Size(505, 48);
	this.label3.TabIndex = 2;
	this.label3.Text = "@This is trial version of M3SC and will expire in 30 days. We recommend you to get the full unrestricted version by clicking the Order Now button.";
	this.pictureBox2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
	this.pictureBox2.BackgroundImage = (Image) componentResourceManager.GetObject("pbxSeparator1.BackgroundImage");
	this.pictureBox2.Location = new Point(15, 175);
	this.pictureBox2.Name = "pbxSeparator1";
	this.pictureBox2.Size = new Size(505, 2);
	this.pictureBox2.TabIndex = 10;
	this.pictureBox2.TabStop = false;
	this.label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
	this.label1.Font = new Font("Microsoft Sans Serif", 13f, FontStyle.Bold, GraphicsUnit.Pixel, (byte) 238);
	this.label1.Location = new Point(224, 192);
	this.label1.Margin = new Padding(3);
	this.label1.Name = "lblDaysLeft";
	this.label1.Size = new Size(187, 16);
	this.label1.TabIndex = 5;
	this.label1.Text = "@30 days left";
	this.label1.TextAlign = ContentAlignment.TopCenter;
	this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
	this.button1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 238);
	this.button1.Location = new Point(12, 188);
	this.button1.Name = "btnOrder";
	this.button1.Size = new Size(100, 25);
	this.button1.TabIndex = 3;
	this.button1.Text = "&Order Now";
	this.button1.UseVisualStyleBackColor = true;
	this.button1.Click += new EventHandler(this.btnOrder_Click);
	this.button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
	this.button2.Location = new Point(118, 188);
	this.button2.Name = "btnUnlock";
	this.button2.Size = new Size(100, 25);
	this.button2.TabIndex = 4;
	this.button2.Text = "&Unlock";
	this.button2.UseVisualStyleBackColor = true;
	this.button2.Click += new EventHandler(this.btnUnlock_Click);
	this.button3.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
	this.button3.Location = new Point(417, 188);
	this.button3.Name = "btnContinue";
	this.button3.Size = new Size(100, 25);
	this.button3.TabIndex = 6;
	this.button3.Text = "Continue &Trial";
	this.button3.UseVisualStyleBackColor = true;
	this.button3.Click += new EventHandler(this.btnContinue_Click);
	this.AutoScaleDimensions = new SizeF(6f, 13f);
	this.AutoScaleMode = AutoScaleMode.Font;
	this.ClientSize = new Size(529, 225);
	this.Controls.Add((Control) this.button3);
	this.Controls.Add((Control) this.button2);
	this.Controls.Add((Control) this.button1);
	this.Controls.Add((Control) this.label1);
	this.Controls.Add((Control) this.pictureBox2);
	this.Controls.Add((Control) this.label3);
	this.Controls.Add((Control) this.pnlHeader);
	this.Controls.Add((Control) this.lblNotice);
	this.FormBorderStyle = FormBorderStyle.FixedSingle;
	this.Icon = (Icon) componentResourceManager.GetObject("$this.Icon");
	this.MaximizeBox = false;
	this.MinimizeBox = false;
	this.Name = "NagForm";
	this.StartPosition = FormStartPosition.CenterScreen;
	this.Text = "@M3SC - Trial - 30 days left";
	this.pnlHeader.ResumeLayout(false);
	this.pnlHeader.PerformLayout();
	((ISupportInitialize) this.pictureBox1).EndInit();
	((ISupportInitialize) this.pictureBox2).EndInit();
	this.ResumeLayout(false);
	this.PerformLayout();
  }
}
