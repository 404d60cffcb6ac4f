namespace EllaLio.ProjectX.Runtime
{
    /// <summary>
    /// Compresses voice chat samples for sending and restores them on receipt.
    /// </summary>
    public interface IAudioCompressor
    {
        byte[] Compress(float[] audioData);

        /// <summary>
        /// audioDataLength is the number of samples the compressed data was made from.
        /// </summary>
        float[] Decompress(byte[] compressData, int audioDataLength);
    }
}
