using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Where the downloaded assets live and how their version list reads: an XML list of
/// &lt;res name="..." md5="..." size="..."/&gt; entries.
/// </summary>
public static class Config
{
    public static string GetPersistentPath()
    {
        return Application.persistentDataPath;
    }

    public static Dictionary<string, VersionAssetData> ParserResVersionList(string text)
    {
        Dictionary<string, VersionAssetData> list = new Dictionary<string, VersionAssetData>();
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(text);
        foreach (XmlNode node in doc.GetElementsByTagName("res"))
        {
            VersionAssetData data = new VersionAssetData();
            data.Name = node.Attributes["name"].Value;
            data.Md5 = node.Attributes["md5"] != null ? node.Attributes["md5"].Value : string.Empty;
            long size;
            if (node.Attributes["size"] != null && long.TryParse(node.Attributes["size"].Value, out size))
                data.Size = size;
            list[data.Name] = data;
        }
        return list;
    }
}
