/*
 * Reads and writes one IEntity object as XML in the file whose path the constructor stores. Each
 * call builds an XmlSerializer for T and opens the file anew, so no state is kept between calls.
 * Program uses Deserialize to load the firmware description.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace S225275_Interop
{
    public interface IEntitySerializer
    {
        T Deserialize<T>() where T : IEntity;
        void Serialize<T>(T entity) where T : IEntity;
    }

    public class XmlEntitySerializer : IEntitySerializer
    {
        private readonly string _xmlFilePath;

        public XmlEntitySerializer(string xmlFilePath)
        {
            _xmlFilePath = xmlFilePath;
        }

        /// <summary>
        /// Any failure, such as a missing file or XML that does not match T, returns default(T),
        /// which is null for a class such as Firmware.
        /// </summary>
        public T Deserialize<T>()
            where T : IEntity
        {
            try
            {
                // This constructor's serializer is cached by the framework, so repeated calls
                // reuse it.
                var serializer = new XmlSerializer(typeof(T));
                using (FileStream fileStream = new FileStream(_xmlFilePath, FileMode.Open, FileAccess.Read))
                using (XmlReader xmlReader = XmlReader.Create(fileStream))
                {
                    return (T)serializer.Deserialize(xmlReader);
                }
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// FileMode.Create replaces any existing file; errors are swallowed, so the caller gets no
        /// sign that a write failed.
        /// </summary>
        public void Serialize<T>(T entity)
            where T : IEntity
        {
            try
            {
                var serializer = new XmlSerializer(typeof(T));
                using (FileStream fileStream = new FileStream(_xmlFilePath, FileMode.Create, FileAccess.Write))
                using (XmlWriter xmlWriter = XmlWriter.Create(fileStream, new XmlWriterSettings() { Indent = true }))
                {
                    serializer.Serialize(xmlWriter, entity);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
