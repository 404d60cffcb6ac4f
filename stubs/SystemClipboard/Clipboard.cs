// Stand-in for the native system clipboard plugin: the text the game copies (a player id, say) is
// kept for the process, and reading gives back the last text set; no device clipboard is touched.
namespace SystemClipboard
{
    public static class Clipboard
    {
        static readonly object s_lock = new object();
        static string s_text = string.Empty;

        public static string Text
        {
            get
            {
                lock (s_lock)
                {
                    return s_text;
                }
            }
            set
            {
                lock (s_lock)
                {
                    s_text = value ?? string.Empty;
                }
            }
        }
    }
}
