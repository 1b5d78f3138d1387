using System;

/// <summary>
/// Marks a NET handler with the wire id of the reply it parses (a ProtoID constant).
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
public class NetResponseAttribute : Attribute
{
    public uint Id { get; private set; }

    public NetResponseAttribute(uint id)
    {
        Id = id;
    }
}
