using System.Collections.Generic;

/// <summary>
/// The elements of one name under an XMLNode, in document order.
/// </summary>
public class XMLNodeList : List<XMLNode>
{
}
