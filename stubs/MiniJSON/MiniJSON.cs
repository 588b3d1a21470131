// Stand-in for MiniJSON (MiniJsonExtensions, Json): hands on to LitJson; objects read back as Hashtable, arrays as ArrayList, numbers as double.
using System.Collections;
using LitJson;

public static class MiniJsonExtensions
{
	public static Hashtable hashtableFromJson(this string json) { return ToPlain(JsonMapper.ToObject(json)) as Hashtable; }

	public static string toJson(this Hashtable obj) { return JsonMapper.ToJson(obj); }

	static object ToPlain(JsonData d)
	{
		if (d == null) return null;
		if (d.IsObject) { Hashtable h = new Hashtable(); foreach (string k in d.Keys) h[k] = ToPlain(d[k]); return h; }
		if (d.IsArray) { ArrayList a = new ArrayList(); for (int i = 0; i < d.Count; i++) a.Add(ToPlain(d[i])); return a; }
		if (d.IsString) return (string)d;
		if (d.IsBoolean) return (bool)d;
		if (d.IsInt) return (double)(int)d;
		if (d.IsLong) return (double)(long)d;
		return (double)d;
	}
}

public static class Json
{
	public static string Serialize(object obj) { return JsonMapper.ToJson(obj); }
}
