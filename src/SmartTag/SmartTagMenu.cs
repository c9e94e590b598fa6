using System.Xml.Serialization;

namespace Talrotro.OfficeTools.DataModel
{
    /// <summary>
    /// A set of smart tag menus, as described by SmartTagSchema.xsd.
    /// </summary>
    [XmlType(Namespace = "http://www.talrotro.com/api/excel/smarttag")]
    [XmlRoot(Namespace = "http://www.talrotro.com/api/excel/smarttag", IsNullable = false)]
    public class SmartTagMenu
    {
        private Menu[] _menus;

        [XmlElement("Menu")]
        public Menu[] Menus
        {
            get { return _menus; }
            set { _menus = value; }
        }
    }

    /// <summary>
    /// One named menu of a smart tag.
    /// </summary>
    [XmlType(Namespace = "http://www.talrotro.com/api/excel/smarttag")]
    public class Menu
    {
        private string _name;
        private Item[] _items;

        [XmlAttribute("name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [XmlElement("Item")]
        public Item[] Items
        {
            get { return _items; }
            set { _items = value; }
        }
    }

    /// <summary>
    /// A menu entry: the caption shown, and the formula that it inserts.
    /// </summary>
    [XmlType(Namespace = "http://www.talrotro.com/api/excel/smarttag")]
    public class Item
    {
        private string _name;
        private string _formula;

        [XmlAttribute("name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [XmlAttribute("formula")]
        public string Formula
        {
            get { return _formula; }
            set { _formula = value; }
        }
    }
}
