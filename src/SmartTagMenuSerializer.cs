/*
 * Converts SmartTagMenu objects to and from XML. Reading validates the document against an XSD
 * loaded from an embedded resource each time. The default and recommended menus are parsed from
 * embedded XML with strict validation, and each property read parses the resource again, returning
 * a new instance. Serializing writes through a StringWriter, so the text is declared as UTF-16.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using NLog;
using Talrotro.Util;
using Newtonsoft.Json;

namespace Talrotro.OfficeTools.DataModel
{
    public class SmartTagMenuSerializer
    {
        private const string SCHEMA_TARGET_NAMESPACE = "http://www.talrotro.com/api/excel/smarttag";

        private static readonly Logger LOGGER = LogManager.GetCurrentClassLogger();

        public static SmartTagMenu DefaultMenu
        {
            get
            {
                // A resource stream is opened and disposed for each read; nothing is cached.
                using (var stream = EmbeddedResource.Open(typeof(SmartTagMenuSerializer).Assembly, "Talrotro.OfficeTools.DataModel.SmartTag.DefaultMenus.xml"))
                {
                    return DeserilializeSmartTagMenu(stream, true);
                }
            }
        }

        public static SmartTagMenu RecommendedFunctions
        {
            get
            {
                using (var stream = EmbeddedResource.Open(typeof(SmartTagMenuSerializer).Assembly, "Talrotro.OfficeTools.DataModel.SmartTag.RecommendedFunctions.xml"))
                {
                    return DeserilializeSmartTagMenu(stream, true);
                }
            }
        }

        /// <summary>
        /// With strictValidation true, no handler is attached, so the reader throws on the first
        /// schema violation. With false, readerSettings_ValidationEventHandler decides which errors
        /// stop reading.
        /// </summary>
        public static SmartTagMenu DeserilializeSmartTagMenu(Stream stream, bool strictValidation)
        {
            SmartTagMenu menu = null;
            var schemaset = new XmlSchemaSet();
            using (var xsdstream = EmbeddedResource.Open(typeof(SmartTagMenuSerializer).Assembly, "Talrotro.OfficeTools.DataModel.SmartTag.SmartTagSchema.xsd"))
            {
                using (var xmlreader = XmlReader.Create(xsdstream))
                {
                    schemaset.Add(SCHEMA_TARGET_NAMESPACE, xmlreader);

                    var settings = new XmlReaderSettings
                    {
                        ValidationType = ValidationType.Schema,
                        Schemas = schemaset,
                        CloseInput = true
                    };

                    if (!strictValidation)
                    {
                        settings.ValidationEventHandler += readerSettings_ValidationEventHandler;
                    }

                    using (var reader = XmlReader.Create(stream, settings))
                    {
                        var serializer = new XmlSerializer(typeof (SmartTagMenu));
                        menu = (SmartTagMenu) serializer.Deserialize(reader);
                        JsonConvert.SerializeObject(menu, Newtonsoft.Json.Formatting.Indented);
                    }
                }
            }

            return menu;
        }

        /// <summary>
        /// Throws only when the reader is positioned on an end element. Other validation errors are
        /// logged at trace level and reading continues, and errors raised by a sender that is not
        /// an XmlReader are ignored.
        /// </summary>
        private static void readerSettings_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            var xmlReader = sender as XmlReader;

            if (xmlReader != null)
            {
                if (xmlReader.NodeType == XmlNodeType.EndElement)
                {
                    throw e.Exception;
                }
                LOGGER.TraceException(e.Message, e.Exception);
            }
        }

        /// <summary>
        /// StringWriter reports UTF-16, so the XML declaration says utf-16; the web service loader
        /// encodes the text with Encoding.Unicode to match.
        /// </summary>
        public static String SerializedSmartTagMenu(SmartTagMenu menu)
        {
            var serializer = new XmlSerializer(typeof(SmartTagMenu));
            var writer = new StringWriter();
            serializer.Serialize(writer, menu);
            return writer.ToString();
        }

        /// <summary>
        /// Builds the resource name from the assembly's simple name: assembly "X" with file "a.xml"
        /// gives "X.a.xml".
        /// </summary>
        private static Stream GetFileStream(Assembly assembly, string fileName)
        {
            return EmbeddedResource.Open(assembly, assembly.GetName().Name + @"." + fileName);
        }
    }
}
