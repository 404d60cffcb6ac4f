namespace EllaLio.ProjectX.Runtime
{
    /// <summary>
    /// Compresses recorded voice samples for chat messages and restores them.
    /// </summary>
    public interface IAudioCompressor
    {
        byte[] Compress(float[] audioData);

        float[] Decompress(byte[] compressData, int audioDataLength);
    }
}
