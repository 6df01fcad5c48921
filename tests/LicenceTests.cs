/*
 * Drives the trial reminder, MakeSedling, Trial.GetDaysLeft and the unlock check against the
 * current user's real registry key, setting the stored trial start to a chosen number of days ago.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

// The trial reminder and the unlock check; the registry values they use are put back afterwards.
public class LicenceTests : IDisposable
{
    private readonly string[] names = { MyRegistry.trialStartName, "Name", "Key" };
    private readonly string[] saved;

    public LicenceTests()
    {
        // A value absent before the test is saved as null, which Store turns back into a deletion.
        saved = Array.ConvertAll(names, MyRegistry.GetValue);
    }

    public void Dispose()
    {
        for (int i = 0; i < names.Length; i++)
            Store(names[i], saved[i]);
    }

    private static void Store(string name, string value)
    {
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Constants.registryPath))
        {
            // Passing false makes deleting an already missing value do nothing.
            if (value == null)
                key.DeleteValue(name, false);
            else
                key.SetValue(name, value);
        }
    }

    private static string DaysAgo(int days)
    {
        // Uses the same format and culture as MyRegistry, so Trial.GetDaysLeft can parse it; 10
        // gives the date ten days before today.
        return DateTime.Today.AddDays(-days).ToString(MyRegistry.dateFormat, CultureInfo.InvariantCulture);
    }

    [Fact]
    public void FirstStartRecordsTrialAndContinueLetsTheUserIn()
    {
        Store(MyRegistry.trialStartName, null);
        MyRegistry.MakeSedling();
        Assert.Equal(DaysAgo(0), MyRegistry.GetValue(MyRegistry.trialStartName));

        using (NagForm form = new NagForm())
        {
            // A start of today leaves 30 - 0 = 30 days, in both the title and the label.
            Assert.Equal("MP3 Speed Changer - Trial - 30 days left", form.Text);
            Assert.Equal("30 days left", form.Controls.Find("lblDaysLeft", true)[0].Text);
            form.Show();
            ((Button)form.Controls.Find("btnContinue", true)[0]).PerformClick();
            Assert.Equal(DialogResult.OK, form.DialogResult);
        }
    }

    [Fact]
    public void MakeSedlingKeepsAStoredStart()
    {
        Store(MyRegistry.trialStartName, DaysAgo(10));
        MyRegistry.MakeSedling();
        // The stored start from ten days back is kept, so 30 - 10 leaves 20.
        Assert.Equal(20, Trial.GetDaysLeft());
    }

    /// <summary>
    /// Day 30 is the last usable day with 0 left; day 31 gives -1, an unreadable start also gives
    /// -1, and both must show EXPIRED with Continue disabled.
    /// </summary>
    [Theory]
    [InlineData(30, "0 days left", true)]
    [InlineData(31, "EXPIRED", false)]
    [InlineData(-1, "EXPIRED", false)]
    public void ReminderCountsDownAndExpires(int daysAgo, string daysLeftText, bool canContinue)
    {
        // -1 stands for a start that can't be read
        Store(MyRegistry.trialStartName, daysAgo < 0 ? "never" : DaysAgo(daysAgo));
        using (NagForm form = new NagForm())
        {
            Assert.Equal(daysLeftText, form.Controls.Find("lblDaysLeft", true)[0].Text);
            Assert.Equal(canContinue, form.Controls.Find("btnContinue", true)[0].Enabled);
            Assert.Equal(canContinue, !form.Text.EndsWith("TRIAL HAS EXPIRED"));
        }
    }

    [Fact]
    public void MadeUpOrEmptyKeyIsRefused()
    {
        Store("Name", "A User");
        Store("Key", Convert.ToBase64String(new byte[256]));
        // Each key here must be refused, whether verification fails or IsValidKey catches an
        // exception.
        Assert.False(MyRegistry.isUnlocked());
        Assert.False(MyRegistry.IsValidKey("A User", ""));
        Assert.False(MyRegistry.IsValidKey("A User", "not base64"));
    }
}
