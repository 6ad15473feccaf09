/*
 * Holds one instance of T per type, made by its parameterless constructor during static
 * initialization, which the runtime runs once.
 */
namespace PelbeNo.Common.Utility
{
    /// <summary>
    /// Simple C# singleton implementation.
    /// </summary>
    public static class SingletonOf<T>
	    where T : class, new()
    {
        private static readonly T _instance = new T();

        public static T Instance
        {
            get
            {
                return _instance;
            }
        }
    }
}
