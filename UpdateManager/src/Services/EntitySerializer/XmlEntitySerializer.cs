/*
 * Reads and writes one entity of type T as XML in the single file whose path is set at
 * construction. Deserialize opens that file read-only and parses it; Serialize writes the entity
 * as indented XML. Both catch every exception, log it at Error level with the path and type, and
 * do not rethrow. A failed read therefore shows up only as a default(T) result, which is null for
 * a class entity, and a failed write is not reported to the caller at all.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UpdateManager.Data;
using UpdateManager.Services.Logger;

namespace UpdateManager.Services.EntitySerializer
{
    public class XmlEntitySerializer : IEntitySerializer
    {

        #region Fields

        private readonly string _xmlFilePath;
        private readonly ILogger _logger;

        #endregion Fields

        #region Constructors

        public XmlEntitySerializer(string xmlFilePath, ILogger logger)
        {
            _xmlFilePath = xmlFilePath;
            _logger = logger;
        }

        #endregion Constructors

        #region Methods
        public T Deserialize<T>() where T : IEntity
        {
            try
            {
                // This constructor's serializer is cached by the framework, so repeated calls
                // reuse it.
                var serializer = new XmlSerializer(typeof(T));
                using (var fileStream = new FileStream(_xmlFilePath, FileMode.Open, FileAccess.Read))
                using (var xmlReader = XmlReader.Create(fileStream))
                {
                    // A root element that does not match T makes Deserialize throw
                    // InvalidOperationException, which is handled by the catch below just like a
                    // missing file.
                    return (T)serializer.Deserialize(xmlReader);
                }
            }
            catch (Exception e)
            {
                _logger.WriteLine(LogLevel.Error, string.Format("Cannot deserialize {0} to {1}.", _xmlFilePath, typeof(T)), e);
                return default(T);
            }
        }

        public void Serialize<T>(T entity) where T : IEntity
        {
            try
            {
                var serializer = new XmlSerializer(typeof(T));
                // FileMode.Create creates the file or truncates an existing one, so each call
                // replaces the whole document rather than appending to it.
                using (var fileStream = new FileStream(_xmlFilePath, FileMode.Create, FileAccess.Write))
                using (var xmlWriter = XmlWriter.Create(fileStream, new XmlWriterSettings { Indent = true }))
                {
                    serializer.Serialize(xmlWriter, entity);
                }
            }
            catch (Exception e)
            {
                _logger.WriteLine(LogLevel.Error, string.Format("Cannot serialize {0} to {1}.", _xmlFilePath, typeof(T)), e);
            }
        }

        #endregion Methods
    }
}
