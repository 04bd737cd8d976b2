namespace Elvora.Controls.Common
{
    /// <summary>The order a list is sorted in by its chosen column.</summary>
    internal enum SortDirection
    {
        Ascending,
        Descending
    }
}
