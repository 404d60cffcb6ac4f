using System;

namespace EllaLio.ZendaNex.Runtime
{
    /// <summary>
    /// The game's clock: GameManager.Tick advances it once a frame, and everything that times out
    /// or waits reads m_currTime and m_currTick from here, so one frame sees one time.
    /// </summary>
    public class Timer
    {
        /// <summary>
        /// Number of game ticks since start; the first Tick makes it 1.
        /// </summary>
        public static ulong m_currTick;

        /// <summary>
        /// Local time taken at the start of the current tick.
        /// </summary>
        public static DateTime m_currTime = DateTime.Now;

        private static int m_currFrameCount;

        public static void Tick()
        {
            m_currTick++;
            m_currTime = DateTime.Now;
            m_currFrameCount = UnityEngine.Time.frameCount;
        }

        public static int GetCurrFrameCount()
        {
            return m_currFrameCount;
        }
    }
}
