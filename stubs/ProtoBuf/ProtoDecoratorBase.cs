// Stand-in for protobuf-net's internal ProtoBuf.Serializers.ProtoDecoratorBase (not reachable in the
// protobuf-net 2.4.4 package): a serializer that hands its value on to a tail serializer.
using System;

namespace ProtoBuf.Serializers
{
	abstract class ProtoDecoratorBase : IProtoSerializer
	{
		protected readonly IProtoSerializer Tail;

		protected ProtoDecoratorBase(IProtoSerializer tail)
		{
			Tail = tail;
		}

		public abstract Type ExpectedType { get; }
		public abstract bool RequiresOldValue { get; }
		public abstract bool ReturnsValue { get; }
		public abstract void Write(object value, ProtoWriter dest);
		public abstract object Read(object value, ProtoReader source);
	}
}
