// Stand-in for NSpeex (Speex voice codec): the sample-rate band, which fixes the frame size.
namespace NSpeex
{
    public enum BandMode
    {
        Narrow,
        Wide,
        UltraWide,
    }
}
