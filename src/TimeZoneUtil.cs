namespace Talrotro.OfficeTools.DataModel
{
    public static class TimeZoneUtil
    {
        /// <summary>
        /// The zone's hour offset from the meridian, and whether it observes DST.
        /// </summary>
        public static double GetZoneOffset(TimeZoneType zone, out bool isDstAdjusted)
        {
            isDstAdjusted = zone.Dst;
            return zone.Offset;
        }
    }
}
