// Stand-in for UnityEngine.WWW: reads file:// URLs at once; any other URL ends with an error (no network here).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		byte[] m_Bytes = new byte[0];

		public WWW(string url)
		{
			if (!url.StartsWith("file://")) { error = "Cannot connect to destination host"; return; }
			string path = Uri.UnescapeDataString(url.Substring("file://".Length));
			if (File.Exists(path)) m_Bytes = File.ReadAllBytes(path);
			else error = "Couldn't open file " + path;
		}

		public bool isDone { get { return true; } }
		public string error { get; private set; }
		public byte[] bytes { get { return m_Bytes; } }
		public string text { get { return new UTF8Encoding(false).GetString(m_Bytes).TrimStart('\uFEFF'); } }
		/// <summary>
		/// The texture is always a new empty Texture2D in this stub, while Unity's WWW decodes it
		/// from the downloaded bytes.
		/// </summary>
		public Texture2D texture { get { return new Texture2D(); } }
		public void Dispose() { }
	}

	public class TextAsset : Object
	{
		internal byte[] m_Bytes;
		public byte[] bytes { get { return m_Bytes; } }
		public string text { get { return new UTF8Encoding(false).GetString(m_Bytes).TrimStart('\uFEFF'); } }
		public override string ToString() { return text; }
	}
}
