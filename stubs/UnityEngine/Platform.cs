// Stand-in for Unity's AssetBundle, the Android Java bridge and IMGUI's Event: there are no bundles to read and no Java here;
// Java calls do nothing and return default values.
using System;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        // Bundle data cannot be read here: the request completes with no bundle, as Unity's does for data it can't read.
        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) { return new AssetBundleCreateRequest(); }
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundleCreateRequest() { m_IsDone = true; m_Progress = 1f; }
    }

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
        public void CallStatic(string methodName, params object[] args) { }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
        public FieldType GetStatic<FieldType>(string fieldName) { return default(FieldType); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public sealed class Event { }
}
