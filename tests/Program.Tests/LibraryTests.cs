using System;
using System.IO;
using ProtoBuf;
using ProtoBuf.Serializers;
using Xunit;

namespace Program.Tests
{
	public class LibraryTests
	{
		/// <summary>
		/// Every debug switch must be off in a release build; a new switch is checked only if it is
		/// added to this OR chain.
		/// </summary>
		[Fact]
		public void MyConfigStaticConstructorSetsReleaseValues()
		{
			Assert.Equal(2, cfg.MyConfig.APPLI_TYPE);
			Assert.Equal(113, cfg.MyConfig.PID);
			Assert.Equal("https://appli.game-site.example/?gid=113&lh=en", cfg.MyConfig.SHARE_URL);
			Assert.True(cfg.MyConfig.USE_CHAT);
			Assert.False(cfg.MyConfig.DEBUG_CMD || cfg.MyConfig.SHOW_DEBUG || cfg.MyConfig.SHOW_FPS || cfg.MyConfig.MUTE_SE
				|| cfg.MyConfig.DEBUG_FAST || cfg.MyConfig.DEBUG_MONEYUP || cfg.MyConfig.USE_UNUSE_CHECK || cfg.MyConfig.EMULATOR_TOUCH);
			Assert.Equal(new[] { "", "", "" }, cfg.MyConfig.DEBUG_SUBSCRIPTION_LIST);
			Assert.Equal(5, cfg.MyConfig.PLAY_BONUS_WAIT);
		}

		[Fact]
		public void TrackPageViewJoinsPartsUnderThePropertyId()
		{
			// The test reads the last item of this list after each call, so it relies on the
			// tracker appending to this same list. Each entry holds the property id first, then
			// the parts joined with '/'.
			var views = bririlin.unity.analytics.AnalyticsTracker.views_;
			analytics.AnalyticsTracker.TrackPageView(true, "title", "shop");
			Assert.Equal(new[] { "YOUR_PROPERTY_ID", "title/shop" }, views[views.Count - 1]);
			analytics.AnalyticsTracker.TrackPageView(false);
			Assert.Equal("", views[views.Count - 1][1]);
			// A null part throws instead of being skipped.
			Assert.Throws<NullReferenceException>(() => analytics.AnalyticsTracker.TrackPageView(true, null));
		}

		/// <summary>
		/// Writes value as field 1 with the given wire type, then reads it back. When reader is
		/// given, it decodes instead of writer, so each direction can be checked on its own.
		/// </summary>
		static object RoundTrip(IProtoSerializer writer, object value, WireType wire, IProtoSerializer reader = null)
		{
			var ms = new MemoryStream();
			using (var w = ProtoWriter.Create(ms, null, null))
			{
				ProtoWriter.WriteFieldHeader(1, wire, w);
				writer.Write(value, w);
				// Close flushes the writer into ms, and the stream is rewound only after that, so
				// the reader sees every byte.
				w.Close();
			}
			ms.Position = 0;
			using (var r = ProtoReader.Create(ms, null, null))
			{
				// The field header must be consumed before Read, which expects to sit on the
				// value.
				r.ReadFieldHeader();
				return (reader ?? writer).Read(null, r);
			}
		}

		[Fact]
		public void SerializersRoundTripAndRejectOtherBoxedTypes()
		{
			Assert.Equal(ushort.MaxValue, RoundTrip(new UInt16Serializer(null), ushort.MaxValue, WireType.Variant));
			Assert.Equal(uint.MaxValue, RoundTrip(new UInt32Serializer(null), uint.MaxValue, WireType.Variant));
			Assert.Equal(ulong.MaxValue, RoundTrip(new UInt64Serializer(null), ulong.MaxValue, WireType.Variant));
			// A boxed int is not a boxed ushort, uint or ulong. Unboxing to another type throws
			// InvalidCastException, so each serializer takes only its exact type.
			Assert.Throws<InvalidCastException>(() => RoundTrip(new UInt16Serializer(null), 5, WireType.Variant));
			Assert.Throws<InvalidCastException>(() => RoundTrip(new UInt32Serializer(null), 5, WireType.Variant));
			Assert.Throws<InvalidCastException>(() => RoundTrip(new UInt64Serializer(null), 5, WireType.Variant));
		}

		[Fact]
		public void UriDecoratorWritesAbsoluteUriAndReadsEmptyAsNull()
		{
			var uri = new UriDecorator(null, new StringSerializer());
			Assert.Equal(new Uri("https://example.com/a?b=1"), RoundTrip(uri, new Uri("https://example.com/a?b=1"), WireType.String));
			// Read back as a plain string, the absolute form has a lowercased scheme and host and
			// an added root slash.
			Assert.Equal("https://example.com/", RoundTrip(uri, new Uri("HTTPS://Example.com"), WireType.String, new StringSerializer()));
			Assert.Null(RoundTrip(new StringSerializer(), "", WireType.String, uri));
			// A relative Uri has no absolute form, so writing it throws.
			Assert.Throws<InvalidOperationException>(() => RoundTrip(uri, new Uri("a/b", UriKind.Relative), WireType.String));
		}
	}
}
