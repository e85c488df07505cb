// Stand-in for protobuf-net's internal string serializer, the tail that UriDecorator hands its text
// to: it passes on to the package's ProtoWriter.WriteString and ProtoReader.ReadString.
using System;

namespace ProtoBuf.Serializers
{
	sealed class StringSerializer : IProtoSerializer
	{
		public Type ExpectedType { get { return typeof(string); } }
		public bool RequiresOldValue { get { return false; } }
		public bool ReturnsValue { get { return true; } }

		public void Write(object value, ProtoWriter dest)
		{
			ProtoWriter.WriteString((string)value, dest);
		}

		public object Read(object value, ProtoReader source)
		{
			return source.ReadString();
		}
	}
}
