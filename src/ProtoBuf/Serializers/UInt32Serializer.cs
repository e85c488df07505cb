/*
 * Reads and writes uint values with ProtoReader.ReadUInt32 and ProtoWriter.WriteUInt32, holding no
 * state and ignoring the model it is built with.
 */
using System;
using ProtoBuf.Meta;

namespace ProtoBuf.Serializers
{
    sealed class UInt32Serializer : IProtoSerializer
    {
        static readonly Type expectedType = typeof(uint);

        public UInt32Serializer(TypeModel model)
        {
        }

        bool IProtoSerializer.RequiresOldValue { get { return false; } }
        bool IProtoSerializer.ReturnsValue { get { return true; } }
        public Type ExpectedType
        {
            get { return expectedType; }
        }
        public object Read(object value, ProtoReader source)
        {
            return source.ReadUInt32();
        }
        /// <summary>
        /// Unboxing needs a boxed uint exactly, so a boxed int such as 7 throws
        /// InvalidCastException rather than converting.
        /// </summary>
        public void Write(object value, ProtoWriter dest)
        {
            ProtoWriter.WriteUInt32((uint)value, dest);
        }
    }
}
