/*
 * Caches loaded AssetBundle objects in a static dictionary keyed by file path. addAssetBundle
 * stores a bundle, getAssetBundle looks it up, and Unload releases it and drops the key, so a
 * bundle must be added under a path before Unload can release it.
 */
using UnityEngine;
using System.Collections.Generic;
public static class AssetBundleManager
{
	static Dictionary<string, AssetBundle> dictAssetBundles = new Dictionary<string, AssetBundle>();

	#region 内部方法
	/// <summary>  
	/// 获取资源。  
	/// </summary>  
	/// <param name="filepath">资源路径</param>  
	/// <param name="assetBundle">资源。</param>  
	/// <returns>  
	/// 是否成功。  
	///</returns>  
	/// 
	public static bool getAssetBundle(string filepath, out AssetBundle assetBundle)
	{
		return dictAssetBundles.TryGetValue(filepath, out assetBundle);
	}

	/// <summary>  
	/// 添加资源。  
	/// </summary>  
	/// <param name="filepath"></param>  
	/// <param name="assetBundle"></param>  
	public static void addAssetBundle(string filepath, AssetBundle assetBundle)
	{
		dictAssetBundles[filepath] = assetBundle;
	}
	#endregion

	#region 对外方法  
	//对AssetBundle组件中的Unload方法封装  
	public static void Unload(string filepath, bool allObjects)
	{
		AssetBundle assetBundle;

		if(dictAssetBundles.TryGetValue(filepath, out assetBundle))
		{
			assetBundle.Unload(allObjects);

			assetBundle = null;
			// After removal, getAssetBundle reports false for this path; an unknown path makes
			// Unload do nothing.
			dictAssetBundles.Remove(filepath);
		}
	}
	#endregion
}
