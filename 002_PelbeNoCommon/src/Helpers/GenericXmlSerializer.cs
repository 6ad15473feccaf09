/*
 * Converts instances of one class to and from XML text, with a single XmlSerializer built in the
 * constructor and reused for both directions.
 */
using System.IO;
using System.Xml.Serialization;

namespace PelbeNo.Common.Helpers
{
    public class GenericXmlSerializer<TEntity> where TEntity : class
    {
        private readonly XmlSerializer _xmlSerializer;

        public GenericXmlSerializer()
        {
            _xmlSerializer = new XmlSerializer(typeof (TEntity));
        }

        public string SerializeEntity(TEntity entity)
        {
            using (var stringWriter = new StringWriter())
            {
                _xmlSerializer.Serialize(stringWriter, entity);
                return stringWriter.ToString();
            }
        }

        public TEntity DeserializeEntity(string value)
        {
            using (var stringReader = new StringReader(value))
            {
                // The 'as' cast yields null instead of throwing if the result is not a TEntity.
                return _xmlSerializer.Deserialize(stringReader) as TEntity;
            }
        }
    }
}
