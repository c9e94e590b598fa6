/*
 * Unit tests of FavoriteFieldsModel and FavoriteFieldInfoField. xUnit creates a new instance of
 * the class for each test, so every test gets an empty model. The constructor's handler records
 * every raised event, which lets tests check both the model's state and the exact order of its
 * events. The cases cover adding and removing categories and fields, list identifiers, duplicates,
 * missing names, and the field wrapper's members and equality.
 */
using System;
using System.Collections.Generic;
using Talrotro.Api.FavoriteFieldsProxyService;
using Talrotro.OfficeTools.DataModel;
using Xunit;

public class FavoriteFieldsTests
{
    private readonly FavoriteFieldsModel _model = new FavoriteFieldsModel();
    private readonly List<FavoriteFieldsModelEventArgs> _events = new List<FavoriteFieldsModelEventArgs>();

    public FavoriteFieldsTests()
    {
        // The cast throws InvalidCastException if the model ever raises event args of another
        // type.
        _model.FavoriteFieldsStateChanged += (sender, e) => _events.Add((FavoriteFieldsModelEventArgs)e);
    }

    private static FieldInfo Field(string mnemonic)
    {
        // The description is built from the mnemonic, so "LAST" gets "LAST description", which the
        // wrapper test checks.
        return new FieldInfo { mnemonic = mnemonic, description = mnemonic + " description" };
    }

    [Fact]
    public void CategoriesAreKeptAndEachChangeIsReported()
    {
        Assert.True(_model.AddCategory("Prices", new List<FieldInfo> { Field("LAST"), Field("OPEN") }));
        // A category added by list identifier rather than by fields raises an event with
        // BASServicePersist false.
        _model.AddCategory("Shared", "list-1");
        // Registering on an existing category returns true; the next asserts show the category
        // then reports list-2.
        Assert.True(_model.RegisterListIdentifier("Prices", "list-2"));

        Assert.Equal(new[] { "Prices", "Shared" }, _model.GetCategories());
        Assert.Equal(new[] { "LAST", "OPEN" }, _model.GetFieldMnemonics("Prices"));
        Assert.Equal("list-2", _model.GetFavoriteFieldsItem("Prices").ListIdentifier);
        Assert.Equal("list-1", _model.GetFavoriteFieldsItem("Shared").ListIdentifier);

        // Two events for three calls: RegisterListIdentifier raises no event.
        Assert.Equal(2, _events.Count);
        Assert.Equal(FavoriteFieldsModelAction.AddCategory, _events[0].Action);
        Assert.Equal(new[] { "LAST", "OPEN" }, _events[0].UpdatedFields.ConvertAll(f => f.mnemonic));
        Assert.True(_events[0].BASServicePersist);
        Assert.Equal("Shared", _events[1].CategoryName);
        Assert.False(_events[1].BASServicePersist);

        _model.RemoveCategory("Prices");
        Assert.Equal(new[] { "Shared" }, _model.GetCategories());
        // After removal, both lookups return null rather than an empty result.
        Assert.Null(_model.GetFieldMnemonics("Prices"));
        Assert.Null(_model.GetFavoriteFieldsItem("Prices"));
        Assert.Equal(FavoriteFieldsModelAction.RemoveCategory, _events[2].Action);
    }

    [Fact]
    public void FieldsAreAddedAndRemoved()
    {
        // No AddCategory comes first, so AddField creates "Prices" itself.
        _model.AddField("Prices", Field("LAST"), true);
        // AddFields raises a single event that lists both fields, as the count of 2 below shows.
        _model.AddFields("Prices", new List<FieldInfo> { Field("OPEN"), Field("HIGH") }, false);
        _model.RemoveField("Prices", "LAST");

        Assert.Equal(new[] { "OPEN", "HIGH" }, _model.GetFieldMnemonics("Prices"));
        Assert.Equal(new[] { FavoriteFieldsModelAction.AddField, FavoriteFieldsModelAction.AddField, FavoriteFieldsModelAction.RemoveField },
            _events.ConvertAll(e => e.Action));
        Assert.Equal("LAST", Assert.Single(_events[0].UpdatedFields).mnemonic);
        Assert.True(_events[0].BASServicePersist);
        Assert.Equal(2, _events[1].UpdatedFields.Count);
        Assert.False(_events[1].BASServicePersist);
        Assert.Equal("LAST", Assert.Single(_events[2].UpdatedFields).mnemonic);
        // The remove event carries the same item instance that the model still holds, not a copy.
        Assert.Same(_model.GetFavoriteFieldsItem("Prices"), _events[2].FavoriteFieldsItem);
    }

