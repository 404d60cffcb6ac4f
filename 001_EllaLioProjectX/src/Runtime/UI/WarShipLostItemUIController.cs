/*
 * Displays one ship type's losses in a battle: the ship's icon and name, the lost count with a
 * unit word, the lost money value in abbreviated form, and a bar scaled against the largest count.
 * Binding instantiates the icon prefab from the asset container under a placeholder, creates its
 * controllers, caches the icon controller and reads the unit word once. Init must follow binding;
 * it initialises the icon and passes its clicks on as EventOnShipIconClick.
 * UpdateWarGuildLostItemUI reactivates the row and refills every field from the stat info and the
 * ship's config entry.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class WarShipLostItemUIController : UIControllerBase
    {
        #region 事件
        public event Action<UIControllerBase> EventOnShipIconClick;
        #endregion
        #region 属性
        /// <summary>
        /// Unit word from the string table, read once during binding and appended directly to the
        /// count, so 5 lost ships print as 5 followed by this word with no space.
        /// </summary>
        public string m_shipUnitString;

        #region 操作ui

        // 常数
        private const string ItemAssetPath = "CommonItemUIPrefab";

        [AutoBind("./CommonItemUIDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_commonItemUIDummy; //舰船头像模板存放预置位置
        
        public CommonItemIconUIController m_shipIconUICtrl;// 舰船头像ui

        [AutoBind("./LossDesc/EstimateNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_estimateNumberText; //舰船折合美元

        [AutoBind("./LossDesc/LossNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_lossNumberText; //损失数量

        [AutoBind("./ShipNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_shipNameText; // 舰船名称

        [AutoBind("./BarImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_barImage; //条形图

        #endregion
        #endregion

        #region 方法

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            // 获取原始预制体
            var prefabOri = GetAssetInContainer<GameObject>(ItemAssetPath);
            // 实例化一个
            var go = GameObject.Instantiate(prefabOri);
            // 创建对应ctrl
            PrefabControllerCreater.CreateAllControllers(go);

            //放到待创建的位置
            go.transform.SetParent(m_commonItemUIDummy, false);

            // Taken from the new instance after its controllers are created; Init dereferences it,
            // so Init must run after binding.
            m_shipIconUICtrl = go.GetComponent<CommonItemIconUIController>();

            // 获取"损耗单位用语"
            m_shipUnitString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_UnitShipString);
        }
        public void Init()
        {
            m_shipIconUICtrl.Init();
            // Icon clicks go to OnGuildLogoButtonClick, which re-raises them on this row.
            m_shipIconUICtrl.RegisterItemClickEvent(OnGuildLogoButtonClick);

        }

        /// <summary>
        /// 修改UI显示内容
        /// </summary>
        /// <param name="resDict"></param>
        public void UpdateWarGuildLostItemUI(GuildBattleShipLostStatInfo lossInfo, int maxLossCount, Dictionary<string, UnityEngine.Object> resDict)
        {            
            // Reactivates the row, undoing the hide the group applies when this side's info was
            // null.
            UnityUtil.SetGameObjectActive(gameObject, true);

            // 损失美元
            m_estimateNumberText.text = StringFormatUtil.ConvertCountToUnitString((ulong)lossInfo.m_selfLostBindMoney, DigitFormatUtil.DigitFormatType.Abbreviation);

            // 损失数量
            m_lossNumberText.text = string.Format("{0}{1}", lossInfo.m_selfLostCount,m_shipUnitString);

            // A zero maximum would divide by zero, so the bar is drawn full instead.
            if(maxLossCount == 0)
            {
                m_barImage.fillAmount = 1;
            }
            else
            {
                // The float cast keeps the fraction: 3 lost against a maximum of 12 fills a
                // quarter of the bar, and the side holding the maximum fills it completely.
                m_barImage.fillAmount = lossInfo.m_selfLostCount / (float)maxLossCount;
            }

            // A missing config entry takes the else branch, which logs the id and blanks the name
            // but leaves the icon showing whatever it held before.
            ConfigDataSpaceShipInfo configDataSpaceShipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(lossInfo.m_shipConfigId);
            
            // 添加飞船图标
            if (configDataSpaceShipInfo != null)
            {
                // 飞船
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(StoreItemType.StoreItemType_Ship, configDataSpaceShipInfo,
                    false, false, m_shipIconUICtrl, resDict);

                // The name comes from the default string table through the config entry's name
                // key.
                m_shipNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configDataSpaceShipInfo.NameStrKey);
            }
            else
            {
                Debug.LogError(string.Format("ShipId:{0} cannot be found in GuildBattleShipLostStatInfo", lossInfo.m_shipConfigId));
                // 图标名
                m_shipNameText.text = string.Empty;
            }
        }

        #region 事件响应
        private void OnGuildLogoButtonClick(UIControllerBase ctrl)
        {
            if(EventOnShipIconClick != null)
            {
                // The sender passed on is the icon's controller, not this row.
                EventOnShipIconClick(ctrl);
            }
        }

        #endregion

        #endregion

    }
}
