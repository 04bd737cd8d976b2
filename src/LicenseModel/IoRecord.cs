namespace LicenseModel
{
    /// <summary>The record a licence's details were read from.</summary>
    internal class IoRecord
    {
    }
}
