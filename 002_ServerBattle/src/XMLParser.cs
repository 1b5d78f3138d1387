using System.Xml;

/// <summary>
/// Reads an XML text into an XMLNode tree whose root holds the document element.
/// </summary>
public class XMLParser
{
    public XMLNode Parse(string content)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(content);
        return new XMLNode(doc);
    }
}
