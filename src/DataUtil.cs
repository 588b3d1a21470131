/*
 * Keeps string key–value pairs in an in-memory table and mirrors the whole table into one
 * PlayerPrefs entry, as JSON that is Rijndael-encrypted and Base64-encoded. Load has to run before
 * any Set call, because the setters use the table without creating it. Each set rewrites and saves
 * the entire table. Ints, floats and bools are stored as strings and parsed back on read, falling
 * back when parsing fails. A loaded save is tied to the device through a stored identifier.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using System;

//2013-08-23 DataUtil
public class DataUtil
{

    const string dataKey = "data";

    /// <summary>
    /// Null until Load runs; while it is null, GetString returns an empty string.
    /// </summary>
    static Hashtable table;

    /// <summary>
    /// Inserts or overwrites, then saves at once, so every call costs a full serialize, encrypt and
    /// PlayerPrefs.Save.
    /// </summary>
    public static void SetString(string name, string val)
    {

        if (table.ContainsKey(name))
        {
            table[name] = val;
        }
        else
        {
            table.Add(name, val);
        }
        Save();
    }

    /// <summary>
    /// A missing key and an unloaded table both give an empty string. GetInt turns that into 0 and
    /// GetFloat into its default.
    /// </summary>
    public static string GetString(string name)
    {
        if (table == null)
        {
            return string.Empty;
        }
        if (table.ContainsKey(name))
        {
            return (string)table[name];
        }

        return string.Empty;
    }

    public static void SetInt(string name, int val)
    {
        SetString(name, string.Empty + val);
    }

    public static int GetInt(string name)
    {
        var input = GetString(name);
        int val;
        if (int.TryParse(input, out val))
        {
            return val;
        }
        return 0;
    }

    public static void SetFloat(string name, float val)
    {
        SetString(name, string.Empty + val);
    }

    public static float GetFloat(string name, float def)
    {
        var input = GetString(name);
        float val;
        if (float.TryParse(input, out val))
        {
            return val;
        }
        return def;
    }

    public static void SetBool(string name, bool val)
    {
        SetInt(name, val ? 1 : 0);
    }

    /// <summary>
    /// Any stored nonzero integer reads true; a missing or non-numeric value parses to 0 and reads
    /// false.
    /// </summary>
    public static bool GetBool(string name)
    {
        var val = GetInt(name);

        return val == 0 ? false : true;
    }

    /// <summary>
    /// Three outcomes. With no saved entry, the table starts empty. If the entry decrypts to null
    /// or empty, it is deleted and the table also starts empty. Otherwise the JSON is parsed and
    /// checked against the device identifier.
    /// </summary>
    public static void Load()
    {

        if (PlayerPrefs.HasKey(dataKey))
        {
            var tString = Decrypt(PlayerPrefs.GetString(dataKey));

            if (!string.IsNullOrEmpty(tString))
            {
                table = MiniJsonExtensions.hashtableFromJson(tString);

                //add 设备相关，不同设备之间存档不互通写了代码机制，让存档不能互通即可
                //在存档数据中加入设备ID。读取时检测设备ID，如不一样，则相当于没有存档。
                var deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;

                // Substitutes a fixed string so the comparison below always has a value to store
                // and match.
                if (string.IsNullOrEmpty(deviceUniqueIdentifier))
                {
                    deviceUniqueIdentifier = "datadata";
                }

                WDebug.WLog("device uniqueIdentifier = " + deviceUniqueIdentifier);

                // A save from another device carries a different identifier and is wiped through
                // ClearData. A table without the entry gets the current identifier added in memory
                // only; it reaches storage on the next Save.
                if (table.ContainsKey("secret key"))
                {
                    if ((string)table["secret key"] != deviceUniqueIdentifier)
                    {
                        ClearData();
                    }
                }
                else
                {
                    table.Add("secret key", deviceUniqueIdentifier);
                }

                return;
            }
            else
            {
                PlayerPrefs.DeleteKey(dataKey);
            }
        }

        table = new Hashtable();


    }

    /// <summary>
    /// PlayerPrefs.Save writes to disk now rather than waiting for the application to quit.
    /// </summary>
    public static void Save()
    {
        var json = MiniJsonExtensions.toJson(table);
        var encrypt = Encrypt(json);
        PlayerPrefs.SetString(dataKey, encrypt);
        PlayerPrefs.Save();
    }

    public static void ClearData()
    {
        table.Clear();

        Save();
    }

    /// <summary>
    /// Encrypt and Decrypt build the same Rijndael setup (UTF-8 key, CBC, PKCS7), so Decrypt
    /// reverses Encrypt. Base64 makes the ciphertext fit a PlayerPrefs string.
    /// </summary>
    static string Encrypt(string toE)
    {

        var key = Encoding.UTF8.GetBytes("SAVE_DATA_KEY_PLACEHOLDER_32BYTE");

        var rDel = new RijndaelManaged();
        rDel.Key = key;
        rDel.Mode = CipherMode.CBC;
        rDel.Padding = PaddingMode.PKCS7;
        rDel.IV = new byte[16]; // the same IV on both sides, so a save reads back on the next start

        ICryptoTransform cTransform = rDel.CreateEncryptor();
        var toEncryptArray = Encoding.UTF8.GetBytes(toE);

        var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

        return Convert.ToBase64String(resultArray, 0, resultArray.Length);

    }

    static string Decrypt(string toD)
    {
        var key = Encoding.UTF8.GetBytes("SAVE_DATA_KEY_PLACEHOLDER_32BYTE");

        var rDel = new RijndaelManaged();
        rDel.Key = key;
        rDel.Mode = CipherMode.CBC;
        rDel.Padding = PaddingMode.PKCS7;
        rDel.IV = new byte[16]; // the same IV on both sides, so a save reads back on the next start

        ICryptoTransform cTransform = rDel.CreateDecryptor();
        var toEncryptArray = Convert.FromBase64String(toD);

        // Corrupted data or a different key can make the padding check throw. The failure is
        // logged and null is returned, which Load treats as no save and deletes.
        try
        {
            var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            return Encoding.UTF8.GetString(resultArray);
        }
        catch (System.Exception e)
        {
            WDebug.WLog("Decrypt data failed, reset data. " + e.Message);
            return null;
        }
    }
}
