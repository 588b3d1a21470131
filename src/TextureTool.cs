/*
 * Downloads textures by URL through a disk cache and hands them to IDownTexture listeners. Each
 * URL gets one DownTextureVO in a dictionary that gathers listeners; a coroutine on a lazily
 * created TextureTool object works once per frame through entries with waiting listeners, loads
 * each image from its cache file under persistentDataPath/ImageCache or else from the URL, saves
 * fresh downloads as PNG, and sends the result. A URL that already holds its texture is answered
 * at once when a new listener registers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
public interface IDownTexture{
	bool IsActive();
	void TextureComplete(string url, Texture2D texture);
}
public class DownTextureVO{
	private string url;
	private string path;
	private Texture2D texture;
	private List<IDownTexture> callbackList = new List<IDownTexture>();
	private List<IDownTexture> sendList = new List<IDownTexture>();

	public DownTextureVO(string path, string url, IDownTexture callback){
		this.url = url;
		// The file name is the URL's hash code, so two URLs with equal hash codes share one cache
		// file.
		this.path = path + url.GetHashCode ();
		AddCallback (callback);
	}
	public string Path{
		get{ 
			return path;
		}
	}
	public string Url{
		get{ 
			return url;
		}
	}

	public bool HasCallback{
		get{ 
			return callbackList != null && callbackList.Count > 0;
		}
	}

	public void AddCallback(IDownTexture callback){
		if (callback == null) {
			return;
		}
		// Duplicate listeners are ignored, so registering twice yields one notification.
		if (callbackList.Count == 0 || callbackList.IndexOf(callback) == -1) {
			callbackList.Add (callback);
		}
	}

	public bool HasTexture{
		get{ 
			return texture != null;
		}
	}

	/// <summary>
	/// A null texture keeps any earlier one, and listeners are still called with null, which is how
	/// a failed load is reported.
	/// </summary>
	public void SendCallback(Texture2D texture){
		if (texture != null) {
			this.texture = texture;
		}
		SendCallback ();
	}

	public void SendCallback(){
		if (!HasCallback) {
			return;
		}
		// Listeners are copied out and the list emptied before any is called, so one that
		// registers again inside TextureComplete waits for the next send; inactive listeners are
		// dropped without a call.
		sendList.Clear ();
		sendList.AddRange (callbackList);
		callbackList.Clear ();
		for (int i = 0; i < sendList.Count; i++) {
			IDownTexture callback = sendList [i];
			if (callback != null && callback.IsActive ()) {
				callback.TextureComplete (url, texture);
			}
		}
	}
}
public class TextureTool : MonoBehaviour {
	private static TextureTool mInstance;
	private string path;
	private Dictionary<string, DownTextureVO> dataDic = new Dictionary<string, DownTextureVO>();
	private List<DownTextureVO> dataList = new List<DownTextureVO>();
	private static TextureTool Instance{
		get{ 
			if (mInstance == null) {
				mInstance = new GameObject ("TextureTool").AddComponent<TextureTool> ();
				mInstance.Init ();
			}
			return mInstance;
		}
	}
	private void Init(){
		path = Application.persistentDataPath + "/ImageCache/";
		WDebug.WLog ("ImageCachePath", path);
		if (!Directory.Exists (path)) {
			Directory.CreateDirectory (path);
		}
		StartCoroutine (UpdateDown ());
	}
	public static void DownTexture(string url, IDownTexture callback ){
		Instance.AddDownTexture (url, callback);
	}
	private void AddDownTexture(string url, IDownTexture callback){
		WDebug.WLog ("AddDownTexture", url, callback);
		// An empty URL is answered at once with a null texture and never stored.
		if (string.IsNullOrEmpty (url)) {
			if (callback != null) {
				callback.TextureComplete (url, null);
			}
			return;
		}
		
		DownTextureVO vo;
		
		if (dataDic.TryGetValue (url, out vo)) {
			vo.AddCallback (callback);
			if (vo.HasTexture) {
				vo.SendCallback ();
			}
		} else {
			// Nothing is loaded here; the coroutine picks the new entry up when it next rebuilds
			// its work list.
			dataDic.Add (url, new DownTextureVO(path, url, callback));
		}
	}
	private IEnumerator UpdateDown(){
		while (true) {
			yield return 1;
			for (int i = 0; i < dataList.Count; i++) {
				DownTextureVO dataVO = dataList [i];
				if (dataVO.HasTexture) {
					dataVO.SendCallback();
				} else {
					WWW www = null;
					Texture2D texture = null;
					if (File.Exists (dataVO.Path)) {
						www = new WWW(dataVO.Path);
						yield return www;
						if (string.IsNullOrEmpty (www.error)) {
							texture = www.texture;
							WDebug.WLog("WWW file Complete");
						}else{
							www.Dispose();
							www = null;
						}
					}
					// www is still null when there is no cache file or it failed to load, so both
					// fall back to the network.
					if (www == null) {
						WDebug.WLog("WWW www start "+dataVO.Url);
						www = new WWW (dataVO.Url);
						yield return www;
						if (string.IsNullOrEmpty (www.error)) {
							texture = www.texture;
							yield return 1;
							File.WriteAllBytes (dataVO.Path,texture.EncodeToPNG());
							WDebug.WLog("WWW www Complete");
						}
						else{
							WDebug.WLog("WWW www Error ");
						}
					}
					www.Dispose();
					// On failure listeners get null and the entry stays textureless, so it is
					// retried when a listener next registers.
					dataVO.SendCallback(texture);
				}
			}
			dataList.Clear ();
			// Entries that already have their texture and no listeners stay in the dictionary only
			// for instant answers.
			foreach (KeyValuePair<string, DownTextureVO> kv in dataDic) {
				DownTextureVO dataVO = kv.Value;
				if (dataVO.HasCallback) {
					dataList.Add (dataVO);
				}
			}
		}
	}
}
