/*
 * Collects the release details, web and registry locations, speed limits and audio option lists in
 * one static class. The helpers and the startup code read these values for report headers, message
 * box captions, browser fallbacks and the named mutex. The members are compile-time constants,
 * apart from Strings and the two arrays, which are static fields.
 */
using System.ComponentModel;

static class Constants
{
    // public release information
    public const string releaseVersion = "3.01";
    public const string releaseBuild = "19";
    public const string copyrightYear = "2013";
    public const string productName = "MP3 Speed Changer";
    /// <summary>
    /// Program.Main creates a named mutex with this name and keeps it alive until it exits.
    /// </summary>
    public const string mutexName = "MP3SpeedChanger";
    
    // company information
    public const string companyName = "AlvaTro Software";
    public const string vendor = "GARNOVO";
    public const string licensedTo = null;
    
    // website
    public const string websiteAddress = "http://www.alvatro.example";
    /// <summary>
    /// BuyOnline launches this address and shows the plain one below only if the launch fails.
    /// </summary>
    public const string buyOnlineSiteWithUTM = "http://www.alvatro.example/order.html?product=mp3-speed-changer";
    public const string buyOnlineSite = "http://www.alvatro.example/order.html";
    public const string supportEmailAdress = "support@alvatro.example";

    // registry path
    public const string registryPath = "Software\\AlvaTroSoftware\\MP3SpeedChanger";
    public const int timeoutMsecEncode = 30;
    
    // http post
    public const string updateAddress = "http://www.alvatro.example/update/m3sc/19";
    public const string errorReportAddress = "http://www.alvatro.example/error-report/m3sc";
    public const string feedbackReportAddress = "http://www.alvatro.example/feedback-report/m3sc";
    
    // encoding
    public const decimal minimumSpeed = 5;
    public const decimal maximumSpeed = 400;
    public const int minSpeedSlider = -30;
    public const int formSpeedMax = 30;
    public const int maxSpeedSlider = 3600;
    
    /// <summary>
    /// Starts as null and nothing in this class assigns it, so code that reads it must allow for
    /// null.
    /// </summary>
    public static ComponentResourceManager Strings = null;

    // frequencies and bit rates
    public static int[] frequencies = {8000, 11025, 12000, 16000, 22050, 24000, 32000, 44100, 48000};
    public static int[] bitRates = {8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320};
}
