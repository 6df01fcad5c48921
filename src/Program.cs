using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using Plossum;
using Plossum.CommandLine;

static class Program
{
    /// <summary>
    /// Global variable with command line parameters.
    /// </summary>
    public static ProgramOptions options;
    
    /// <summary>
    /// Global variable with current directory.
    /// </summary>
    public static string initialDirectory;
 
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {   
        // named mutex marks the program as running
        Mutex mut = new Mutex(false, Constants.mutexName);

        // get directory and change current directory because of some rare CreateProcess() failures
        string exeDirectory = System.Reflection.Assembly.GetExecutingAssembly().Location;
        // Keeps everything before the last directory separator ("\\" on Windows, "/" under Mono),
        // so the exe's directory.
        exeDirectory = exeDirectory.Substring(0, exeDirectory.LastIndexOf(Path.DirectorySeparatorChar));
        // Read before SetCurrentDirectory below, otherwise the launch directory is lost and the
        // log would show the exe directory instead.
        Program.initialDirectory = Directory.GetCurrentDirectory();
        
        // if directory is not set, it will use current directory
        Directory.SetCurrentDirectory(exeDirectory);
        
        // Falls back to the exe directory only when the launch directory came back null or empty.
        if (String.IsNullOrEmpty(Program.initialDirectory))
        {
            Program.initialDirectory = exeDirectory;
        }
        
        try
        {
            // Registered before any logging so a failure in the startup steps below can reach the
            // error dialog.
            Application.ThreadException += new ThreadExceptionEventHandler(Program.OnThreadException);
            
            LogFile.Write(String.Format("=========================================================================="));
            LogFile.Write(String.Format("Log of {0}", Constants.productName));
            LogFile.Write(String.Format("Version: {0}", Constants.releaseVersion));
            LogFile.Write(String.Format("Build: {0}", Constants.releaseBuild));
            LogFile.Write(String.Format("Vendor: {0}", Constants.vendor));
            LogFile.Write(String.Format("Path: {0}", Assembly.GetExecutingAssembly().Location));
            LogFile.Write(String.Format("Command: {0}", Environment.CommandLine));
            LogFile.Write(String.Format("Current directory: {0}", Program.initialDirectory));
            LogFile.Write(String.Format("Windows version: {0}", Environment.OSVersion.ToString()));
            LogFile.Write(String.Format("TMP: {0}", Path.GetTempPath()));

            // The temp directory may be configured but absent; it is created up front, and a
            // failure to create it is rethrown.
            if (!Directory.Exists(Path.GetTempPath()))
            {
                LogFile.Write(String.Format("TMP does not exist, creating..."));
                try
                {
                    Directory.CreateDirectory(Path.GetTempPath());
                    LogFile.Write(String.Format("TMP created."));
                }
                catch (Exception)
                {
                    LogFile.Write(String.Format("Could not create TMP."));
                    // Rethrowing an IOException lands in the catch at the end of Main; other
                    // exception types are not caught there.
                    throw;
                }
            }
            
            // CheckFiles uses relative names, so it depends on the current directory having been
            // switched to the exe directory above.
            if (!CheckFiles())
            {
                LogFile.Write(String.Format("Some files are missing."));
                MessageBox.Show(
                    "Some files necessary for running this application are missing.\n"
                    + "Please download application again from " + Constants.websiteAddress,
                    Constants.productName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
    
            LogFile.Write(String.Format("Files are ok."));
            
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Program.options = new ProgramOptions();
            CommandLineParser parser = new CommandLineParser(Program.options);
            // An empty escape set means no character in an argument is treated as an escape.
            parser.SetEscapeCharacters(new char[0]);
            
            parser.Parse();
            
            // if /? or /help option displays usage and exits
            if (Program.options.showHelp)
            {
                MessageBox.Show(
                    parser.UsageInfo.GetOptionsAsString(100),
                    Constants.productName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // if parsing of command line failed shows error message, usage info and exits
            if (parser.HasErrors)
            {
                MessageBox.Show(
                    parser.UsageInfo.GetErrorsAsString(100)
                    + "   * For complete list of options please use \"-help\"\r\n",
                    Constants.productName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            bool isLicensed = MyRegistry.isUnlocked();
            
            if (!isLicensed)
            {
                // Called only on the unlocked-check failing, before the welcome form opens.
                MyRegistry.MakeSedling();
                NagForm welcome = new NagForm();
                Application.Run(welcome);
                // The product counts as unlocked for this run only when the welcome form closed
                // with OK.
                isLicensed = (welcome.DialogResult == DialogResult.OK);
            }

            if (isLicensed)
            {
                Application.Run(new fMain());
            }
            
            LogFile.Write(String.Format("Exiting now."));
        }
        catch (IOException ex)
        {
            // Routes startup I/O failures to the same error dialog used for unhandled UI
            // exceptions.
            Program.OnThreadException(null, new ThreadExceptionEventArgs(ex));
        }
        
        // keeps the mutex alive until the end
        GC.KeepAlive(mut);
        Application.Exit();
    }

    /// <summary>
    /// Checks if all files are present.
    /// </summary>    
    /// <returns>true if all necessary files are present, false otherwise</returns>
    private static bool CheckFiles()
    {
        LogFile.Write(String.Format("Checking for MP3SpeedChanger files."));

        // Names are relative to the current directory, which Main has set to the exe directory.
        if (!File.Exists("ffmpeg.bin"))
            return false;
        if (!File.Exists("soundstretch.bin"))
            return false;
        if (!File.Exists("C5.dll"))
            return false;
        if (!File.Exists("Plossum.dll"))
            return false;
        
        return true;
    }

    /// <summary>
    /// Shows "Oops! error" if exception was thrown.
    /// </summary>
    /// <param name="sender">sender info</param>
    /// <param name="e">Details of exception</param>
    public static void OnThreadException(object sender, ThreadExceptionEventArgs e)
    {
        LogFile.Write(String.Format("Unhandled exception, OnThreadException()"));

        fError error = new fError(e.Exception);
        error.ShowDialog();
        
        // Closes the message loops after the error dialog instead of continuing in an unknown
        // state.
        Application.Exit();
    }
}
