// Stand-in for protobuf-net's internal ProtoBuf.Serializers.IProtoSerializer (not reachable in the
// protobuf-net 2.4.4 package), with the members the serializers in src/ProtoBuf use.
using System;

namespace ProtoBuf.Serializers
{
	interface IProtoSerializer
	{
		Type ExpectedType { get; }
		bool RequiresOldValue { get; }
		bool ReturnsValue { get; }
		void Write(object value, ProtoWriter dest);
		object Read(object value, ProtoReader source);
	}
}
