/*
 * Checks Helpers' utilities by their results: time text, a free output name, combo selection,
 * report contents and string splitting.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class HelpersTests
{
    [Fact]
    public void TimeSpanToStringShowsHoursOnlyWhenThereAreAny()
    {
        // Under an hour the text is minutes:seconds with padded seconds; from an hour up, hours
        // lead and minutes are padded too.
        Assert.Equal("2:05", Helpers.TimeSpanToString(new TimeSpan(0, 2, 5)));
        Assert.Equal("1:02:05", Helpers.TimeSpanToString(new TimeSpan(1, 2, 5)));
    }

    [Fact]
    public void MoveToUniqueFilenameKeepsAFreeNameAndNumbersATakenOne()
    {
        // A fresh random folder under the temp directory, deleted with all its contents in
        // finally.
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        string song = Path.Combine(folder, "song.mp3");
        Directory.CreateDirectory(folder);
        try
        {
            // A free name comes back unchanged; with song.mp3 and song (1).mp3 taken, the next
            // number is 2.
            Assert.Equal(song, Helpers.MoveToUniqueFilename(song));
            File.WriteAllText(song, "");
            File.WriteAllText(Path.Combine(folder, "song (1).mp3"), "");
            Assert.Equal(Path.Combine(folder, "song (2).mp3"), Helpers.MoveToUniqueFilename(song));
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void SelectInComboSelectsAListedValueAndClearsForAnother()
    {
        ComboBox combo = new ComboBox();
        combo.Items.AddRange(Helpers.IntToObjectArray(Constants.bitRates));
        // Items are ints, so SelectedItem equals 128; selecting a value that is not listed, here
        // 100, clears the selection.
        Helpers.SelectInCombo(combo, 128);
        Assert.Equal(128, combo.SelectedItem);
        Helpers.SelectInCombo(combo, 100);
        Assert.Null(combo.SelectedItem);
    }
}

public class ReportTests
{
    [Fact]
    public void ReportCarriesTheExceptionAndTheLogOnlyWhenAsked()
    {
        // The report reads the shared log file, so this line is written first; the call without an
        // exception text must carry none.
        LogFile.Write("a line for the report");
        string withLog = Helpers.GenerateReport("user@example.com", "what I did", true, "System.IO.IOException: boom");
        Assert.Contains("Email: user@example.com", withLog);
        Assert.Contains("what I did", withLog);
        Assert.Contains("System.IO.IOException: boom", withLog);
        Assert.Contains("a line for the report", withLog);

        string withoutLog = Helpers.GenerateReport("user@example.com", "what I did", false);
        Assert.Contains("Log not included", withoutLog);
        Assert.DoesNotContain("a line for the report", withoutLog);
        Assert.DoesNotContain("Exception:", withoutLog);
    }

    [Fact]
    public void SplitStringsCutsLongTextIntoPieces()
    {
        Assert.Equal(new[] { "abc", "def", "g" }, Helpers.SplitStrings("abcdefg", 3));
    }
}
