#if !LEAN_VERSION

using System;
using System.Collections.Generic;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class MailItemDetailUICtrl : UIControllerBase
    {
        private List<CommonItemIconUIController> ItemUICtrlList = new List<CommonItemIconUIController>();
        private float lastUpdatetime = 0;
        private string buttonState_Enable = "Click";
        private string buttonState_Disable = "UnClick";
        private bool hasTimeOut = false;

        private const string ItemPrefabName = "CommonItemUIPrefab";

        public LBStoredMailClient m_mailInfoClient;

        [AutoBind("./MailDetailScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollViewEventHandler MailDetailScollViewEventHandler;

        [AutoBind("./ButtonGroup/DeleteButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DeleteButton;
        
        [AutoBind("./ButtonGroup/DeleteButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController DeleteButtonState;

        [AutoBind("./ButtonGroup/GetButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx GetAttachementButton;
        
        [AutoBind("./ButtonGroup/RePlyButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx RePlyMailButton;

        [AutoBind("./ButtonGroup/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ConfirmButton;

        public GameObject ItemUICtrlPrefab;
        [AutoBind("./MailDetailScrollView/Viewport/Content/AttachementPanel/MoneyGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject MoneyGroup;
        [AutoBind("./MailDetailScrollView/Viewport/Content/AttachementPanel/ItemGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemRoot;
        [AutoBind("./MailDetailScrollView/Viewport/Content/AttachementPanel/ItemGroup/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemDummyPoint;
        [AutoBind("./MailDetailScrollView/Viewport/Content/DetailText", AutoBindAttribute.InitState.NotInit, false)]
        public Text DetailText;
        [AutoBind("./TitleTextGroup/TitleNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TitleText;
        [AutoBind("./TitleTextGroup/TimeTextRoot/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TimeText;
        [AutoBind("./DateText", AutoBindAttribute.InitState.NotInit, false)]
        public Text DateText;
        [AutoBind("./MailDetailScrollView/Viewport/Content/AttachementPanel/MoneyGroup/BindMoney/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text BindMoneyText;
        [AutoBind("./MailDetailScrollView/Viewport/Content/AttachementPanel/MoneyGroup/TradeMoney/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text TradeMoneyText;
        [AutoBind("./MailDetailScrollView/Viewport/Content/AttachementPanel/MoneyGroup/RealMoney/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text RealMoneyText;
        [AutoBind("./MailDetailScrollView/Viewport/Content/AttachementPanel/MoneyGroup/CreditCurrency_One/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text CreditCurrencyOneText;
        [AutoBind("./MailDetailScrollView/Viewport/Content/AttachementPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject AttachementPanel;
        [AutoBind("./MailDetailScrollView/Viewport/Content/PlayerInfoPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject PlayerInfoPanel;
        [AutoBind("./MailDetailScrollView/Viewport/Content/SystemInfoPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject SystemInfoPanel;
        [AutoBind("./MailDetailScrollView/Viewport/Content/PlayerInfoPanel/PlayerIcon/CharacterIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image SendPlayerIconImgae;
        [AutoBind("./MailDetailScrollView/Viewport/Content/PlayerInfoPanel/PlayerIcon/JobIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ProfessionIconImage;
        [AutoBind("./MailDetailScrollView/Viewport/Content/PlayerInfoPanel/CharacterNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SnedPlayerNameText;
        [AutoBind("./MailDetailScrollView/Viewport/Content/SystemInfoPanel/CharacterNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SystemSnedPlayerNameText;
        
        [AutoBind("./TranslateButton", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TranslateButtonRoot;
        [AutoBind("./TranslateButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx TranslateButton;
        [AutoBind("./TranslateButton/TranslateText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TranslateButtonText;

        void Update()
        {
            if (hasTimeOut && Time.time - lastUpdatetime > 1f)
            {
                lastUpdatetime = Time.time;
                UpdateTimeOutText();
            }
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            ItemUICtrlPrefab = GetAssetInContainer<GameObject>(ItemPrefabName);
            ItemDummyPoint.gameObject.SetActive(false);

			// 内容区域的空白处点击响应
			MailDetailScollViewEventHandler.EventOnScrollViewClick += OnMailDetailScrollViewClick;

        }

        public void UpdateMailInfoDetail(LBStoredMail lbStoredMail, Dictionary<string, UnityEngine.Object> dynamicResCacheDict, bool showTranslate)
        {
            m_mailInfoClient = lbStoredMail as LBStoredMailClient;
            MailInfo mailInfo = m_mailInfoClient.GetReadonlyStoredMailInfo().m_mailInfo;
            DetailText.text = CommonUIUtil.GetMailContentString(m_mailInfoClient, showTranslate);
            TitleText.text = CommonUIUtil.GetMailTitleString(m_mailInfoClient, showTranslate);
            DateText.text = mailInfo.m_sendTime.ToString("yyyy/MM/dd");
            AttachementPanel.SetActive(m_mailInfoClient.HasAttachement() && m_mailInfoClient.HasAttachementStillInMail());
            UpdateAttchementInfo(mailInfo.m_attachmentList, dynamicResCacheDict);

            bool isFromPlayer = m_mailInfoClient.GetMailType() == MailType.MailType_Player2Player ||
                ((m_mailInfoClient.GetMailType() == MailType.MailType_Guild || m_mailInfoClient.GetMailType() == MailType.MailType_Alliance) &&
                !string.IsNullOrEmpty(mailInfo.m_senderGameUserId)) ;

            PlayerInfoPanel.SetActive(isFromPlayer);
            SystemInfoPanel.SetActive(m_mailInfoClient.GetMailType() == MailType.MailType_SysNormal ||
                m_mailInfoClient.GetMailType() == MailType.MailType_SysQuestReward);
            if (isFromPlayer)
            {
                int avatarId = mailInfo.m_senderAvartarId;
                if (avatarId != 0)
                {
                    ConfigDataNpcTalkerResInfo npcTalkerResInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(avatarId);
                    string iconPath = CommonLogicUtil.GetSquareIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", npcTalkerResInfo.ResPath);
                    SendPlayerIconImgae.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, iconPath, true);
                }
            }

            string professionIcon = NpcUIHelper.GetNpcProfessionIconResPath(mailInfo.m_profession);
            ProfessionIconImage.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, professionIcon, true);
            SnedPlayerNameText.text = CharacterUIHelper.GetPlayerFullName(mailInfo.m_senderPlayerName, mailInfo.m_senderGuildCodeName);
            SystemSnedPlayerNameText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Mail_System);

            // 超时显示
            hasTimeOut = mailInfo.m_timeoutTime > DateTime.MinValue;
            TimeText.transform.parent.gameObject.SetActive(hasTimeOut);
            bool manualType = m_mailInfoClient.GetDeleteType() == MailDeleteType.MailDeleteType_Manual;
            // 删除按钮显示
            DeleteButton.interactable = manualType;
            if (manualType)
            {
                DeleteButtonState.SetToUIStateExtra(buttonState_Enable);
            }
            else
            {
                DeleteButtonState.SetToUIStateExtra(buttonState_Disable);
            }

            bool isP2pType = mailInfo.m_mailType == MailType.MailType_Player2Player;
            // 邮件回复按钮显示
            RePlyMailButton.gameObject.SetActive(isP2pType);

            bool hasinMailAttachement = m_mailInfoClient.HasAttachementStillInMail();
            GetAttachementButton.gameObject.SetActive(hasinMailAttachement);

            bool showTranslateButton = IsShowTranslateButton(lbStoredMail);
            UnityUtil.SetGameObjectActive(TranslateButtonRoot, showTranslateButton);
            if (showTranslateButton)
            {
                TranslateButtonText.text = StringFormatUtil.GetStringInStringTableWithId(showTranslate ? StringTableId.StringTableId_Mail_ShowOriginal :
                    StringTableId.StringTableId_Mail_UseGoogleTranslate);
            }

        }

        private void UpdateAttchementInfo(List<ItemInfo> itemList, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            if (itemList == null)
                return;
            bool hasMoneyType = false;
            ClearMoneyText();
            List<ItemInfo> tempList = new List<ItemInfo>();
            List<int> indexList = new List<int>();
            int index = -1;
            foreach (var item in itemList)
            {
                index++;
                if (item.m_type == StoreItemType.StoreItemType_Currency)
                {
                    hasMoneyType = true;
					SetMoneyText4CurrencyType(item);
                    continue;
                }

                tempList.Add(item);
                indexList.Add(index);
            }

            MoneyGroup.SetActive(hasMoneyType);

            if (ItemUICtrlList.Count < tempList.Count)
            {
                int temp = tempList.Count - ItemUICtrlList.Count;
                for (int i = 0; i < temp; i++)
                {
                    GameObject itemDummyObj = GameObject.Instantiate(ItemDummyPoint, ItemRoot.transform, false);
                    var itemObj = GameObject.Instantiate(ItemUICtrlPrefab, itemDummyObj.transform, false);
                    PrefabControllerCreater.CreateAllControllers(itemObj);
                    var itemCtrl = itemObj.GetComponentInChildren<CommonItemIconUIController>(true);
                    itemCtrl.RegisterItemClickEvent(OnAttchementItemClick);
                    itemCtrl.RegisterItem3DtouchEvent(OnAttchementItem3DTouch);
                    itemCtrl.Init(true);
                    ItemUICtrlList.Add(itemCtrl);
                }
            }

            for(int i =0; i < ItemUICtrlList.Count; i++)
            {
                CommonItemIconUIController itemCtrl = ItemUICtrlList[i];
                if (i < tempList.Count)
                {
                    itemCtrl.SetItemIndex(indexList[i]);
                    itemCtrl.gameObject.SetActive(true);
                    itemCtrl.transform.parent.gameObject.SetActive(true);
                    var itemInfo = tempList[i];
                    var itemConfig = ClientStoreItemBaseHelper.GetItemConfigData(itemInfo.m_type, itemInfo.m_configId);
                    CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(itemInfo.m_type, itemConfig, itemInfo.m_isBind, false, itemCtrl, dynamicResCacheDict, itemInfo.m_count, false);
                }
                else
                {
                    itemCtrl.transform.parent.gameObject.SetActive(false);
                }
            }
        }

        //每秒更新超时时间
        public void UpdateTimeOutText()
        {
            if (m_mailInfoClient != null)
            {
                TimeText.text = StringFormatUtil.ConvertTimpSpanToString(m_mailInfoClient.GetReadonlyStoredMailInfo().m_mailInfo.m_timeoutTime -
                    m_playerCtx.GetCurrServerTime());
            }
            else
            {
                UnityEngine.Debug.LogError("MailItemDetailUICtrl::UpdateTimeOutText   mail info is null");
            }
        }

        public Vector3 GetAttchementItemPositionByIndex(int index)
        {
            if (index >= ItemUICtrlList.Count)
                return Vector3.zero;

            return ItemUICtrlList[index].transform.position;
        }

        public Vector2 GetAttchementItemSizeByIndex(int index)
        {
            if (index >= ItemUICtrlList.Count)
                return Vector2.zero;

            return CommonUIUtil.GetRectTransformWorldSize(ItemUICtrlList[index].transform as RectTransform);
        }

        #region MongyText
        private void ClearMoneyText()
        {
            BindMoneyText.text = "0";
            TradeMoneyText.text = "0";
            RealMoneyText.text = "0";
            CreditCurrencyOneText.text = "0";
        }

        private void SetMoneyText4CurrencyType(ItemInfo item)
        {
            switch ((CurrencyType)item.m_configId)
            {
                // 绑定货币
                case CurrencyType.CurrencyType_BindMoney:
                    BindMoneyText.text = item.m_count.ToString();
                    break;

                // 交易货币
                case CurrencyType.CurrencyType_TradeMoney:
                    TradeMoneyText.text = item.m_count.ToString();
                    break;

                // 真实货币

                case CurrencyType.CurrencyType_RealMoney:
                    RealMoneyText.text = item.m_count.ToString();
                    break;
                // 联盟货币
                case CurrencyType.CurrencyType_CreditCurrency_One:
                case CurrencyType.CurrencyType_CreditCurrency_ECD:
                case CurrencyType.CurrencyType_CreditCurrency_NEF:
                case CurrencyType.CurrencyType_CreditCurrency_RS:
                case CurrencyType.CurrencyType_CreditCurrency_OE:
                case CurrencyType.CurrencyType_CreditCurrency_USG:
                case CurrencyType.CurrencyType_CreditCurrency_CIV:
                    CreditCurrencyOneText.text = item.m_count.ToString();
                    break;
                default:

                    break;

            }
        }
        #endregion

        bool IsShowTranslateButton(LBStoredMail lbStoredMail)
        {
            switch (lbStoredMail.GetMailType())
            {
                // 个人邮件
                case MailType.MailType_Player2Player:
                    return true;
                // 公会邮件
                case MailType.MailType_Guild:
                case MailType.MailType_Alliance:
                    // 有发送人PlayerId的公会和联盟邮件，可以翻译
                    if (!string.IsNullOrEmpty(lbStoredMail.GetReadonlyStoredMailInfo().m_mailInfo.m_senderGameUserId))
                    {
                        return true;
                    }
                    return false;
                default:
                    return false;
            }
        }

        #region Event Handler

        /// <summary>
        /// 附件物品点击事件委托
        /// </summary>
        protected void OnAttchementItemClick(UIControllerBase ctrl)
        {
			CommonItemIconUIController itemCtrl = ctrl as CommonItemIconUIController;
            if (EventOnAttchementItemClick != null)
                EventOnAttchementItemClick.Invoke(itemCtrl.GetItemIndex());
		}

        /// <summary>
        /// 邮件物品3DTouch触发事件委托
        /// </summary>
        protected void OnAttchementItem3DTouch(UIControllerBase ctrl)
        {
            CommonItemIconUIController itemCtrl = ctrl as CommonItemIconUIController;
            if (EventOnAttchementItem3DTouch != null)
                EventOnAttchementItem3DTouch.Invoke(itemCtrl.GetItemIndex());
        }

        /// <summary>
        /// 邮件滚动内容选区的点击事件
        /// </summary>
        protected void OnMailDetailScrollViewClick()
        {
            if(EventOnMailDetailScrollViewClick != null)
                EventOnMailDetailScrollViewClick.Invoke();
        }

		public event Action<int> EventOnAttchementItemClick;
        public event Action<int> EventOnAttchementItem3DTouch;
        public event Action EventOnMailDetailScrollViewClick;

        #endregion

        private ProjectXPlayerContext m_playerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }
    }
}

#endif
