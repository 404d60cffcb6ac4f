/*
 * Drives a panel that spreads free points over four character property categories (attack, drive,
 * defence, electron) before confirming. After binding, each category gets an editor item tagged
 * with its category. InitData reads one value per category from the captain through
 * GetPropertiesByIdAdd and caches the gain that value yields. SetPropertyPointInfo later uses
 * those cached values to show the current gain beside a preview for the pending points. Button
 * clicks are only forwarded as Action events, so the point bookkeeping and any confirm, reset or
 * clear request are left to subscribers, and show and close animations run through the window's
 * state controller.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.UI;
using System;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharacterPropertyAddPanelUIController : UIControllerBase
    {
        /// <summary>
        /// Each of these four fields is overwritten in OnBindFiledsCompleted by the component found
        /// on the matching point-editor object, so any value assigned before binding is discarded.
        /// </summary>
        public CharacterPropertyEditorItemUIController m_weaponPropertyEditorCtrl;
        public CharacterPropertyEditorItemUIController m_drivePropertyEditorCtrl;
        public CharacterPropertyEditorItemUIController m_defensePropertyEditorCtrl;
        public CharacterPropertyEditorItemUIController m_electronicPropertyEditorCtrl;

        /// <summary>
        /// Gain for each category at its starting value, filled by InitData. It is reused as the
        /// left side of every effect display, and as the preview when no points are pending.
        /// </summary>
        private float m_weaponPropertyEffectValue = 0f;
        private float m_drivePropertyEffectValue = 0f;
        private float m_defensePropertyEffectValue = 0f;
        private float m_electronicPropertyEffectValue = 0f;

        /// <summary>
        /// Per-category values read from the captain in InitData. They are truncated to int before
        /// every gain lookup, so 7.9 is treated as 7.
        /// </summary>
        private float m_realWeaponPropertyValue = 0f;
        private float m_realDrivePropertyValue = 0f;
        private float m_realDefensePropertyValue = 0f;
        private float m_realElectronicPropertyValue = 0f;

        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_windowCtrl;
        [AutoBind("./DetailPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_propertyPointChangeStateCtrl;
        [AutoBind("./DetailPanel/PropertyPointCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_propertyPointCountText;
        [AutoBind("./DetailPanel/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_confirmButton;
        [AutoBind("./DetailPanel/ResetPointButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_resetPointButton;
        [AutoBind("./DetailPanel/ClearBasicPropertiesButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_clearBasicPropertiesButton;

        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_closeButton;

        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_backButton;

        [AutoBind("./DetailPanel/WeaponPropertyPointInfo", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_weaponPropertyPointEditorObj;
        [AutoBind("./DetailPanel/DrivePropertyPointInfo", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_drivePropertyPointEditorObj;
        [AutoBind("./DetailPanel/DefensePropertyPointInfo", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_defensePropertyPointEditorObj;
        [AutoBind("./DetailPanel/ElectronicPropertyPointInfo", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_electronicPropertyPointEditorObj;
        /// <summary>
        /// Runs once fields are bound: it hooks the five buttons, then builds and categorises the
        /// four editor items. Every later method that touches an editor field relies on this having
        /// run.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call, so the flag is already set when base.OnBindFiledsCompleted
            // runs.
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            this.SetButtonClickListener("m_confirmButton", this.OnConfirmButtonClick);
            this.SetButtonClickListener("m_resetPointButton", this.OnResetPointButtonClick);
            this.SetButtonClickListener("m_clearBasicPropertiesButton", this.OnClearBasicPropertiesButtonClick);
            this.SetButtonClickListener("m_closeButton", this.OnCloseButtonClick);
            this.SetButtonClickListener("m_backButton", this.OnBackButtonClick);

            // Runs on each editor object before GetComponent looks up its controller there, so
            // whatever this call attaches is present for the lookup.
            PrefabControllerCreater.CreateAllControllers(this.m_weaponPropertyPointEditorObj);
            PrefabControllerCreater.CreateAllControllers(this.m_defensePropertyPointEditorObj);
            PrefabControllerCreater.CreateAllControllers(this.m_drivePropertyPointEditorObj);
            PrefabControllerCreater.CreateAllControllers(this.m_electronicPropertyPointEditorObj);
            this.m_weaponPropertyEditorCtrl = this.m_weaponPropertyPointEditorObj.GetComponent<CharacterPropertyEditorItemUIController>();
            this.m_defensePropertyEditorCtrl = this.m_defensePropertyPointEditorObj.GetComponent<CharacterPropertyEditorItemUIController>();
            this.m_drivePropertyEditorCtrl = this.m_drivePropertyPointEditorObj.GetComponent<CharacterPropertyEditorItemUIController>();
            this.m_electronicPropertyEditorCtrl = this.m_electronicPropertyPointEditorObj.GetComponent<CharacterPropertyEditorItemUIController>();
            // Each editor is told its category once, and the weapon editor is mapped to the attack
            // category.
            this.m_weaponPropertyEditorCtrl.InitEditorItemPropertyCategory(PropertyCategory.PropertyCategory_Attack);
            this.m_defensePropertyEditorCtrl.InitEditorItemPropertyCategory(PropertyCategory.PropertyCategory_Defence);
            this.m_drivePropertyEditorCtrl.InitEditorItemPropertyCategory(PropertyCategory.PropertyCategory_Drive);
            this.m_electronicPropertyEditorCtrl.InitEditorItemPropertyCategory(PropertyCategory.PropertyCategory_Electron);
        }

        /// <summary>
        /// Zeroes every cached value; until InitData runs again, SetPropertyPointInfo computes its
        /// previews from a real value of 0.
        /// </summary>
        public void ClearData()
        {
            this.m_realWeaponPropertyValue = 0;
            this.m_realDrivePropertyValue = 0;
            this.m_realDefensePropertyValue = 0;
            this.m_realElectronicPropertyValue = 0;

            this.m_weaponPropertyEffectValue = 0;
            this.m_drivePropertyEffectValue = 0;
            this.m_defensePropertyEffectValue = 0;
            this.m_electronicPropertyEffectValue = 0;
        }

        /// <summary>
        /// Must run before SetPropertyPointInfo for the displayed gains to reflect the captain. The
        /// ids are passed in the order weapon, drive, defence, electron, matching the fields they
        /// fill.
        /// </summary>
        public void InitData()
        {
            var captain = this.LBChar.GetStaticCaptain();
            captain.GetPropertiesByIdAdd(142, out this.m_realWeaponPropertyValue);
            captain.GetPropertiesByIdAdd(144, out this.m_realDrivePropertyValue);
            captain.GetPropertiesByIdAdd(143, out this.m_realDefensePropertyValue);
            captain.GetPropertiesByIdAdd(145, out this.m_realElectronicPropertyValue);

            // Starting gains are computed from the truncated real values and kept, so
            // SetPropertyPointInfo need not recompute them when nothing is pending.
            this.m_weaponPropertyEffectValue = this.LBChar.GetCharactorAttackGain_Final((int)this.m_realWeaponPropertyValue);
            this.m_drivePropertyEffectValue = this.LBChar.GetCharactorDriveGain_Final((int)this.m_realDrivePropertyValue);
            this.m_defensePropertyEffectValue = this.LBChar.GetCharactorDefenceGain_Final((int)this.m_realDefensePropertyValue);
            this.m_electronicPropertyEffectValue = this.LBChar.GetCharactorElectronGain_Final((int)this.m_realElectronicPropertyValue);
        }

        public void SetFreePropertyPoint(int count)
        {
            this.m_propertyPointCountText.text = count.ToString();
        }

        /// <summary>
        /// Pending points are currPointCount minus minPointCount. For example, with a real weapon
        /// value of 10, min 3 and current 5, the stored gain is shown beside the gain for 10 + 5 -
        /// 3 = 12. With current 3, the stored gain is shown twice without another lookup. An
        /// unmatched category updates only the free-point text.
        /// </summary>
        public void SetPropertyPointInfo(PropertyCategory propertyCategory, int currPointCount, int minPointCount, int maxPointCount, int freePointCount)
        {
            switch (propertyCategory)
            {
                case PropertyCategory.PropertyCategory_Attack:
                    this.m_weaponPropertyEditorCtrl.SetPropertyPointInfo(currPointCount, minPointCount, maxPointCount, freePointCount);
                    // The ternary skips the gain lookup when no points are pending; the four
                    // branches differ only in the editor, the cached values and the gain function
                    // they use.
                    this.m_weaponPropertyEditorCtrl.SetEffectInfo(this.m_weaponPropertyEffectValue, currPointCount == minPointCount ? this.m_weaponPropertyEffectValue 
                                                                                                    : this.LBChar.GetCharactorAttackGain_Final((int)this.m_realWeaponPropertyValue + currPointCount - minPointCount));
                    break;
                case PropertyCategory.PropertyCategory_Defence:
                    this.m_defensePropertyEditorCtrl.SetPropertyPointInfo(currPointCount, minPointCount, maxPointCount, freePointCount);
                    this.m_defensePropertyEditorCtrl.SetEffectInfo(this.m_defensePropertyEffectValue, currPointCount == minPointCount ? this.m_defensePropertyEffectValue 
                                                                                                    : this.LBChar.GetCharactorDefenceGain_Final((int)this.m_realDefensePropertyValue + currPointCount - minPointCount));
                    break;
                case PropertyCategory.PropertyCategory_Drive:
                    this.m_drivePropertyEditorCtrl.SetPropertyPointInfo(currPointCount, minPointCount, maxPointCount, freePointCount);
                    this.m_drivePropertyEditorCtrl.SetEffectInfo(this.m_drivePropertyEffectValue, currPointCount == minPointCount ? this.m_drivePropertyEffectValue 
                                                                                                    : this.LBChar.GetCharactorDriveGain_Final((int)this.m_realDrivePropertyValue + currPointCount - minPointCount));
                    break;
                case PropertyCategory.PropertyCategory_Electron:
                    this.m_electronicPropertyEditorCtrl.SetPropertyPointInfo(currPointCount, minPointCount, maxPointCount, freePointCount);
                    this.m_electronicPropertyEditorCtrl.SetEffectInfo(this.m_electronicPropertyEffectValue, currPointCount == minPointCount ? this.m_electronicPropertyEffectValue 
                                                                                                    : this.LBChar.GetCharactorElectronGain_Final((int)this.m_realElectronicPropertyValue + currPointCount - minPointCount));
                    break;
                default:
                    break;
            }
            // Updated for every category, including the default branch, so the text always shows
            // freePointCount just as SetFreePropertyPoint would.
            this.m_propertyPointCountText.text = freePointCount.ToString();
        }

        public void SetPropertyPointChangeState(bool isChanged)
        {
            // isChanged comes from the caller; this method keeps no record of pending points
            // itself.
            this.m_propertyPointChangeStateCtrl.SetToUIStateExtra(isChanged ? "PointChanged" : "PointNotChange");
        }

        public UIProcess CreatPanelAnimtionProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState)
        {
            // The whole window controller is driven into its Show or Close state, and
            // immediateComplete and allowToRefreshSameState are passed through unchanged.
            UIPlayingEffectInfo effectInfo = new UIPlayingEffectInfo(this.m_windowCtrl, isShow ? "Show" : "Close", immediateComplete, allowToRefreshSameState);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, effectInfo);
        }

        /// <summary>
        /// Drops the confirm, reset and clear subscribers and clears each editor before the base
        /// Clear. The editors are dereferenced here, so binding must already have completed.
        /// </summary>
        public override void Clear()
        {
            this.EventOnResetPointButtonClick = null;
            this.EventOnConfirmButtonClick = null;
            this.EventOnClearBasicPropertiesButtonClick = null;

            this.m_weaponPropertyEditorCtrl.Clear();
            this.m_drivePropertyEditorCtrl.Clear();
            this.m_defensePropertyEditorCtrl.Clear();
            this.m_electronicPropertyEditorCtrl.Clear();

            base.Clear();
        }

        #region Event
        /// <summary>
        /// Each click handler ignores its controller argument and only raises the matching event;
        /// with no subscriber, a click has no effect.
        /// </summary>
        private void OnConfirmButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnConfirmButtonClick != null)
            {
                this.EventOnConfirmButtonClick();
            }
        }

        private void OnResetPointButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnResetPointButtonClick != null)
            {
                this.EventOnResetPointButtonClick();
            }
        }

        private void OnClearBasicPropertiesButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnClearBasicPropertiesButtonClick != null)
            {
                this.EventOnClearBasicPropertiesButtonClick();
            }
        }

        private void OnCloseButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnCloseButtonClick != null)
            {
                this.EventOnCloseButtonClick();
            }
        }

        protected void OnBackButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnBackButtonClick != null)
            {
                this.EventOnBackButtonClick();
            }
        }

        public event Action EventOnConfirmButtonClick;
        public event Action EventOnResetPointButtonClick;
        public event Action EventOnClearBasicPropertiesButtonClick;
        public event Action EventOnCloseButtonClick;
        public event Action EventOnBackButtonClick;

        #endregion

        #region Property

        /// <summary>
        /// Re-read from the player context on every access. The hard cast throws
        /// InvalidCastException if the context is not a ProjectXPlayerContext, while the as cast
        /// yields null if the character is not a LogicBlockCharacterClient.
        /// </summary>
        private LogicBlockCharacterClient LBChar
        {
            get
            {
                return (((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBCharacter() as LogicBlockCharacterClient);
            }
        }

        #endregion
    }
}
