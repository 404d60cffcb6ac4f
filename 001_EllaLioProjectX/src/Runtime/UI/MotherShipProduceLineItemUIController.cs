/*
 * Displays one production line's name, countdown, progress bar and Producing/Complete state, for
 * either a personal line or a guild line. Each UpdateProduceLineItemSimpleInfo overload stores its
 * line, selects the mode through isPersonProduce, writes an abbreviated name and sets the initial
 * state. Update then refreshes the countdown and fill from the server clock each frame while the
 * line is producing, and switches to Complete once it finishes. Personal progress is elapsed time
 * over total time, and guild progress is one minus remaining time over total time.
 */
using System;
using System.Security.Policy;
using UnityEngine.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.Utils;
using UnityEngine.Events;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.Prefab;


namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 制造建筑页面获取子项控制器
    /// </summary>
    public class MotherShipProduceLineItemUIController : UIControllerBase
    {
        /// <summary>
        /// 是否个人制造
        /// </summary>
        private bool isPersonProduce;
        // Set once a production line is bound; Update refreshes the item from then on.
        private bool dtq;

        /// <summary>
        /// 个人制作
        /// </summary>
        private LBProductionLine m_currProduceLine;
        /// <summary>
        /// 帮会制作
        /// </summary>
        private GuildProductionLineInfo m_produceInfo;
        /// <summary>
        /// 名称
        /// </summary>
        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NameText;
        /// <summary>
        /// 剩余时间
        /// </summary>
        [AutoBind("./ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TimeText;
        /// <summary>
        /// 进度条
        /// </summary>
        [AutoBind("./ProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image Progressbar;
        /// <summary>
        /// 进度状态
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ItemStateCtrl;

        private void Update()
        {
           
            // Only the field matching the current mode is read. Binding one kind of line does not
            // clear the other field, so isPersonProduce alone decides which line drives the
            // display.
            if (isPersonProduce)
            {
                if (dtq)
                {
                    if (m_currProduceLine != null)
                    {
                        // When the line is neither producing nor complete, the state, texts and
                        // fill stay as they were.
                        if (m_currProduceLine.IsProducting(PlayerCtx.GetCurrServerTime()))
                        {
                            ItemStateCtrl.SetToUIStateExtra("Producing");
                            TimeSpan _time = m_currProduceLine.GetEndTime() -
                                         PlayerCtx.GetCurrServerTime();
                            TimeText.text = StringFormatUtil.ConvertTimpSpanToString(_time);
                            // Example: started at 0 s, ending at 100 s, now 40 s gives
                            // 40000/100000 = 0.4 fill.
                            double processRate =
                                (PlayerCtx.GetCurrServerTime() - m_currProduceLine.GetStartTime()).TotalMilliseconds/
                                (m_currProduceLine.GetEndTime() - m_currProduceLine.GetStartTime()).TotalMilliseconds;
                            Progressbar.fillAmount = (float) processRate;
                        }
                        else if (m_currProduceLine.IsProductionComplete(PlayerCtx.GetCurrServerTime()))
                        {
                            ItemStateCtrl.SetToUIStateExtra("Complete");
                        }
                    }
                }
            }
            //帮会制造
            else
            {
                if (dtq)
                {
                    if (m_produceInfo != null)
                    {
                        if (m_produceInfo.IsInProduce(PlayerCtx.GetCurrServerTime()))
                        {
                            ItemStateCtrl.SetToUIStateExtra("Producing");
                            // The remaining time comes from the line itself, not from m_endTime
                            // minus the server time, so the countdown follows the line's own rule.
                            TimeSpan _time = m_produceInfo.GetProductionRestTime(PlayerCtx.GetCurrServerTime());
                            TimeText.text = StringFormatUtil.ConvertTimpSpanToString(_time);
                            // Example: a 100 s line with 60 s left gives a rate of 0.6, so the
                            // fill is 1 - 0.6 = 0.4, matching the personal case.
                            double processRate =
                                _time.TotalMilliseconds/
                                (m_produceInfo.m_endTime - m_produceInfo.m_startTime).TotalMilliseconds;
                            Progressbar.fillAmount = (float) (1 - processRate);
                        }
                        else if (m_produceInfo.IsProduceCompleted(PlayerCtx.GetCurrServerTime()))
                        {
                            ItemStateCtrl.SetToUIStateExtra("Complete");
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Binds a personal line. The name is looked up from the blueprint's product and cut to the
        /// configured length with a "..." suffix.
        /// </summary>
        public void UpdateProduceLineItemSimpleInfo(LBProductionLine produceLine)
        {
            dtq = true;
            m_currProduceLine = produceLine;
            isPersonProduce = true;
            ConfigDataProduceBlueprintInfo _bluePrintInfo =ConfigDataHelper.ConfigDataLoader.GetConfigDataProduceBlueprintInfo(produceLine.GetBlueprintId());
            string _itemName =
                ClientStoreItemBaseHelper.GetItemNameStringKey(_bluePrintInfo.ProductType,
                    _bluePrintInfo.ProductId);
            NameText.text = StringFormatUtil.GetAbbreviativeString(
                GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(_itemName),
                ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_ProduceLineNameLengthInMotherShipPanel).Value, "...");
            // Sets the state immediately so the item is correct before Update's first refresh.
            if (produceLine.IsProductionComplete(PlayerCtx.GetCurrServerTime()))
            {
                ItemStateCtrl.SetToUIStateExtra("Complete");//生产完成
            }
            else
            {
                ItemStateCtrl.SetToUIStateExtra("Producing");
            }

        }

        /// <summary>
        /// 更新公会数据
        /// </summary>
        /// <param name="produceInfo"></param>
        public void UpdateProduceLineItemSimpleInfo(GuildProductionLineInfo produceInfo)
        {
            dtq = true;
            m_produceInfo = produceInfo;
            isPersonProduce = false;
            ConfigDataGuildProduceTempleteInfo _bluePrintInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildProduceTempleteInfo(produceInfo.m_productionTempleteId);
            // The level is appended before abbreviation, so a long name may have its "LV." part
            // cut off.
            string _itemName =GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(_bluePrintInfo.NameStrKey) + "LV." + produceInfo.m_lineLevel; ;


            NameText.text = StringFormatUtil.GetAbbreviativeString(
                _itemName,
                ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_ProduceLineNameLengthInMotherShipPanel).Value, "...");
            // As in the personal overload, the initial state is set here rather than waiting for
            // Update.
            if (produceInfo.IsProduceCompleted(PlayerCtx.GetCurrServerTime()))
            {
                ItemStateCtrl.SetToUIStateExtra("Complete");
            }
            else
            {
                ItemStateCtrl.SetToUIStateExtra("Producing");
            }
        }
        private ProjectXPlayerContext PlayerCtx
        {
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }

    }
}
