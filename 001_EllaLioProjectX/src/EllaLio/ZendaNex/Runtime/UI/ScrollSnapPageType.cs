namespace EllaLio.ZendaNex.Runtime.UI
{
    // Where the snapped item comes to rest in the view.
    public enum ScrollSnapPageType
    {
        Center,
    }
}
