using System;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Player info block of a player ship on the client: answers every player query from the
    /// player info provider the ship was given at initialization.
    /// </summary>
    [Serializable]
    public class LogicBlockShipCompPlayerInfoClient : LogicBlockShipCompPlayerInfoBase
    {
        public LogicBlockShipCompPlayerInfoClient()
        {
        }
    }
}
