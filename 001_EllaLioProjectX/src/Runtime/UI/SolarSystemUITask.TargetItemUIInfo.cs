using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class SolarSystemUITask
    {
        /// <summary>
        /// One row of the target list: a space object seen by the self ship and what the list
        /// shows for it. Names, distance, health and relations are read from the objects when
        /// asked; selection, lock, fight and IFF flags are kept by the task.
        /// </summary>
        public class TargetItemUIInfo
        {
            private readonly ClientSpaceShip m_selfShip;

            public TargetItemUIInfo(ClientSpaceObject spaceObj, ClientSpaceShip selfShip, IFFState iffState)
            {
                SpaceObj = spaceObj;
                m_selfShip = selfShip;
                ShipInfo = spaceObj as ClientSpaceShip;
                IFFStateToSelfShip = iffState;
                // MinValue lets the first refresh write the distance text.
                NextUpdateDistanceTime = DateTime.MinValue;
            }

            public ClientSpaceObject SpaceObj { get; private set; }

            /// <summary>
            /// The target as a ship; null for buildings, celestial bodies and drop boxes.
            /// </summary>
            public ClientSpaceShip ShipInfo { get; private set; }

            public SpaceObjectType SpaceObjType
            {
                get { return SpaceObj.GetInstanceType(); }
            }

            public bool TargetTypeIsShip
            {
                get { return ShipInfo != null; }
            }

            public bool IsSelected { get; set; }

            public bool IsLocked { get; set; }

            /// <summary>
            /// Set once the target puts the self ship on its hate list.
            /// </summary>
            public bool IsFightingToSelfShip { get; set; }

            public IFFState IFFStateToSelfShip { get; set; }

            /// <summary>
            /// The time from which the row may rewrite its distance text again.
            /// </summary>
            public DateTime NextUpdateDistanceTime { get; set; }

            /// <summary>
            /// The notice state name the row last showed.
            /// </summary>
            public string LastTargetNoticeSettingToUI { get; set; }

            /// <summary>
            /// The id the solar system's UI handlers take: a station's, gate's or planet's galaxy
            /// id, any other object's object id.
            /// </summary>
            public uint GetObjectID()
            {
                switch (SpaceObjType)
                {
                    case SpaceObjectType.SpaceObjectType_SpaceStation:
                        return (uint)((ClientSpaceStation)SpaceObj).ConfInfo.Id;
                    case SpaceObjectType.SpaceObjectType_StarGate:
                        return (uint)((ClientStarGate)SpaceObj).ConfInfo.Id;
                    case SpaceObjectType.SpaceObjectType_Planet:
                        return (uint)((ClientPlanet)SpaceObj).ConfInfo.Id;
                    default:
                        return SpaceObj.ObjId;
                }
            }

            /// <summary>
            /// Distance from the self ship to the target's location, 0 without a self ship.
            /// </summary>
            public double Distance
            {
                get
                {
                    if (m_selfShip == null)
                    {
                        return 0;
                    }
                    return m_selfShip.CalcDistanceToLocation(SpaceObj.GetLocation());
                }
            }

            /// <summary>
            /// Ships are named by their owner, everything else by its own name.
            /// </summary>
            public string TargetName
            {
                get
                {
                    if (ShipInfo != null)
                    {
                        return ShipInfo.GetLBSpaceObject().GetOwnerName();
                    }
                    return SpaceObj.GetName();
                }
            }

            /// <summary>
            /// The guild code shown before a player's name; null for anything but a player ship.
            /// </summary>
            public string GetTargetGuildCodeName()
            {
                if (ShipInfo == null || !ShipInfo.IsPlayerShip())
                {
                    return null;
                }
                return ShipInfo.GetLBGuildInfo().GetGuildCodeName();
            }

            public string TargetShipConfigName
            {
                get
                {
                    if (ShipInfo == null)
                    {
                        return string.Empty;
                    }
                    ConfigDataSpaceShipInfo shipConf = ShipInfo.GetShipConfInfo();
                    if (shipConf == null)
                    {
                        return string.Empty;
                    }
                    return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(shipConf.NameStrKey);
                }
            }

            public float GetCurrentArmor()
            {
                return ShipInfo != null ? ShipInfo.GetLBBasicCtx().GetCurrArmor() : 0f;
            }

            public float GetMaxArmor()
            {
                return ShipInfo != null ? ShipInfo.GetLBBasicCtx().GetArmorMax() : 0f;
            }

            public float GetCurrentShield()
            {
                return ShipInfo != null ? ShipInfo.GetLBBasicCtx().GetCurrShield() : 0f;
            }

            public float GetMaxShield()
            {
                return ShipInfo != null ? ShipInfo.GetLBBasicCtx().GetShieldMax() : 0f;
            }

            /// <summary>
            /// Friend, diplomacy standing or enemy, from the IFF state and the player's
            /// diplomacy. Objects that are not ships are neutral.
            /// </summary>
            public TargetListViewState ViewState
            {
                get
                {
                    if (ShipInfo == null)
                    {
                        return TargetListViewState.DiplomacyNeutral;
                    }
                    ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                    LogicBlockDiplomacyClient lbDiplomacy = playerCtx == null ? null : playerCtx.GetLBDiplomacy() as LogicBlockDiplomacyClient;
                    if (lbDiplomacy != null)
                    {
                        return lbDiplomacy.CalcTargetListViewState(ShipInfo, IFFStateToSelfShip);
                    }
                    // Without diplomacy data only the IFF state decides.
                    if (IFFStateToSelfShip == IFFState.Enemy)
                    {
                        return TargetListViewState.Enemy;
                    }
                    return IFFStateToSelfShip == IFFState.Friend ? TargetListViewState.Friend : TargetListViewState.DiplomacyNeutral;
                }
            }

            public bool IsSameTeamToSelfShip
            {
                get
                {
                    ILBInSpacePlayerShip targetShip = ShipInfo as ILBInSpacePlayerShip;
                    ILBInSpacePlayerShip selfShip = m_selfShip as ILBInSpacePlayerShip;
                    if (targetShip == null || selfShip == null)
                    {
                        return false;
                    }
                    uint teamId = selfShip.GetLBPlayerInfo().GetTeamInstanceId();
                    return teamId != 0 && teamId == targetShip.GetLBPlayerInfo().GetTeamInstanceId();
                }
            }

            public bool IsSameGuildToSelfShip
            {
                get
                {
                    if (ShipInfo == null || m_selfShip == null || !ShipInfo.IsPlayerShip())
                    {
                        return false;
                    }
                    uint guildId = m_selfShip.GetLBGuildInfo().GetGuildId();
                    return guildId != 0 && guildId == ShipInfo.GetLBGuildInfo().GetGuildId();
                }
            }

            /// <summary>
            /// Whether the target ship carries a fight buf of the given type, an enhancing one
            /// when isEnhance is true, a weakening one otherwise.
            /// </summary>
            public bool IsExistBufForShipTarget(ShipFightBufType bufType, bool isEnhance)
            {
                if (ShipInfo == null)
                {
                    return false;
                }
                foreach (LBShipFightBuf buf in ShipInfo.GetLBBufContainer().GetAllFightBufList())
                {
                    if (buf.GetConfInfo().FightBufType == bufType && buf.IsEnhance() == isEnhance)
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Whether an effect of the self ship's equipment shows a virtual buf of the given
            /// type on the target ship.
            /// </summary>
            public bool IsExistEquipEffectVirtualBufForShipTarget(ShipFightBufType bufType, bool isEnhance)
            {
                if (ShipInfo == null || m_selfShip == null)
                {
                    return false;
                }
                return m_selfShip.GetLBEquipVirtualBufContainer().IsExsitVirtualBufForType(bufType, isEnhance, ShipInfo);
            }

            /// <summary>
            /// Whether the self ship is close enough to start the target's interaction.
            /// </summary>
            public bool IsOnInteractionRange()
            {
                if (ShipInfo == null)
                {
                    return false;
                }
                LogicBlockShipCompInteractionBase lbInteraction = ShipInfo.GetLBInteraction();
                if (lbInteraction == null)
                {
                    return false;
                }
                return Distance <= lbInteraction.GetInteractionRange();
            }

            /// <summary>
            /// Whether the target is beyond the least jump distance, so the self ship may jump
            /// to it rather than fly.
            /// </summary>
            public bool IsOutOfMinJumpRange()
            {
                return CommonLogicUtil.IsJumpValidForDistance(SpaceObj, Distance);
            }

            /// <summary>
            /// Dead ships and ships the server hides from target lists are left out of the list.
            /// </summary>
            public bool IsHideOnUITargetList()
            {
                if (ShipInfo == null)
                {
                    return false;
                }
                if (ShipInfo.IsDead())
                {
                    return true;
                }
                bool? isHide = ShipInfo.GetLBSpaceTarget().IsHideInTargetList;
                return isHide.HasValue && isHide.Value;
            }

            /// <summary>
            /// The rank of a drop box's contents; None for every other target.
            /// </summary>
            public SubRankType GetDropBoxSubRankInfo()
            {
                ClientSpaceDropBox dropBox = SpaceObj as ClientSpaceDropBox;
                if (dropBox == null)
                {
                    return SubRankType.SubRankType_None;
                }
                return dropBox.GetLBDropBox().GetSubRank();
            }

            /// <summary>
            /// The type icon of a ship row: the HUD icon of its hull class, NPC or player. Other
            /// rows have no type icon and give null.
            /// </summary>
            public string GetUITypeIconForItemType()
            {
                if (ShipInfo == null)
                {
                    return null;
                }
                ConfigDataSpaceShipInfo shipConf = ShipInfo.GetShipConfInfo();
                if (shipConf == null)
                {
                    return null;
                }
                return SolarSystemUIHelper.GetHudResKey(shipConf.Type, !ShipInfo.IsPlayerShip());
            }
        }
    }
}
