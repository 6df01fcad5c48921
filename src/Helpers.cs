/*
 * Small static utilities for time formatting, string splitting, picking free file names, retrying
 * deletes, launching browsers or mail clients, filling combo boxes and sending reports.
 * GenerateReport assembles a plain-text report, and SendReportWithPOST splits and escapes text
 * through SplitStrings and URL-escaping, posts it and shows the outcome in a message box owned by
 * the given form. Most file and process helpers log each step through LogFile. Failures in the UI
 * helpers are turned into message boxes rather than passed to the caller.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Net;

static class Helpers
{
    //=============================================================================
    // Formats given TimeSpan object to string as h:mm:ss (if h > 0) or m:ss (h == 0)
    //=============================================================================
    public static string TimeSpanToString(TimeSpan time)
    {
        string formatedTime = "";
        
        // get number of whole hours
        int hours = (int)time.TotalHours;
        
        // only if there is at least an hour append number of hours and 2-digit minutes
        if (0 < hours) {
            formatedTime += hours.ToString() + ":";
            formatedTime += time.Minutes.ToString("D2") + ":";
        }
        // if only minutes, only one-digit minutes
        else {
            // Below one hour the minutes are not padded: 65 seconds becomes "1:05" and 5 seconds
            // becomes "0:05".
            formatedTime += time.Minutes.ToString() + ":";
        }

        formatedTime += time.Seconds.ToString("D2");
        
        return formatedTime;
    }

    //=================================================
    // Returns string with first letter uppercased
    //=================================================
    public static string MakeFirstLetterUpper(string str)
    {
        // An empty string makes Substring throw ArgumentOutOfRangeException, and a null string
        // throws NullReferenceException.
        string firstLetter = str.Substring(0, 1);
        // ToUpper uses the current culture's casing rules.
        return firstLetter.ToUpper() + str.Remove(0, 1);
    }

    //============================================================================
    // Moves file to new unique filename of the form ", (n)" if file already exist
    // where n is first available number
    //============================================================================
    public static string MoveToUniqueFilename(string filename)
    {
        LogFile.Write(String.Format("Asserting \"{0}\".", filename));

        // Nothing is moved on disk; the method only returns a name that no existing file uses, and
        // an unused name comes back unchanged.
        if (!File.Exists(filename))
        {
            LogFile.Write(String.Format("Not existing."));
            LogFile.Write(String.Format("Finished asserting \"{0}\".", filename));
            return filename;
        }

        LogFile.Write(String.Format("Existing."));

        string newFilename;
            
        // n is number between 1 and 999
        for (int n = 1; n <= 999; n++)
        {
            // generate new temporary filename
            newFilename = Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename));
            // A name with no base part, such as ".mp3", gets no space and becomes "(1).mp3", while
            // "song.mp3" becomes "song (1).mp3", then "song (2).mp3" and so on.
            if (Path.GetFileNameWithoutExtension(filename) != "")
                newFilename += " ";
            // The number is not zero-padded, so the candidates run "(9)" and then "(10)".
            newFilename += "(" + n + ")" + Path.GetExtension(filename);
            LogFile.Write(String.Format("Trying \"{0}\".", newFilename));
            
            // if file does not exist return newFilename
            if (!File.Exists(newFilename))
            {
                LogFile.Write(String.Format("Not existing."));
                LogFile.Write(String.Format("Finished asserting \"{0}\".", filename));
                return newFilename;
            }
        }
        
        LogFile.Write(String.Format("Could not found unique filename."));
        LogFile.Write(String.Format("Finished asserting \"{0}\".", filename));
        // This is reached only when the original name and all 999 numbered candidates already
        // exist.
        throw new IOException("Unique filename not found");
    }

    //======================================================
    // Tries to delete file. 20x tries with 500ms delay.
    //======================================================
    public static void DeleteFile(string filename)
    {
        LogFile.Write(String.Format("Deleting file \"{0}\"", filename));
        
        //in case worker process is still holding file
        for (int i = 0; i < 20; i++)
        {
            try
            {
                LogFile.Write(String.Format("Tried {0} times", i));
                File.Delete(filename);
                LogFile.Write(String.Format("File deleted"));
                LogFile.Write(String.Format("Deleting file \"{0}\"", filename));
            }
            catch (IOException)
            {
                LogFile.Write(String.Format("File could not be deleted."));
                System.Threading.Thread.Sleep(500);
                continue;
            }
            // This is reached only after File.Delete returned normally, because the catch block
            // continues the loop past it.
            return;
        }

        // If all attempts fail, the method returns without throwing, so a caller cannot tell that
        // the file is still there.
        LogFile.Write(String.Format("Deleting file \"{0}\"", filename));
    }

    //========================================
    // Kills process and releases resources.
    //========================================
    public static void KillProcess(System.Diagnostics.Process process)
    {
        LogFile.Write(String.Format("Killing process:"));
        try
        {
            // Any exception, for example when the process has already exited, is logged and
            // swallowed, so the caller always continues.
            process.Kill();
            LogFile.Write(String.Format("Process killed"));
        }
        catch (Exception ex)
        {
            LogFile.Write(String.Format("Error when killing process: \"{0}\"", ex));
            LogFile.Write(String.Format("Process termination not possible"));
        }
    }

    //=====================================
    // Opens order page of web shop in web browser.
    //=====================================
    public static void BuyOnline(Form window)
    {
        // The tagged address is launched, and the plain address is only shown to the user if the
        // launch fails.
        OpenWebsite(window, Constants.buyOnlineSiteWithUTM, Constants.buyOnlineSite);
    }

    public static void OpenWebsite(Form window, string website)
    {
        // With one address, the same string is both launched and shown as the fallback.
        OpenWebsite(window, website, website);
    }

    public static void OpenWebsite(Form window, string websiteWithUTM, string website)
    {
        try
        {
            // Starting a URL goes through the shell's default handler. Any failure is replaced by
            // a message box owned by window, so nothing propagates.
            Process.Start(websiteWithUTM);
        }
        catch (Exception)
        {
            MessageBox.Show(window,
                "Website could not be opened. Please copy this adress to your browser manually: " + website,
                Constants.productName, MessageBoxButtons.OK, MessageBoxIcon.Stop
            );
        }
    }
    
    //======================================================
    // Opens main website in web browser.
    //======================================================
    public static void VisitOurWebsite(Form window)
    {
        OpenWebsite(window, Constants.websiteAddress);
    }

    //======================================================
    // Opens e-mail client and directs e-mail to support
    //======================================================
    public static void SupportEmail(Form window)
    {
        try
        {
            // The mailto: scheme makes the shell open the default mail client addressed to
            // support.
            Process.Start("mailto:" + Constants.supportEmailAdress);
        }
        catch (Exception)
        {
            MessageBox.Show(window,
                "E-mail client could not be opened. Please open your e-mail client and use this adress: " + Constants.supportEmailAdress,
                Constants.productName, MessageBoxButtons.OK, MessageBoxIcon.Stop
            );
        }
    }
    
    //================================================
    // Splits string to list of strings with max lenght
    //================================================
    public static string[] SplitStrings(string str, int splitLen)
    {
        List<string> strings = new List<string>();
        
        // Each pass cuts off min(length, splitLen) characters, so a 70000-character string with
        // 32766 gives pieces of 32766, 32766 and 4468. An empty string gives an empty array.
        // splitLen must be positive, because with zero the loop never shortens str.
        while (0 < str.Length)
        {
            strings.Add(str.Substring(0, (str.Length < splitLen) ? str.Length : splitLen));
            str = str.Substring((str.Length < splitLen) ? str.Length : splitLen);
        }
        
        return strings.ToArray();
    }

    //============================================================
    // Returns array suitable for ComboBox from array of integers
    //============================================================
    public static object[] IntToObjectArray(int[] array)
    {
        // A null array gives a null result rather than an empty one.
        if (null == array)
            return null;
            
        object[] objectArray = new object[array.Length];
        // CopyTo boxes each int into its own object element.
        array.CopyTo(objectArray, 0);
        return objectArray;
    }
    
    //============================================================
    // Selects item with given value in ComboBox, clears otherwise
    //============================================================
    public static void SelectInCombo(ComboBox combo, int value)
    {
        // IndexOf compares with Equals, so only boxed ints with the same value match; a string
        // item "128" would not match 128, and a miss clears the selection.
        int index = combo.Items.IndexOf(value);
        if (index == -1)
            combo.SelectedItem = null;
        else
            combo.SelectedItem = combo.Items[index];
    }

    //========================================
    // Reports bug using HTTP POST
    //========================================
    public static bool SendReportWithPOST(Form window, string reportType, string text, string address)
    {
        try
        {
            ASCIIEncoding encoding = new ASCIIEncoding();

            // Each EscapeDataString call gets at most 32766 characters, and the escaped pieces are
            // appended in order to the single data field.
            string[] strings = Helpers.SplitStrings(text, 32766);
            string postData = "data=";

            foreach (string str in strings)
            {
                postData += Uri.EscapeDataString(str);
            }
            
            // After escaping, the body holds only ASCII characters, so ASCII encoding loses
            // nothing and ContentLength equals the character count.
            byte[] data = encoding.GetBytes(postData);
    
            WebRequest request = WebRequest.Create(address);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = data.Length;
            
            using (Stream stream = request.GetRequestStream())
                stream.Write(data, 0, data.Length);
            
            string responseFromServer;
            using (WebResponse response = request.GetResponse())
            {
                Stream responseStream = response.GetResponseStream();
                StreamReader responseReader = new StreamReader(responseStream);
    
                responseFromServer = responseReader.ReadToEnd();
            }
            
            // Only the exact body "OK" counts as success; any other reply, even "OK" followed by a
            // newline, falls through to the failure message and false.
            if (responseFromServer == "OK")
            {
                MessageBox.Show(window, Helpers.MakeFirstLetterUpper(reportType) + " was sent. Thank you.",
                    Constants.productName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }

            MessageBox.Show(window, "Sending " + reportType + " failed.", Constants.productName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }
        catch (WebException)
        {
            MessageBox.Show(window, "Sending " + reportType + " failed. Check your internet connection.", Constants.productName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }
        catch (Exception)
        {
            MessageBox.Show(window, "Sending " + reportType + " failed.", Constants.productName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }
        
        return false;
    }

    //========================================
    // Generates error report.
    //========================================
    public static string GenerateReport(string address, string text, bool includeLog)
    {
        // Passing a null exception leaves the exception section out of the report.
        return GenerateReport(address, text, includeLog, null);
    }

    //========================================
    // Generates error report.
    //========================================
    public static string GenerateReport(string address, string text, bool includeLog, string exception)
    {
        string report = "";
        
        try
        {
            // header
            report += "Product: " + Constants.productName + " " + Constants.releaseVersion + Environment.NewLine;
            report += "Email: " + address + Environment.NewLine;
            report += "Text:" + Environment.NewLine;
            report += text + Environment.NewLine + Environment.NewLine;
            
            // exception
            if (exception != null)
            {
                report += "Exception:" + Environment.NewLine;
                report += ": " + exception + Environment.NewLine + Environment.NewLine;
            }

            if (includeLog)
            {
                // Program.Main sets the current directory to the executable's folder, so unless it
                // has changed since, this reports that folder rather than
                // Program.initialDirectory.
                report += "Current dir: " + Directory.GetCurrentDirectory() + Environment.NewLine;
                report += "Log:" + Environment.NewLine + LogFile.GetLog() + Environment.NewLine + Environment.NewLine;
            }
            else
            {
                report += "Log not included" + Environment.NewLine;
            }
        }
        catch (Exception ex) {
            report += "Error while generating report:" + Environment.NewLine;
            report += " " + ex.ToString() + Environment.NewLine + Environment.NewLine;
        }

        return report;
    }
}
