/*
 * Shows a modal trial reminder that reports the days left from Trial.GetDaysLeft and offers Order,
 * Unlock and Continue buttons. The constructor builds the controls, applies optional branding
 * resources, then fills the texts by trial state. DialogResult starts as Cancel and becomes OK
 * only through Continue or a successful unlock, so closing the window any other way returns
 * Cancel.
 */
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
  private Label lblProgramName;
  private PictureBox pbxIcon;
  private Label lblText;
  private PictureBox pbxSeparator1;
  private Label lblDaysLeft;
  private Button btnOrder;
  private Button btnUnlock;
  private Button btnContinue;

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
		this.pbxIcon.Image = icon.ToBitmap();
	  Bitmap bitmap = (Bitmap) Branding.Resources.GetObject("nag_form");
	  if (bitmap != null)
	  {
		this.pbxIcon.Visible = false;
		lblProgramName.Visible = false;
		lblVersion.Visible = false;
		pnlHeader.BackgroundImage = bitmap;
		// The difference may be negative, which shrinks the form, e.g. a 100-pixel bitmap over the
		// 72-pixel panel adds 28 pixels.
		int heightIncrease = bitmap.Height - pnlHeader.Height;
		pnlHeader.Height = bitmap.Height;
		this.Height += heightIncrease;
		lblNotice.Top += heightIncrease;
		lblText.Top += heightIncrease;
	  }
	}
	lblProgramName.Text = Constants.productName;
	lblVersion.Text = Constants.releaseVersion;
	int daysLeft = Trial.GetDaysLeft();
	// Zero days still counts as trial. A negative count means expired, and disabling Continue
	// leaves Unlock as the only path to OK.
	if (0 <= daysLeft)
	{
	  this.Text = "MP3 Speed Changer - Trial - " + daysLeft + " days left";
	  lblNotice.Text = "TRIAL version of MP3 Speed Changer";
	  lblText.Text = "This is trial version of MP3 Speed Changer and will expire in " + daysLeft + " days.\nClick the Order Now button to get the full unrestricted version.";
	  lblDaysLeft.Text = daysLeft + " days left";
	}
	else
	{
	  this.Text = "MP3 Speed Changer - TRIAL HAS EXPIRED";
	  lblProgramName.Text += " - EXPIRED";
	  lblNotice.Text = "Your evalution copy of MP3 Speed Changer has expired.";
	  lblText.Text = "If you wish to continue using it, click the Order Now button.\nIf you've already purchased a license, click the Unlock button.";
	  lblDaysLeft.Text = "EXPIRED";
	  btnContinue.Enabled = false;
	}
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
	Helpers.BuyOnline(this);
  }

  private void btnUnlock_Click(object sender, EventArgs e)
  {
	UnlockForm unlockForm = new UnlockForm();
	// A result other than OK from the unlock dialog leaves this form open so the user can choose
	// again.
	if (unlockForm.ShowDialog(this) != DialogResult.OK)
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

  /// <summary>
  /// Every text starting with "@" is a placeholder that the constructor overwrites.
  /// </summary>
  private void InitializeComponent()
  {
	ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (NagForm));
	this.lblNotice = new Label();
	this.pnlHeader = new Panel();
	this.lblVersion = new Label();
	this.lblProgramName = new Label();
	this.pbxIcon = new PictureBox();
	this.lblText = new Label();
	this.pbxSeparator1 = new PictureBox();
	this.lblDaysLeft = new Label();
	this.btnOrder = new Button();
	this.btnUnlock = new Button();
	this.btnContinue = new Button();
	this.pnlHeader.SuspendLayout();
	((ISupportInitialize) this.pbxIcon).BeginInit();
	((ISupportInitialize) this.pbxSeparator1).BeginInit();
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
	this.pnlHeader.Controls.Add(this.lblVersion);
	this.pnlHeader.Controls.Add(this.lblProgramName);
	this.pnlHeader.Controls.Add(this.pbxIcon);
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
	this.lblProgramName.AutoSize = true;
	this.lblProgramName.Font = new Font("Microsoft Sans Serif", 21f, FontStyle.Bold, GraphicsUnit.Pixel, (byte) 238);
	this.lblProgramName.Location = new Point(66, 12);
	this.lblProgramName.Name = "lblProgramName";
	this.lblProgramName.Size = new Size(97, 25);
	this.lblProgramName.TabIndex = 0;
	this.lblProgramName.Text = "@M3SC";
	this.pbxIcon.Image = (Image) componentResourceManager.GetObject("pbxIcon.Image");
	this.pbxIcon.Location = new Point(12, 12);
	this.pbxIcon.Name = "pbxIcon";
	this.pbxIcon.Size = new Size(48, 48);
	this.pbxIcon.TabIndex = 0;
	this.pbxIcon.TabStop = false;
	this.lblText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
	this.lblText.Font = new Font("Microsoft Sans Serif", 13f, FontStyle.Regular, GraphicsUnit.Pixel, (byte) 238);
	this.lblText.Location = new Point(12, 121);
	this.lblText.Margin = new Padding(3);
	this.lblText.Name = "lblText";
	this.lblText.Size = new Size(505, 48);
	this.lblText.TabIndex = 2;
	this.lblText.Text = "@This is trial version of M3SC and will expire in 30 days. We recommend you to get the full unrestricted version by clicking the Order Now button.";
	this.pbxSeparator1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
	this.pbxSeparator1.BackgroundImage = (Image) componentResourceManager.GetObject("pbxSeparator1.BackgroundImage");
	this.pbxSeparator1.Location = new Point(15, 175);
	this.pbxSeparator1.Name = "pbxSeparator1";
	this.pbxSeparator1.Size = new Size(505, 2);
	this.pbxSeparator1.TabIndex = 10;
	this.pbxSeparator1.TabStop = false;
	this.lblDaysLeft.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
	this.lblDaysLeft.Font = new Font("Microsoft Sans Serif", 13f, FontStyle.Bold, GraphicsUnit.Pixel, (byte) 238);
	this.lblDaysLeft.Location = new Point(224, 192);
	this.lblDaysLeft.Margin = new Padding(3);
	this.lblDaysLeft.Name = "lblDaysLeft";
	this.lblDaysLeft.Size = new Size(187, 16);
	this.lblDaysLeft.TabIndex = 5;
	this.lblDaysLeft.Text = "@30 days left";
	this.lblDaysLeft.TextAlign = ContentAlignment.TopCenter;
	this.btnOrder.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
	this.btnOrder.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 238);
	this.btnOrder.Location = new Point(12, 188);
	this.btnOrder.Name = "btnOrder";
	this.btnOrder.Size = new Size(100, 25);
	this.btnOrder.TabIndex = 3;
	this.btnOrder.Text = "&Order Now";
	this.btnOrder.UseVisualStyleBackColor = true;
	this.btnOrder.Click += new EventHandler(this.btnOrder_Click);
	this.btnUnlock.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
	this.btnUnlock.Location = new Point(118, 188);
	this.btnUnlock.Name = "btnUnlock";
	this.btnUnlock.Size = new Size(100, 25);
	this.btnUnlock.TabIndex = 4;
	this.btnUnlock.Text = "&Unlock";
	this.btnUnlock.UseVisualStyleBackColor = true;
	this.btnUnlock.Click += new EventHandler(this.btnUnlock_Click);
	this.btnContinue.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
	this.btnContinue.Location = new Point(417, 188);
	this.btnContinue.Name = "btnContinue";
	this.btnContinue.Size = new Size(100, 25);
	this.btnContinue.TabIndex = 6;
	this.btnContinue.Text = "Continue &Trial";
	this.btnContinue.UseVisualStyleBackColor = true;
	this.btnContinue.Click += new EventHandler(this.btnContinue_Click);
	this.AutoScaleDimensions = new SizeF(6f, 13f);
	this.AutoScaleMode = AutoScaleMode.Font;
	this.ClientSize = new Size(529, 225);
	this.Controls.Add(this.btnContinue);
	this.Controls.Add(this.btnUnlock);
	this.Controls.Add(this.btnOrder);
	this.Controls.Add(this.lblDaysLeft);
	this.Controls.Add(this.pbxSeparator1);
	this.Controls.Add(this.lblText);
	this.Controls.Add(this.pnlHeader);
	this.Controls.Add(this.lblNotice);
	this.FormBorderStyle = FormBorderStyle.FixedSingle;
	this.Icon = (Icon) componentResourceManager.GetObject("$this.Icon");
	this.MaximizeBox = false;
	this.MinimizeBox = false;
	this.Name = "NagForm";
	this.StartPosition = FormStartPosition.CenterScreen;
	this.Text = "@M3SC - Trial - 30 days left";
	this.pnlHeader.ResumeLayout(false);
	this.pnlHeader.PerformLayout();
	((ISupportInitialize) this.pbxIcon).EndInit();
	((ISupportInitialize) this.pbxSeparator1).EndInit();
	this.ResumeLayout(false);
	this.PerformLayout();
  }
}
