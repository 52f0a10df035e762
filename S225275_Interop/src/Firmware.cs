/*
 * XML serializer mapping for a firmware description file. The root element carries a document
 * version, the device, firmware version and category, per-locale description texts, a list of
 * supported currency codes, and a list of components. Each component holds a data element with a
 * type attribute, optional currency records and free text; Program base64-decodes the first text
 * node of the matching component as the firmware image. Firmware implements IEntity so that
 * XmlEntitySerializer can load it.
 */
using System;
using System.Xml.Serialization;

namespace S225275_Interop
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false, ElementName = "firmware")]
    public class Firmware : IEntity
    {
        [XmlAttribute("version")]
        public decimal DocumentVersion { get; set; }

        [XmlElement("device")]
        public string Device { get; set; }

        [XmlElement("version")]
        public decimal Version { get; set; }

        [XmlElement("category")]
        public string Category { get; set; }

        [XmlElement("descriptions")]
        public FirmwareDescriptions Descriptions { get; set; }

        /// <summary>
        /// XmlArray with XmlArrayItem reads a wrapper element, so currencies are expected as
        /// currency children inside supportedCurrencies rather than as repeated siblings.
        /// </summary>
        [XmlArray("supportedCurrencies")]
        [XmlArrayItem("currency", IsNullable = false)]
        public string[] SupportedCurrencies { get; set; }

        [XmlArray("components")]
        [XmlArrayItem("component", IsNullable = false)]
        public FirmwareComponent[] Components { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class FirmwareDescriptions
    {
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

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class FirmwareComponent
    {
        [XmlElement("name")]
        public string Name { get; set; }

        [XmlElement("version")]
        public decimal Version { get; set; }

        [XmlElement("reference")]
        public string Reference { get; set; }

        [XmlElement("data")]
        public FirmwareComponentData Data { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class FirmwareComponentData
    {
        [XmlArray("currencyRecords")]
        [XmlArrayItem("currencyRecord", IsNullable = false)]
        public FirmwareComponentDataCurrency[] Currency { get; set; }

        /// <summary>
        /// XmlText on a string array collects the element's text content; ParseFirmware takes only
        /// the first entry as the image.
        /// </summary>
        [XmlText]
        public string[] Text { get; set; }

        [XmlAttribute("type")]
        public string Type { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class FirmwareComponentDataCurrency
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("denomination")]
        public decimal Denomination { get; set; }

        [XmlAttribute("type")]
        public string Type { get; set; }

        [XmlAttribute("text")]
        public string Text { get; set; }

        /// <summary>
        /// The record's element text is parsed as a decimal, while its other details come from
        /// attributes.
        /// </summary>
        [XmlText]
        public decimal Value { get; set; }
    }
}
