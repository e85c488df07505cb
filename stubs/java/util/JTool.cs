// Stand-in for the Java compatibility layer (java.util.JTool): Java-style array creation.
using System;

namespace java.util
{
	public static class JTool
	{
		/// <summary>A jagged array of type T with the given sizes, every level allocated.</summary>
		public static T MakeArray<T>(int[] dims)
		{
			return (T)(object)Make(typeof(T), dims, 0);
		}
		static Array Make(Type type, int[] dims, int level)
		{
			Type element = type.GetElementType();
			Array a = Array.CreateInstance(element, dims[level]);
			if (element.IsArray && level + 1 < dims.Length)
			{
				for (int i = 0; i < a.Length; i++) { a.SetValue(Make(element, dims, level + 1), i); }
			}
			return a;
		}
	}
}
