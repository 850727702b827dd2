namespace Ionic.Zlib
{
    /// <summary>
    /// An enum for the flavor of the compressor to be used.
    /// </summary>
    public enum CompressionStrategy
    {
        /// <summary>
        /// Apparently the same as Default.
        /// </summary>
        Default = 0,

        /// <summary>
        /// Indicates a filtered Huffman data block.
        /// </summary>
        Filtered = 1,

        /// <summary>
        /// Indicates a Huffman-encoded data block. 
        /// </summary>
        HuffmanOnly = 2,
    }
}
