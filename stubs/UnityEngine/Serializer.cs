// The part of Unity's serializer the stand-in needs: which fields are serialized, making them non-null,
// and copying them for Instantiate with references inside the copied tree pointed at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Serializer
	{
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		// Public fields and [SerializeField] ones, of every class up the chain, that Unity would serialize.
		internal static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] result;
			if (s_Fields.TryGetValue(type, out result)) return result;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType))
						list.Add(f);
			return s_Fields[type] = list.ToArray();
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableElement(t.GetGenericArguments()[0]);
			return IsSerializableElement(t);
		}

		static bool IsSerializableElement(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			// Any struct that is not generic counts as serializable here, while Unity serializes a
			// custom struct only when it is marked [Serializable].
			if (t.IsValueType) return !t.IsGenericType;
			return IsSerializableClass(t);
		}

		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && t.IsSerializable && !t.IsAbstract && !t.IsGenericType && t != typeof(string)
				&& !typeof(Delegate).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t);
		}

		// Serialized arrays, lists, strings and [Serializable] class fields are never null.
		internal static void FillDefaults(object obj, int depth = 0)
		{
			// Objects nested more than seven levels down are created but left unfilled here, while
			// Unity's serializer allows nesting up to ten levels.
			if (depth > 7) return;
			foreach (FieldInfo f in Fields(obj.GetType())) {
				if (f.GetValue(obj) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(obj, "");
				else if (t.IsArray) f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType) f.SetValue(obj, Activator.CreateInstance(t));
				else if (IsSerializableClass(t)) {
					object v = Activator.CreateInstance(t, true);
					FillDefaults(v, depth + 1);
					f.SetValue(obj, v);
				}
			}
		}

		// Copies a GameObject tree: objects, transforms and components with their serialized fields.
		internal static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
		{
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject clone = CloneObjects(source, null, map, pairs);
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map, 0);
			return clone;
		}

		static GameObject CloneObjects(GameObject source, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(source.name, false);
			go.tag = source.tag;
			go.layer = source.layer;
			go.m_ActiveSelf = source.m_ActiveSelf;
			Transform st = source.transform, t = go.transform;
			t.m_LocalPosition = st.m_LocalPosition;
			t.m_LocalRotation = st.m_LocalRotation;
			t.m_LocalScale = st.m_LocalScale;
			if (parent != null) { t.m_Parent = parent; parent.m_Children.Add(t); }
			map[source] = go;
			map[st] = t;
			foreach (Component c in source.m_Components) {
				if (c is Transform || c.m_Destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_GameObject = go;
				go.m_Components.Add(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in st.m_Children) CloneObjects(child.gameObject, t, map, pairs);
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object) { object c; return map.TryGetValue(v, out c) ? c : v; }
			if (v is Array) {
				var a = (Array)v;
				Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return r;
			}
			if (v is IList) {
				var list = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) list.Add(CopyValue(e, map, depth));
				return list;
			}
			if (depth > 7) return null;
			object copy = Activator.CreateInstance(v.GetType(), true);
			CopyFields(v, copy, map, depth + 1);
			return copy;
		}

		// Instantiate of an asset that is not a GameObject (a material, a texture): a copy of its fields.
		internal static object CloneAsset(Object original)
		{
			MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
			return clone.Invoke(original, null);
		}
	}
}
