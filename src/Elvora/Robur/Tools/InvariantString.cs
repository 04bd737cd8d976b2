namespace Elvora.Robur.Tools
{
    /// <summary>Texts that are the same in every language.</summary>
    public static class InvariantString
    {
        public const string Degree = "\u00B0";

        public const string Zero = "0" + Degree;
    }
}
