/*
 * Provides file helpers for locally stored assets: deleting a file, overwriting a file with text
 * or bytes, writing an asset after removing any old copy, turning MD5 digests into hex strings,
 * and loading the local resource version list. WriteLocalAsset chains DeleteAsset and WriteFile.
 * GetLocalRes reads localRes.xml under Config's persistent path and hands its UTF-8 text to
 * Config.ParserResVersionList.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class AssetFileUtils
{
    /// <summary>
    /// Returns true only when the file existed and was deleted. A missing path returns false
    /// without logging, and an exception is logged and also yields false.
    /// </summary>
    public static bool DeleteAsset(string strFilePath)
    {
        try
        {
            if (File.Exists(strFilePath))
            {
                File.Delete(strFilePath);
                return true;
            }
        }
        catch (Exception error)
        {
            object[] paramList = {error.ToString()};
            UnityEngine.Debug.LogError("DeleteAsset error " + error.ToString());
        }
        return false;
    }

    public static void WriteFile(string filePath, object data)
    {
        FileStream fs = File.OpenWrite(filePath);
        // OpenWrite does not truncate, so the position reset and SetLength(0) clear the old
        // content; without them, writing 4 bytes over a 10-byte file would leave 6 old bytes at
        // the end.
        fs.Position = 0;
        fs.SetLength(0);

        // A string is written as UTF-8, and any other value is treated as a byte array.
        if (data is string)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(data as string);
            fs.Write(bytes, 0, bytes.Length);
        }
        else
        {
            fs.Write(data as byte[], 0, (data as byte[]).Length);
        }
        fs.Flush();
        fs.Close();
    }

    public static bool WriteLocalAsset(string strPath, byte[] bytes)
    {
        FileInfo info = new FileInfo(strPath);
        // An existing file must be deleted first; if that deletion fails, nothing is written and
        // false is returned.
        if (!info.Exists || DeleteAsset(strPath))
        {
            try
            {
                // The folder is created only when no file was found by the check above.
                if (!info.Exists)
                    Directory.CreateDirectory(info.DirectoryName);
                WriteFile(strPath, bytes);
                return true;
            }
            catch (Exception error)
            {
                object[] paramList = { "WriteLocalAsset", error.ToString() };
                UnityEngine.Debug.LogError("WriteLocalAsset " + error + " strPath " + strPath + " bytes len " + bytes.Length);
            }
        }

        return false;
    }

    public static string GetMd5(FileStream file)
    {
        // Hashes the stream from its current position to the end, and the 16-byte digest becomes
        // 32 uppercase hex characters.
        byte[] bytes = MD5.Create().ComputeHash(file);
        string hashvalue = string.Empty;
        StringBuilder sBuilder = new StringBuilder(); 
        for (int i = 0; i < bytes.Length; i++)      
        {
            hashvalue += bytes[i].ToString("X2");
        }

        return hashvalue;
    }

    public static string GetMd5(byte[] bytes)
    {
        byte[] retVal = MD5.Create().ComputeHash(bytes);
        string hashvalue = string.Empty;
        StringBuilder sBuilder = new StringBuilder(); 
        for (int i = 0; i < retVal.Length; i++)      
        {
            hashvalue += retVal[i].ToString("X2");
        }

        return hashvalue;
    }

    public static string GetMd5(string input)
    {
        // Returns null for null input. Otherwise it hashes the UTF-8 bytes and writes lowercase
        // hex, so a byte 0xAB appears as "ab" here but as "AB" from the other two overloads.
        if (input == null)
        {
            return null;
        }

        MD5 md5Hash = MD5.Create();

        // Convert the input string to a byte array and compute the hash.
        byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

        // Create a new Stringbuilder to collect the bytes
        // and create a string.
        StringBuilder sBuilder = new StringBuilder(); 

        // Loop through each byte of the hashed data 
        // and format each one as a hexadecimal string.
        for (int i = 0; i < data.Length; i++)      
        {
            sBuilder.Append(data[i].ToString("x2"));
        }

        // Return the hexadecimal string.
        return sBuilder.ToString();
    }
    
    public static Dictionary<string, VersionAssetData> GetLocalRes()
    {
        string localRes = Config.GetPersistentPath() + "/localRes.xml";
        Dictionary<string, VersionAssetData> dictVersionAssetList = null;
        if (File.Exists(localRes))
        {
            FileStream fs = null;
            try
            {
                fs = new FileStream(localRes, FileMode.Open);
                byte[] bytes = new byte[fs.Length];
                // Read may return fewer bytes than asked for. Only a complete read is parsed;
                // otherwise the method returns null, as it does when the file is missing.
                if (bytes.Length == fs.Read(bytes, 0, bytes.Length))
                {
                    dictVersionAssetList = Config.ParserResVersionList(Encoding.UTF8.GetString(bytes));
                }
            }
            finally
            {
                // The finally block closes the stream even when parsing throws, and the exception
                // still reaches the caller.
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
            }
        }
        return dictVersionAssetList;
    }
}
