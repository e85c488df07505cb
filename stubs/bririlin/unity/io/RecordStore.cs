// Stand-in for the maker's engine framework (bririlin.unity.io.RecordStore), the device storage: records
// are kept in memory for the run.
using System.Collections.Generic;

namespace bririlin.unity.io
{
	public static class RecordStore
	{
		static readonly Dictionary<long, byte[]> records_ = new Dictionary<long, byte[]>();

		public static byte[] ReadRecord(int store, int record)
		{
			return records_.TryGetValue(((long)store << 32) | (uint)record, out byte[] data) ? data : null;
		}
		public static void WriteRecord(int store, int record, byte[] data)
		{
			records_[((long)store << 32) | (uint)record] = data;
		}
	}
}
