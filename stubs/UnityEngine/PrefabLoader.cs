// Reads the plain JSON form of a prefab: { "name", "active", "tag", "layer", "position", "scale",
// "components": [ { "type": <class name>, <serialized field>: <value>, ... } ], "children": [ ... ] }
// (the first "type" of a component names its class; a second one sets a serialized field named type).
// A string for a GameObject, Transform or component field is a path inside the prefab ("." the object,
// ".." its parent, "A/B" below it) or "res:<path>", a Resources asset. A loaded prefab is an asset: its
// scripts get no life-cycle calls; only the copies Instantiate makes come alive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class PrefabLoader
	{
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

		internal static GameObject Load(string json)
		{
			var fields = new List<KeyValuePair<Component, JsonElement>>();
			using (JsonDocument doc = JsonDocument.Parse(json)) {
				GameObject root = Build(doc.RootElement, null, fields);
				foreach (KeyValuePair<Component, JsonElement> p in fields) SetFields(p.Key, p.Value, p.Key.gameObject, true);
				return root;
			}
		}

		static GameObject Build(JsonElement e, Transform parent, List<KeyValuePair<Component, JsonElement>> fields)
		{
			JsonElement v;
			var go = new GameObject(e.TryGetProperty("name", out v) ? v.GetString() : "GameObject", false);
			if (parent != null) { go.transform.m_Parent = parent; parent.m_Children.Add(go.transform); }
			if (e.TryGetProperty("active", out v)) go.m_ActiveSelf = v.GetBoolean();
			if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
			if (e.TryGetProperty("layer", out v)) go.layer = v.GetInt32();
			if (e.TryGetProperty("position", out v)) go.transform.m_LocalPosition = (Vector3)Convert(v, typeof(Vector3), go);
			if (e.TryGetProperty("scale", out v)) go.transform.m_LocalScale = (Vector3)Convert(v, typeof(Vector3), go);
			if (e.TryGetProperty("components", out v))
				foreach (JsonElement c in v.EnumerateArray()) {
					Component comp = go.AddComponentNoAwake(FindType(c.EnumerateObject().First(p => p.Name == "type").Value.GetString()));
					Serializer.FillDefaults(comp);
					fields.Add(new KeyValuePair<Component, JsonElement>(comp, c.Clone()));
				}
			if (e.TryGetProperty("children", out v))
				foreach (JsonElement c in v.EnumerateArray()) Build(c, go.transform, fields);
			return go;
		}

		internal static Type FindType(string name)
		{
			Type type;
			if (s_Types.TryGetValue(name, out type)) return type;
			try { System.Reflection.Assembly.Load(new AssemblyName("Game")); } catch (Exception) { }
			type = AppDomain.CurrentDomain.GetAssemblies()
				.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException ex) { return ex.Types.Where(t => t != null).ToArray(); } })
				.Where(t => typeof(Component).IsAssignableFrom(t) && (t.FullName == name || t.Name == name))
				.OrderBy(t => t.FullName == name ? 0 : 1).FirstOrDefault();
			if (type == null) throw new ArgumentException("No component class named " + name);
			return s_Types[name] = type;
		}

		static void SetFields(object target, JsonElement e, GameObject go, bool component)
		{
			foreach (JsonProperty p in e.EnumerateObject()) {
				if (p.Name == "type" && component) { component = false; continue; }
				FieldInfo f = Serializer.Fields(target.GetType()).FirstOrDefault(x => x.Name == p.Name);
				if (f != null) { f.SetValue(target, Convert(p.Value, f.FieldType, go)); continue; }
				// Unity's serializer sets only fields; here, a writable public property with the
				// same name is also set.
				PropertyInfo prop = target.GetType().GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public);
				if (prop == null || !prop.CanWrite) throw new ArgumentException(target.GetType().Name + " has no serialized field " + p.Name);
				prop.SetValue(target, Convert(p.Value, prop.PropertyType, go));
			}
		}

		static object Convert(JsonElement v, Type t, GameObject go)
		{
			if (v.ValueKind == JsonValueKind.Null) return null;
			if (typeof(Object).IsAssignableFrom(t)) {
				string s = v.GetString();
				if (s.StartsWith("res:")) return Resources.Load(s.Substring(4), t);
				GameObject target = Resolve(go, s);
				if (target == null) throw new ArgumentException("No object at path " + s + " from " + go.name);
				if (t == typeof(GameObject)) return target;
				return target.GetComponent(t);
			}
			if (t == typeof(string)) return v.GetString();
			if (t == typeof(bool)) return v.GetBoolean();
			if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt32());
			if (t.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), t);
			if (t.IsArray || t.IsGenericType) {
				Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				var items = v.EnumerateArray().Select(x => Convert(x, et, go)).ToArray();
				if (t.IsArray) { Array a = Array.CreateInstance(et, items.Length); Array.Copy(items, a, items.Length); return a; }
				var list = (IList)Activator.CreateInstance(t);
				foreach (object o in items) list.Add(o);
				return list;
			}
			object result = Activator.CreateInstance(t, true);
			if (v.ValueKind == JsonValueKind.Array) {
				FieldInfo[] fs = t.GetFields(BindingFlags.Instance | BindingFlags.Public);
				int i = 0;
				foreach (JsonElement x in v.EnumerateArray()) { fs[i].SetValue(result, Convert(x, fs[i].FieldType, go)); i++; }
			} else {
				Serializer.FillDefaults(result);
				SetFields(result, v, go, false);
			}
			return result;
		}

		static GameObject Resolve(GameObject from, string path)
		{
			Transform t = from.transform;
			foreach (string part in path.Split('/')) {
				if (part == "." || part == "") continue;
				t = part == ".." ? t.m_Parent : t.Find(part);
				if (t == null) return null;
			}
			return t.gameObject;
		}
	}
}
