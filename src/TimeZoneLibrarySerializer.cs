/*
 * Parses the time zone library from an embedded XML resource, validated against an embedded XSD,
 * and keeps the result in a static field. The first read of TimeZoneLibrary parses it and later
 * reads return the same instance. No validation handler is attached anywhere here, so any schema
 * violation throws. SerializedTimeZoneLibrary writes a library back to XML text declared as
 * UTF-16.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Talrotro.Util;


namespace Talrotro.OfficeTools.DataModel
{
    public class TimeZoneLibrarySerializer
    {
        private const string SCHEMA_TARGET_NAMESPACE = @"http://www.talrotro.com/api/excel/timezone";

        /// <summary>
        /// Shared by every caller after the first successful parse; there is no lock around filling
        /// it.
        /// </summary>
        private static TimeZoneLibraryType timeZoneLibrary;

        public static TimeZoneLibraryType TimeZoneLibrary
        {
            get
            {
                if (timeZoneLibrary == null)
                {
                    using (var stream = EmbeddedResource.Open(typeof(TimeZoneLibrarySerializer).Assembly, "Talrotro.OfficeTools.DataModel.TimeZoneLibrary.xml"))
                    {
                        // If parsing throws, the field stays null and the next read tries again.
                        timeZoneLibrary = DeserilializeTimeZoneLibrary(stream);
                    }
                }
                return timeZoneLibrary;
            }
        }

        /// <summary>
        /// Validation is always strict: with no ValidationEventHandler the reader throws on the
        /// first schema error. CloseInput also closes the caller's stream.
        /// </summary>
        public static TimeZoneLibraryType DeserilializeTimeZoneLibrary(Stream stream)
        {
            TimeZoneLibraryType library = null;
            
            using (Stream xsdstream = EmbeddedResource.Open(typeof(TimeZoneLibrarySerializer).Assembly, "Talrotro.OfficeTools.DataModel.TimeZoneLibrary.xsd"))
            {
                using (var xmlreader = XmlReader.Create(xsdstream))
                {
                    var schemaset = new XmlSchemaSet();
                    schemaset.Add(SCHEMA_TARGET_NAMESPACE, xmlreader);

                    var settings = new XmlReaderSettings
                    {
                        ValidationType = ValidationType.Schema,
                        Schemas = schemaset,
                        CloseInput = true
                    };
                    using (var reader = XmlReader.Create(stream, settings))
                    {
                        var serializer = new XmlSerializer(typeof(TimeZoneLibraryType));
                        library = (TimeZoneLibraryType)serializer.Deserialize(reader);
                    }
                }
            }

            return library;
        }

        /// <summary>
        /// StringWriter makes the declaration utf-16.
        /// </summary>
        public static String SerializedTimeZoneLibrary(TimeZoneLibraryType library)
        {
            var serializer = new XmlSerializer(typeof(TimeZoneLibraryType));
            var writer = new StringWriter();
            serializer.Serialize(writer, library);
            return writer.ToString();
        }

        /// <summary>
        /// Assembly "X" with file "a.xml" gives the resource name "X.a.xml".
        /// </summary>
        private static Stream GetFileStream(System.Reflection.Assembly assembly, string fileName)
        {
            return EmbeddedResource.Open(assembly, assembly.GetName().Name + "." + fileName);
        }
    }
}
