/*
 * Adds whole-type operations to the base serializer: asking which callbacks exist, creating
 * instances from a reader, and firing callbacks.
 */
namespace ProtoBuf.Serializers
{
    internal interface IProtoTypeSerializer : IProtoSerializer
    {
        bool HasCallbacks(ProtoBuf.Meta.TypeModel.CallbackType callbackType);
        bool CanCreateInstance();
        object CreateInstance(ProtoReader source);
        void Callback(object value, ProtoBuf.Meta.TypeModel.CallbackType callbackType, SerializationContext context);
    }
}
