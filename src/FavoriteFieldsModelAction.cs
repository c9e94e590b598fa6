namespace Talrotro.OfficeTools.DataModel
{
    /// <summary>
    /// The kind of change that FavoriteFieldsModel reports in FavoriteFieldsModelEventArgs.
    /// </summary>
    public enum FavoriteFieldsModelAction
    {
        AddCategory,
        AddField,
        RemoveCategory,
        RemoveField
    }
}
