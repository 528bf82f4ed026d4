// Stand-in for MiniJSON, decoding with System.Text.Json into Hashtable, ArrayList, string, double, bool and null.
using System;
using System.Collections;
using System.Globalization;
using System.Text.Json;

public static class MiniJSON
{
	/// <summary>Decodes json; bad JSON gives null.</summary>
	public static object JsonDecode(string json)
	{
		if (json == null) return null;
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json.TrimStart('\uFEFF')))
				return Convert(doc.RootElement);
		}
		catch (JsonException) { return null; }
		catch (ArgumentException) { return null; }
	}

	static object Convert(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject())
					table[p.Name] = Convert(p.Value);
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in e.EnumerateArray())
					list.Add(Convert(item));
				return list;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number:
				double d;
				return e.TryGetDouble(out d) ? d : double.Parse(e.GetRawText(), CultureInfo.InvariantCulture);
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}
