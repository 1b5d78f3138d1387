/*
 * Reads and writes one object of type T as XML text, picking its source from a mode name. Extern
 * and DB modes use a file beside the app data, and DB falls back to the bundled XML/DB resource
 * when that file is absent. Resource mode reads a bundled text asset and never writes. GetData
 * caches the deserialized object, LoadData always rereads, and SaveData updates the cache and
 * writes the file.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using UnityEngine;

public class XMLData<T> 
{
    string _FileName;
    string _data;
    T _obj;

    enum Mode { Extern, Resource, DB };
    Mode mode;

    public XMLData(string file, string modeText)
    {
        mode = ZALVEROUtil.ToEnum<Mode>(modeText);
        if (mode == Mode.Extern)
        {
            _FileName = file + ".xml";
        }
        else if (mode == Mode.DB)
        {
            _FileName = file + ".xml";
        }
        else if (mode == Mode.Resource)
        {
            // Resources paths carry no extension, unlike the .xml file names of the other modes.
            _FileName = "XML/" + file;
        }
    }

    public T LoadData()
    {
        LoadXML();
        // Empty text, as from a missing Extern file, yields default(T) instead of being parsed.
        if (_data == string.Empty)
            this._obj = default(T);
        else
            _obj = (T)DeserializeObject(_data);
        return _obj;
    }
    public T GetData()
    {
        // A null result, such as default(T) for a reference type, is not cached, so the source is
        // read again on the next call.
        if (_obj != null)
            return _obj;
        return LoadData();
    }

    public void SaveData(T data)
    {
        // The cache is updated before writing, so in Resource mode the saved object lives only in
        // memory.
        _obj = data;
        _data = SerializeObject(data);
        CreateXML();
    }

    string UTF8ByteArrayToString(byte[] characters)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        string content_0 = encoding.GetString(characters);
        return content_0;
    }
    byte[] StringToUTF8ByteArray(string pXmlString)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        byte[] byteArray = encoding.GetBytes(pXmlString);
        return byteArray;
    }
    string SerializeObject(object pObject)
    {
        string XmlizedString = null;
        MemoryStream memoryStream = new MemoryStream();
        XmlSerializer xs = new XmlSerializer(typeof(T));
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
        xs.Serialize(xmlTextWriter, pObject);
        memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
        XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
        return XmlizedString;
    }
    object DeserializeObject(string pXmlizedString)
    {
        XmlSerializer xs = new XmlSerializer(typeof(T));
        MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
        return xs.Deserialize(memoryStream);
    }

    void CreateXML()
    {
        if (mode == Mode.Extern)
        {
            WriteStringToFile(_data, _FileName);
        }
        else if (mode == Mode.Resource)
        {           
            return;
        }
        else if (mode == Mode.DB)
        {
            WriteStringToFile(_data, _FileName);
        }
    }
    void LoadXML()
    {
        if (mode == Mode.Extern)
        {
            _data = ReadStringFromFile(_FileName);
        }
        else if (mode == Mode.DB)
        {
            // Checked against the full documents path, the same one ReadStringFromFile uses.
            FileInfo file = new FileInfo(pathForDocumentsFile(_FileName));
            if (!file.Exists)
            {
                TextAsset TA = Resources.Load("XML/DB") as TextAsset;
                _data = TA.text;
            }
            else
            {
                _data = ReadStringFromFile(_FileName);
            }
        }
        else if (mode == Mode.Resource)
        {
            TextAsset TA = Resources.Load(_FileName) as TextAsset;
            _data = TA.text;
        }
    }


    public void WriteStringToFile(string str, string filename)
    {
        string path = pathForDocumentsFile(filename);
        // FileMode.Create replaces any existing file, and WriteLine adds a trailing newline to the
        // text.
        FileStream file = new FileStream(path, FileMode.Create, FileAccess.Write); var sw = new StreamWriter(file);
        sw.WriteLine(str);
        sw.Close();
        file.Close();
    }

    public string ReadStringFromFile(string filename)
    {
        string path = pathForDocumentsFile(filename);
        if (File.Exists(path))
        {
            FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read); var sr = new StreamReader(file);
            var info = string.Empty;
            info = sr.ReadToEnd();
            sr.Close();
            file.Close();
            return info;
        }
        // An absent file reads as an empty string, not an error.
        return string.Empty;
    }

    public string pathForDocumentsFile(string filename)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On iOS, the last five characters of dataPath and then its last segment are dropped,
            // and Documents is added beneath what remains.
            string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(Path.Combine(path, "Documents"), filename);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            string path = Application.persistentDataPath;
            // On Android the file sits in the parent folder of persistentDataPath; on other
            // platforms it sits in the parent of dataPath.
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, filename);
        }
        else
        {
            string path = Application.dataPath;
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, filename);
        }
    }
}
