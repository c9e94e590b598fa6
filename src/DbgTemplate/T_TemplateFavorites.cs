/*
 * XML-serializable model of favorite templates: a root holds folders, and each folder holds
 * templates. XmlSerializer maps each class through its attributes. Arrays become repeated child
 * elements named Folder and Template, and names and ids become XML attributes. All three types
 * share one XML namespace, so elements in any other namespace do not map to them. Each property is
 * backed by a plain field with no checks.
 */
using System.Xml.Serialization;

namespace Talrotro.OfficeTools.DataModel
{
    /// <summary>
    /// The user's favorite templates in folders, as described by TemplateFavorites.xsd.
    /// </summary>
    [XmlType(Namespace = "http://www.talrotro.com/api/excel/template_favorites")]
    [XmlRoot("TemplateFavorites", Namespace = "http://www.talrotro.com/api/excel/template_favorites", IsNullable = false)]
    public class T_TemplateFavorites
    {
        private T_Folder[] _folders;

        /// <summary>
        /// XmlElement on an array writes each folder as its own Folder element directly under the
        /// root, with no wrapping element.
        /// </summary>
        [XmlElement("Folder")]
        public T_Folder[] Folders
        {
            get { return _folders; }
            set { _folders = value; }
        }
    }

    /// <summary>
    /// A named folder of favorite templates.
    /// </summary>
    [XmlType(Namespace = "http://www.talrotro.com/api/excel/template_favorites")]
    public class T_Folder
    {
        private string _name;
        private T_Template[] _templates;

        /// <summary>
        /// Stored as a name attribute on the Folder element, not as a child element.
        /// </summary>
        [XmlAttribute("name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Each T_Template becomes a Template element directly inside its Folder.
        /// </summary>
        [XmlElement("Template")]
        public T_Template[] Templates
        {
            get { return _templates; }
            set { _templates = value; }
        }
    }

    /// <summary>
    /// A favorite template, by its identifier and name.
    /// </summary>
    [XmlType(Namespace = "http://www.talrotro.com/api/excel/template_favorites")]
    public class T_Template
    {
        private string _id;
        private string _name;

        /// <summary>
        /// Id is a string, so an id such as "0123" keeps its leading zero through a round trip.
        /// </summary>
        [XmlAttribute("id")]
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        [XmlAttribute("name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
