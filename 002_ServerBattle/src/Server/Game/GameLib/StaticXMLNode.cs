using System.Xml;

namespace Server.Game.GameLib
{
    /// <summary>
    /// The row that StaticXML.GetData found in a table.
    /// </summary>
    class StaticXMLNode
    {
        public XmlNode Node;

        public StaticXMLNode(XmlNode node)
        {
            Node = node;
        }
    }
}
