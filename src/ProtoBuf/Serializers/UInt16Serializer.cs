/*
 * Reads and writes ushort values through ProtoReader.ReadUInt16 and ProtoWriter.WriteUInt16. The
 * model argument is ignored, and the members are virtual so subclasses can replace them.
 */
using System;
using ProtoBuf.Meta;

namespace ProtoBuf.Serializers
{
    class UInt16Serializer : IProtoSerializer
    {
        static readonly Type expectedType = typeof(ushort);

        public UInt16Serializer(TypeModel model)
        {
        }

        bool IProtoSerializer.RequiresOldValue { get { return false; } }
        bool IProtoSerializer.ReturnsValue { get { return true; } }
        public virtual Type ExpectedType
        {
            get { return expectedType; }
        }
        /// <summary>
        /// Any prior value is ignored, which matches RequiresOldValue being false.
        /// </summary>
        public virtual object Read(object value, ProtoReader source)
        {
            return source.ReadUInt16();
        }
        public virtual void Write(object value, ProtoWriter dest)
        {
            ProtoWriter.WriteUInt16((ushort)value, dest);
        }
    }
}
