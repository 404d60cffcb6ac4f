/*
 * Fills an NPC dialog panel with the speaker's name, portrait, text and up to three option
 * buttons, and reports which button was pressed. After binding, the three option sub-controllers
 * are created and wired to click handlers in slot order. Either content overload can then be
 * called: one pages a structured NpcDialogInfo across the slots and starts its voice line, the
 * other takes plain button labels. The countdown callbacks toggle the timer widgets, and the
 * portrait's material is switched between lazily cloned effect materials and none.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace EllaLio.ProjectX.Runtime.UI
{
    public class NpcTalkerDialogUIController : UIControllerBase
    {
        /// <summary>
        /// Clone of the container's "NoiseMaterial", made on first remote use and then reused.
        /// </summary>
        private Material m_remoteNpcMat;

        /// <summary>
        /// Clone of the container's "UnknownNpcMaterial", made on first default-NPC use and then
        /// reused.
        /// </summary>
        private Material m_defaultNpcMat;

        /// <summary>
        /// Dialog last shown; compared by reference so its voice line restarts only when a
        /// different dialog arrives.
        /// </summary>
        private NpcDialogInfo m_dialogInfo;

        /// <summary>
        /// Slot controllers in Option1, Option2, Option3 order; slot i matches the index raised by
        /// the i-th click handler.
        /// </summary>
        private List<NpcDialogOptionUIController> m_optionList = new List<NpcDialogOptionUIController>();

        /// <summary>
        /// Both paging loops index m_optionList with values up to this count, so it must not exceed
        /// the three slots built at bind time.
        /// </summary>
        public static int MaxOptionCountInOnePage = 3;

        /// <summary>
        /// Ideographic space prepended to dialog text under CN localization.
        /// </summary>
        private static string SpaceStr = "　";

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PanelUIStateCtrl;

        [AutoBind("./BGImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BackGroundButton;

        [AutoBind("./DialogDetail/NpcImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image NpcImage;

        [AutoBind("./DialogDetail/NpcNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NpcName;

        [AutoBind("./DialogDetail/TimeImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_timeImage;

        [AutoBind("./DialogDetail/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_timeText;

        [AutoBind("./DialogDetail/DialogText", AutoBindAttribute.InitState.NotInit, false)]
        public Text DialogText;

        [AutoBind("./DialogDetail/OptionButtons/Option1", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject Option1;

        [AutoBind("./DialogDetail/OptionButtons/Option1", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx Option1Button;

        [AutoBind("./DialogDetail/OptionButtons/Option2", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject Option2;

        [AutoBind("./DialogDetail/OptionButtons/Option2", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx Option2Button;

        [AutoBind("./DialogDetail/OptionButtons/Option3", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject Option3;

        [AutoBind("./DialogDetail/OptionButtons/Option3", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx Option3Button;

        /// <summary>
        /// Builds each option's controllers before reading its NpcDialogOptionUIController, so the
        /// component exists when fetched. The listener names match the bound ButtonEx fields.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            PrefabControllerCreater.CreateAllControllers(Option1);
            NpcDialogOptionUIController option1Ctrl = Option1.GetComponent<NpcDialogOptionUIController>();
            m_optionList.Add(option1Ctrl);
            PrefabControllerCreater.CreateAllControllers(Option2);
            NpcDialogOptionUIController option2Ctrl = Option2.GetComponent<NpcDialogOptionUIController>();
            m_optionList.Add(option2Ctrl);
            PrefabControllerCreater.CreateAllControllers(Option3);
            NpcDialogOptionUIController option3Ctrl = Option3.GetComponent<NpcDialogOptionUIController>();
            m_optionList.Add(option3Ctrl);
            SetButtonClickListener("Option1Button", OnOption1ButtonClick);
            SetButtonClickListener("Option2Button", OnOption2ButtonClick);
            SetButtonClickListener("Option3Button", OnOption3ButtonClick);
            GraphicSettingHelper.MarginAdjustHorizontal(base.transform as RectTransform);
        }

        public override void Clear()
        {
            // Listeners are detached before the base clear runs.
            SetButtonClickListener("Option1Button", null);
            SetButtonClickListener("Option2Button", null);
            SetButtonClickListener("Option3Button", null);
            base.Clear();
        }

        /// <summary>
        /// Content overload that pages dialogInfo.OptList through the three slots starting at
        /// currOptionTopIndex. isDefaultNpc takes precedence over isRemoteNpc when choosing the
        /// portrait material.
        /// </summary>
        public void UpdateNpcDialogContent(string npcName, Sprite npcIcon, string dialogStr, NpcDialogInfo dialogInfo, int currOptionTopIndex, Dictionary<string, UnityEngine.Object> resDict = null, bool isRemoteNpc = false, bool isDefaultNpc = false)
        {
            NpcName.text = npcName;
            NpcImage.sprite = npcIcon;
            if (isDefaultNpc)
            {
                SetDefaultNpcMode();
            }
            else
            {
                SetRemoteNpcMode(isRemoteNpc);
            }
            // A repeated call with the same dialog, for example on a page change, keeps the
            // current speech playing. A new dialog first stops any NPC speech and then plays its
            // clip, but only if a path resolves.
            if (m_dialogInfo != dialogInfo)
            {
                AudioManager4CRI.Instance.StopAudio(EllaLio.ZendaNex.Runtime.AudioType.NpcSpeech, null);
                string dialogAudioResPathById = NPCChatHelper.GetDialogAudioResPathById(dialogInfo.DialogId);
                if (!string.IsNullOrEmpty(dialogAudioResPathById))
                {
                    AudioManager4CRI.Instance.PlaySpeech(dialogAudioResPathById, 1f);
                }
            }
            m_dialogInfo = dialogInfo;
            if (GameManager.Instance.CurrLocalization == "CN")
            {
                DialogText.text = $"{SpaceStr}{dialogStr}";
            }
            else
            {
                DialogText.text = dialogStr;
            }
            // With more than three options the panel pages, and one slot is initialised with null
            // in place of an option.
            if (dialogInfo.OptList.Count > MaxOptionCountInOnePage)
            {
                // Last page. Each slot shows the option at top+i, the slot where top+i equals the
                // count gets null, and later slots are hidden. For example, with 5 options and top
                // 4, slot 0 shows option 4, slot 1 gets null with index 5, and slot 2 is hidden.
                if (currOptionTopIndex + MaxOptionCountInOnePage > dialogInfo.OptList.Count)
                {
                    for (int i = 0; i < MaxOptionCountInOnePage; i++)
                    {
                        if (currOptionTopIndex + i < dialogInfo.OptList.Count)
                        {
                            m_optionList[i].gameObject.SetActive(true);
                            m_optionList[i].InitDialogOption(dialogInfo.OptList[currOptionTopIndex + i], currOptionTopIndex + i, resDict);
                        }
                        else if (currOptionTopIndex + i == dialogInfo.OptList.Count)
                        {
                            m_optionList[i].gameObject.SetActive(true);
                            m_optionList[i].InitDialogOption(null, currOptionTopIndex + i, resDict);
                        }
                        else
                        {
                            m_optionList[i].gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    // Non-final page. The first two slots show options top and top+1, and the
                    // third gets null with index top+2. For example, with 5 options and top 0,
                    // slots 0 and 1 show options 0 and 1, and slot 2 gets null with index 2. With
                    // top 2, slots 0 and 1 show options 2 and 3.
                    for (int j = 0; j < MaxOptionCountInOnePage; j++)
                    {
                        if (j < MaxOptionCountInOnePage - 1)
                        {
                            m_optionList[j].gameObject.SetActive(true);
                            m_optionList[j].InitDialogOption(dialogInfo.OptList[currOptionTopIndex + j], currOptionTopIndex + j, resDict);
                        }
                        else
                        {
                            m_optionList[j].gameObject.SetActive(true);
                            m_optionList[j].InitDialogOption(null, currOptionTopIndex + j, resDict);
                        }
                    }
                }
            }
            else
            {
                // Three or fewer options fit on one page: OptList[k] fills slot k and unused slots
                // are hidden. The index passed is still offset by currOptionTopIndex.
                for (int k = 0; k < MaxOptionCountInOnePage; k++)
                {
                    if (k < dialogInfo.OptList.Count)
                    {
                        m_optionList[k].gameObject.SetActive(true);
                        m_optionList[k].InitDialogOption(dialogInfo.OptList[k], currOptionTopIndex + k, resDict);
                    }
                    else
                    {
                        m_optionList[k].gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Label-based overload: each pair gives a button's text and option type. It leaves
        /// m_dialogInfo and speech untouched. Entries past the third are ignored.
        /// </summary>
        public void UpdateNpcDialogContent(Sprite npcIcon, string npcName, string strContent, List<KeyValuePair<string, NpcDialogOptType>> btnTextList, bool isRemoteNpc = false, bool isDefaultNpc = false, Dictionary<string, UnityEngine.Object> resDict = null)
        {
            for (int i = 0; i < 3; i++)
            {
                // A slot is visible only if it has an entry. An empty or null label is logged and
                // shown as "Null" with type Max, so the button still appears.
                m_optionList[i].gameObject.SetActive(i < btnTextList.Count);
                if (i < btnTextList.Count)
                {
                    KeyValuePair<string, NpcDialogOptType> keyValuePair = btnTextList[i];
                    if (string.IsNullOrEmpty(keyValuePair.Key))
                    {
                        Debug.LogError("DialogInfo config btnText error!");
                        m_optionList[i].InitDialogOption("Null", NpcDialogOptType.Max, resDict);
                    }
                    else
                    {
                        m_optionList[i].InitDialogOption(btnTextList[i].Key, btnTextList[i].Value, resDict);
                    }
                }
            }
            NpcImage.sprite = npcIcon;
            if (isDefaultNpc)
            {
                SetDefaultNpcMode();
            }
            else
            {
                SetRemoteNpcMode(isRemoteNpc);
            }
            NpcName.text = npcName;
            // Same CN-only leading space as the other overload.
            if (GameManager.Instance.CurrLocalization == "CN")
            {
                DialogText.text = $"{SpaceStr}{strContent}";
            }
            else
            {
                DialogText.text = strContent;
            }
        }

        /// <summary>
        /// Plays the panel's "Show" or "Close" state as a single-effect process in parallel mode.
        /// isImmediate is passed through to that effect.
        /// </summary>
        public CommonUIStateEffectProcess GetPanelShorOrHideUIProcess(bool isShow, bool isImmediate = false)
        {
            UIPlayingEffectInfo pInfo = new UIPlayingEffectInfo(PanelUIStateCtrl, isShow ? "Show" : "Close", isImmediate, true);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { pInfo });
        }

        public void EventCallBackSetCountdownState(bool countdownStatee)
        {
            SetCountdownState(countdownStatee);
        }

        public void EventCallBackCountdownInProgress(string countdownString)
        {
            // Each tick shows the timer and writes the supplied string into it.
            Debug.Log("<color=red>对话倒计时</color>" + countdownString);
            SetCountdownState(true, countdownString);
        }

        public void EventCallBackOnDialogAutoClosed()
        {
            Debug.Log("<color=red>对话倒计时结束</color>");
            // Hides the timer widgets when the dialog closes itself.
            SetCountdownState(false);
        }

        /// <summary>
        /// Remote NPCs get the noise material. Any other call clears the portrait material, which
        /// also removes the default-NPC material.
        /// </summary>
        private void SetRemoteNpcMode(bool isRemote)
        {
            if (isRemote)
            {
                if (m_remoteNpcMat == null)
                {
                    Material assetInContainer = GetAssetInContainer<Material>("NoiseMaterial");
                    m_remoteNpcMat = UnityEngine.Object.Instantiate(assetInContainer);
                }
                NpcImage.material = m_remoteNpcMat;
            }
            else
            {
                NpcImage.material = null;
            }
        }

        private void SetDefaultNpcMode()
        {
            if (m_defaultNpcMat == null)
            {
                Material assetInContainer = GetAssetInContainer<Material>("UnknownNpcMaterial");
                m_defaultNpcMat = UnityEngine.Object.Instantiate(assetInContainer);
            }
            NpcImage.material = m_defaultNpcMat;
        }

        /// <summary>
        /// The image and text are shown or hidden together. Text is written only when shown, so
        /// hiding leaves the old string in place.
        /// </summary>
        private void SetCountdownState(bool isCountdown, string countdownString = "")
        {
            m_timeImage.SetActive(isCountdown);
            m_timeText.gameObject.SetActive(isCountdown);
            if (isCountdown)
            {
                m_timeText.text = countdownString;
            }
        }

        /// <summary>
        /// Raised with the slot position 0–2, not the OptList index. When the dialog is paged, the
        /// listener must add its own top index to find the option.
        /// </summary>
        public event Action<int> EventOnNpcDialogOptionClick;

        private void OnOption1ButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnNpcDialogOptionClick != null)
            {
                this.EventOnNpcDialogOptionClick(0);
            }
        }

        private void OnOption2ButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnNpcDialogOptionClick != null)
            {
                this.EventOnNpcDialogOptionClick(1);
            }
        }

        private void OnOption3ButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnNpcDialogOptionClick != null)
            {
                this.EventOnNpcDialogOptionClick(2);
            }
        }
    }
}
