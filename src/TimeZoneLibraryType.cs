using System.Xml.Serialization;

namespace Talrotro.OfficeTools.DataModel
{
    /// <summary>
    /// The time zone library, as described by TimeZoneLibrary.xsd.
    /// </summary>
    [XmlType(Namespace = "http://www.talrotro.com/api/excel/timezone")]
    [XmlRoot("TimeZoneLibrary", Namespace = "http://www.talrotro.com/api/excel/timezone", IsNullable = false)]
    public class TimeZoneLibraryType
    {
        private TimeZoneType[] _timeZones;

        [XmlElement("TimeZone")]
        public TimeZoneType[] TimeZones
        {
            get { return _timeZones; }
            set { _timeZones = value; }
        }
    }

    /// <summary>
    /// One zone of the library: its code, its hour offset from the meridian, and whether it observes
    /// DST.
    /// </summary>
    [XmlType(Namespace = "http://www.talrotro.com/api/excel/timezone")]
    public class TimeZoneType
    {
        private string _code;
        private double _offset;
        private bool _dst;

        [XmlAttribute("code")]
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        [XmlAttribute("offset")]
        public double Offset
        {
            get { return _offset; }
            set { _offset = value; }
        }

        [XmlAttribute("dst")]
        public bool Dst
        {
            get { return _dst; }
            set { _dst = value; }
        }
    }
}
