/*
 * An xUnit test drives the fMain form end to end. It makes a four-second 440 Hz tone with
 * ffmpeg.bin in a fresh temp folder, fills in the form's input, speed, sample-rate and bit-rate
 * controls, and clicks Convert. It then checks the file "tone (1).mp3" beside the input with
 * ffprobe.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Xunit;

// The forms share one WinForms driver under Mono: run the tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class fMainTests : IDisposable
{
    /// <summary>
    /// A random name gives each test instance its own folder; Dispose deletes it and its contents.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public fMainTests()
    {
        Directory.CreateDirectory(folder);
        // Main runs the tools from the exe's directory; the build puts them beside the tests too.
        Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// Standard output is read to the end before WaitForExit, so a full pipe cannot block the child
    /// process; standard error is not captured.
    /// </summary>
    private static string Run(string fileName, string arguments)
    {
        ProcessStartInfo info = new ProcessStartInfo(fileName, arguments);
        info.UseShellExecute = false;
        info.RedirectStandardOutput = true;
        using (Process process = Process.Start(info))
        {
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }

    /// <summary>
    /// Searches nested controls too and takes the first match; a missing name throws.
    /// </summary>
    private static T Find<T>(Form form, string name) where T : Control
    {
        return (T)form.Controls.Find(name, true)[0];
    }

    [Fact]
    public void ConvertDoublesTheSpeedAtTheChosenRates()
    {
        string input = Path.Combine(folder, "tone.mp3");
        Run("ffmpeg.bin", "-nostdin -v error -f lavfi -i sine=frequency=440:duration=4 \"" + input + "\"");

        using (fMain form = new fMain())
        {
            // Showing the form lets PerformClick fire, since it only clicks a control that can be
            // selected.
            form.Show();
            Find<TextBox>(form, "txtInput").Text = input;
            Find<NumericUpDown>(form, "numSpeed").Value = 200;
            Helpers.SelectInCombo(Find<ComboBox>(form, "cmbSampleRate"), 22050);
            Helpers.SelectInCombo(Find<ComboBox>(form, "cmbBitRate"), 64);
            Find<Button>(form, "btnConvert").PerformClick();
            Assert.StartsWith("Saved", Find<Label>(form, "lblStatus").Text);
        }

        // The output lines are expected as sample rate, then duration, then bit rate; 4 s at 200%
        // gives about 2 s, and 64 kbit/s gives about 64000.
        string[] probe = Run("ffprobe", "-v error -show_entries format=duration,bit_rate:stream=sample_rate -of default=nw=1:nk=1 \""
            + Path.Combine(folder, "tone (1).mp3") + "\"").Split('\n');
        Assert.Equal("22050", probe[0]);
        Assert.InRange(double.Parse(probe[1], CultureInfo.InvariantCulture), 1.8, 2.2);
        Assert.InRange(int.Parse(probe[2]), 60000, 68000);
        // No temporary wav files matching this pattern may be left in the temp directory.
        Assert.Empty(Directory.GetFiles(Path.GetTempPath(), "MP3SpeedChanger.*.wav"));
    }
}
