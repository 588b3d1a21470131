// Stand-in for UnityEngine.Resources: reads <dataPath>/Resources. A .prefab is a JSON GameObject tree (see
// PrefabLoader), text files are TextAssets, and art files are blank placeholders of the asked type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		static string Root { get { return Path.Combine(Application.dataPath, "Resources"); } }

		static Type AssetType(string extension)
		{
			switch (extension.ToLowerInvariant()) {
			case ".prefab": return typeof(GameObject);
			case ".txt": case ".xml": case ".bytes": case ".json": case ".csv": return typeof(TextAsset);
			case ".png": case ".jpg": case ".tga": case ".psd": return typeof(Texture2D);
			case ".ogg": case ".wav": case ".mp3": return typeof(AudioClip);
			case ".ttf": case ".otf": return typeof(Font);
			case ".mat": return typeof(Material);
			case ".anim": return typeof(AnimationClip);
			}
			// Any other extension loads as nothing in this stub, whereas Unity loads every asset
			// it imported under Resources, such as .asset or .controller files.
			return null;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = Path.GetDirectoryName(Path.Combine(Root, path));
			string name = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
				if (string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase)) {
					Object asset = Match(LoadFile(file), systemTypeInstance);
					if (asset != null) return asset;
				}
			return null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return new T[0];
			var list = new List<T>();
			foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)) {
				Object asset = LoadFile(file);
				if (asset is T) list.Add((T)asset);
				else if (asset is GameObject) list.AddRange(((GameObject)asset).GetComponents<T>());
			}
			return list.ToArray();
		}

		// A prefab asked for as a component type gives that component of its root object.
		static Object Match(Object asset, Type type)
		{
			if (asset == null || type.IsInstanceOfType(asset)) return asset;
			if (asset is GameObject && typeof(Component).IsAssignableFrom(type)) return ((GameObject)asset).GetComponent(type);
			return null;
		}

		static Object LoadFile(string file)
		{
			Object asset;
			if (s_Cache.TryGetValue(file, out asset)) return asset;
			Type type = AssetType(Path.GetExtension(file));
			if (type == null) return null;
			if (type == typeof(GameObject)) asset = PrefabLoader.Load(File.ReadAllText(file));
			else if (type == typeof(TextAsset)) asset = new TextAsset { m_Bytes = File.ReadAllBytes(file) };
			else asset = (Object)Activator.CreateInstance(type, true);
			asset.name = Path.GetFileNameWithoutExtension(file);
			return s_Cache[file] = asset;
		}
	}
}
