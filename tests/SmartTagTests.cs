/*
 * Tests of the smart tag menu serializers: the built-in menus, a round trip through XML, saving
 * and loading through PersistentData, strict versus lenient reading, and wrapping of save
 * failures. The class is in the "PersistentData" collection, so xUnit does not run it in parallel
 * with the template tests, which also change the static PersistentData.Folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Schema;
using Talrotro.OfficeTools.AppDataPersistence;
using Talrotro.OfficeTools.DataModel;
using Xunit;

[Collection("PersistentData")]
public class SmartTagTests
{
    private const string NS = "http://www.talrotro.com/api/excel/smarttag";

    private static SmartTagMenu Read(string xml, bool strictValidation)
    {
        // The XML is encoded as UTF-16 bytes with Encoding.Unicode before it is handed to the
        // serializer.
        return SmartTagMenuSerializer.DeserilializeSmartTagMenu(new MemoryStream(Encoding.Unicode.GetBytes(xml)), strictValidation);
    }

    private static string Items(SmartTagMenu menu)
    {
        // Flattens menus for comparison: menu m with item i and formula =1 becomes "m:i==1".
        return string.Join(";", menu.Menus.Select(m => m.Name + ":" + string.Join(",", m.Items.Select(i => i.Name + "=" + i.Formula))));
    }

    [Fact]
    public void BuiltInMenusLoad()
    {
        // "Sum==SUM()" means an item named Sum whose formula is =SUM().
        Assert.Contains("Sum==SUM()", Items(SmartTagMenuSerializer.DefaultMenu));
        Assert.Contains("Today==TODAY()", Items(SmartTagMenuSerializer.DefaultMenu));
        Assert.Contains("Trim==TRIM()", Items(SmartTagMenuSerializer.RecommendedFunctions));
    }

    [Fact]
    public void MenuRoundTripsThroughXml()
    {
        SmartTagMenu menu = SmartTagMenuSerializer.DefaultMenu;

        Assert.Equal(Items(menu), Items(Read(SmartTagMenuSerializer.SerializedSmartTagMenu(menu), true)));
    }

    [Fact]
    public void UserMenuIsSavedAndLoaded()
    {
        // A fresh temporary folder means no earlier save exists, so the first load returns null.
        PersistentData.Folder = Directory.CreateTempSubdirectory().FullName;
        Assert.Null(SmartTagMenuWebServiceSerializer.DeserilializeSmartTagMenu());

        SmartTagMenu menu = SmartTagMenuSerializer.RecommendedFunctions;
        SmartTagMenuWebServiceSerializer.SerializedSmartTagMenu(menu);

        Assert.Equal(Items(menu), Items(SmartTagMenuWebServiceSerializer.DeserilializeSmartTagMenu()));
    }

    [Fact]
    public void LenientReadingSkipsErrorsExceptAtAnEndElement()
    {
        string extraAttribute = "<SmartTagMenu xmlns='" + NS + "'><Menu name='m' color='red'><Item name='i' formula='=1' /></Menu></SmartTagMenu>";
        // Strict reading rejects the undeclared color attribute and wraps the schema error in
        // InvalidOperationException.
        var strict = Assert.Throws<InvalidOperationException>(() => Read(extraAttribute, true));
        Assert.IsType<XmlSchemaValidationException>(strict.InnerException);
        Assert.Equal("m:i==1", Items(Read(extraAttribute, false)));

        // A Menu with no Item fails validation at its end element, which lenient reading still
        // throws.
        string emptyMenu = "<SmartTagMenu xmlns='" + NS + "'><Menu name='x'></Menu></SmartTagMenu>";
        var atEnd = Assert.Throws<InvalidOperationException>(() => Read(emptyMenu, false));
        Assert.IsType<XmlSchemaValidationException>(atEnd.InnerException);
    }

    [Fact]
    public void SaveFailureIsWrapped()
    {
        string file = Path.GetTempFileName();
        // The root folder is an existing file, so creating the data folder beneath it fails with
        // an IOException.
        PersistentData.Folder = file;

        var ex = Assert.Throws<SmartTagRequestException>(() => SmartTagMenuWebServiceSerializer.SerializedSmartTagMenu(SmartTagMenuSerializer.DefaultMenu));
        Assert.IsAssignableFrom<IOException>(ex.InnerException);
        File.Delete(file);
    }
}
