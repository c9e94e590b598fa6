// Stand-in for the maker's field types assembly: replaces IField and the two applicability masks,
// with only the members this library calls.
namespace Talrotro.Util.Api.DataTypes
{
    public interface IField
    {
        string Mnemonic { get; }
    }

    public enum FieldFunctionalApplicablilityMask
    {
    }

    public enum FieldMarketApplicabilityMask
    {
    }
}
