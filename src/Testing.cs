/*
 * Developer test helpers on a MonoBehaviour, where Awake runs only the background-work test. The
 * screenshot coroutine copies the finished screen into a texture and writes it to a file as PNG
 * bytes. The bundle coroutine downloads bytes and builds an asset bundle from them unchanged.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class Testing : MonoBehaviour {
	private static string TAG = "Testing";

	private void Awake(){
		test_Loom();
	}

    private void test_deleteUnUsePrefab() {
    }

	private void test_UnZip(){
		string path = Application.persistentDataPath + "/txt/prefab_windows.zip";
	}

	private void test_PrintScreen(){
		StartCoroutine(test_PrintScreen_Coroutine(Application.persistentDataPath + "/Screenshot2.jpg"));
	}

	private IEnumerator test_PrintScreen_Coroutine(string path){
		// ReadPixels must run after the frame has finished rendering, or it can read an incomplete
		// buffer.
		yield return new WaitForEndOfFrame();
		Texture2D texture = new Texture2D(Screen.width, Screen.height,TextureFormat.RGB24,false);
		texture.ReadPixels(new Rect(0f,0f,Screen.width,Screen.height),0,0);
		texture.Apply();
		byte[] byt = texture.EncodeToPNG();
		File.WriteAllBytes(path, byt);
	}

	private IEnumerator test_DecodeAssetBundle_Coroutine(string url){
		WWW www = new WWW(url);
		yield return www;
		byte[] encryptedData = www.bytes;
		byte[] decryptedData = encryptedData;
		AssetBundleCreateRequest bundle = AssetBundle.CreateFromMemory(decryptedData);
	}

    private void test_Loom() {
        int[] vertices = new int[30];

        // The inner lambda is queued only after the fill loop ends, so element 20 then takes
        // element 21's value of 21.
        Loom.RunAsync(()=> {
            for(int i = 0; i<vertices.Length;++i){
                vertices[i] = i;
            }

            Loom.QueueOnMainThread(()=> {
                vertices[20] = vertices[21];
            });
        });
    }
}
