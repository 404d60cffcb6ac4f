namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Why a scene interaction stopped. Any other stop reason is an error code that the client
    /// shows as a tip.
    /// </summary>
    public enum SceneInteractionErrorType
    {
        SceneInteractionErrorType_Success = 0,
    }
}
