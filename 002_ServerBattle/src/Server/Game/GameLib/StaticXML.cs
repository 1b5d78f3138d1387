/*
 * Loads XML text assets from the Resources XML folder and caches each parsed document by name. It
 * then finds the row element whose chosen attribute equals an id and wraps that row in a
 * StaticXMLNode.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System;
namespace Server.Game.GameLib
{
    class StaticXML
    {
        static Dictionary<String, XmlDocument> xmls = new Dictionary<String, XmlDocument>();
        public static XmlDocument GetXML(string name)
        {
            // Each name is loaded and parsed once; later calls return the cached document.
            if (xmls.ContainsKey(name) == false)
            {
                string path = "XML/" + name;
                TextAsset t = Resources.Load(path) as TextAsset;
                XmlDocument xmldoc = new System.Xml.XmlDocument();
                xmldoc.LoadXml(t.text);
                xmls.Add(name, xmldoc);
            }
            return xmls[name];
        }
        static public StaticXMLNode GetData(String name, string id, string findString = "id")
        {
            XmlDocument xml = GetXML(name);
            XmlNode n = xml.FirstChild;
            // find the first node that holds the data rows
            for (; n != null && n.HasChildNodes == false; n = n.NextSibling) {}
            if (n == null) return null;
            XmlNodeList list = n.ChildNodes;
            foreach (XmlNode child in list)
            {
                XmlAttribute att = child.Attributes[findString];    
                if( att == null ) {
                    continue;
                }
                // Exact, case-sensitive string match; the first matching row wins, so rows after
                // it with the same id are never returned.
                if (att.Value == id)
                {
                    return new StaticXMLNode(child);
                    
                }
            }

            // Null when no row matches.
            return null;
        }
    }


}
