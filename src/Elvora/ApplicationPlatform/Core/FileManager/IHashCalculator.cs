namespace Elvora.ApplicationPlatform.Core.FileManager
{
    /// <summary>The hash a store names contents by.</summary>
    public interface IHashCalculator
    {
        /// <summary>The hash of the stream's content from its position to its end.</summary>
        string ComputeHash(System.IO.Stream stream);
    }
}
