using System;
using System.Collections.Generic;

namespace PelbeNo.Common
{
    /// <summary>
    /// This container is a shared static object that stores shared singleton objects.  Sound like the application does not need
    /// Dependency Injection if it has a shared container.
    /// </summary>
    public static class Container
    {

        #region Fields
        /// <summary>
        /// Each object is stored under its concrete type and under every interface it implements.
        /// Base classes are not keys, so a lookup by base class returns null.
        /// </summary>
        private static readonly Dictionary<Type, object> Objects;
        #endregion

        #region Constructors

        static Container()
        {
            Objects = new Dictionary<Type, object>();
        }
        #endregion

        #region Methods
        /// <summary>
        /// The method returns an object by the inputed type if it doesn't find it then returns null ;
        /// </summary>
        /// <typeparam name="T">The type of the object</typeparam>
        /// <returns>Object or null if not found. </returns>
        public static T GetObject<T>() where T : class
        {
            if (Objects.TryGetValue(typeof(T), out object obj))
            {
                return obj as T;
            }

            return null;
        }

        public static bool TryGetObject<T>(out T obj) where T:class
        {
            obj = GetObject<T>();
            return obj != null;
        }

        public static void SetObject(object obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(nameof(obj));
            }

            Type t = obj.GetType();
            Type[] interfaces = t.GetInterfaces();

            // A later object of the same type, or one sharing an interface, replaces the earlier
            // entry for that key. Other keys still point at the earlier object.
            Objects[t] = obj;
            foreach (Type i in interfaces)
            {
                Objects[i] = obj;
            }
        }

        /// <summary>
        /// Removes only this one key. Entries under the object's other type or interfaces stay. A
        /// key that isn't present is ignored.
        /// </summary>
        public static void RemoveObject(Type objectType)
        {
            Objects.Remove(objectType);
        }
        #endregion
    }
}
