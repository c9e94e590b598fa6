/*
 * Tests of the template favorites serializers: the built-in favorites, a round trip through XML,
 * saving and loading under a key, and strict versus lenient reading. The class shares the
 * "PersistentData" collection with the smart tag tests because both set the static
 * PersistentData.Folder, and tests in one collection do not run in parallel.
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
public class TemplateFavoritesTests
{
    private static T_TemplateFavorites Read(string xml, bool strictValidation)
    {
        // The XML is encoded as UTF-16 bytes with Encoding.Unicode before it is handed to the
        // serializer.
        return TemplateFavoritesSerializer.DeserilializeTemplateFavorites(new MemoryStream(Encoding.Unicode.GetBytes(xml)), strictValidation);
    }

    private static string Templates(T_TemplateFavorites favorites)
    {
        // Flattens favorites for comparison: folder f with template id 1 named t becomes "f:1=t".
        return string.Join(";", favorites.Folders.Select(f => f.Name + ":" + string.Join(",", f.Templates.Select(t => t.Id + "=" + t.Name))));
    }

    [Fact]
    public void BuiltInFavoritesLoad()
    {
        Assert.Contains("Markets:1001=Market Overview", Templates(TemplateFavoritesSerializer.DefaultMenu));
        Assert.Contains("Reports:4001=Daily Summary", Templates(TemplateFavoritesSerializer.RecommendedFunctions));
    }

    [Fact]
    public void FavoritesRoundTripThroughXml()
    {
        T_TemplateFavorites favorites = TemplateFavoritesSerializer.DefaultMenu;

        Assert.Equal(Templates(favorites), Templates(Read(TemplateFavoritesSerializer.SerializedTemplateFavorites(favorites), true)));
    }

    [Fact]
    public void FavoritesAreSavedAndLoadedUnderAKey()
    {
        // A fresh temporary folder keeps saves from other tests or runs out of the reads.
        PersistentData.Folder = Directory.CreateTempSubdirectory().FullName;
        T_TemplateFavorites favorites = TemplateFavoritesSerializer.RecommendedFunctions;

        TemplateFavoritesWebServiceSerializer.SerializedTemplateFavorites("mine", favorites);

        Assert.Equal(Templates(favorites), Templates(TemplateFavoritesWebServiceSerializer.DeserilializeTemplateFavorites("mine")));
        // Nothing was saved under "other", so the load gives null instead of throwing.
        Assert.Null(TemplateFavoritesWebServiceSerializer.DeserilializeTemplateFavorites("other"));
    }

    [Fact]
    public void UndeclaredAttributeFailsOnlyStrictReading()
    {
        // size is not a declared attribute of Template, so only strict validation objects to it.
        string xml = "<TemplateFavorites xmlns='http://www.talrotro.com/api/excel/template_favorites'><Folder name='f'><Template id='1' name='t' size='2' /></Folder></TemplateFavorites>";

        var strict = Assert.Throws<InvalidOperationException>(() => Read(xml, true));
        Assert.IsType<XmlSchemaValidationException>(strict.InnerException);
        // Lenient reading skips the bad attribute and keeps the rest of the document.
        Assert.Equal("f:1=t", Templates(Read(xml, false)));
    }
}