    [Fact]
    public void FavoriteFieldShowsAsAnIField()
    {
        var field = new FavoriteFieldInfoField(Field("LAST"));

        Assert.Equal("LAST", field.Mnemonic);
        Assert.Equal("LAST description", field.Description);
        // Fields built from FieldInfo report an empty category name, not null.
        Assert.Equal("", field.CategoryName);
        Assert.False(field.IsRealTime);
        Assert.Null(field.GetOverrides());
        Assert.True(field.IsMarketValid(0));
        // Equality looks only at the mnemonic: a null description still compares equal to "LAST
        // description".
        Assert.Equal(field, new FavoriteFieldInfoField(new FieldInfo { mnemonic = "LAST" }));
    }

    [Fact]
    public void AddingWhatIsAlreadyThereRaisesNothingNew()
    {
        _model.AddCategory("Prices", new List<FieldInfo> { Field("LAST") });
        _events.Clear();

        Assert.False(_model.AddCategory("Prices", new List<FieldInfo> { Field("OPEN") }));
        // Adding a mnemonic already in the category changes nothing and raises no event, even with
        // persist set to true.
        _model.AddField("Prices", Field("LAST"), true);
        Assert.Empty(_events);
        Assert.Equal(new[] { "LAST" }, _model.GetFieldMnemonics("Prices"));

        _model.AddFields("Prices", new List<FieldInfo> { Field("LAST"), Field("OPEN") }, true);
        // Of LAST and OPEN, only the new OPEN is reported, in one event.
        Assert.Equal("OPEN", Assert.Single(Assert.Single(_events).UpdatedFields).mnemonic);
    }

    [Fact]
    public void DuplicateMnemonicInANewCategoryThrowsAndLeavesNoCategory()
    {
        // A repeated mnemonic throws ArgumentException, and neither a category nor an event is
        // left behind.
        Assert.Throws<ArgumentException>(() => _model.AddCategory("Prices", new List<FieldInfo> { Field("LAST"), Field("LAST") }));
        Assert.Empty(_model.GetCategories());
        Assert.Empty(_events);
    }

    [Fact]
    public void RemovingAndRegisteringWhatIsMissing()
    {
        _model.AddCategory("Prices", new List<FieldInfo> { Field("LAST") });
        _events.Clear();

        _model.RemoveField("Prices", "OPEN");
        // Removing a missing field or from a missing category is silent.
        _model.RemoveField("Volumes", "LAST");
        Assert.Empty(_events);
        Assert.False(_model.RegisterListIdentifier("Volumes", "list-1"));
        Assert.Equal(new[] { "Prices" }, _model.GetCategories());

        _model.RemoveCategory("Prices");
        // Removing a missing category still raises an event, named after the category, with a null
        // item.
        _model.RemoveCategory("Volumes");
        // The item reported for the removed category holds no fields.
        Assert.Empty(_events[0].FavoriteFieldsItem.Fields);
        Assert.Equal("Volumes", _events[1].CategoryName);
        Assert.Null(_events[1].FavoriteFieldsItem);
    }

    [Fact]
    public void FavoriteFieldEqualityComparesMnemonicsOrdinally()
    {
        var field = new FavoriteFieldInfoField(Field("LAST"));

        // Mnemonics compare case-sensitively, and a bare string never equals a field.
        Assert.False(field.Equals(new FavoriteFieldInfoField(Field("last"))));
        Assert.False(field.Equals("LAST"));
    }
}
