/*
 * Drives a debug panel with two modes. In the command mode, picking a list entry loads a format
 * template and its description, and GMCommond fills that template with comma-separated arguments
 * typed by the user. In the NPC mode, a pooled list of buttons is filled from one of three config
 * tables, and the user can jump to an id. Clicking an NPC item shows its description and icon,
 * plus pooled audio buttons that play greeting and farewell speech. InitNPCPanel rewrites the NPC
 * item pool, its parallel id list and m_npcItemCount, and SerachNpcButtonClick reads them, so a
 * search only covers the most recent fill. InitNPCPanel also stores the resource cache that later
 * item clicks use to load icons.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System.Collections.Generic;
using System.Text;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Runtime.SDK;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GMPanelController : UIControllerBase
    {
        /// <summary>
        /// Chooses which config table InitNPCPanel lists: Global reads the talker info table, Res
        /// the talker resource table, Audio the hello-dialog table for function NPCs.
        /// </summary>
        public enum NPCState
        {
            Global,
            Res,
            Audio,
        }
        private const string StrYes = "是";
        private const string StrNo = "否";
        /// <summary>
        /// Number of pooled NPC items filled by the last InitNPCPanel; entries past it stay in
        /// m_npcItemList hidden, and their ids in m_npcItemIdList are stale.
        /// </summary>
        int m_npcItemCount;

        /// <summary>
        /// Audio buttons under m_dailogRoot, created on demand by SetAudioInfo and reused across
        /// NPC clicks.
        /// </summary>
        private List<GameObject> m_audioItemList = new List<GameObject>();
        private List<GameObject> m_npcItemList = new List<GameObject>();
        /// <summary>
        /// Config id of each pooled NPC item, kept at the same index as m_npcItemList.
        /// </summary>
        private List<int> m_npcItemIdList = new List<int>();
        /// <summary>
        /// Resource cache handed in by InitNPCPanel and read by OnNpcItemClick when it resolves an
        /// icon sprite.
        /// </summary>
        private Dictionary<string, UnityEngine.Object> m_resDic;

        [AutoBind("./GM/Scroll View/Viewport/Content",AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_scrollViewRoot;

        [AutoBind("./GM/ScrollViewElem", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_scrollViewElem;

        [AutoBind("./GM/TextImage/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_gmText;

        [AutoBind("./GM/GMDescription", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_GMDescription;

        [AutoBind("./GM/InputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField m_gmiInputField;

        [AutoBind("./GM/Button", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_submitButton;

        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_closeButton;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;

        [AutoBind("./Type/Gm",AutoBindAttribute.InitState.NotInit,false)]
        public Button m_gmButton;

        [AutoBind("./Type/Npc", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_npcButton;

        [AutoBind("./Npc/Global", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle m_globalNpcToggle;

        [AutoBind("./Npc/NormalRes", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle m_npcResToggle;

        [AutoBind("./Npc/NormalAudio", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle m_npcAudioToggle;

        [AutoBind("./Npc/InputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField m_npcInputField;

        [AutoBind("./Npc/SearchButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_npcSearchButton;

        [AutoBind("./Npc/Desc/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_npcDescText;

        [AutoBind("./Npc/NpcScroll", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollRect m_npcScrollRect;

        [AutoBind("./Npc/NpcScroll/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_npcItemRoot;

        [AutoBind("./Npc/NpcDailogId/Viewport/NpcDailogId/NpcDialog", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_dailogRoot;

        [AutoBind("./Npc/NpcDailogId/Viewport/NpcDailogId/NpcIcon", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_npcIconImage;

        [AutoBind("./Npc/NpcDailogId/Viewport/DialogAudioItem", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_npcDailogTemplete;

        [AutoBind("./Npc/ScrollViewElem", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_npcTemplete;

        [AutoBind("./Type/ReviewToggle", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_review;
        
        [AutoBind("./Type/HuaweiToggle", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_huawei;

        [AutoBind("./Type/ReviewToggle/check", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_reviewTxt;

        [AutoBind("./Type/HuaweiToggle/check", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_huaweiTxt;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // The search listener is registered by field name, so it has to wait until the base
            // binding has finished.
            SetButtonClickListener("m_npcSearchButton",SerachNpcButtonClick);
        }

        public void SetGMPanelState(string state)
        {
            m_stateCtrl.SetToUIStateExtra(state,false,true);
        }
        
        private void SetPanelInfo(string str)
        {
            m_gmText.text = str;
        }

        public void InitPanel(IEnumerable<KeyValuePair<int, ConfigDataGMInfoList>> GMInfoList)
        {
            // Children are destroyed immediately, back to front, so childCount is already zero
            // before the new entries are added; a deferred Destroy would keep old children counted
            // in the height computed below until the end of the frame.
            for (int i = m_scrollViewRoot.childCount - 1; i >= 0 ; i--)
            {
                UnityEngine.Object.DestroyImmediate(m_scrollViewRoot.GetChild(i).gameObject);
            }

            foreach (var one in GMInfoList)
            {
                var go = UnityEngine.Object.Instantiate(m_scrollViewElem);
                go.transform.SetParent(m_scrollViewRoot);
                go.gameObject.SetActive(true);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                go.GetComponentInChildren<Text>().text = one.Value.GMElementText;
                // Each iteration's foreach variable is captured separately, so each button keeps
                // its own entry; clearing the argument field stops arguments typed for a previous
                // command from carrying over.
                go.GetComponent<Button>().onClick.AddListener(() =>
                {
                    m_GMDescription.text = one.Value.GMDescription;
                    m_gmiInputField.text = string.Empty;
                    SetPanelInfo(one.Value.GMCommand);
                });
            }

            var rectTrans = m_scrollViewRoot.GetComponent<RectTransform>();
            var gridLayoutTrans = m_scrollViewRoot.GetComponent<GridLayoutGroup>();
            // The height is sized as if each entry took its own row, e.g. 10 entries with cell
            // height 60 and spacing 10 give (60 + 10) * 10 = 700.
            rectTrans.sizeDelta = new Vector2(rectTrans.sizeDelta.x,
                (gridLayoutTrans.cellSize.y + gridLayoutTrans.spacing.y) * m_scrollViewRoot.childCount);
        }

        /// <summary>
        /// The text in m_gmText is used as the format string and the split input as its arguments.
        /// For example, template "add {0} {1}" with input "1001,5" gives "add 1001 5". Extra
        /// arguments are ignored by string.Format. Empty input splits into one empty string, so a
        /// one-placeholder template gets an empty argument.
        /// </summary>
        public string GMCommond
        {
            get
            {
                string result;
                try
                {
                    // A placeholder index beyond the number of split parts throws a
                    // FormatException, e.g. "{1}" with the input "7".
                    result = string.Format(m_gmText.text, m_gmiInputField.text.Split(','));
                }
                catch (System.Exception)
                {
                    // Any exception lands here, not only a count mismatch, and the caller receives
                    // an empty string.
                    Debug.LogError("输入的参数个数和该GM命令需要的参数个数不符，请重新输入参数");
                    result = string.Empty;
                }

                // The result is logged even when it is empty.
                Debug.Log($"<color=yellow>{result}</color>");
                return result;
            }
        }

        public void SyncSwitchStatus()
        {
            // Shows the current values of two SDK flags as yes/no text; it reads them once per
            // call and does not track later changes.
            m_reviewTxt.text = SDKHelper.IsIosReview ? StrYes : StrNo;
            m_huaweiTxt.text = SDKHelper.IsSpecialEdition(SDKHelper.SpecialEditionMark.HuaWei) ? StrYes : StrNo;
        }

        public void InitNPCPanel(NPCState state,Dictionary<string,UnityEngine.Object> resDic)
        {
            // The detail area is reset: the description is cleared, and the dialog list and icon
            // stay hidden until an item is clicked.
            m_resDic = resDic;
            m_npcDescText.text = string.Empty;
            m_dailogRoot.gameObject.SetActive(false);
            m_npcIconImage.gameObject.SetActive(false);
            // Counts the items filled from the chosen table; the default case fills nothing, so
            // the count of 0 hides every pooled item.
            var index = 0;
            switch (state)
            {
                case NPCState.Global:
                    {
                        var allConfigs = ConfigDataLoader.GetAllConfigDataNpcTalkerInfo();
                        foreach (var config in allConfigs)
                        {
                            // Global items show the config's Name, while Res and Audio items show
                            // their key.
                            SetNpcItemInfo(index, config.Value.Name,config.Value, config.Key);
                            index++;
                        }
                    }
                    break;
                case NPCState.Res:
                    {
                        var allConfigs = ConfigDataLoader.GetAllConfigDataNpcTalkerResInfo();
                        foreach (var config in allConfigs)
                        {
                            SetNpcItemInfo(index, config.Key.ToString(), config.Value, config.Key);
                            index++;
                        }
                    }
                    break;
                case NPCState.Audio:
                    {
                        var allConfigs = ConfigDataLoader.GetAllConfigDataHelloDailog4FuncNpc();
                        foreach (var config in allConfigs)
                        {
                            SetNpcItemInfo(index, config.Key.ToString(), config.Value,config.Key);
                            index++;
                        }
                    }
                    break;
                default: break;
            }

            // Surplus items are hidden, not destroyed. For example, after a fill of 50 and then
            // 30, items 30 to 49 are hidden but keep their old ids, which is why the search is
            // bounded by this count.
            m_npcItemCount = index;
            for (;index < m_npcItemList.Count;index++)
            {
                m_npcItemList[index].gameObject.SetActive(false);
            }
        }

        private void SerachNpcButtonClick(UIControllerBase ctrl)
        {
            int index;
            // Input that is not an integer is ignored without feedback.
            if (!int.TryParse(m_npcInputField.text, out index))
            {
                return;
            }
            // The id list is kept index-aligned with m_npcItemList, so the position found here is
            // also the child index under m_npcItemRoot. Ids that repeat resolve to their first
            // entry, and only the items of the current table are searched.
            var itemIndex = m_npcItemIdList.IndexOf(index, 0, m_npcItemCount);
            if (itemIndex >= 0)
            {
                // A position of 1 is the top of the list, so item 25 of 100 scrolls to 1 - 0.25 =
                // 0.75. The count is at least 1 here, because a match was found within it.
                m_npcScrollRect.verticalNormalizedPosition = 1 - Mathf.Clamp((float) itemIndex / m_npcItemCount, 0, 1);
                var button = m_npcItemRoot.GetChild(itemIndex).GetComponent<Button>();
                // Invoking onClick shows the details exactly as a tap would; Select gives the
                // button its selected look.
                button.onClick.Invoke();
                button.Select();
            }
        }

        /// <summary>
        /// Reuses the pooled item at index or creates one; callers must pass indexes 0, 1, 2… in
        /// order, since new items are appended and a skipped index would misalign the id list with
        /// the items.
        /// </summary>
        private void SetNpcItemInfo(int index,string buttonText, object config,int configId)
        {
            GameObject go;
            if (index < m_npcItemList.Count)
            {
                go = m_npcItemList[index];
                m_npcItemIdList[index] = configId;
            }
            else
            {
                go = UnityEngine.Object.Instantiate(m_npcTemplete);
                // Passing false keeps the template's local layout values instead of preserving its
                // world position.
                go.transform.SetParent(m_npcItemRoot,false);
                m_npcItemList.Add(go);
                m_npcItemIdList.Add(configId);
            }
            go.SetActive(true);
            var text = go.GetComponentInChildren<Text>();
            text.text = buttonText;
            var button = go.GetComponent<Button>();
            // Pooled buttons still carry the listener from their previous fill; without removing
            // it, one click would also show an older config.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                OnNpcItemClick(config);
            });
        }

        /// <summary>
        /// Same pooling as SetNpcItemInfo, for audio buttons. The config can be null when the sound
        /// lookup finds nothing; OnAudioItemClick then plays nothing, because type tests fail on
        /// null.
        /// </summary>
        private void SetAudioInfo(int index, string buttonText, object config)
        {
            GameObject go;
            if (index < m_audioItemList.Count)
            {
                go = m_audioItemList[index];
            }
            else
            {
                go = UnityEngine.Object.Instantiate(m_npcDailogTemplete);
                go.transform.SetParent(m_dailogRoot, false);
                m_audioItemList.Add(go);
            }

            go.SetActive(true);
            var text = go.GetComponentInChildren<Text>();
            text.text = buttonText;
            var button = go.GetComponent<Button>();
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                OnAudioItemClick(config);
            });
        }

        private void OnNpcItemClick(object config)
        {
            string iconpath = string.Empty;
            // Dialog ids and quest ids are built in parallel; a quest id of 0 marks the
            // unconditional hello dialog and drops the quest suffix from the button text.
            var dailogIdList = new List<int>();
            var questIdList = new List<int>();

            string desc = string.Empty;
            if (config is ConfigDataNpcTalkerInfo)
            {
                var tableConfig = config as ConfigDataNpcTalkerInfo;
                iconpath = CharacterUIHelper.GetSquareIconFromAvatarId(tableConfig.ResId);
                // A HelloDialogId of 0 or less means the NPC has no hello dialog.
                if (tableConfig.HelloDialogId > 0)
                {
                    dailogIdList.Add(tableConfig.HelloDialogId);
                    questIdList.Add(0);
                }

                foreach (var dailog in tableConfig.HelloDialogIdByCompletedMainQuest)
                {
                    dailogIdList.Add(dailog.HelloDialogId);
                    questIdList.Add(dailog.QuestId);
                }

                desc = $"配置id:{tableConfig.ID}\n" + $"<color=red>性别:{tableConfig.Gender}</color>\n"
                       + $"功能类型:{tableConfig.FunctionType}\n" + $"房间类型:{tableConfig.RoomType}\n"
                       + $"性格:{tableConfig.PersonalityType}\n" + $"脚本类型:{tableConfig.ScriptType}";
            }
            else if (config is ConfigDataNpcTalkerResInfo)
            {
                var tableConfig = config as ConfigDataNpcTalkerResInfo;
                // The icon path is built from a fixed character image folder plus the config's
                // ResPath.
                iconpath = CommonLogicUtil.GetSquareIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/",
                    tableConfig.ResPath);
                desc = $"<color=red>性别:{tableConfig.Gender}</color>\n" + $"年龄:{tableConfig.AgeType}\n"
                       + $"种族:{GetStringFromList(tableConfig.RaceList)}\n" + $"功能类型:{GetStringFromList(tableConfig.FunctionTypeList)}\n"
                       + $"职业类型:{GetStringFromList(tableConfig.ProfessionList)}\n"
                       + $"性格:{GetStringFromList(tableConfig.PersonalityList)}";
            }
            else if (config is ConfigDataHelloDailog4FuncNpc)
            {
                // This table provides no icon, so iconpath stays empty and the icon is hidden
                // below.
                var tableConfig = config as ConfigDataHelloDailog4FuncNpc;
                if (tableConfig.HelloDialogId > 0)
                {
                    dailogIdList.Add(tableConfig.HelloDialogId);
                    questIdList.Add(0);
                }
                desc = $"<color=red>性别:{tableConfig.Gender}</color>\n" + $"国籍:{tableConfig.GrandFaction}\n"
                       + $"功能类型:{tableConfig.FunctionType}\n" + $"性格:{tableConfig.PersonalityType}";

            }

            m_npcDescText.text = desc;
            // The icon is shown only when a path was produced.
            if (!string.IsNullOrEmpty(iconpath))
            {
                m_npcIconImage.gameObject.SetActive(true);
                m_npcIconImage.sprite = CommonUIUtil.GetSpriteFromCache(m_resDic, iconpath);
            }
            else
            {
                m_npcIconImage.gameObject.SetActive(false);
            }

            if (dailogIdList.Count > 0)
            {
                m_dailogRoot.gameObject.SetActive(true);
                // itemIndex runs across all dialogs, so their audio buttons share one list. For
                // example, a hello dialog with 2 greetings and 1 farewell, plus a quest dialog
                // with 1 greeting, fills items 0 to 3.
                var itemIndex = 0;
                for (int i = 0; i < dailogIdList.Count; i++)
                {
                    var dailogConfig = ConfigDataLoader.GetConfigDataHelloDailog4Npc(dailogIdList[i]);
                    // Missing dialog configs are skipped; if all are missing, the dialog root
                    // stays visible with every pooled audio item hidden.
                    if (dailogConfig != null)
                    {
                        var questid = questIdList[i];
                        foreach (var audioId in dailogConfig.GreetingAudioNameLIST)
                        {
                            SetAudioInfo(itemIndex,
                                (questid > 0 ? "npc问候语" + " 任务:" + questid : "npc问候语"),
                                    ConfigDataLoader.GetConfigDataSoundResTable(audioId));
                            itemIndex++;
                        }

                        foreach (var audioId in dailogConfig.LeaveTalkAudioNameLIST)
                        {
                            SetAudioInfo(itemIndex,
                                (questid > 0 ? "npc告别语" + " 任务:" + questid : "npc告别语"),
                                    ConfigDataLoader.GetConfigDataSoundResTable(audioId));
                            itemIndex++;
                        }

                    }
                }
                // Hides audio items left over from an NPC that had more entries.
                for (;itemIndex < m_audioItemList.Count;itemIndex++)
                {
                    m_audioItemList[itemIndex].gameObject.SetActive(false);
                }
            }
            else
            {
                m_dailogRoot.gameObject.SetActive(false);
            }
        }

        private void OnAudioItemClick(object config)
        {
            string audioName = string.Empty;
            // Accepts either dialog info or a sound table entry; any other type leaves the name
            // empty and nothing plays.
            if (config is ConfigDataDialogInfo)
            {
                audioName = ((ConfigDataDialogInfo) config).AudioRsePath;
            }
            else if (config is ConfigDataSoundResTable)
            {
                audioName = ((ConfigDataSoundResTable) config).CueName;
            }

            if (!string.IsNullOrEmpty(audioName))
            {
                GameManager.Instance.AudioManager.PlaySpeech(audioName, 1.0f);
            }
        }

        /// <summary>
        /// An empty list returns the placeholder text meaning "none". Otherwise each element is
        /// prefixed by a newline, so [1, 2] becomes "\n1\n2" and the values appear on their own
        /// lines under the label. A null list throws.
        /// </summary>
        private string GetStringFromList<T>(List<T> paramList)
        {
            if (paramList.Count == 0)
            {
                return "无";
            }

            var sb = new StringBuilder();
            foreach (var p in paramList)
            {
                sb.Append("\n");
                sb.Append(p);
            }

            return sb.ToString();
        }
    }
}
