namespace ZPStudio
{
    /// <summary>
    /// Plain (non-component) singleton: the one instance is made on first use of Instance.
    /// </summary>
    public class TSingleton<T> where T : class, new()
    {
        private static T mInstance;

        public static T Instance
        {
            get
            {
                if (mInstance == null)
                    mInstance = new T();
                return mInstance;
            }
        }
    }
}
