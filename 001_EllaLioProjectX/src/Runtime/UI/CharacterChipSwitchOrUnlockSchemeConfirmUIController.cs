/*
 * Confirmation dialog that either switches between two chip schemes or unlocks one for a cost.
 * UpdateSwitchUI and UpdateUnLockUI each put PagingGroup on their own page and fill that page's
 * texts, so whichever runs last decides what the dialog shows. GetMainUIProcess builds the Show or
 * Close transition for the whole dialog. Scheme labels join a cached string-table prefix with a
 * Roman numeral.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharacterChipSwitchOrUnlockSchemeConfirmUIController : UIControllerBase
    {
        #region Fileds

        /// <summary>
        /// Prefix read from the string table, loaded on first use and then cached.
        /// </summary>
        private string m_chipSchemeString;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;

        [AutoBind("./PagingGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_confirmStateCtrl;

        [AutoBind("./Buttons/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_confirmButton;

        [AutoBind("./Buttons/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_cancelButton;

        [AutoBind("./PagingGroup/CutPagingGroup/SchemeOneText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_currSchemeText;

        [AutoBind("./PagingGroup/CutPagingGroup/SchemeTwoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_switchSchemeText;

        [AutoBind("./PagingGroup/DeblockingPagingGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_unlockStateCtrl;

        [AutoBind("./PagingGroup/DeblockingPagingGroup/ConsumeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_unlockCostText;

        [AutoBind("./PagingGroup/DeblockingPagingGroup/DeblockingText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_unlockSchemeText;

        #endregion

        #region Event Handlers

        protected override void OnBindFiledsCompleted()
        {
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        public UIProcess GetMainUIProcess(bool show)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo[] { new UIPlayingEffectInfo(m_stateCtrl, show ? "Show" : "Close", false, false) });
        }

        public void UpdateSwitchUI(int currSchemeIndex, int destSchemeIndex)
        {
            // Selects the Switch page before filling its two scheme labels.
            m_confirmStateCtrl.SetToUIStateExtra("Switch", false, false, null);
            m_currSchemeText.text = GetChipSchemeString2(currSchemeIndex);
            m_switchSchemeText.text = GetChipSchemeString2(destSchemeIndex);
        }

        public void UpdateUnLockUI(int cost, ulong playerMoney, int unlockSchemeIndex)
        {
            m_confirmStateCtrl.SetToUIStateExtra("UnLock", false, false, null);
            // Shows LockMoney when the player cannot afford the cost. For example, cost 500 with
            // 300 money gives LockMoney, while 500 money gives Normal.
            m_unlockStateCtrl.SetToUIStateExtra(playerMoney < (ulong)cost ? "LockMoney" : "Normal", false, true, null);
            m_unlockCostText.text = cost.ToString();
            m_unlockSchemeText.text = GetChipSchemeString2(unlockSchemeIndex);
        }

        /// <summary>
        /// Scheme indices are zero-based, so index 0 becomes the prefix followed by the Roman
        /// numeral for 1. The prefix is cached only once the lookup returns a non-empty string; an
        /// empty result is fetched again on the next call.
        /// </summary>
        private string GetChipSchemeString2(int schemeIndex)
        {
            if (string.IsNullOrEmpty(m_chipSchemeString))
            {
                m_chipSchemeString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ChipSchemeString2);
            }
            return string.Format("{0}{1}", m_chipSchemeString, StringFormatUtil.ConvertIntToRomeNum(schemeIndex + 1));
        }

        #endregion

    }
}
