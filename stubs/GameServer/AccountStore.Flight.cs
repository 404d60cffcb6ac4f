// Stand-in for the game server: the galaxy the characters fly in, shared by all connections.
using System;

namespace GameServer
{
    public partial class AccountStore
    {
        private FlightGalaxy m_flightGalaxy;

        /// <summary>
        /// The galaxy's solar systems, read from the data at the first call of the server's run.
        /// </summary>
        public FlightGalaxy GetFlightGalaxy(DateTime now, Action<string> log)
        {
            lock (m_lock)
            {
                if (m_flightGalaxy == null)
                {
                    m_flightGalaxy = FlightGalaxy.Load(m_settings.FindDataRoot(), now, log);
                }
                return m_flightGalaxy;
            }
        }
    }
}
