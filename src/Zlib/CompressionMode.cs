namespace Ionic.Zlib
{
    /// <summary>
    /// An enum indicating the compression mode to be used.
    /// </summary>
    public enum CompressionMode
    {
        /// <summary>
        /// Indicates that data will be compressed.
        /// </summary>
        Compress = 0,

        /// <summary>
        /// Indicates that data will be decompressed.
        /// </summary>
        Decompress = 1,
    }
}
