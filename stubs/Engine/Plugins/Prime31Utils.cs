// Stand-in for Prime31's shared namespaces P31 and Prime31 (Utils.logObject).
using System.Collections;
using System.Text;

namespace P31
{
	// The scripts only write `using P31;`; the namespace needs one type to exist.
	internal static class Marker
	{
	}
}

namespace Prime31
{
	public static class Utils
	{
		/// <summary>Logs obj, with dictionaries and lists written out.</summary>
		public static void logObject(object obj)
		{
			StringBuilder sb = new StringBuilder();
			Write(sb, obj);
			UnityEngine.Debug.Log(sb.ToString());
		}

		static void Write(StringBuilder sb, object obj)
		{
			if (obj == null) { sb.Append("null"); return; }
			if (obj is string) { sb.Append(obj); return; }
			IDictionary dict = obj as IDictionary;
			if (dict != null)
			{
				sb.Append("{");
				string sep = "";
				foreach (DictionaryEntry e in dict)
				{
					sb.Append(sep).Append(e.Key).Append(": ");
					Write(sb, e.Value);
					sep = ", ";
				}
				sb.Append("}");
				return;
			}
			IEnumerable list = obj as IEnumerable;
			if (list != null)
			{
				sb.Append("[");
				string sep = "";
				foreach (object o in list)
				{
					sb.Append(sep);
					Write(sb, o);
					sep = ", ";
				}
				sb.Append("]");
				return;
			}
			sb.Append(obj);
		}
	}
}
