using System;
using System.IO;

/// <summary>
/// The program's one log file, MP3SpeedChanger.log in the temp directory.
/// </summary>
static class LogFile
{
    private static string FileName
    {
        get { return Path.Combine(Path.GetTempPath(), "MP3SpeedChanger.log"); }
    }

    /// <summary>
    /// Appends a time-stamped line; never throws, as Main logs before the temp directory is sure to exist.
    /// </summary>
    public static void Write(string message)
    {
        try
        {
            File.AppendAllText(FileName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + message + Environment.NewLine);
        }
        catch (Exception)
        {
        }
    }

    public static string GetLog()
    {
        return File.Exists(FileName) ? File.ReadAllText(FileName) : "";
    }
}
