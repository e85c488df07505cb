/*
 * Reads and writes ulong values with ProtoReader.ReadUInt64 and ProtoWriter.WriteUInt64, holding
 * no state and ignoring the model passed in.
 */
using System;
using ProtoBuf.Meta;

namespace ProtoBuf.Serializers
{
    sealed class UInt64Serializer : IProtoSerializer
    {
        static readonly Type expectedType = typeof(ulong);

        public UInt64Serializer(TypeModel model)
        {
        }

        bool IProtoSerializer.RequiresOldValue { get { return false; } }
        bool IProtoSerializer.ReturnsValue { get { return true; } }
        public Type ExpectedType
        {
            get { return expectedType; }
        }
        /// <summary>
        /// The incoming value is discarded, and ReturnsValue being true tells callers to take the
        /// freshly read ulong instead.
        /// </summary>
        public object Read(object value, ProtoReader source)
        {
            return source.ReadUInt64();
        }
        public void Write(object value, ProtoWriter dest)
        {
            ProtoWriter.WriteUInt64((ulong)value, dest);
        }
    }
}
