namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 建筑路径模式
    /// </summary>
    public enum WayPointMode
    {
        /// <summary>
        /// Values are explicit, so reordering the members doesn't change any mode's number.
        /// </summary>
        Loop = 0, //Loop Form WayPoint[0] to WayPoint[Count]
        PingPong = 1, //Back and Forth.
        OneWay = 2,
    }
}
