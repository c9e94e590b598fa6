/*
 * Tests of the time zone library and of the TimeZone display class. The using alias binds TimeZone
 * to the data model's type, so it is not confused with System.TimeZone. The tests check the
 * library's zones and their order, the offset strings, an XML round trip, and the error for a
 * missing attribute.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Talrotro.OfficeTools.DataModel;
using Xunit;
using TimeZone = Talrotro.OfficeTools.DataModel.TimeZone;

public class TimeZoneTests
{
    private static TimeZoneType Zone(string code)
    {
        // Single throws if the code is missing or appears more than once.
        return TimeZoneLibrarySerializer.TimeZoneLibrary.TimeZones.Single(z => z.Code == code);
    }

    [Fact]
    public void LibraryLoadsEveryZone()
    {
        // The codes must appear in this exact order.
        Assert.Equal(new[] { "NY", "SP", "NF", "LO", "FR", "BO", "KA", "TK", "CH" },
            TimeZoneLibrarySerializer.TimeZoneLibrary.TimeZones.Select(z => z.Code));
    }

    [Fact]
    public void TimeZoneShowsAZone()
    {
        var newYork = new TimeZone(Zone("NY"));

        Assert.Equal("NY", newYork.Code);
        Assert.Equal(-5, newYork.Offset);
        Assert.True(newYork.IsDstAdjusted);
        // An offset of -5 hours is shown as "U-05:00" inside parentheses, followed by the code.
        Assert.Equal("(U-05:00) NY", newYork.ToString());
        Assert.False(new TimeZone(Zone("KA")).IsDstAdjusted);
        // Fractional hours are shown as minutes, giving "+05:45".
        Assert.Equal("(U+05:45) KA", new TimeZone(Zone("KA")).ToString());
    }

    [Fact]
    public void OffsetStringKeepsTheSign()
    {
        // With the flag set, -0.5 becomes "U-00:30": the minus sign is kept even though the hour
        // part is zero. Without the flag, 5.5 is written as a plain number, "U+5.5".
        Assert.Equal("U-00:30", TimeZone.GetOffsetString(-0.5, true));
        Assert.Equal("U+5.5", TimeZone.GetOffsetString(5.5));
    }

    [Fact]
    public void LibraryRoundTripsThroughXml()
    {
        TimeZoneLibraryType library = TimeZoneLibrarySerializer.TimeZoneLibrary;
        string xml = TimeZoneLibrarySerializer.SerializedTimeZoneLibrary(library);

        TimeZoneLibraryType read = TimeZoneLibrarySerializer.DeserilializeTimeZoneLibrary(new MemoryStream(Encoding.Unicode.GetBytes(xml)));

        // Each zone is compared as code, offset and DST joined into one string.
        Assert.Equal(library.TimeZones.Select(z => z.Code + z.Offset + z.Dst), read.TimeZones.Select(z => z.Code + z.Offset + z.Dst));
    }

    [Fact]
    public void MissingRequiredAttributeThrows()
    {
        // The dst attribute is left out, and the test expects the read to throw
        // InvalidOperationException.
        string xml = "<TimeZoneLibrary xmlns='http://www.talrotro.com/api/excel/timezone'><TimeZone code='NY' offset='-5' /></TimeZoneLibrary>";

        Assert.Throws<InvalidOperationException>(() => TimeZoneLibrarySerializer.DeserilializeTimeZoneLibrary(new MemoryStream(Encoding.Unicode.GetBytes(xml))));
    }
}
