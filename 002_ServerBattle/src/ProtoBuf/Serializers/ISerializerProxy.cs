/*
 * Exposes an underlying serializer through one read-only property.
 */
namespace ProtoBuf.Serializers
{
    interface ISerializerProxy
    {
        IProtoSerializer Serializer { get; }
    }
}
