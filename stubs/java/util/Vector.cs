// Stand-in for the Java compatibility layer (java.util.Vector): a list of objects with Java's names.
using System.Collections.Generic;

namespace java.util
{
	public class Vector : List<object>
	{
		public int Size() { return Count; }
		public object ElementAt(int i) { return this[i]; }
		public object FirstElement() { return this[0]; }
		public void InsertElementAt(object o, int index) { Insert(index, o); }
		public void RemoveElementAt(int i) { RemoveAt(i); }
	}
}
