/*
 * Main window that changes an MP3's speed through three external tools run in turn: ffmpeg.bin
 * decodes it to a temporary WAV, soundstretch.bin writes a tempo-changed second WAV, and
 * ffmpeg.bin encodes that at the chosen sample rate and bit rate to a numbered name beside the
 * input. Each step runs only if the one before succeeded. RunTool keeps pumping window messages
 * while it waits, so Stop can set the shared stopped flag and kill the running process. Both
 * temporary WAVs are deleted after every run, and the output too when a step fails or is stopped.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

public class fMain : Form
{
    private MenuStrip menuStrip;
    private ToolStripMenuItem mnuHelp;
    private ToolStripMenuItem mnuWebsite;
    private ToolStripMenuItem mnuSupport;
    private Label lblInput;
    private TextBox txtInput;
    private Button btnBrowse;
    private Label lblSpeed;
    private NumericUpDown numSpeed;
    private Label lblSampleRate;
    private ComboBox cmbSampleRate;
    private Label lblBitRate;
    private ComboBox cmbBitRate;
    private Button btnConvert;
    private Button btnStop;
    private Label lblStatus;

    // the tool that runs now, and whether Stop was pressed
    private Process process;
    private bool stopped;

    public fMain()
    {
        this.InitializeComponent();
        this.Text = Constants.productName + " " + Constants.releaseVersion;
        cmbSampleRate.Items.AddRange(Helpers.IntToObjectArray(Constants.frequencies));
        cmbBitRate.Items.AddRange(Helpers.IntToObjectArray(Constants.bitRates));
        // Defaults are 44100 Hz and 128 kbps; the items are ints, so SelectedItem formats straight
        // into the encode arguments.
        Helpers.SelectInCombo(cmbSampleRate, 44100);
        Helpers.SelectInCombo(cmbBitRate, 128);
    }

    private void btnBrowse_Click(object sender, EventArgs e)
    {
        OpenFileDialog dialog = new OpenFileDialog();
        dialog.Filter = "MP3 files (*.mp3)|*.mp3";
        if (dialog.ShowDialog(this) == DialogResult.OK)
            txtInput.Text = dialog.FileName;
    }

    private void btnConvert_Click(object sender, EventArgs e)
    {
        string input = txtInput.Text;
        if (!File.Exists(input))
        {
            MessageBox.Show(this, "Please choose an existing MP3 file.",
                Constants.productName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            return;
        }

        DateTime start = DateTime.Now;
        // These fixed temporary names are reused on every run; the decode step passes -y so ffmpeg
        // overwrites a leftover file.
        string decoded = Path.Combine(Path.GetTempPath(), "MP3SpeedChanger.decoded.wav");
        string stretched = Path.Combine(Path.GetTempPath(), "MP3SpeedChanger.stretched.wav");
        string output = Helpers.MoveToUniqueFilename(input);
        string failedStep = null;
        // Reset before the steps, since btnStop_Click sets it and RunTool checks it after each
        // exit.
        stopped = false;
        btnConvert.Enabled = false;
        btnStop.Enabled = true;

        // numSpeed is a percent of normal speed; subtracting 100 gives the change, so 150 passes
        // -tempo=50 and 80 passes -tempo=-20.
        if (!RunTool("Decoding", "ffmpeg.bin", String.Format("-nostdin -y -i \"{0}\" \"{1}\"", input, decoded)))
            failedStep = "Decoding";
        else if (!RunTool("Changing speed", "soundstretch.bin",
                String.Format("\"{0}\" \"{1}\" -tempo={2}", decoded, stretched, (int)numSpeed.Value - 100)))
            failedStep = "Changing speed";
        else if (!RunTool("Encoding", "ffmpeg.bin", String.Format("-nostdin -i \"{0}\" -ar {1} -b:a {2}k \"{3}\"",
                stretched, cmbSampleRate.SelectedItem, cmbBitRate.SelectedItem, output)))
            failedStep = "Encoding";

        Helpers.DeleteFile(decoded);
        Helpers.DeleteFile(stretched);
        btnConvert.Enabled = true;
        btnStop.Enabled = false;

        if (failedStep == null)
        {
            lblStatus.Text = String.Format("Saved \"{0}\" in {1}.", output, Helpers.TimeSpanToString(DateTime.Now - start));
            return;
        }
        // Removes any partial output; after Stop only the status changes, with no message box.
        Helpers.DeleteFile(output);
        lblStatus.Text = stopped ? "Stopped." : failedStep + " failed.";
        if (!stopped)
            MessageBox.Show(this, failedStep + " failed; no file was made.",
                Constants.productName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
    }

    /// <summary>
    /// Runs a tool from the current (exe) directory with no window, keeping the window responsive.
    /// </summary>
    /// <returns>true when it ended without an error and Stop was not pressed</returns>
    private bool RunTool(string step, string fileName, string arguments)
    {
        lblStatus.Text = step + "...";
        LogFile.Write(String.Format("Running {0} {1}", fileName, arguments));
        ProcessStartInfo info = new ProcessStartInfo(fileName, arguments);
        info.UseShellExecute = false;
        info.CreateNoWindow = true;
        process = Process.Start(info);
        // WaitForExit returns false while the tool still runs after the timeout, and DoEvents
        // between waits repaints the form and lets btnStop_Click run on this thread.
        while (!process.WaitForExit(Constants.timeoutMsecEncode))
            Application.DoEvents();
        LogFile.Write(String.Format("{0} exited with {1}", fileName, process.ExitCode));
        // A tool killed by Stop counts as failed even when its exit code is 0.
        return !stopped && process.ExitCode == 0;
    }

    private void btnStop_Click(object sender, EventArgs e)
    {
        stopped = true;
        Helpers.KillProcess(process);
    }

    private void mnuWebsite_Click(object sender, EventArgs e)
    {
        Helpers.VisitOurWebsite(this);
    }

    private void mnuSupport_Click(object sender, EventArgs e)
    {
        Helpers.SupportEmail(this);
    }

    private void InitializeComponent()
    {
        this.menuStrip = new MenuStrip();
        this.mnuHelp = new ToolStripMenuItem();
        this.mnuWebsite = new ToolStripMenuItem();
        this.mnuSupport = new ToolStripMenuItem();
        this.lblInput = new Label();
        this.txtInput = new TextBox();
        this.btnBrowse = new Button();
        this.lblSpeed = new Label();
        this.numSpeed = new NumericUpDown();
        this.lblSampleRate = new Label();
        this.cmbSampleRate = new ComboBox();
        this.lblBitRate = new Label();
        this.cmbBitRate = new ComboBox();
        this.btnConvert = new Button();
        this.btnStop = new Button();
        this.lblStatus = new Label();
        this.menuStrip.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize) this.numSpeed).BeginInit();
        this.SuspendLayout();
        this.menuStrip.Items.Add(this.mnuHelp);
        this.menuStrip.Name = "menuStrip";
        this.mnuHelp.DropDownItems.Add(this.mnuWebsite);
        this.mnuHelp.DropDownItems.Add(this.mnuSupport);
        this.mnuHelp.Name = "mnuHelp";
        this.mnuHelp.Text = "&Help";
        this.mnuWebsite.Name = "mnuWebsite";
        this.mnuWebsite.Text = "&Visit our website";
        this.mnuWebsite.Click += new EventHandler(this.mnuWebsite_Click);
        this.mnuSupport.Name = "mnuSupport";
        this.mnuSupport.Text = "&Support e-mail";
        this.mnuSupport.Click += new EventHandler(this.mnuSupport_Click);
        this.lblInput.AutoSize = true;
        this.lblInput.Location = new Point(12, 39);
        this.lblInput.Name = "lblInput";
        this.lblInput.Text = "MP3 file:";
        this.txtInput.Location = new Point(120, 36);
        this.txtInput.Name = "txtInput";
        this.txtInput.Size = new Size(240, 20);
        this.txtInput.TabIndex = 0;
        this.btnBrowse.Location = new Point(366, 34);
        this.btnBrowse.Name = "btnBrowse";
        this.btnBrowse.Size = new Size(80, 25);
        this.btnBrowse.TabIndex = 1;
        this.btnBrowse.Text = "&Browse...";
        this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
        this.lblSpeed.AutoSize = true;
        this.lblSpeed.Location = new Point(12, 69);
        this.lblSpeed.Name = "lblSpeed";
        this.lblSpeed.Text = "Speed (%):";
        this.numSpeed.Location = new Point(120, 66);
        this.numSpeed.Minimum = Constants.minimumSpeed;
        this.numSpeed.Maximum = Constants.maximumSpeed;
        this.numSpeed.Value = 100;
        this.numSpeed.Name = "numSpeed";
        this.numSpeed.Size = new Size(80, 20);
        this.numSpeed.TabIndex = 2;
        this.lblSampleRate.AutoSize = true;
        this.lblSampleRate.Location = new Point(12, 99);
        this.lblSampleRate.Name = "lblSampleRate";
        this.lblSampleRate.Text = "Sample rate (Hz):";
        this.cmbSampleRate.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cmbSampleRate.Location = new Point(120, 96);
        this.cmbSampleRate.Name = "cmbSampleRate";
        this.cmbSampleRate.Size = new Size(80, 21);
        this.cmbSampleRate.TabIndex = 3;
        this.lblBitRate.AutoSize = true;
        this.lblBitRate.Location = new Point(12, 129);
        this.lblBitRate.Name = "lblBitRate";
        this.lblBitRate.Text = "Bit rate (kbps):";
        this.cmbBitRate.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cmbBitRate.Location = new Point(120, 126);
        this.cmbBitRate.Name = "cmbBitRate";
        this.cmbBitRate.Size = new Size(80, 21);
        this.cmbBitRate.TabIndex = 4;
        this.btnConvert.Location = new Point(260, 160);
        this.btnConvert.Name = "btnConvert";
        this.btnConvert.Size = new Size(90, 25);
        this.btnConvert.TabIndex = 5;
        this.btnConvert.Text = "&Convert";
        this.btnConvert.Click += new EventHandler(this.btnConvert_Click);
        this.btnStop.Enabled = false;
        this.btnStop.Location = new Point(356, 160);
        this.btnStop.Name = "btnStop";
        this.btnStop.Size = new Size(90, 25);
        this.btnStop.TabIndex = 6;
        this.btnStop.Text = "&Stop";
        this.btnStop.Click += new EventHandler(this.btnStop_Click);
        this.lblStatus.Location = new Point(12, 195);
        this.lblStatus.Name = "lblStatus";
        this.lblStatus.Size = new Size(434, 30);
        this.ClientSize = new Size(458, 230);
        this.Controls.Add(this.menuStrip);
        this.Controls.Add(this.lblInput);
        this.Controls.Add(this.txtInput);
        this.Controls.Add(this.btnBrowse);
        this.Controls.Add(this.lblSpeed);
        this.Controls.Add(this.numSpeed);
        this.Controls.Add(this.lblSampleRate);
        this.Controls.Add(this.cmbSampleRate);
        this.Controls.Add(this.lblBitRate);
        this.Controls.Add(this.cmbBitRate);
        this.Controls.Add(this.btnConvert);
        this.Controls.Add(this.btnStop);
        this.Controls.Add(this.lblStatus);
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.MainMenuStrip = this.menuStrip;
        this.MaximizeBox = false;
        this.Name = "fMain";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.menuStrip.ResumeLayout(false);
        this.menuStrip.PerformLayout();
        ((System.ComponentModel.ISupportInitialize) this.numSpeed).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
