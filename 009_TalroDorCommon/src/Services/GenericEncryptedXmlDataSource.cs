using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace TalroDor.Common.Services
{
    public class GenericEncryptedXmlDataSource<TEntity>
        where TEntity : class
    {
        private readonly ICipher _cipher;
        private readonly string _path;
        private readonly XmlSerializer _xmlSerializer;

        public GenericEncryptedXmlDataSource(string path)
            : this(new AdvancedEncryptionStandardCipher(), path, new XmlSerializer(typeof(TEntity)))
        {
        }

        public GenericEncryptedXmlDataSource(ICipher cipher, string path, XmlSerializer xmlSerializer)
        {
            _cipher = cipher;
            _path = path;
            _xmlSerializer = xmlSerializer;
        }

        public TEntity TryLoadEntity()
        {
            TEntity tEntity;

            try
            {
                tEntity = LoadEntity();
            }
            catch (FormatException) // e.g. unrecognized base64/formatting definition
            {
                tEntity = null;
            }
            catch (InvalidOperationException) // e.g. An invalid character was found in the base-64 string
            {
                tEntity = null;
            }
            catch (ArgumentNullException) // e.g. the string being converted from base64 is null
            {
                tEntity = null;
            }

            return tEntity;
        }

        private TEntity LoadEntity()
        {
            var encryptedData = File.ReadAllText(_path);

            using (TextReader textReader = new StringReader(_cipher.Reveal(encryptedData)))
            {
                var loaded = _xmlSerializer.Deserialize(textReader) as TEntity;

                return loaded;
            }
        }

        public void Save(TEntity tEntity)
        {
            var xml = SerializeEntity(tEntity);
            var encryptedXml = _cipher.Disguise(xml);

            var fileInfo = new FileInfo(_path);
            if (fileInfo.Directory != null && !fileInfo.Directory.Exists)
                fileInfo.Directory.Create();

            File.WriteAllText(_path, encryptedXml);
        }

        private string SerializeEntity(TEntity tEntity)
        {
            // This prevents serialization exceptions:
            // there was a feature card group handler (doEnableCardGroup()) that enabled a machine if the group wasn't found within the existing license.  Combined with this
            // is the fact that we use reflection to get all of the property enumerations (check the calls to this method).  When we set an enum property to one that doesn't
            // exist, then the serializer falls-over on deserializing with an exception.  This method quietly cleans out these invalid enums.
            this.CleanInvalidEnumValues(tEntity);

            using (var stringWriter = new StringWriter())
            {
                _xmlSerializer.Serialize(stringWriter, tEntity);
                var xml = stringWriter.ToString();
                return xml;
            }
        }

        /// <summary>
        /// Recursively finds enum properties and array collections and removes any items that are not defined within the enum.
        /// </summary>
        /// <param name="obj"></param>
        private void CleanInvalidEnumValues(object obj, HashSet<object> visited = null)
        {
            if (obj == null)
                return;

            // Initialize visited tracker on first call
            visited = visited ?? new HashSet<object>();

            // Prevent infinite recursion on circular references
            if (!visited.Add(obj))
                return;

            // Handle collections or enumerables
            if (obj is IEnumerable enumerable && !(obj is string)) // strings are enumerable but we skip them
            {
                if (obj is IList list)
                {
                    for (int i = list.Count - 1; i >= 0; i--)
                    {
                        object item = list[i];
                        if (item != null)
                        {
                            var elementType = Nullable.GetUnderlyingType(item.GetType()) ?? item.GetType();
                            if (elementType.IsEnum)
                            {
                                if (!Enum.IsDefined(elementType, item))
                                {
                                    list.RemoveAt(i); // Remove invalid enum from the list
                                }
                            }
                            else
                            {
                                CleanInvalidEnumValues(item, visited); // Recurse for nested object
                            }
                        }
                    }
                }
                else if (obj.GetType().IsArray)
                {
                    Array array = (Array)obj;
                    Type elementType = array.GetType().GetElementType();
                    var underlyingType = Nullable.GetUnderlyingType(elementType) ?? elementType;
                    if (underlyingType.IsEnum)
                    {
                        var newValues = new ArrayList();
                        foreach (var item in array)
                        {
                            if (item != null && Enum.IsDefined(underlyingType, item))
                            {
                                newValues.Add(item);
                            }
                        }
                        Array newArray = Array.CreateInstance(elementType, newValues.Count);
                        for (int i = 0; i < newValues.Count; i++)
                        {
                            newArray.SetValue(newValues[i], i);
                        }
                        // Note: If the object is a property, update it outside of this method
                    }
                    else
                    {
                        foreach (var item in array)
                        {
                            CleanInvalidEnumValues(item, visited);
                        }
                    }
                }
                else
                {
                    foreach (var item in enumerable)
                    {
                        CleanInvalidEnumValues(item, visited);
                    }
                }
                return;
            }

            // Handle objects (recurse over properties)
            foreach (var property in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.CanWrite)
                {
                    object value = property.GetValue(obj);
                    Type propertyType = property.PropertyType;

                    // Handle enums
                    var propertyUnderlyingType = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
                    if (propertyUnderlyingType.IsEnum)
                    {
                        if (value != null && !Enum.IsDefined(propertyUnderlyingType, value))
                        {
                            object fallbackEnum = Enum.GetValues(propertyUnderlyingType).GetValue(0); // Use first enum as fallback
                            property.SetValue(obj, fallbackEnum);
                        }
                    }
                    // Handle collections (such as CardGroups)
                    else if (value != null && typeof(IEnumerable).IsAssignableFrom(propertyType) && propertyType != typeof(string))
                    {
                        if (value is IList list)
                        {
                            for (int i = list.Count - 1; i >= 0; i--)
                            {
                                object item = list[i];
                                if (item != null)
                                {
                                    var elementType = Nullable.GetUnderlyingType(item.GetType()) ?? item.GetType();
                                    if (elementType.IsEnum)
                                    {
                                        if (!Enum.IsDefined(elementType, item))
                                        {
                                            list.RemoveAt(i);
                                        }
                                    }
                                    else
                                    {
                                        CleanInvalidEnumValues(item, visited);
                                    }
                                }
                            }
                        }
                        else if (propertyType.IsArray)
                        {
                            Array array = (Array)value;
                            Type elementType = array.GetType().GetElementType();
                            var propertyElUnderlyingType = Nullable.GetUnderlyingType(elementType) ?? elementType;
                            if (propertyElUnderlyingType.IsEnum)
                            {
                                // Remove invalid enums by reconstructing the array
                                var newValues = new ArrayList();
                                foreach (var item in array)
                                {
                                    if (item != null && Enum.IsDefined(propertyElUnderlyingType, item))
                                    {
                                        newValues.Add(item);
                                    }
                                }

                                Array newArray = Array.CreateInstance(elementType, newValues.Count);
                                for (int i = 0; i < newValues.Count; i++)
                                {
                                    newArray.SetValue(newValues[i], i);
                                }
                                property.SetValue(obj, newArray); // Assign the new array
                            }
                            else
                            {
                                for (int i = 0; i < array.Length; i++)
                                {
                                    CleanInvalidEnumValues(array.GetValue(i), visited);
                                }
                            }
                        }
                        else
                        {
                            foreach (var item in (IEnumerable)value)
                            {
                                CleanInvalidEnumValues(item, visited);
                            }
                        }
                    }
                    // Handle objects/nested structures
                    else if (value != null && !propertyType.IsPrimitive && propertyType != typeof(string))
                    {
                        CleanInvalidEnumValues(value, visited); // Recurse over nested object
                    }
                }
            }
        }
    }
}
