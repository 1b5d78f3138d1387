using System.Xml;

/// <summary>
/// One element of a parsed XML text. GetValue("@name") reads an attribute (string.Empty when it is
/// missing). GetNodeList walks a path such as "SceneResource>0>base": element name, index into
/// the elements of that name, element name, ...; it gives the elements named by the last step, or
/// null when there are none.
/// </summary>
public class XMLNode
{
    private XmlNode node;

    public XMLNode(XmlNode node)
    {
        this.node = node;
    }

    public string GetValue(string path)
    {
        string name = path.StartsWith("@") ? path.Substring(1) : path;
        XmlAttribute att = node.Attributes == null ? null : node.Attributes[name];
        return att == null ? string.Empty : att.Value;
    }

    public XMLNodeList GetNodeList(string path)
    {
        string[] steps = path.Split('>');
        XMLNode current = this;
        for (int i = 0; i + 1 < steps.Length; i += 2)
        {
            XMLNodeList list = current.Children(steps[i]);
            int index = int.Parse(steps[i + 1]);
            if (list == null || index >= list.Count)
            {
                return null;
            }
            current = list[index];
        }
        return current.Children(steps[steps.Length - 1]);
    }

    private XMLNodeList Children(string name)
    {
        XMLNodeList list = new XMLNodeList();
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child.NodeType == XmlNodeType.Element && child.Name == name)
            {
                list.Add(new XMLNode(child));
            }
        }
        return list.Count == 0 ? null : list;
    }
}
