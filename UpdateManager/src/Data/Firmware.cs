using System.Xml.Serialization;

namespace UpdateManager.Data
{
    /// <summary>
    /// This class represents an XML firmware element. 
    /// Partcular the xml node root.
    /// </summary>
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false, ElementName = "firmware")]
    public class Firmware : IEntity
    {
        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileName { get; set; }

        #region XML Elements

        /// <summary>
        /// Gets or sets the document version.
        /// </summary>
        /// <value>The document version.</value>
        [System.Xml.Serialization.XmlAttributeAttribute("version")]
        public decimal DocumentVersion { get; set; }

        /// <summary>
        /// Gets or sets the device.
        /// </summary>
        /// <value>The device.</value>
        [XmlElement("device")]
        public string Device { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        [XmlElement("version")]
        public decimal Version { get; set; }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>The category.</value>
        [XmlElement("category")]
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the descriptions.
        /// </summary>
        /// <value>The descriptions.</value>
        [XmlElement("descriptions")]
        public FirmwareDescriptions Descriptions { get; set; }

        /// <summary>
        /// Gets or sets the supported currencies.
        /// </summary>
        /// <value>The supported currencies.</value>
        [XmlArray("supportedCurrencies")]
        [XmlArrayItem("currency", IsNullable = false)]
        public string[] SupportedCurrencies { get; set; }

        /// <summary>
        /// Gets or sets the components.
        /// </summary>
        /// <value>The components.</value>
        [XmlArray("components")]
        [XmlArrayItem("component", IsNullable = false)]
        public FirmwareComponent[] Components { get; set; }

        #endregion
    }

    /// <summary>
    /// This class contains the firmware descriptions.
    /// </summary>
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class FirmwareDescriptions
    {
        /// <summary>
        /// Each element holds the description for one culture. An element missing from the XML
        /// leaves its property null.
        /// </summary>
        [XmlElement("de-DE")]
        public string DeDe { get; set; }

        [XmlElement("en-GB")]
        public string EnGb { get; set; }

        [XmlElement("it-IT")]
        public string ItIt { get; set; }

        [XmlElement("fr-FR")]
        public string FrFr { get; set; }

        [XmlElement("es-ES")]
        public string EsEs { get; set; }
    }

    /// <summary>
    /// Th class contains a single firmware component.
    /// </summary>
    /// <remarks>A component can be the counting or the uv module.</remarks>
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class FirmwareComponent
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [XmlElement("name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        [XmlElement("version")]
        public decimal Version { get; set; }

        /// <summary>
        /// Gets or sets the reference.
        /// </summary>
        /// <value>The reference.</value>
        [XmlElement("reference")]
        public string Reference { get; set; }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>The data.</value>
        [XmlElement("data")]
        public FirmwareComponentData Data { get; set; }
    }

    /// <summary>
    /// This class contains information about the data that are transmited.
    /// </summary>
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class FirmwareComponentData
    {
        /// <summary>
        /// Records are read from a currencyRecords wrapper with currencyRecord children. Without
        /// the wrapper, the array stays null.
        /// </summary>
        [XmlArray("currencyRecords")]
        [XmlArrayItem("currencyRecord", IsNullable = false)]
        public FirmwareComponentDataCurrency[] Currency { get; set; }
      
        /// <summary>
        /// XmlText on a string array collects each text node of the data element as a separate
        /// entry.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string[] Text { get; set; }
      
        /// <summary>
        /// This is read from the type attribute of the data element, not from a child element.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("type")]
        public string Type { get; set; }
    }

    /// <summary>
    /// This class contains currency record information.
    /// </summary>
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class FirmwareComponentDataCurrency
    {
        /// <summary>
        /// Name, denomination, type and text are attributes of each currencyRecord element.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("name")]
        public string Name { get; set; }
      
        /// <summary>
        /// XmlSerializer parses decimals in XML number format regardless of culture, so "0.50" is
        /// accepted and "0,50" fails deserialization.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("denomination")]
        public decimal Denomination { get; set; }
      
        [System.Xml.Serialization.XmlAttributeAttribute("type")]
        public string Type { get; set; }
      
        [System.Xml.Serialization.XmlAttributeAttribute("text")]
        public string Text { get; set; }

        /// <summary>
        /// The element text is the record value. Empty or non-numeric text makes deserialization
        /// throw, because a decimal cannot be null.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value { get; set; }
    }
}
