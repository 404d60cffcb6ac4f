/*
 * Shared protocol size limits; MaxPackageLength, 65536, equals 2 to the 16th.
 */
namespace EllaLio.LibClient
{
    public static class ProtoConst
    {
	    public const int MaxPackageLength = 65536;
        public const int ZipBufferMinLength = 400;
    }
}
