/*
 * Wraps PlayerPrefs so each stored value gets a companion entry, keyed by "_" plus its key, that
 * holds a SHA-1 hex digest of version, value and salt. Setters write the value and then its
 * digest. Getters return the default when the key is absent and the stored value when the digest
 * matches; otherwise they return 0 or null. DeleteKey, DeleteAll, HasKey and Save pass straight
 * through to PlayerPrefs.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

public static class SPPrefs
{
    private static string s_salt = @"YOUR_PREFS_CHECKSUM_SALT";
    /// <summary>
    /// This is part of the hashed text, so changing it makes every existing digest mismatch, and
    /// the getters then return 0 or null.
    /// </summary>
    private static string s_version = @"v1.0.3";

    private static bool Check(string key, string val)
    {
        string verify = PlayerPrefs.GetString("_" + key);
        if (verify == null)
        {
            return false;
        }

        UTF8Encoding utf8 = new UTF8Encoding();
        byte[] encodedBytes = utf8.GetBytes(s_version + val + s_salt);
        SHA1 sha1 = new SHA1CryptoServiceProvider();
        byte[] hashBytes = sha1.ComputeHash(encodedBytes);
        // BitConverter gives dashed uppercase pairs such as "0A-1F"; removing the dashes and
        // lowering the case gives the 40-character form that CreateS stores and this must match
        // exactly.
        string checksum = BitConverter.ToString(hashBytes).Replace("-", string.Empty).ToLower();


        if (checksum == verify)
        {
            return true;
        }

        return false;
    }

    private static void CreateS(string key, string val)
    {
        string checksumKey = "_" + key;

        // A null value can only arrive via SetString; it removes the digest entry instead of
        // hashing.
        if (val == null)
        {
            PlayerPrefs.DeleteKey(checksumKey);
            return;
        }

        UTF8Encoding utf8 = new UTF8Encoding();
        byte[] encodedBytes = utf8.GetBytes(s_version + val + s_salt);
        SHA1 sha1 = new SHA1CryptoServiceProvider();
        byte[] hashBytes = sha1.ComputeHash(encodedBytes);
        string checksum = BitConverter.ToString(hashBytes).Replace("-", string.Empty).ToLower();


        PlayerPrefs.SetString(checksumKey, checksum);
    }

    public static float GetFloat(string key)
    {
        return GetFloat(key, 0f);
    }

    public static float GetFloat(string key, float defaultValue)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return defaultValue;
        }

        float val = PlayerPrefs.GetFloat(key);
        // The value's ToString text is hashed, so it must format the same way as when SetFloat
        // stored it for the check to pass.
        if (SPPrefs.Check(key, val.ToString()))
        {
            return val;
        }

        // A failed check yields 0, not defaultValue, so a missing key and a mismatched key can
        // return different results.
        return 0f;
    }

    public static int GetInt(string key)
    {
        return GetInt(key, 0);
    }

    public static int GetInt(string key, int defaultValue)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return defaultValue;
        }

        int val = PlayerPrefs.GetInt(key);
        if (SPPrefs.Check(key, val.ToString()))
        {
            return val;
        }

        return 0;
    }

    public static string GetString(string key)
    {
        return GetString(key, null);
    }

    public static string GetString(string key, string defaultValue)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return defaultValue;
        }

        string val = PlayerPrefs.GetString(key);
        if (SPPrefs.Check(key, val))
        {
            return val;
        }

        return null;
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
        // The digest is built from the same ToString text that GetFloat hashes when reading.
        CreateS(key, value.ToString());
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        CreateS(key, value.ToString());
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        CreateS(key, value);
    }

    public static void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }
}
