/*
 * Names the three deflate modes: storing, fast and slow compression.
 */
namespace Ionic.Zlib
{
    internal enum DeflateFlavor
    {
        Store,
        Fast,
        Slow
    }
}
