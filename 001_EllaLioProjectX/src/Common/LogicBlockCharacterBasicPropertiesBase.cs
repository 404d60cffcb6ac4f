/*
 * Manages a character's four base properties (attack, defence, electron, drive) and its pool of
 * unspent points, all kept in the data container taken from the player context. Initialize must
 * run before PostInitialize, which hooks OnLevelUp to the character's level-up event. From then
 * on, each level below a configured threshold adds the profession's auto-add points straight to
 * the properties, and each level at or above it adds free points instead. Players spend free
 * points through AddBasicPropertiesById, and ClearBasicProperties uses up one configured item to
 * reset the properties to the profession's starting values and recompute the free pool. Spending,
 * clearing and leveling up each raise EventOnPropertiesGroupDirty with 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockCharacterBasicPropertiesBase
    {
        /// <summary>
        /// Backing store for the free-point count and each base property value; every read and
        /// write of them in this class goes through it.
        /// </summary>
        protected ICharacterPropertiesDataContainer m_dc;

        /// <summary>
        /// Gives access to the character (level, profession, level-up event), the item store and
        /// the skills.
        /// </summary>
        protected ILBPlayerContext m_lbPlayerCtx;

        public LogicBlockCharacterBasicPropertiesBase()
        {
        }

        /// <summary>
        /// Stores the context and fetches the data container; must run before any method that uses
        /// m_dc or m_lbPlayerCtx.
        /// </summary>
        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            this.m_lbPlayerCtx = lbPlayerCtx;
            this.m_dc = lbPlayerCtx.GetCharacterPropertiesDC();
            return true;
        }

        public virtual bool PostInitialize()
        {
            // Call once: each call adds another OnLevelUp subscription, so a second call would
            // apply every level-up twice.
            m_lbPlayerCtx.GetLBCharacter().EventOnLevelUp += OnLevelUp;
            return true;
        }

        public int GetFreeBasicProperties()
        {
            return this.m_dc.GetFreeBasicProperties();
        }

        public float GetBasicPropertiesByCategory(PropertyCategory category)
        {
            // An unmatched category leaves id at the enum's zero value, and that id is the one
            // read below.
            PropertiesId id  = new PropertiesId();
            switch (category)
            {
                case PropertyCategory.PropertyCategory_Attack:
                    id = PropertiesId.PropertiesId_CharactorAttack_Base;
                    break;
                case PropertyCategory.PropertyCategory_Defence:
                    id = PropertiesId.PropertiesId_CharactorDefence_Base;
                    break;
                case PropertyCategory.PropertyCategory_Electron:
                    id = PropertiesId.PropertiesId_CharactorElectron_Base;
                    break;
                case PropertyCategory.PropertyCategory_Drive:
                    id = PropertiesId.PropertiesId_CharactorDrive_Base;
                    break;
            }
            return this.m_dc.GetBasicPropertiesById(id);
        }

        /// <summary>
        /// The value is read for any id, but true comes back only for the four base ids;
        /// AddBasicPropertiesById relies on the false result to reject every other id.
        /// </summary>
        public bool GetBasicPropertiesById(PropertiesId propertiesId, out float propertiesValue)
        {
            propertiesValue = this.m_dc.GetBasicPropertiesById(propertiesId);
            if (propertiesId == PropertiesId.PropertiesId_CharactorAttack_Base ||
                propertiesId == PropertiesId.PropertiesId_CharactorDefence_Base ||
                propertiesId == PropertiesId.PropertiesId_CharactorElectron_Base ||
                propertiesId == PropertiesId.PropertiesId_CharactorDrive_Base)
            {
                return true;
            }
            return false;
        }

        public int GetCurrMaxPropertiesPointCount()
        {
            // Reports no cap on property points.
            return Int32.MaxValue;
        }

        public void InitBasicPropertiesByResetProfession(ProfessionType profession)
        {
            // Free points are set to zero first. Only categories listed in the profession's
            // InitPropertiesBasic are then written, so an unlisted category keeps its previous
            // value. No dirty event is raised here.
            this.m_dc.UpdateFreeBasicProperties(0);
            var professionInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharProfessionInfo((int)profession);
            foreach (var item in professionInfo.InitPropertiesBasic)
            {
                switch (item.ProtertyId)
                {
                    case PropertyCategory.PropertyCategory_Attack:
                        this.m_dc.UpdateBasicPropertiesById(
                            PropertiesId.PropertiesId_CharactorAttack_Base,
                            item.Point);
                        break;
                    case PropertyCategory.PropertyCategory_Defence:
                        this.m_dc.UpdateBasicPropertiesById(
                            PropertiesId.PropertiesId_CharactorDefence_Base,
                            item.Point);
                        break;
                    case PropertyCategory.PropertyCategory_Electron:
                        this.m_dc.UpdateBasicPropertiesById(
                            PropertiesId.PropertiesId_CharactorElectron_Base,
                            item.Point);
                        break;
                    case PropertyCategory.PropertyCategory_Drive:
                        this.m_dc.UpdateBasicPropertiesById(
                            PropertiesId.PropertiesId_CharactorDrive_Base,
                            item.Point);
                        break;
                }
            }
        }

        /// <summary>
        /// Spends free points: inputPropertiesIdList holds PropertiesId values as ints and
        /// inputCountList holds the points for each one, matched by index.
        /// </summary>
        public bool AddBasicPropertiesById(
            List<int> inputPropertiesIdList,
            List<int> inputCountList,
            out int errCode)
        {
            errCode = 0;
            // Both lists are read by the same index, so they must match in length; an empty
            // request is rejected too.
            if (inputPropertiesIdList.Count != inputCountList.Count
                || inputPropertiesIdList.Count == 0)
            {
                errCode = -162;
                return false;
            }

            var requestCount = 0L;
            var propertiesList = new List<KeyValuePair<PropertiesId, float>>();
            for (int i = 0; i < inputPropertiesIdList.Count; i++)
            {
                // 确定加点的属性id、数量是否符合系统设定
                var inputPropertiesId = inputPropertiesIdList[i];
                var inputPropertiesCount = inputCountList[i];
                // Ids must lie strictly between 0 and 1919 before parsing.
                if (inputPropertiesId <= 0
                   || inputPropertiesId >= 1919)
                {
                    errCode = -162;
                    return false;
                }

                if (inputPropertiesCount < 0)
                {
                    errCode = -162;
                    return false;
                }

                // Parsing the number's text yields the enum value with that number;
                // GetBasicPropertiesById then rejects, with -161, any id that is not one of the
                // four base ids.
                var propertiesid =
                    (PropertiesId)Enum.Parse(typeof(PropertiesId), inputPropertiesId.ToString());
                var maxPointLimitForThisId = 0f;
                // The out value here is the attribute's current value, not a limit. The write
                // below reads the current value again, so repeated ids add up.
                if (!GetBasicPropertiesById(propertiesid, out maxPointLimitForThisId))
                {
                    errCode = -161;
                    return false;
                }

                propertiesList.Add(
                    new KeyValuePair<PropertiesId, float>(propertiesid, maxPointLimitForThisId));
                // A long total holds the sum of the int counts without overflow before it is
                // compared with the free pool.
                requestCount += inputPropertiesCount;
            }

            var freeCount = this.m_dc.GetFreeBasicProperties();
            // Zero-point requests are rejected along with ones larger than the free pool. Every
            // check runs before any write, so a rejected call changes nothing. Example: free 10,
            // with counts 3 and 2 for attack and defence, gives requestCount 5, which passes.
            if (requestCount > freeCount || requestCount <= 0)
            {
                errCode = -160;
                return false;
            }

            // propertiesList and inputCountList share indices, since the first loop adds exactly
            // one pair per input entry. If the same id appears twice, each write starts from the
            // value left by the one before, so both additions apply.
            for (int i = 0; i < propertiesList.Count; i++)
            {
                var pair = propertiesList[i];
                var addCount = inputCountList[i];
                this.m_dc.UpdateBasicPropertiesById(pair.Key,
                    this.m_dc.GetBasicPropertiesById(pair.Key) + addCount);
            }

            // This cannot go negative, because requestCount is at most freeCount here; in the
            // example the free pool drops from 10 to 5.
            this.m_dc.UpdateFreeBasicProperties((int)(freeCount - requestCount));
            if (null != EventOnPropertiesGroupDirty)
            {
                EventOnPropertiesGroupDirty(0);
            }

            return true;
        }

        /// <summary>
        /// Read-only check that ClearBasicProperties uses. The level must reach the configured
        /// auto-add threshold (else -199) and the player must hold at least one clear item (else
        /// -163). Nothing is consumed.
        /// </summary>
        public bool CheckClearBasicProperties(out int errCode)
        {
            errCode = 0;
            var lvMaxForClearBasicProperties =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_PropertiesAutoAddPlayerLevel).Value;
            var currLevel =
                m_lbPlayerCtx.GetLBCharacter().GetLevel();
            if (currLevel < lvMaxForClearBasicProperties)
            {
                errCode = -199;
                return false;
            }

            var propertyChipId =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_PropertiesClearItemConfigId).Value;
            if (m_lbPlayerCtx.GetLBItemStore()
                .GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, propertyChipId) <= 0)
            {
                errCode = -163;
                return false;
            }

            return true;
        }

        public bool ClearBasicProperties(out int errCode)
        {
            // The check runs before the item is removed, so a failed check leaves everything as it
            // was.
            var profession =
                m_lbPlayerCtx.GetLBCharacter().GetProfession();
            errCode = 0;
            if (!CheckClearBasicProperties(out errCode))
            {
                return false;
            }

            var propertyChipId =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_PropertiesClearItemConfigId).Value;
            // On failure errCode comes from the item store, and no property has been touched yet.
            if (!m_lbPlayerCtx.GetLBItemStore().RemoveMSStoreItem(StoreItemType.StoreItemType_Normal
                    , propertyChipId
                    , 1
                    , out errCode
                    , OperateLogItemChangeType.ClearBasicProperties))
            {
                return false;
            }

            var professionInfo =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataCharProfessionInfo((int)profession);
            // Categories missing from InitPropertiesBasic reset to 0 here, unlike
            // InitBasicPropertiesByResetProfession, which leaves them unchanged.
            var newAttack = 0;
            var newDef = 0;
            var newElectron = 0;
            var newDrive = 0;
            foreach (var item in professionInfo.InitPropertiesBasic)
            {
                switch (item.ProtertyId)
                {
                    case PropertyCategory.PropertyCategory_Attack:
                        newAttack = item.Point;
                        break;
                    case PropertyCategory.PropertyCategory_Defence:
                        newDef = item.Point;
                        break;
                    case PropertyCategory.PropertyCategory_Electron:
                        newElectron = item.Point;
                        break;
                    case PropertyCategory.PropertyCategory_Drive:
                        newDrive = item.Point;
                        break;
                }
            }

            this.m_dc.UpdateBasicPropertiesById(PropertiesId.PropertiesId_CharactorAttack_Base,
                newAttack);
            this.m_dc.UpdateBasicPropertiesById(PropertiesId.PropertiesId_CharactorDefence_Base,
                newDef);
            this.m_dc.UpdateBasicPropertiesById(PropertiesId.PropertiesId_CharactorElectron_Base,
                newElectron);
            this.m_dc.UpdateBasicPropertiesById(PropertiesId.PropertiesId_CharactorDrive_Base,
                newDrive);

            // The free pool is recomputed from level and profession, not from what was spent, so
            // the earlier free balance is replaced.
            this.m_dc.UpdateFreeBasicProperties(CalcAllFreeBasicPropertiesAfterClearProperties());

            // Passive skills are cleared and the evaluation score refreshed after the properties
            // change.
            m_lbPlayerCtx.GetLBCharacterSkill().ClearAllPassiveSkill();
            m_lbPlayerCtx.GetLBCharacter().OnCharacterEvaluateScoreUpdate();

            if (null != EventOnPropertiesGroupDirty)
            {
                EventOnPropertiesGroupDirty(0);
            }

            return true;
        }

        /// <summary>
        /// Points the player would get back from a clear. Example: a recomputed total of 42 with 12
        /// currently free gives 30.
        /// </summary>
        public int GetReturnPropertyPointAfterClearProperties()
        {
            var returnPoint =
                CalcAllFreeBasicPropertiesAfterClearProperties() - GetFreeBasicProperties();
            return returnPoint;
        }

        /// <summary>
        /// Total free points a character at its current level would hold after a clear. Below the
        /// threshold level it simply returns the current free count.
        /// </summary>
        public int CalcAllFreeBasicPropertiesAfterClearProperties()
        {
            
            var professionInfo =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataCharProfessionInfo((int)m_lbPlayerCtx.GetLBCharacter()
                .GetProfession());
            var lvMaxForClearBasicProperties =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_PropertiesAutoAddPlayerLevel).Value;
            var currLevel =
                m_lbPlayerCtx.GetLBCharacter().GetLevel();
            if (currLevel < lvMaxForClearBasicProperties)
            {
                return GetFreeBasicProperties();
            }

            // These are the points OnLevelUp adds straight to properties below the threshold; a
            // clear resets those properties, and the formula below hands this sum back as free
            // points.
            var addPointNotFromUpdateLevel = 0;
            foreach (var item in professionInfo.AutoAddProperties)
            {
                addPointNotFromUpdateLevel += item.Point;
            }

            // One LeveUpPropertiesFree4Add grant for each level from the threshold up to the
            // current level inclusive, plus the auto-add sum times (threshold − 1). Example:
            // threshold 10, level 12, LeveUpPropertiesFree4Add 5 and auto-add sum 3 give 3×5 + 3×9
            // = 42.
            var wy = (currLevel - lvMaxForClearBasicProperties + 1)
                   * professionInfo.LeveUpPropertiesFree4Add
                   + addPointNotFromUpdateLevel * (lvMaxForClearBasicProperties - 1);
            return wy;
        }

        /// <summary>
        /// Handler for the character's level-up event, given the level number. Below the threshold,
        /// the profession's AutoAddProperties points are added onto the current values of the
        /// matching base properties. At or above it, the level's free points go into the pool
        /// instead. Either way the dirty event fires.
        /// </summary>
        protected void OnLevelUp(int currLevel)
        {
            CommonLogHelper.LogImp.DebugLog(false,
                        "LogicBlockCharacterBasicPropertiesBase::OnLevelUp level={0} ", currLevel);
            var professionInfo =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataCharProfessionInfo((int)m_lbPlayerCtx
                .GetLBCharacter().GetProfession());
            var lvMaxForClearBasicProperties =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_PropertiesAutoAddPlayerLevel).Value;
            if (lvMaxForClearBasicProperties > currLevel)
            {
                foreach (var item in professionInfo.AutoAddProperties)
                {
                    switch (item.ProtertyId)
                    {
                        case PropertyCategory.PropertyCategory_Attack:
                            this.m_dc.UpdateBasicPropertiesById(
                                PropertiesId.PropertiesId_CharactorAttack_Base,
                                m_dc.GetBasicPropertiesById(PropertiesId.PropertiesId_CharactorAttack_Base) + item.Point);
                            break;
                        case PropertyCategory.PropertyCategory_Defence:
                            this.m_dc.UpdateBasicPropertiesById(
                                PropertiesId.PropertiesId_CharactorDefence_Base,
                                m_dc.GetBasicPropertiesById(PropertiesId.PropertiesId_CharactorDefence_Base) + item.Point);
                            break;
                        case PropertyCategory.PropertyCategory_Electron:
                            this.m_dc.UpdateBasicPropertiesById(
                                PropertiesId.PropertiesId_CharactorElectron_Base,
                                m_dc.GetBasicPropertiesById(PropertiesId.PropertiesId_CharactorElectron_Base) + item.Point);
                            break;
                        case PropertyCategory.PropertyCategory_Drive:
                            this.m_dc.UpdateBasicPropertiesById(
                                PropertiesId.PropertiesId_CharactorDrive_Base,
                                m_dc.GetBasicPropertiesById(PropertiesId.PropertiesId_CharactorDrive_Base) + item.Point);
                            break;
                    }
                }
            }
            else
            {
                this.m_dc.UpdateFreeBasicProperties(GetFreeBasicProperties()
                                                    + professionInfo.LeveUpPropertiesFree4Add);
                    CommonLogHelper.LogImp.DebugLog(false,
                        "LogicBlockCharacterBasicPropertiesBase::OnLevelUp level={0} FreeBasicProperties={1}", 
                        currLevel,GetFreeBasicProperties());
            }

            if (null != EventOnPropertiesGroupDirty)
            {
                EventOnPropertiesGroupDirty(0);
            }
        }
    
        /// <summary>
        /// Raised with 0 after a spend, a clear or a level-up; subscribers can attach through the
        /// Reg/Unreg methods or directly.
        /// </summary>
        public event Action<int> EventOnPropertiesGroupDirty;

        public void RegEventOnPropertiesGroupDirty(Action<int> action)
        {
            EventOnPropertiesGroupDirty += action;
        }

        public void UnregEventOnPropertiesGroupDirty(Action<int> action)
        {
            EventOnPropertiesGroupDirty -= action;
        }
    }
}
