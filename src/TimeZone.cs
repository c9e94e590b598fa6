using System;

namespace Talrotro.OfficeTools.DataModel
{
    /// <summary>
    /// represents a timezone code
    /// </summary>
    public class TimeZone
    {
        private readonly TimeZoneType _baseTimeZone;
        private readonly bool _isDstAdjusted;
        private readonly double _offset;

        /// <summary>
        /// represents if the zone observes DST
        /// </summary>
        public bool IsDstAdjusted
        {
            get { return _isDstAdjusted; }
        }

        /// <summary>
        /// the hour offset from the global meridian for the zone
        /// </summary>
        public double Offset
        {
            get { return _offset; }
        }

        /// <summary>
        /// the code for the timezone
        /// </summary>
        public string Code
        {
            get { return _baseTimeZone.Code; }
        }

        /// <summary>
        /// creates a new instance of the timezone
        /// </summary>
        public TimeZone(TimeZoneType baseTimeZone)
        {
            _baseTimeZone = baseTimeZone;
            // The offset and the DST flag both come from the zone data when the object is created.
            _offset = TimeZoneUtil.GetZoneOffset(baseTimeZone, out _isDstAdjusted);
        }

        /// <summary>
        /// gets a string representation of the object
        /// </summary>
        public override string ToString()
        {
            return String.Format(@"({0}) {1}", GetOffsetString(_offset, true), _baseTimeZone.Code);
        }

        public static string GetOffsetString(double offset)
        {
            return GetOffsetString(offset, false);
        }

        public static string GetOffsetString(double offset, bool formatAsTime)
        {
            string offsetString;
            if (formatAsTime)
            {
                // Keeps only the fractional hours as minutes. For example, -3.5 gives 30.
                int minutes = (int)(Math.Abs(offset) % 1 * 60);
                // The hour part truncates toward zero and keeps the sign, so -3.5 gives "-03:30",
                // -0.5 gives "-00:30" and 5.75 gives "05:45".
                offsetString = String.Format(@"{0}{1}:{2}", offset < 0 ? @"-" : @"", ((int)Math.Abs(offset)).ToString("00"), minutes.ToString("00"));
                
            }
            else
            {
                offsetString = offset.ToString();
            }
            // A plus sign is added only for offsets zero or above, since negative values already
            // carry a minus.
            return @"U" + (offset >= 0 ? @"+" : @"") + offsetString;
        }
        
        
        
    }
}
