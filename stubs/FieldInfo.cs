// Stand-in for the maker's favorite-fields web service proxy: replaces its FieldInfo data class,
// with only the members this library reads.
namespace Talrotro.Api.FavoriteFieldsProxyService
{
    public class FieldInfo
    {
        public string mnemonic;
        public string description;
    }
}
