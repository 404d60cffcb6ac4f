namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    /// <summary>
    /// Ids of the events the client event center carries.
    /// </summary>
    public static class ClientEventDefine
    {
        public const int EVID_CLIENTSPACESHIP_ENTER_SCENE = 1;
        public const int EVID_CLIENTSPACESHIP_LEAVE_SCENE = 2;
        public const int EVID_ON_TARGET_ENTER_IFF = 3;
        public const int EVID_SPACEOBJ_DEAD = 4;
        public const int EVID_ON_UPDATE_SPACE_TARGET_ENTITY = 5;
    }
}
