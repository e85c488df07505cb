/*
 * Stores a Uri as its AbsoluteUri string by handing that string to the tail serializer, and
 * rebuilds a Uri from the string the tail reads back.
 */
using System;
using ProtoBuf.Meta;

namespace ProtoBuf.Serializers
{
    sealed class UriDecorator : ProtoDecoratorBase
    {
        static readonly Type expectedType = typeof (System.Uri);

        public UriDecorator(TypeModel model, IProtoSerializer tail) : base(tail)
        {
        }

        public override Type ExpectedType { get { return expectedType; } }
        public override bool RequiresOldValue => false;
        public override bool ReturnsValue => true;
        public override void Write(object value, ProtoWriter dest)
        { Tail.Write(((Uri) value).AbsoluteUri, dest); }
        public override object Read(object value, ProtoReader source)
        {
            string s = (string) Tail.Read(null, source);
            return s.Length == 0 ? null : new Uri(s);
        }
    }
}
