/*
 * Client-side loot container in the solar system. ClientSpaceDropBox creates a
 * LogicBlockObjCompDropBoxClient in Initialize and forwards its name, availability and per-player
 * item queries to it. It implements ILBSpaceDropBox by giving that component its space context,
 * id, location and a way to remove itself. The client component's InitBoxName builds the display
 * name from config string tables. Initialize must run before GetName or the player queries,
 * because m_lbDropBox stays null until then.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.SimSolarSystemNs;
using Dest.Math;
using System;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{

    [Serializable]
    public class ClientSpaceDropBox : ClientSpaceObject, ILBSpaceDropBox
    {
        /// <summary>
        /// Assigned only in Initialize. GetName, IsAvailable4Player, GetDropItemList4Player and
        /// GetLBDropBox all dereference or return it, so they depend on Initialize having run
        /// first.
        /// </summary>
        protected LogicBlockObjCompDropBoxClient m_lbDropBox;

        public ClientSpaceDropBox(uint objId, IClientSolarSytemSpaceContext spaceContext)
            : base(objId, spaceContext)
        {
        }

        /// <summary>
        /// Builds a new logic component and passes this object as its ILBSpaceDropBox host. If the
        /// component's own Initialize fails, it returns false, but m_lbDropBox still holds that
        /// component.
        /// </summary>
        public virtual bool Initialize(DropInfo info)
        {
            this.m_lbDropBox = new LogicBlockObjCompDropBoxClient();
            if (!this.m_lbDropBox.Initialize(info, this))
            {
                return false;
            }

            return true;
        }

        public override SpaceObjectType GetInstanceType()
        {
            return SpaceObjectType.SpaceObjectType_DropBox;
        }

        public override string GetName()
        {
            return m_lbDropBox.GetName();
        }

        public string GetSpaceDropBoxArtResource()
        {
            // Every drop box returns this same fixed prefab path, whatever its DropInfo holds.
            return "Assets/GameProject/RuntimeAssets/Scenes/Buildings/LootContainer_001_ABS/LootContainer_001_Pfb.prefab";
        }

        public override void CollectAllResources(List<string> resList)
        {
            resList.Add(this.GetSpaceDropBoxArtResource());
        }

        /// <summary>
        /// Hides the base SimObject with a typed view. The getter yields null when the attached sim
        /// object is not a SimSpaceSimpleObject.
        /// </summary>
        public new SimSpaceSimpleObject SimObject
        {
            get
            {
                return base.SimObject as SimSpaceSimpleObject;
            }
            set
            {
                base.SimObject = value;
            }
        }

        public ILBSpaceContext GetSpaceCtx()
        {
            return this.m_spaceContext;
        }

        public uint GetObjId()
        {
            return this.ObjId;
        }

        public bool IsAvailable4Player(string playerGameUserId)
        {
            return this.m_lbDropBox.IsAvailable4Player(playerGameUserId);
        }

        public List<ItemInfo> GetDropItemList4Player(string playerGameUserId)
        {
            return this.m_lbDropBox.GetDropItemList4Player(playerGameUserId);
        }

        public Vector3D GetLocation()
        {
            // Reads through the typed SimObject, so a SimSpaceSimpleObject must be attached.
            return this.SimObject.Location;
        }

        public void RemoveSelfOnTickEnd()
        {
            // Hands removal to the space context, which takes the object out at the end of the
            // tick instead of right away.
            this.m_spaceContext.RemoveObjectOnTickEnd(this);
        }

        public LogicBlockObjCompDropBoxBase GetLBDropBox()
        {
            return this.m_lbDropBox;
        }
    }

    public class LogicBlockObjCompDropBoxClient : LogicBlockObjCompDropBoxBase
    {
        public LogicBlockObjCompDropBoxClient()
        {
        }

        /// <summary>
        /// Builds the name as source name + suffix string + a space + rank name. The source is
        /// chosen in this order: m_srcTargetName when it is non-empty, then the NPC monster config
        /// name when its id is nonzero, otherwise the hired captain name built from the name ids
        /// and grand faction. For example, source "A", suffix "B" and rank "C" give "AB C".
        /// </summary>
        protected override void InitBoxName()
        {
            ConfigDataStringTable stringTableInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataStringTable(124);
            string toSuffixString = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(stringTableInfo.ValueStrKey);
            // The rank value, cast to int, is the config lookup key. When there is no rank row,
            // rankString stays empty and the name ends in a trailing space.
            ConfigDataRankInfo rankInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataRankInfo((int)this.m_rank);
            string rankString = string.Empty;
            if (rankInfo != null)
            {
                rankString = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(rankInfo.NameStrKey);
            }

            if (!string.IsNullOrEmpty(m_info.m_srcTargetName))
            {
                this.m_name = string.Format("{0}{1} {2}", m_info.m_srcTargetName, toSuffixString, rankString);
            }
            else if (m_info.m_srcNPCMonsterConfId != 0)
            {
                ConfigDataNpcMonsterInfo npcMonsterInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcMonsterInfo(m_info.m_srcNPCMonsterConfId);
                string npcMonserString = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(npcMonsterInfo.NameStrKey);
                this.m_name = string.Format("{0}{1} {2}", npcMonserString, toSuffixString, rankString);
            }
            else
            {
                int srcHiredCaptainFirstNameId = this.m_info.m_srcHiredCaptainFirstNameId;
                int srcHiredCaptainLastNameId = this.m_info.m_srcHiredCaptainLastNameId;
                GrandFaction srcHiredCaptainGrandFaction = this.m_info.m_srcHiredCaptainGrandFaction;
                string srcHiredCaptainString = LBStaticHiredCaptain.GetCaptainNameByNameId(srcHiredCaptainFirstNameId, srcHiredCaptainLastNameId, srcHiredCaptainGrandFaction);
                this.m_name = string.Format("{0}{1} {2}", srcHiredCaptainString, toSuffixString, rankString);
            }
        }
    }
}
