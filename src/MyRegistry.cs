using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

/// <summary>
/// The program's settings under HKEY_CURRENT_USER\Constants.registryPath: trial start and licence.
/// </summary>
static class MyRegistry
{
    public const string trialStartName = "TrialStart";
    public const string dateFormat = "yyyy-MM-dd";

    /// <summary>
    /// The vendor's public key; an unlock key is its RSA signature (SHA-256, base64) of the name.
    /// </summary>
    private const string publicKey = "<RSAKeyValue><Modulus>xnYfVb+NGINOlevDgpi18wwn/Vzu3hl8ZoVGZeTqw6no/nizwCqjBBQBkwH5P86lw6JpIfnhDD8ekNgbEBW18hJmGvofxJPCYJGp5dRVIdt8A70waaDYbA8ZuBA+tjIqXaf7thzi6EF+cEtHb4nyNUcSg1GgZXZG2mODUlQPc//SvK+HcuR6f3H62NO2oPpaWz4H9jd9HF4HNgnChE82H7rsSS4DsB8ni3GTCMpELV97gjoedlP6sX0RMIrC4aFpnQQJ3vHJVXGug9Km5NUTu1Bvzyqup5562qiiVIItiVHhQOjLvHysCSbci0BphA1dVPXsO9zpBvbPsa/cEPGFoQ==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

    public static string GetValue(string name)
    {
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Constants.registryPath))
        {
            return key == null ? null : key.GetValue(name) as string;
        }
    }

    public static void SetValue(string name, string value)
    {
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Constants.registryPath))
        {
            key.SetValue(name, value);
        }
    }

    /// <summary>
    /// Stores today as the trial start when no start is stored yet.
    /// </summary>
    public static void MakeSedling()
    {
        if (GetValue(trialStartName) == null)
            SetValue(trialStartName, DateTime.Today.ToString(dateFormat, CultureInfo.InvariantCulture));
    }

    public static bool isUnlocked()
    {
        return IsValidKey(GetValue("Name"), GetValue("Key"));
    }

    public static bool IsValidKey(string name, string unlockKey)
    {
        try
        {
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(publicKey);
                return rsa.VerifyData(Encoding.UTF8.GetBytes(name), "SHA256", Convert.FromBase64String(unlockKey));
            }
        }
        catch (Exception)
        {
            // no name or key, or a key that is not base64
            return false;
        }
    }
}
