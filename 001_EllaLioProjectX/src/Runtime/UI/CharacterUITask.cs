/*
 * Runs the character screen in two modes: building a new character (faction, profession, avatar
 * and a generated name) or showing the current player's character, and then entering the game
 * world. OnStart reads the intent, sets the first update-mask bits in create mode and starts the
 * update pipeline. The overrides below supply the pipeline's data, resource and view steps, and
 * each UI handler adds mask bits and restarts the pipeline. Those steps share the selected
 * faction, profession, avatar ids and name flags. Confirming sends a create-character request,
 * then a player-info init request, then a world-enter request, which hands control to the solar
 * system or space station task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.SDK;
using EllaLio.ProjectX.Runtime.SolarSystem;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI {
    /// <summary>
    /// UI task for the character screen; subclasses can change setup through
    /// InitlizeBeforeManagerStartItImp and the enter action through OnEnterButtonClick.
    /// </summary>
    public class CharacterUITask : UITaskBase {
        #region Constructor Method
        public CharacterUITask(string name) : base(name) {
        }
        #endregion

        // The name ProjectXUITaskRegister registers this task under.
        public const string UITaskName = "CharacterUITask";

        /// <summary>
        /// UpdateView switches on the literal strings "CreateCharacter" and "ShowCharacter", so
        /// these values and those cases must change together.
        /// </summary>
        public static string UIMODE_CREATECHARACTER = "CreateCharacter";
        public static string UIMODE_SHOWCHARACTER = "ShowCharacter";

        /// <summary>
        /// Progress of the create-and-enter flow; OnBoardingAnimationEnd only starts world entry in
        /// create mode once the state is PlayerInfoInitEnd.
        /// </summary>
        protected enum CharacterUITaskState {
            None,
            Start,
            StartCreateCharacter,
            CharacterCreated,
            StartInitPlayerInfo,
            PlayerInfoInitEnd,
            StartWorldEnterReq,
        }
        /// <summary>
        /// Null when the intent has no "UserID" parameter or its value is not a string.
        /// </summary>
        protected string m_userId;

        /// <summary>
        /// The first controller built from m_uiCtrlDescArray, set in InitAllUIControllers; the view
        /// and data steps and the handlers use it without a null check, so they need those
        /// controllers to exist.
        /// </summary>
        protected CharacterUIController m_mainCtrl;

        /// <summary>
        /// Update-mask bit ids. Handlers add them to the pipeline context, and the create-mode
        /// data, resource and view steps each test them, so every id must stay distinct.
        /// </summary>
        protected const int m_createCharacter_SwitchFactionSound = 1;
        protected const int m_createCharacter_SwitchFactionTxt = 2;
        protected const int m_createCharacter_ChangeFaction = 3;
        protected const int m_createCharacter_ChangeProfession = 4;
        protected const int m_createCharacter_ChangeAvatar = 6;
        protected const int m_createCharacter_RandName = 7;
        protected const int m_createCharacter_FirstFactionProfessionAvatar = 8;
        protected const int m_createCharacter_OpenConfirmWin = 9;

        /// <summary>
        /// Current selection; create mode changes it from the toggles, and show mode reads it from
        /// the player context.
        /// </summary>
        protected GrandFaction m_faction;
        protected ProfessionType m_profession;
        protected GenderType m_gender;
        protected string m_characterName;
        /// <summary>
        /// Selected avatar, an NpcTalkerResInfo id. It is sent in the create request and drives the
        /// big picture and the name gender.
        /// </summary>
        protected int m_resId;
        /// <summary>
        /// Pending avatar pick. It is copied into m_resId only in a pass with the ChangeAvatar bit
        /// set.
        /// </summary>
        protected int m_candidateResId;
        /// <summary>
        /// True while the shown name came from the generator; typing a name clears it, so later
        /// faction, profession or face changes stop adding the RandName bit.
        /// </summary>
        protected bool m_characterNameIsRandomName;
        /// <summary>
        /// Forces the next RandName pass to roll a new name even if the gender did not change; the
        /// roll resets it to false.
        /// </summary>
        protected bool m_changeName;

        protected CharacterUITaskState m_taskState = CharacterUITaskState.None;

        private bool m_isBoardingProgressFinished = false;

        /// <summary>
        /// Key faction*100+profession maps to the player-usable avatar ids for that pair; the first
        /// id is the default pick.
        /// </summary>
        protected Dictionary<int, List<int>> m_factionProf2ResIdDict;
        /// <summary>
        /// Key faction*100+gender maps to display first names.
        /// </summary>
        private readonly Dictionary<int, List<string>> m_faction2GenderFirstName = new Dictionary<int, List<string>>();
        /// <summary>
        /// Key faction*100 maps to display last names.
        /// </summary>
        private readonly Dictionary<int, List<string>> m_faction2LastName = new Dictionary<int, List<string>>();

        /// <summary>
        /// One UI layer loaded from this prefab; its name must match m_attachLayerName in
        /// m_uiCtrlDescArray.
        /// </summary>
        private UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[] {
            new UITaskBase.LayerDesc {
                m_layerName = "CharacterUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Login_ABS/LoginChooseCommanderUIPrefab.prefab",
                m_isUILayer = true,
            },
        };

        /// <summary>
        /// Attaches the controller at the layer root. The type is resolved from the assembly@type
        /// string, and InitAllUIControllers casts it to CharacterUIController.
        /// </summary>
        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[] {
            new UITaskBase.UIControllerDesc {
                m_attachLayerName = "CharacterUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CharacterUIController"),
                m_ctrlName = "CharacterUIController",
            },
        };

        /// <summary>
        /// Runs the base setup first, then the overridable part.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt() {
            base.InitlizeBeforeManagerStartIt();
            this.InitlizeBeforeManagerStartItImp();
        }

        protected virtual void InitlizeBeforeManagerStartItImp() {
            // Registers both mode names under UIMODE_CREATECHARACTER.
            this.RegisterModesDefine(UIMODE_CREATECHARACTER, new string[] { UIMODE_CREATECHARACTER, UIMODE_SHOWCHARACTER });
            // Builds the avatar and name lookups once, before the task starts; every later lookup
            // uses this copy of the config.
            this.InitResAndNameDict();
        }

        /// <summary>
        /// Sets the state to Start, stores the user id, takes the pipeline context and starts the
        /// first pipeline run.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd) {
            this.m_taskState = CharacterUITaskState.Start;
            object userId;
            (intent as UIIntentCustom).TryGetParam("UserID", out userId);
            this.m_userId = userId as string;
            // The context must be fetched before any mask is added, because the create-mode init
            // writes its bits into it.
            this.m_currPipeLineCtx = GetPipeLineCtx();

            // Only create mode gets starting bits; show mode needs none because its
            // IsNeedUpdateDataCache always returns true.
            if (intent.TargetMode == UIMODE_CREATECHARACTER) {
                this.SetPipeLineMaskForCreateCharacterInit();
            }

            // Removed again in OnStop, so a return to login stops this task only while it runs.
            UIManager.Instance.EventReturnToLoginUI += this.OnReturnToLoginConfirmed;
            return this.StartUpdatePipeLine(intent, false, false, true, onPipelineEnd);
        }

        /// <summary>
        /// Removes the same listeners added in InitAllUIControllers so a stopped task gets no
        /// clicks, including the name-edit event.
        /// </summary>
        protected override void OnStop() {
            // Controllers may not exist if the task stops before they are built.
            if (this.m_mainCtrl != null) {
                this.m_mainCtrl.SetButtonClickListener("EnterGameButton", null);
                this.m_mainCtrl.SetButtonClickListener("FactionWin", null);
                this.m_mainCtrl.SetButtonClickListener("RandNameButton", null);

                string[] factionToggleArray = new string[] { "NEFToggle", "USDToggle", "OEToggle", "RRToggle" };
                this.m_mainCtrl.SetToggleValueChangedListener(factionToggleArray, null);

                string[] professionToggle = new string[] { "ScientistProf", "EngineerProf", "SoldierProf", "ExplorerProf" };
                this.m_mainCtrl.SetToggleValueChangedListener(professionToggle, null);

                this.m_mainCtrl.SetButtonClickListener("FactionTextSwitchButton", null);
                this.m_mainCtrl.SetButtonClickListener("ConfirmOKButton", null);
                this.m_mainCtrl.SetButtonClickListener("ConfirmCancelButton", null);
                this.m_mainCtrl.SetButtonClickListener("ChooseProfessionButton", null);
                this.m_mainCtrl.SetButtonClickListener("ChooseAvatarConfirmButton", null);
                // Removing the same method groups works because delegates built from the same
                // method and target compare equal.
                this.m_mainCtrl.EventOnFaceItemClick -= this.OnFaceChoose;
                this.m_mainCtrl.EventOnFaceFilled -= this.OnFaceFilled;
                this.m_mainCtrl.EventOnEditNameEnd -= this.OnEditCharacterNameEnd;
            }

            // Unsubscribes before base.OnStop so the global event does not keep this task
            // reachable.
            UIManager.Instance.EventReturnToLoginUI -= this.OnReturnToLoginConfirmed;

            base.OnStop();
        }

        protected override void InitAllUIControllers() {
            base.InitAllUIControllers();
            // The first controller is the only one described in m_uiCtrlDescArray.
            if (this.m_uiCtrlArray.Length > 0) {
                this.m_mainCtrl = this.m_uiCtrlArray[0] as CharacterUIController;
            }

            if (this.m_mainCtrl != null) {
                // In create mode the enter button first opens the confirm window, whose OK button
                // calls OnEnterButtonClick. In show mode the enter button calls OnEnterButtonClick
                // directly.
                if (this.m_currMode == UIMODE_CREATECHARACTER) {
                    this.m_mainCtrl.SetButtonClickListener("EnterGameButton", this.OnOpenConfirmWin);
                } else {
                    this.m_mainCtrl.SetButtonClickListener("EnterGameButton", this.OnEnterButtonClick);
                }
                this.m_mainCtrl.SetButtonClickListener("FactionWin", this.OnCloseFactionIntroButtonClick);
                this.m_mainCtrl.SetButtonClickListener("RandNameButton", this.OnRandNameButtonClick);

                // Toggle names must match the prefab and the arrays cleared in OnStop.
                string[] factionToggleArray = new string[] { "NEFToggle", "USDToggle", "OEToggle", "RRToggle" };
                this.m_mainCtrl.SetToggleValueChangedListener(factionToggleArray, this.OnFactionButtonClick);

                string[] professionToggle = new string[] { "ScientistProf", "EngineerProf", "SoldierProf", "ExplorerProf" };
                this.m_mainCtrl.SetToggleValueChangedListener(professionToggle, this.OnProfesionButtonClick);

                this.m_mainCtrl.SetButtonClickListener("FactionTextSwitchButton", this.OnFactionIntroSwitchButtonClick);
                this.m_mainCtrl.SetButtonClickListener("ConfirmOKButton", this.OnEnterButtonClick);
                this.m_mainCtrl.SetButtonClickListener("ConfirmCancelButton", this.OnCancelConfirmWin);
                this.m_mainCtrl.EventOnFaceItemClick += this.OnFaceChoose;
                this.m_mainCtrl.EventOnFaceFilled += this.OnFaceFilled;
                this.m_mainCtrl.EventOnEditNameEnd += this.OnEditCharacterNameEnd;
            }
        }

        /// <summary>
        /// Create mode refreshes data only when some mask bit is pending. Show mode refreshes on
        /// every run.
        /// </summary>
        protected override bool IsNeedUpdateDataCache() {
            if (this.m_currMode == UIMODE_CREATECHARACTER) {
                return !this.m_currPipeLineCtx.IsUpdateMaskClear();
            } else {
                return true;
            }
        }

        protected override void UpdateDataCache() {
            if (this.m_currMode == UIMODE_CREATECHARACTER) {
                this.UpdateDataCache_CreateCharacterMode();
            } else if (this.m_currMode == UIMODE_SHOWCHARACTER) {
                this.UpdateDataCache_ShowCharacterMode();
            }
        }

        /// <summary>
        /// In create mode images load only for bits that show a new avatar or the confirm window;
        /// faction and profession changes also set ChangeAvatar, so they pass too.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes() {
            if (this.m_currMode == UIMODE_CREATECHARACTER) {
                return m_currPipeLineCtx.IsNeedUpdate(m_createCharacter_ChangeAvatar) ||
                       m_currPipeLineCtx.IsNeedUpdate(m_createCharacter_FirstFactionProfessionAvatar) ||
                       m_currPipeLineCtx.IsNeedUpdate(m_createCharacter_OpenConfirmWin);
            } else {
                return true;
            }
        }

        /// <summary>
        /// Adds the square icon of every avatar for the current faction and profession pair. The
        /// dictionary indexer requires the pair to have an entry.
        /// </summary>
        protected void CollectAllDynamicResForLoad_AvatarList(List<string> resList) {
            List<int> avatarIdList = this.m_factionProf2ResIdDict[GetFactionProfKey(this.m_faction, this.m_profession)];
            foreach (var item in avatarIdList) {
                var avatarResInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(item);
                string avatarResPath = CommonLogicUtil.GetSquareIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", avatarResInfo.ResPath);
                resList.Add(avatarResPath);
            }
        }

        /// <summary>
        /// Adds the square icon of the selected avatar, which the confirm window shows.
        /// </summary>
        protected void CollectAllDynamicResForLoad_AvatarHalfList(List<string> resList) {
            var avatarResInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(this.m_resId);
            string avatarResPath = CommonLogicUtil.GetSquareIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", avatarResInfo.ResPath);
            resList.Add(avatarResPath);
        }

        /// <summary>
        /// Adds the body picture of the selected avatar; an unknown id is logged and adds nothing.
        /// </summary>
        protected void CollectAllDynamicResForLoad_AvatarBigPic(List<string> resList) {
            var avatarResInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(this.m_resId);
            if (avatarResInfo == null) {
                Debug.LogError(string.Format("Invalid avatar id: {0}", this.m_resId));
                return;
            }
            string avatarResPathHalfPic = CommonLogicUtil.GetNpcBodySpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", avatarResInfo.ResPath);
            resList.Add(avatarResPathHalfPic);
        }

        /// <summary>
        /// Builds the list of image paths to load for this run. In create mode the current icon
        /// list is always added, because a faction or profession change swaps it. The other parts
        /// depend on bits: for example, a face click sets ChangeAvatar and yields the icons plus
        /// one body picture. Show mode needs only the body picture.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad() {
            List<string> resList = new List<string>();
            if (this.m_currMode == UIMODE_CREATECHARACTER) {

                this.CollectAllDynamicResForLoad_AvatarList(resList);

                if (m_currPipeLineCtx.IsNeedUpdate(m_createCharacter_ChangeAvatar)) {
                    this.CollectAllDynamicResForLoad_AvatarBigPic(resList);
                }

                if (m_currPipeLineCtx.IsNeedUpdate(m_createCharacter_FirstFactionProfessionAvatar)) {
                    this.CollectAllDynamicResForLoad_AvatarList(resList);
                    this.CollectAllDynamicResForLoad_AvatarBigPic(resList);
                }

                if (m_currPipeLineCtx.IsNeedUpdate(m_createCharacter_OpenConfirmWin)) {
                    this.CollectAllDynamicResForLoad_AvatarHalfList(resList);
                }
            } else {
                this.CollectAllDynamicResForLoad_AvatarBigPic(resList);
            }
            return resList;
        }

        /// <summary>
        /// Show mode: name, body picture, then the mode's layout.
        /// </summary>
        protected void UpdateShowCharacterView() {
            this.m_mainCtrl.SetCharacterName(m_characterName);
            this.m_mainCtrl.SetAvatarRes(m_resId, this.m_dynamicResCacheDict);
            this.m_mainCtrl.SetShowCharacterMode();
        }

        /// <summary>
        /// Applies each pending bit to the controller; the data step has already updated the fields
        /// these read.
        /// </summary>
        protected void UpdateCreateCharacterView() {
            if (m_currPipeLineCtx.IsNeedUpdate(m_createCharacter_SwitchFactionSound)) {
                if (this.m_mainCtrl.GetSoundEnabled()) {
                }
            }

            if (m_currPipeLineCtx.IsNeedUpdate(m_createCharacter_SwitchFactionTxt)) {
                this.m_mainCtrl.SwitchFactionTextWin();
            }

            // A faction change shows that faction's intro text and icon and rebuilds the face list
            // for the new pair.
            if (m_currPipeLineCtx.IsNeedUpdate(m_createCharacter_ChangeFaction)) {
                this.m_mainCtrl.SetFactionText(m_faction);
                this.m_mainCtrl.SetFactionIcon(m_faction);
                this.m_mainCtrl.OpenFactionTextWin();
                this.m_mainCtrl.UpdateFaceItemList(this.m_factionProf2ResIdDict[GetFactionProfKey(m_faction, m_profession)], this.m_dynamicResCacheDict);
            }

            if (m_currPipeLineCtx.IsNeedUpdate(m_createCharacter_ChangeProfession)) {
                this.m_mainCtrl.SetProfessionToggle(m_profession);
                this.m_mainCtrl.UpdateFaceItemList(this.m_factionProf2ResIdDict[GetFactionProfKey(m_faction, m_profession)], this.m_dynamicResCacheDict);
            }

            if (m_currPipeLineCtx.IsNeedUpdate(m_createCharacter_ChangeAvatar)) {
                this.m_mainCtrl.SetAvatarRes(m_resId, this.m_dynamicResCacheDict);
            }

            // First setup applies the whole random selection at once and switches the controller
            // into create layout.
            if (m_currPipeLineCtx.IsNeedUpdate(m_createCharacter_FirstFactionProfessionAvatar)) {
                this.m_mainCtrl.SetFactionText(m_faction);
                this.m_mainCtrl.SetFactionIcon(m_faction);
                this.m_mainCtrl.OpenFactionTextWin();
                this.m_mainCtrl.SetAvatarRes(m_resId, this.m_dynamicResCacheDict);
                this.m_mainCtrl.SetProfessionToggle(m_profession);
                this.m_mainCtrl.SetCreateCharacterMode();
                this.m_mainCtrl.UpdateFaceItemList(this.m_factionProf2ResIdDict[GetFactionProfKey(m_faction, m_profession)], this.m_dynamicResCacheDict);
            }

            if (m_currPipeLineCtx.IsNeedUpdate(m_createCharacter_RandName)) {
                this.m_mainCtrl.SetCharacterName(m_characterName);
            }

            // The name is read back from the input field, so a typed name is what the confirm
            // window shows.
            if (m_currPipeLineCtx.IsNeedUpdate(m_createCharacter_OpenConfirmWin)) {
                m_characterName = this.m_mainCtrl.GetCharacterName();
                this.m_mainCtrl.OpenConfirmWin(m_characterName, m_faction, m_profession, m_resId, this.m_dynamicResCacheDict);
            }
        }

        /// <summary>
        /// The enter-button text is reset on every run, before the mode-specific view.
        /// </summary>
        protected override void UpdateView() {
            this.m_mainCtrl.SetEnterGameButtonText(
                    StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_EnterWorld));

            switch (m_currMode) {
                case "ShowCharacter":
                    this.m_mainCtrl.SwitchMode("CharacterExist");
                    this.UpdateShowCharacterView(); break;
                case "CreateCharacter":
                    this.m_mainCtrl.SwitchMode("CreateCharacter");
                    this.UpdateCreateCharacterView(); break;
                default: break;
            }
        }

        /// <summary>
        /// Closes input and the button before any request, so repeated clicks while a request is
        /// running are dropped. Create mode sends the create request, and show mode goes straight
        /// to world entry.
        /// </summary>
        protected virtual void OnEnterButtonClick(UIControllerBase controllerBase) {
            if (!this.IsUIInputEnable) {
                return;
            }
            this.EnableUIInput(false);
            this.m_mainCtrl.EnableEnterGameButton(false);
            if (this.m_currMode == UIMODE_CREATECHARACTER) {
                this.StartCreateCharacterReq();
            } else {
                this.LaunchBoardingUI();
            }
        }

        /// <summary>
        /// The click only records a candidate; the ChangeAvatar data step makes it the selection.
        /// RandName is added only for a generated name, so a gender change can re-roll it while a
        /// typed name stays.
        /// </summary>
        private void OnFaceChoose(FaceListItemUIController faceCtrl) {
            this.m_candidateResId = faceCtrl.m_resId;
            SDKHelper.SDKDebug("30", this.m_candidateResId.ToString());
            m_currPipeLineCtx.AddUpdateMask(m_createCharacter_ChangeAvatar);

            if (m_characterNameIsRandomName) {
                m_currPipeLineCtx.AddUpdateMask(m_createCharacter_RandName);
            }

            this.StartUpdatePipeLine();
        }

        /// <summary>
        /// After the face list fills, marks the selected avatar's item.
        /// </summary>
        private void OnFaceFilled() {
            this.m_mainCtrl.SetFaceItemSelectState(m_resId);
        }

        private void OnFactionIntroSoundSwitchButtonClick(UIControllerBase controllerBase) {
        }

        private void OnFactionIntroSwitchButtonClick(UIControllerBase controllerBase) {
            m_currPipeLineCtx.AddUpdateMask(m_createCharacter_SwitchFactionTxt);
            this.StartUpdatePipeLine();
        }

        /// <summary>
        /// Ignores toggle events while the first-setup bit is still pending, and also events for a
        /// toggle being turned off, so each switch counts once. A faction change also refreshes the
        /// profession and the avatar, because the avatar list depends on both.
        /// </summary>
        private void OnFactionButtonClick(UIControllerBase controllerBase, bool isSelected) {
            if (this.m_currPipeLineCtx.IsNeedUpdate(m_createCharacter_FirstFactionProfessionAvatar)) {
                return;
            }
            if (isSelected == true) {
                SDKHelper.SDKDebug("28", ((int)this.m_mainCtrl.GetCurrFactionOnId()).ToString());

                m_currPipeLineCtx.AddUpdateMask(m_createCharacter_ChangeFaction);
                m_currPipeLineCtx.AddUpdateMask(m_createCharacter_ChangeProfession);
                m_currPipeLineCtx.AddUpdateMask(m_createCharacter_ChangeAvatar);
                
                if (this.m_characterNameIsRandomName) {
                    m_currPipeLineCtx.AddUpdateMask(m_createCharacter_RandName);
                }
                this.StartUpdatePipeLine();
            }
        }

        private void OnCloseFactionIntroButtonClick(UIControllerBase controllerBase) {
            this.m_mainCtrl.CloseFactionTextWin();
        }

        /// <summary>
        /// Same guards as the faction toggle; a profession change picks a new default avatar for
        /// the pair.
        /// </summary>
        private void OnProfesionButtonClick(UIControllerBase controllerBase, bool isSelected) {
            if (this.m_currPipeLineCtx.IsNeedUpdate(m_createCharacter_FirstFactionProfessionAvatar)) {
                return;
            }
            if (isSelected == true) {
                m_currPipeLineCtx.AddUpdateMask(m_createCharacter_ChangeProfession);
                m_currPipeLineCtx.AddUpdateMask(m_createCharacter_ChangeAvatar);
                if (this.m_characterNameIsRandomName) {
                    m_currPipeLineCtx.AddUpdateMask(m_createCharacter_RandName);
                }
                SDKHelper.SDKDebug("29", ((int)this.m_mainCtrl.GetCurrProfessionOnId()).ToString());

                this.StartUpdatePipeLine();
            }
        }

        /// <summary>
        /// Sets m_changeName so the pass rolls a fresh name even when the gender did not change.
        /// </summary>
        private void OnRandNameButtonClick(UIControllerBase controllerBase) {
            SDKHelper.SDKDebug("31", string.Empty);
            this.m_characterNameIsRandomName = true;
            this.m_changeName = true;

            m_currPipeLineCtx.AddUpdateMask(m_createCharacter_RandName);
            this.StartUpdatePipeLine();
        }

        /// <summary>
        /// Marks the name as the player's own, so later selection changes stop adding the RandName
        /// bit.
        /// </summary>
        private void OnEditCharacterNameEnd() {
            this.m_characterNameIsRandomName = false;
        }

        /// <summary>
        /// A name rejected by IsPlayerNameLegal leaves the confirm window closed.
        /// ValidateInputCharacterName runs again when OK is pressed.
        /// </summary>
        private void OnOpenConfirmWin(UIControllerBase controllerBase) {
            if (!CommonUIUtil.IsPlayerNameLegal(m_mainCtrl.GetCharacterName())) {
                return;
            }
            SDKHelper.SDKDebug("32", 
                string.Format("country:{0}   jobtype:{1}   facetype:{2}", (int)m_faction, (int)m_profession, this.m_candidateResId));
            m_currPipeLineCtx.AddUpdateMask(m_createCharacter_OpenConfirmWin);
            this.StartUpdatePipeLine();
        }

        /// <summary>
        /// Closes the confirm window and re-enables the enter button without sending anything.
        /// </summary>
        private void OnCancelConfirmWin(UIControllerBase controllerBase) {
            this.m_mainCtrl.CloseConfirmWin();
            this.m_mainCtrl.EnableEnterGameButton(true);
            SDKHelper.SDKDebug("35", string.Empty);
        }

        /// <summary>
        /// The first pass picks a random faction and avatar, then rolls a name for it.
        /// </summary>
        protected void SetPipeLineMaskForCreateCharacterInit() {
            this.m_currPipeLineCtx.AddUpdateMask(m_createCharacter_FirstFactionProfessionAvatar);
            this.m_currPipeLineCtx.AddUpdateMask(m_createCharacter_RandName);
        }

        /// <summary>
        /// The blocks run in a fixed order because each one reads fields set by the ones before it.
        /// For example, a faction click sets bits 3, 4, 6 and possibly 7. Step 3 sets the faction
        /// and the soldier profession. Step 4 then reads the profession toggle and takes the first
        /// avatar of that pair as the candidate. Step 6 copies it to m_resId, and step 7 rolls a
        /// name from its gender.
        /// </summary>
        protected void UpdateDataCache_CreateCharacterMode() {
            if (this.m_currPipeLineCtx.IsNeedUpdate(m_createCharacter_FirstFactionProfessionAvatar)) {
                // Random.Range with int bounds excludes the upper bound, so the faction value is 1
                // to 4.
                this.m_faction = (GrandFaction)UnityEngine.Random.Range(1, 5);
                this.m_profession = ProfessionType.ProfessionType_Soldier;
                var avatarList = this.m_factionProf2ResIdDict[GetFactionProfKey(m_faction, m_profession)];
                if (avatarList.Count == 0) {
                    Debug.LogError(string.Format("Invalid empty avatar list! faction = {0}, profession = {1}", this.m_faction, this.m_profession));
                }
                // First setup selects the first avatar directly instead of waiting for a
                // ChangeAvatar pass.
                this.m_candidateResId = this.m_resId = avatarList[0];
                this.m_characterNameIsRandomName = true;
                this.m_changeName = true;
            }

            if (this.m_currPipeLineCtx.IsNeedUpdate(m_createCharacter_ChangeFaction)) {
                // Any actual faction change forces a new name, since names are drawn from
                // per-faction pools.
                this.m_changeName = this.m_changeName || !(this.m_faction == this.m_mainCtrl.GetCurrFactionOnId());
                m_faction = this.m_mainCtrl.GetCurrFactionOnId();
                this.m_profession = ProfessionType.ProfessionType_Soldier;
                var avatarList = this.m_factionProf2ResIdDict[GetFactionProfKey(m_faction, m_profession)];
                if (avatarList.Count == 0) {
                    Debug.LogError(string.Format("Invalid empty avatar list! faction = {0}, profession = {1}", this.m_faction, this.m_profession));
                }
                // Only the candidate changes here; the ChangeAvatar bit added with this one
                // applies it.
                this.m_candidateResId = avatarList[0];
            }

            if (this.m_currPipeLineCtx.IsNeedUpdate(m_createCharacter_ChangeProfession)) {
                // Reads the profession toggle and moves the candidate to the first avatar of the
                // new pair.
                m_profession = m_mainCtrl.GetCurrProfessionOnId();

                var avatarList = this.m_factionProf2ResIdDict[GetFactionProfKey(m_faction, m_profession)];
                if (avatarList.Count == 0) {
                    Debug.LogError(string.Format("Invalid empty avatar list! faction = {0}, profession = {1}", this.m_faction, this.m_profession));
                }
                this.m_candidateResId = avatarList[0];
            }

            if (this.m_currPipeLineCtx.IsNeedUpdate(m_createCharacter_ChangeAvatar)) {
                this.m_resId = this.m_candidateResId;
            }

            // Names are drawn by the avatar's gender, so the avatar config is read again here.
            if (this.m_currPipeLineCtx.IsNeedUpdate(m_createCharacter_RandName)) {
                var avatarResInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(this.m_resId);
                // A gender change forces a new name even for a generated name that would otherwise
                // stay.
                this.m_changeName = this.m_changeName || !(this.m_gender == avatarResInfo.Gender);
                this.m_gender = avatarResInfo.Gender;
                if (this.m_changeName) {
                    List<string> firstNameList = this.m_faction2GenderFirstName[GetFactionGenderKey(this.m_faction, avatarResInfo.Gender)];
                    // Random.Range(0, Count) gives an index from 0 to Count-1.
                    string randFirstName = firstNameList[UnityEngine.Random.Range(0, firstNameList.Count)];

                    List<string> LastNameList = this.m_faction2LastName[GetFactionKey(this.m_faction)];
                    string randLastName = LastNameList[UnityEngine.Random.Range(0, LastNameList.Count)];

                    var stringTableManager = GameManager.Instance.StringTableManager;

                    // The two branches read the name format from different string table entries
                    // and through different loaders; the format receives the last name as {0} and
                    // the first name as {1}.
                    if (this.m_faction != GrandFaction.GrandFaction_ECD) {
                        var configDataLoader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
                        if (configDataLoader != null) {
                            string randomNameFormat = stringTableManager.GetStringInDefaultStringTable(configDataLoader.GetConfigDataStringTable(282).ValueStrKey);
                            this.m_characterName = string.Format(randomNameFormat, randLastName, randFirstName);
                        }
                    } else {
                        string randomNameStr = ConfigDataHelper.ConfigDataLoader.GetConfigDataStringTable(1258).ValueStrKey;
                        string randomNameFormat = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(randomNameStr);
                        this.m_characterName = string.Format(randomNameFormat, randLastName, randFirstName);
                    }
                    // Reset after rolling, so later passes keep this name until the faction or
                    // gender changes or the random button is pressed.
                    this.m_changeName = false;
                }
            }
        }

        /// <summary>
        /// The full name comes from CharacterUIHelper; the other fields keep their previous values
        /// when there is no ProjectXPlayerContext.
        /// </summary>
        private void UpdateDataCache_ShowCharacterMode() {
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            this.m_characterName = CharacterUIHelper.GetCurrentPlayerFullName();
            if (playerContext != null) {
                this.m_faction = playerContext.GetLBCharacter().GetMotherLand();
                this.m_profession = playerContext.GetLBCharacter().GetProfession();
                this.m_gender = playerContext.GetLBCharacter().GetGender();
                this.m_resId = playerContext.GetLBCharacter().GetAvatarId();
            }
        }

        /// <summary>
        /// A rejected name puts the screen back into an editable state, with the button and input
        /// re-enabled, and sends nothing.
        /// </summary>
        private void StartCreateCharacterReq() {
            if (!ValidateInputCharacterName(this.m_mainCtrl.GetCharacterName())) {
                m_mainCtrl.EnableEnterGameButton(true);
                m_mainCtrl.SwitchMode("CreateCharacter");
                EnableUIInput(true);
                return;
            }
            this.m_mainCtrl.EnableEnterGameButton(false);

            this.m_taskState = CharacterUITaskState.StartCreateCharacter;

            // Sends the name from the input field, with the faction, profession, avatar and gender
            // chosen in the data step.
            var createCharactorReqNetTask = new CreateCharactorReqNetTask(this.m_mainCtrl.GetCharacterName(), 
                                                m_faction, m_profession, m_resId, m_gender);

            // A result of 0 moves on to player-info init. Any other result shows one of two tip
            // texts selected by the result code and re-enables input.
            createCharactorReqNetTask.EventOnStop += (Task task) => {
                var createCharactorReq = task as CreateCharactorReqNetTask;
                if (createCharactorReq != null && !createCharactorReq.IsNetworkError) {
                    if (createCharactorReq.CreateCharactorResult == 0) {
                        this.m_taskState = CharacterUITaskState.CharacterCreated;
                        this.StartPlayerInfoInitAfterCreateCharacterReq();
                    } else {
                        var configDataLoader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
                        var stringTableManager = GameManager.Instance.StringTableManager;
                        string stringInfo;
                        switch (createCharactorReq.CreateCharactorResult) {
                            case -152:
                                stringInfo = stringTableManager.GetStringInDefaultStringTable(configDataLoader.GetConfigDataStringTable(90).ValueStrKey);
                                break;
                            default:
                                stringInfo = stringTableManager.GetStringInDefaultStringTable(configDataLoader.GetConfigDataStringTable(46).ValueStrKey);
                                break;
                        }
                        TipWindowUITask.ShowTipWindow(stringInfo);
                        this.EnableUIInput(true);
                        this.m_mainCtrl.EnableEnterGameButton(false);
                        this.m_mainCtrl.SwitchMode("CreateCharacter");
                    }
                }
            };

            // The request starts only after the stop handler is attached, so its result is not
            // missed.
            createCharactorReqNetTask.Start();
        }

        /// <summary>
        /// Initializes the player context's data sections before requesting player info. Only an
        /// InitEndNtf result moves on to world entry; other results re-enable input, show a tip and
        /// log.
        /// </summary>
        private void StartPlayerInfoInitAfterCreateCharacterReq() {
            this.m_taskState = CharacterUITaskState.StartInitPlayerInfo;

            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null) {
                playerContext.InitDataSections();
            }
            var playerInfoInitNetTask = new PlayerInfoInitReqNetTask(false);

            playerInfoInitNetTask.EventOnStop += (Task task) => {
                var playerInfoInitReq = task as PlayerInfoInitReqNetTask;

                // A network error returns here without changing the state or input.
                if (playerInfoInitReq.IsNetworkError == true) {
                    return;
                }

                if (playerInfoInitReq.InitReqState == PlayerInfoInitReqNetTask.InitReqResultState.InitEndNtf) {
                    this.m_taskState = CharacterUITaskState.PlayerInfoInitEnd;
                    this.LaunchBoardingUI();
                } else {
                    EnableUIInput(true);
                    var configDataLoader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
                    var stringTableManager = GameManager.Instance.StringTableManager;
                    if (configDataLoader != null) {
                        string stringInfo = stringTableManager.GetStringInDefaultStringTable(configDataLoader.GetConfigDataStringTable(74).ValueStrKey);
                        TipWindowUITask.ShowTipWindow(stringInfo);
                    }
                    Debug.LogError("PlayerInfoInitReqNetTask Failed!!!");
                }
            };

            playerInfoInitNetTask.Start();
        }

        /// <summary>
        /// Calls OnBoardingAnimationEnd directly, so world entry starts within the same call.
        /// </summary>
        protected void LaunchBoardingUI() {
            this.OnBoardingAnimationEnd();
        }

        /// <summary>
        /// Show mode enters the world at once. Create mode enters only after the player-info init
        /// has ended, which StartPlayerInfoInitAfterCreateCharacterReq records in the state.
        /// </summary>
        protected void OnBoardingAnimationEnd() {
            this.m_isBoardingProgressFinished = true;

            if (this.m_currMode == UIMODE_SHOWCHARACTER) {
                StartWorldEnterReq();
            } else {
                if (this.m_taskState == CharacterUITaskState.PlayerInfoInitEnd) {
                    StartWorldEnterReq();
                }
            }
        }

        /// <summary>
        /// Sends the world-enter request. Its stop handler starts the solar system task for a space
        /// entry and the space station task for a station entry. A failed entry shows a tip and
        /// returns to login.
        /// </summary>
        protected void StartWorldEnterReq() {
            this.m_taskState = CharacterUITaskState.StartWorldEnterReq;

            var worldEnterReqNetTask = new WorldEnterReqNetTask(false);

            worldEnterReqNetTask.EventOnStop += (Task task) => {
                var worldEnterReq = task as WorldEnterReqNetTask;
                if (worldEnterReq == null || worldEnterReq.IsNetworkError == true) {
                    return;
                }
                switch (worldEnterReq.ResultState) {
                    case WorldEnterReqNetTask.WorldEnterReqResultState.SpaceEnter:
                        StartSolarSystemTask();
                        break;
                    case WorldEnterReqNetTask.WorldEnterReqResultState.SpaceStationEnter:
                        StartSpaceStationUITask();
                        break;
                    case WorldEnterReqNetTask.WorldEnterReqResultState.EnterWorldFailed:
                        // A result of -3 selects the StringTableId_EnterWorldErrorSolarSystemFull
                        // text; every other failure gets the generic enter-world error.
                        if (worldEnterReq.m_result == -3) {
                            var text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_EnterWorldErrorSolarSystemFull);
                            TipWindowUITask.ShowTipWindow(text);
                        } else {
                            var text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LoginEnterWorldError);
                            TipWindowUITask.ShowTipWindow(text);
                        }
                        GameManager.Instance.Return2Login();
                        return;
                    default:
                        break;
                }
                // This runs for every non-network answer except a failed entry, which has already
                // returned to login.
                CommonUITaskHelper.StartCommonUITasksWhenEnterGame();
                this.SendNecessaryReqToServer();
            };

            worldEnterReqNetTask.Start();
        }

        /// <summary>
        /// Requests team info after entering the world; a false return is only logged.
        /// </summary>
        protected void SendNecessaryReqToServer() {
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null) {
                if (playerContext.SendTeamInfoReq() == false) {
                    Debug.LogError("ReloginUITask.SendNecessaryReqToServer failed, SendTeamInfoReq error!");
                }
            }
        }

        protected void StartSolarSystemTask() {
            // Stops this task before the fade starts, so this screen gets no more input. The fade
            // callback then mutes audio and starts the solar system task.
            this.Stop();
            var screenFadeInOutUITask = ScreenFadeInOutUITask.StartFadeOutAndAutoFadeIn(
                false,
                15f,
                () => {
                    GameManager.Instance.AudioManager.SetVolumeToZero();
                    SolarSystemTask.StartSolarSystemTask(EnterSolarSystemType.FromSpace);
                });
        }

        protected void StartSpaceStationUITask() {
            // Stops this task, then prepares and starts the station UI; if that start fails, it
            // returns to login and logs.
            this.Stop();
            SpaceStationUITask.StartSpaceStationUITaskWithPrepare(res => {
                if (!res) {
                    GameManager.Instance.Return2Login();
                    Debug.LogError("StartSpaceStationUITask error: start SpaceStationMainTask fail");
                }
            }, null, EnterSpaceStationType.FromStation, null);
        }

        /// <summary>
        /// A confirmed return to login stops this task; the bool argument is not used.
        /// </summary>
        protected void OnReturnToLoginConfirmed(bool obj) {
            this.Stop();
        }

        /// <summary>
        /// Returns false after showing a tip. With a ClientConfigDataLoader it first rejects empty
        /// input, input with more than one space, a leading or trailing space, and a double space.
        /// For example, "Ann Lee" splits into 2 parts and passes, while "Ann B Lee" splits into 3
        /// and is rejected. The empty check comes first, so inputVal[0] never runs on an empty
        /// string.
        /// </summary>
        protected bool ValidateInputCharacterName(string inputVal) {
            var configDataLoader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
            var stringTableManager = GameManager.Instance.StringTableManager;

            if (configDataLoader != null) {
                string IllegalStr = stringTableManager.GetStringInDefaultStringTable(configDataLoader.GetConfigDataStringTable(277).ValueStrKey);
                if (string.IsNullOrEmpty(inputVal)) {
                    TipWindowUITask.ShowTipWindow(IllegalStr);
                    return false;
                }

                if (inputVal.Split(' ').Length > 2) {
                    TipWindowUITask.ShowTipWindow(IllegalStr);
                    return false;
                }

                if (inputVal.EndsWith(" ") || inputVal[0] == ' ') {
                    TipWindowUITask.ShowTipWindow(IllegalStr);
                    return false;
                }

                if (inputVal.Contains("  ")) {
                    TipWindowUITask.ShowTipWindow(IllegalStr);
                    return false;
                }
            }

            // Replaces each space with '·' before the shared check, so spaces are not passed to
            // that check.
            string EmptyCheckStr = inputVal.Replace(" ", "·");

            InputStringCheckFlag checkflag = InputStringCheckFlag.CheckLength | InputStringCheckFlag.CheckSensitiveWord | InputStringCheckFlag.CheckIllegal;
            string comwords;
            var inputstringcheckresult = InputStringValidCheckHelper.CheckInputStringValid(EmptyCheckStr, 
                                         100, 
                                         checkflag, 
                                         out comwords,
                                         InputType.InputType_CharacterName,
                                         null,
                                         null);
            // Only Empty, LengthError and CharacterIllegal results are rejected here. Any other
            // result, or a missing ClientConfigDataLoader, returns true.
            if (configDataLoader != null) {
                switch (inputstringcheckresult) {
                    case InputStringCheckResult.Empty:
                        {
                            string inputEmptyStr = stringTableManager.GetStringInDefaultStringTable(configDataLoader.GetConfigDataStringTable(75).ValueStrKey);
                            TipWindowUITask.ShowTipWindow(inputEmptyStr);
                            return false;
                        }
                    case InputStringCheckResult.LengthError:
                        {
                            string LenTipErrorStr = stringTableManager.GetStringInDefaultStringTable(configDataLoader.GetConfigDataStringTable(278).ValueStrKey);
                            TipWindowUITask.ShowTipWindow(LenTipErrorStr);
                            return false;
                        }
                    case InputStringCheckResult.CharacterIllegal:
                        {
                            string IllegalStr = stringTableManager.GetStringInDefaultStringTable(configDataLoader.GetConfigDataStringTable(277).ValueStrKey);
                            TipWindowUITask.ShowTipWindow(IllegalStr);
                            return false;
                        }
                }
            }

            return true;
        }

        /// <summary>
        /// Lists each NpcTalkerResInfo marked CanBePlayer under every faction and profession it
        /// allows. For example, an entry with RaceList {1,2} and ProfessionList {3} goes under keys
        /// 103 and 203. List order follows the config enumeration, and its first id becomes a
        /// pair's default avatar.
        /// </summary>
        public static Dictionary<int, List<int>> GetFactionProf2ResIdDict() {
            var retDict = new Dictionary<int, List<int>>();
            foreach (var item in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataNpcTalkerResInfo()) {
                if (item.Value.CanBePlayer) {
                    foreach (var faction in item.Value.RaceList) {
                        foreach (var profession in item.Value.ProfessionList) {
                            int key = GetFactionProfKey(faction, profession);
                            if (!retDict.ContainsKey(key)) {
                                retDict.Add(key, new List<int>());
                            }
                            retDict[key].Add(item.Value.ID);
                        }
                    }
                }
            }

            return retDict;
        }

        /// <summary>
        /// Keys stay distinct only while the profession value is below 100; for example, faction 2
        /// and profession 3 give 203.
        /// </summary>
        public static int GetFactionProfKey(GrandFaction faction, ProfessionType profession) {
            return (int)faction * 100 + (int)profession;
        }

        /// <summary>
        /// The gender or profession part is 0, so faction 2 gives 200; it is used only for the
        /// last-name dictionary, so it never meets the other keys.
        /// </summary>
        private int GetFactionKey(GrandFaction faction) {
            return (int)faction * 100;
        }

        private int GetFactionGenderKey(GrandFaction faction, GenderType gender) {
            return (int)faction * 100 + (int)gender;
        }

        /// <summary>
        /// Loads the avatar lookup, then the name pools as display strings, with last names keyed
        /// by faction and first names by faction and gender. A player-usable entry with an empty
        /// NameStrKey still creates its key's list but adds no name.
        /// </summary>
        protected void InitResAndNameDict() {
            this.m_factionProf2ResIdDict = GetFactionProf2ResIdDict();

            foreach (var item in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataNpcLastNamePool()) {
                if (item.Value.CanBePlayerName) {
                    int key = GetFactionKey(item.Value.GrandFaction);
                    if (!this.m_faction2LastName.ContainsKey(key)) {
                        this.m_faction2LastName.Add(key, new List<string>());
                    }
                    if (!string.IsNullOrEmpty(item.Value.NameStrKey)) {
                        string name = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(item.Value.NameStrKey);
                        this.m_faction2LastName[key].Add(name);
                    }
                }
            }
            foreach (var item in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataNpcFirstNamePool()) {
                if (item.Value.CanBePlayerName) {
                    int key = GetFactionGenderKey(item.Value.GrandFaction, item.Value.Gender);
                    if (!this.m_faction2GenderFirstName.ContainsKey(key)) {
                        this.m_faction2GenderFirstName.Add(key, new List<string>());
                    }
                    if (!string.IsNullOrEmpty(item.Value.NameStrKey)) {
                        string name = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(item.Value.NameStrKey);
                        this.m_faction2GenderFirstName[key].Add(name);
                    }
                }
            }
        }

        /// <summary>
        /// The base task reads these arrays to load the layer and create its controller.
        /// </summary>
        protected override UITaskBase.LayerDesc[] LayerDescArray {
            get { return this.m_layerDescArray; }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray {
            get { return this.m_uiCtrlDescArray; }
        }
    }

}
