namespace SizeCatalogs
{
    /// <summary>An entry of a size catalogue: the base of the catalogue's records and settings.</summary>
    internal class SizeSpec
    {
    }
}
