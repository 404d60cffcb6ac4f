/*
 * Three event kinds, from NPC ship animation effects to guild building status.
 */
namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public enum QueueSyncEventType
    {
        NPCShipAnimEffect,
        ShipBuffAttached,
        GuildBuildingStatus
    }
}
