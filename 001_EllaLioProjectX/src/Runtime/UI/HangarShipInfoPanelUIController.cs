/*
 * Fills a hangar ship info panel with the ship name and type text, the weapon and equipment slot
 * icons, and the type, rank and faction icons. All sprites are looked up in the caller's resource
 * cache dictionary. The two UpdateShipInfo overloads run the same four steps in the same order.
 * The player-ship overload shows the repair, booster and normal weapon slots, while the flag-ship
 * overload passes false and hides them. Each overload casts its interface argument to the matching
 * client type to reach the ship's resource block.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class HangarShipInfoPanelUIController : UIControllerBase
    {
        [AutoBind("./ShipInfoPanel/ReNameButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ShipRenameButton = null;

        [AutoBind("./SuperWeaponButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx SuperWeaponButton = null;
        /// <summary>
        /// Slot buttons and their IconImage children. SetShipWeaponEquipIcon shows or hides each
        /// button and assigns each icon its sprite.
        /// </summary>
        [AutoBind("./SuperWeaponButton/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        protected Image SuperWeaponIcon = null;
        [AutoBind("./NormalWeaponButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx NormalWeaponButton = null;
        [AutoBind("./NormalWeaponButton/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        protected Image NormalWeaponIcon = null;
        [AutoBind("./RepairButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx RepairButton = null;
        [AutoBind("./RepairButton/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        protected Image RepairIcon = null;
        [AutoBind("./BoosterButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BoosterButton = null;
        [AutoBind("./BoosterButton/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        protected Image BoosterIcon = null;
        [AutoBind("./TacticalEquipButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx TacticalEquipButton = null;
        [AutoBind("./TacticalEquipButton/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        protected Image TacticalEquipIcon = null;

        [AutoBind("./ShipInfoPanel/ShipTypeIcon", AutoBindAttribute.InitState.NotInit, false)]
        protected Image ShipTypeIcon = null;
        [AutoBind("./ShipInfoPanel/ForceIconImage", AutoBindAttribute.InitState.NotInit, false)]
        protected Image ForceIcon = null;
        [AutoBind("./ShipInfoPanel/ShipNameText", AutoBindAttribute.InitState.NotInit, false)]
        protected Text ShipNameText = null;
        [AutoBind("./ShipInfoPanel/ShipTypeText", AutoBindAttribute.InitState.NotInit, false)]
        protected Text ShipTypeText = null;
        [AutoBind("./ShipInfoPanel/ShipTechImage", AutoBindAttribute.InitState.NotInit, false)]
        protected Image ShipTechImage = null;

        /// <summary>
        /// shipInfo must be an LBStaticPlayerShipClient; otherwise the direct cast throws
        /// InvalidCastException.
        /// </summary>
        public void UpdateShipInfo(ILBStaticPlayerShip shipInfo, Dictionary<string, Object> dynamicResCacheDict)
        {
            SetShipName(shipInfo);
            SetShipTypeText(shipInfo);
            SetShipWeaponEquipIcon(((LBStaticPlayerShipClient)shipInfo).GetLBResouce(), dynamicResCacheDict);
            SetShipInfoShipIcon(shipInfo, dynamicResCacheDict);
        }

        /// <summary>
        /// Same steps for a flag ship, which must be an LBStaticFlagShipClient. Passing false hides
        /// the repair, booster and normal weapon buttons.
        /// </summary>
        public void UpdateShipInfo(ILBStaticFlagShip shipInfo, Dictionary<string, Object> dynamicResCacheDict)
        {
            SetShipName(shipInfo);
            SetShipTypeText(shipInfo);
            SetShipWeaponEquipIcon(((LBStaticFlagShipClient)shipInfo).GetLBResouce(), dynamicResCacheDict, false);
            SetShipInfoShipIcon(shipInfo, dynamicResCacheDict);
        }

        private void SetShipName(ILBStaticShip shipHangarInfo)
        {
            // The as cast gives null when the basic context is not the client type, and
            // GetShipName then receives that null.
            var detailContext = shipHangarInfo.GetLBStaticBasicCtx() as LogicBlockShipCompStaticBasicCtxClient;
            ShipNameText.text = ShipUIHelper.GetShipName(detailContext);
        }

        private void SetShipTypeText(ILBStaticShip shipHangarInfo)
        {
            ShipTypeText.text = StoreItemUIHelper.GetShipFullForceName(shipHangarInfo);
        }

        private void SetShipWeaponEquipIcon(LogicBlockShipCompStaticResource lbShipResouce, Dictionary<string, Object> dynamicResCacheDict, bool isPlayerShip = true)
        {
            // For the super slot, the super equip path takes priority. Only when it is null or
            // empty is the super weapon path tried, and the button is hidden when both are empty.
            string superWeaponIcon = lbShipResouce.GetSuperEquipIconResPath();
            if (!string.IsNullOrEmpty(superWeaponIcon))
            {
                SuperWeaponButton.gameObject.SetActive(true);
            }
            else
            {
                superWeaponIcon = lbShipResouce.GetSuperWeaponIconResPath();
                if (!string.IsNullOrEmpty(superWeaponIcon))
                {
                    SuperWeaponButton.gameObject.SetActive(true);
                }
                else
                {
                    SuperWeaponButton.gameObject.SetActive(false);
                }
            }

            // The sprite is assigned in every case, even right after the button was hidden, using
            // whichever path the fallback left.
            SuperWeaponIcon.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, superWeaponIcon, true);
            // Only the first path is shown; with an empty or null list the tactical button is
            // hidden.
            if (lbShipResouce.GetTacticalEquipIconResPath() != null && lbShipResouce.GetTacticalEquipIconResPath().Count > 0)
            {
                TacticalEquipButton.gameObject.SetActive(true);
                string tacticalEquipIcon = lbShipResouce.GetTacticalEquipIconResPath()[0];
                TacticalEquipIcon.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, tacticalEquipIcon, true);
            }
            else
            {
                TacticalEquipButton.gameObject.SetActive(false);
            }

            // Flag ships leave these three icon sprites untouched, so the hidden icons keep the
            // sprites of the previous ship shown.
            if (isPlayerShip)
            {
                UnityUtil.SetGameObjectActive(RepairButton.gameObject, true);
                UnityUtil.SetGameObjectActive(BoosterButton.gameObject, true);
                UnityUtil.SetGameObjectActive(NormalWeaponButton.gameObject, true);

                string repairIcon = lbShipResouce.GetStaticDefaultRepairerIconResPath();
                RepairIcon.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, repairIcon, true);
                string boosterIcon = lbShipResouce.GetStaticDefaultBoosterIconResPath();
                BoosterIcon.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, boosterIcon, true);
                string normalWeaponIcon = lbShipResouce.GetNormalWeaponIconResPath();
                NormalWeaponIcon.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, normalWeaponIcon, true);

            }
            else
            {
                UnityUtil.SetGameObjectActive(RepairButton.gameObject, false);
                UnityUtil.SetGameObjectActive(BoosterButton.gameObject, false);
                UnityUtil.SetGameObjectActive(NormalWeaponButton.gameObject, false);
            }
        }

        /// <summary>
        /// Each icon comes from one field of the ship's config: Type picks the type icon, Rank the
        /// large rank image, and GrandFaction the force icon.
        /// </summary>
        private void SetShipInfoShipIcon(ILBStaticShip shipHangarInfo, Dictionary<string, Object> dynamicResCacheDict)
        {
            // ownBattleFleetNo holds the ship type read from config, not a number.
            ConfigData.ShipType ownBattleFleetNo = shipHangarInfo.GetShipConfInfo().Type;
            string shipTypeIconPath = ClientStoreItemBaseHelper.GetShipTypeIconByShipType(ownBattleFleetNo);
            ShipTypeIcon.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, shipTypeIconPath, true);

            ConfigData.RankType techLv = shipHangarInfo.GetShipConfInfo().Rank;
            string shipTechLevelPath = ClientStoreItemBaseHelper.GetItemRankBigImageResFullPath(techLv);
            ShipTechImage.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, shipTechLevelPath, true);

            ConfigData.GrandFaction grandFaction = shipHangarInfo.GetShipConfInfo().GrandFaction;
            var forceIconPath = CommonUIUtil.GetForceIconResPathByForceType(grandFaction);
            ForceIcon.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, forceIconPath, true);
        }
    }
}
