namespace Ionic.Zlib
{
    /// <summary>
    /// An enum indicating whether to flush all, part of the data or nothing, for internal state. 
    /// </summary>
    public enum FlushType
    {
        /// <summary>
        /// Do not flush at all.
        /// </summary>
        None = 0,

        /// <summary>
        /// Flush a part of the data.
        /// </summary>
        Partial,

        /// <summary>
        /// Flush the sync point.
        /// </summary>
        Sync,

        /// <summary>
        /// Full flush.
        /// </summary>
        Full,

        /// <summary>
        /// Finish the flushing.
        /// </summary>
        Finish,
    }
}
