/*
 * Builds the guild fleet name dialog. An input field holds the editable name exposed through
 * GuildFleetName, a label shows the current fleet name, and SetIsCreateFleetMode picks one of two
 * placeholder graphics. GetCreateFleetUIProcess returns a process that moves the root state
 * controller to whatever state name the caller passes. All widgets are private fields bound by
 * hierarchy path.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using UnityEngine.UI;

    public sealed class GuildFleetCreateUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        private CommonUIStateController m_mainStateCtrl;
        [AutoBind("./ContentGroup/InputField", AutoBindAttribute.InitState.NotInit, false)]
        private InputField m_inputFieldImage;
        [AutoBind("./ContentGroup/InputField/Placeholder1", AutoBindAttribute.InitState.NotInit, false)]
        private Graphic m_inputFieldPlaceholder1;
        [AutoBind("./ContentGroup/InputField/Placeholder2", AutoBindAttribute.InitState.NotInit, false)]
        private Graphic m_inputFieldPlaceholder2;
        [AutoBind("./ContentGroup/SubstitutionText02", AutoBindAttribute.InitState.NotInit, false)]
        private Text m_guildFleetName;
        [AutoBind("./ContentGroup/Buttons/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        private ButtonEx m_cancelButton;
        [AutoBind("./ContentGroup/Buttons/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        private ButtonEx m_confirmButton;

        protected override void OnBindFiledsCompleted()
        {
            base.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        public void SetCurGuildFleetName(string fleetName)
        {
            this.m_guildFleetName.text = fleetName;
        }

        public void SetIsCreateFleetMode(bool value)
        {
            // Exactly one placeholder is active at a time: Placeholder1 in create mode,
            // Placeholder2 otherwise.
            UnityUtil.SetGameObjectActive(this.m_inputFieldPlaceholder1.gameObject, value);
            UnityUtil.SetGameObjectActive(this.m_inputFieldPlaceholder2.gameObject, !value);
            // The InputField's placeholder reference is pointed at the same graphic that was
            // activated. InputField shows and hides its placeholder by text emptiness, so this
            // keeps it toggling the visible one.
            this.m_inputFieldImage.placeholder = !value ? m_inputFieldPlaceholder2 : m_inputFieldPlaceholder1;
        }

        public string GuildFleetName
        {
            get
            {
                // Reads the field's current text directly, so it reflects whatever the user has
                // typed. The setter replaces it, for example to prefill or clear the name.
                return this.m_inputFieldImage.text;
            }
            set
            {
                this.m_inputFieldImage.text = value;
            }
        }

        public UIProcess GetCreateFleetUIProcess(string targetMode)
        {
            UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel;
            // targetMode is used unchecked as the state name. Both flags are false, so the
            // transition plays and a request for the current state is not forced to refresh.
            UIPlayingEffectInfo[] infos1 = new UIPlayingEffectInfo[] { new UIPlayingEffectInfo(this.m_mainStateCtrl, targetMode, false, false) };
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, infos1);
        }
    }
}
