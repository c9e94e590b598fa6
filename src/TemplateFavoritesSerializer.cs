/*
 * Converts T_TemplateFavorites objects to and from XML validated against an XSD loaded from an
 * embedded resource each time. DefaultMenu and RecommendedFunctions parse embedded XML with strict
 * validation, so any schema error throws, and each property read returns a newly parsed instance.
 * Lenient callers pass false, which routes validation errors to a handler that logs most of them.
 * Serialization writes to a StringWriter and so produces text declared as UTF-16.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using NLog;
using Talrotro.Util;

namespace Talrotro.OfficeTools.DataModel
{
    public class TemplateFavoritesSerializer
    {
        private const string SCHEMA_TARGET_NAMESPACE = @"http://www.talrotro.com/api/excel/template_favorites";

        private static readonly Logger LOGGER = LogManager.GetCurrentClassLogger();

        public static T_TemplateFavorites DefaultMenu
        {
            get
            {
                // The stream is disposed after parsing; nothing is cached between reads.
                using (var stream = EmbeddedResource.Open(typeof(TemplateFavoritesSerializer).Assembly, @"Talrotro.OfficeTools.DataModel.DbgTemplate.DefaultMenus.xml"))
                {
                    return DeserilializeTemplateFavorites(stream, true);
                }
            }
        }

        public static T_TemplateFavorites RecommendedFunctions
        {
            get
            {
                using (var stream = EmbeddedResource.Open(typeof(TemplateFavoritesSerializer).Assembly, @"Talrotro.OfficeTools.DataModel.DbgTemplate.RecommendedFunctions.xml"))
                {
                    return DeserilializeTemplateFavorites(stream, true);
                }
            }
        }

        /// <summary>
        /// With strictValidation true, no handler is attached and the first schema violation
        /// throws; with false, the handler below decides which errors stop reading.
        /// </summary>
        public static T_TemplateFavorites DeserilializeTemplateFavorites(Stream stream, bool strictValidation)
        {
            T_TemplateFavorites menu = null;
            var schemaset = new XmlSchemaSet();
            using (var xsdstream = EmbeddedResource.Open(typeof(TemplateFavoritesSerializer).Assembly, @"Talrotro.OfficeTools.DataModel.DbgTemplate.TemplateFavorites.xsd"))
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
                        var serializer = new XmlSerializer(typeof(T_TemplateFavorites));
                        menu = (T_TemplateFavorites)serializer.Deserialize(reader);
                    }
                }
            }

            return menu;
        }

        /// <summary>
        /// Rethrows only errors reported while the reader sits on an end element. Others are logged
        /// at trace level and reading goes on; errors from a sender that is not an XmlReader are
        /// ignored.
        /// </summary>
        private static void readerSettings_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            var xmlReader = sender as XmlReader;

            if (xmlReader != null)
            {
                if ( xmlReader.NodeType == XmlNodeType.EndElement )
                {
                    throw e.Exception;
                }
                LOGGER.TraceException(e.Message, e.Exception);
            }
        }

        /// <summary>
        /// The output declares utf-16 because StringWriter reports that encoding; the web service
        /// loader's Encoding.Unicode bytes rely on this.
        /// </summary>
        public static String SerializedTemplateFavorites(T_TemplateFavorites menu)
        {
            var serializer = new XmlSerializer(typeof(T_TemplateFavorites));
            var writer = new StringWriter();
            serializer.Serialize(writer, menu);
            return writer.ToString();
        }

        /// <summary>
        /// Prefixes the assembly's simple name: assembly "X" with file "a.xml" gives "X.a.xml".
        /// </summary>
        private static Stream GetFileStream(Assembly assembly, string fileName)
        {
            return EmbeddedResource.Open(assembly, assembly.GetName().Name + @"." + fileName);
        }
    }
}
