/*
 * Error dialog for one exception: it shows the message, and Send builds a report from the typed
 * e-mail, the description, the log when ticked (the default) and the full exception text, posts it
 * to Constants.errorReportAddress and closes only when that call returns true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public class fError : Form
{
    private Label lblMessage;
    private Label lblEmail;
    private TextBox txtEmail;
    private Label lblText;
    private TextBox txtText;
    private CheckBox chkIncludeLog;
    private Button btnSend;
    private Button btnClose;

    private Exception exception;

    public fError(Exception exception)
    {
        this.exception = exception;
        this.InitializeComponent();
        lblMessage.Text = "Sorry, an error occurred. Please help us fix it by sending an error report.\n"
            + exception.Message;
    }

    private void btnSend_Click(object sender, EventArgs e)
    {
        string report = Helpers.GenerateReport(txtEmail.Text, txtText.Text, chkIncludeLog.Checked, exception.ToString());
        if (Helpers.SendReportWithPOST(this, "error report", report, Constants.errorReportAddress))
            this.Close();
    }

    private void InitializeComponent()
    {
        this.lblMessage = new Label();
        this.lblEmail = new Label();
        this.txtEmail = new TextBox();
        this.lblText = new Label();
        this.txtText = new TextBox();
        this.chkIncludeLog = new CheckBox();
        this.btnSend = new Button();
        this.btnClose = new Button();
        this.SuspendLayout();
        this.lblMessage.Location = new Point(12, 12);
        this.lblMessage.Name = "lblMessage";
        this.lblMessage.Size = new Size(426, 45);
        this.lblEmail.AutoSize = true;
        this.lblEmail.Location = new Point(12, 67);
        this.lblEmail.Name = "lblEmail";
        this.lblEmail.Text = "Your e-mail:";
        this.txtEmail.Location = new Point(120, 64);
        this.txtEmail.Name = "txtEmail";
        this.txtEmail.Size = new Size(318, 20);
        this.txtEmail.TabIndex = 0;
        this.lblText.AutoSize = true;
        this.lblText.Location = new Point(12, 93);
        this.lblText.Name = "lblText";
        this.lblText.Text = "What were you doing?";
        this.txtText.Location = new Point(15, 112);
        this.txtText.Multiline = true;
        this.txtText.Name = "txtText";
        this.txtText.Size = new Size(423, 80);
        this.txtText.TabIndex = 1;
        this.chkIncludeLog.AutoSize = true;
        this.chkIncludeLog.Checked = true;
        this.chkIncludeLog.Location = new Point(15, 202);
        this.chkIncludeLog.Name = "chkIncludeLog";
        this.chkIncludeLog.TabIndex = 2;
        this.chkIncludeLog.Text = "Include log";
        this.btnSend.Location = new Point(232, 200);
        this.btnSend.Name = "btnSend";
        this.btnSend.Size = new Size(100, 25);
        this.btnSend.TabIndex = 3;
        this.btnSend.Text = "&Send";
        this.btnSend.Click += new EventHandler(this.btnSend_Click);
        this.btnClose.DialogResult = DialogResult.Cancel;
        this.btnClose.Location = new Point(338, 200);
        this.btnClose.Name = "btnClose";
        this.btnClose.Size = new Size(100, 25);
        this.btnClose.TabIndex = 4;
        this.btnClose.Text = "&Close";
        this.CancelButton = this.btnClose;
        this.ClientSize = new Size(450, 237);
        this.Controls.Add(this.lblMessage);
        this.Controls.Add(this.lblEmail);
        this.Controls.Add(this.txtEmail);
        this.Controls.Add(this.lblText);
        this.Controls.Add(this.txtText);
        this.Controls.Add(this.chkIncludeLog);
        this.Controls.Add(this.btnSend);
        this.Controls.Add(this.btnClose);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "fError";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = Constants.productName + " - Error";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
