using System.Reflection;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using Xunit;

namespace ProjectX.Tests.Character
{
    /// <summary>
    /// The character screen's own name check (CharacterUITask.ValidateInputCharacterName, run
    /// before the create or reset request is sent): an empty name is refused on the client with
    /// the illegal-name tip, and no request goes out.
    /// </summary>
    [Collection("GameManager")]
    public class CharacterNameTests : System.IDisposable
    {
        private static readonly FieldInfo GameManagerInstance = typeof(GameManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static);

        private readonly GameManager m_previousGameManager;
        private readonly ProjectXGameManager m_gameManager;

        public CharacterNameTests()
        {
            m_previousGameManager = GameManager.Instance;
            GameManagerInstance.SetValue(null, null);
            m_gameManager = GameManager.CreateAndInitGameManager<ProjectXGameManager>();
            ProjectX.Tests.Server.PlayerContextLoginTests.LoadConfigData(m_gameManager);
            // GameEntryUITaskBase.LaunchLogin registers the game's UI tasks (the tip window too).
            Assert.NotNull(ClassLoader.Instance.CreateInstance(new TypeDNName(m_gameManager.GameClientSetting.LoginSetting.UITaskRegisterTypeDNName)));
        }

        public void Dispose()
        {
            var tip = UIManager.Instance.FindUITaskWithName(TipWindowUITask.TaskName, true);
            if (tip != null)
            {
                tip.Stop();
            }
            GameManagerInstance.SetValue(null, m_previousGameManager);
        }

        [Fact]
        public void AnEmptyNameIsRefusedWithTheIllegalNameTip()
        {
            var screen = new NameCheckingTask();
            var queuedTips = QueuedTipCount();

            Assert.False(screen.Validate(string.Empty));
            // The tip window (started, or the one running) holds the tip to show.
            Assert.Equal(queuedTips + 1, QueuedTipCount());
        }

        private static int QueuedTipCount()
        {
            var tip = UIManager.Instance.FindUITaskWithName(TipWindowUITask.TaskName, true) as TipWindowUITask;
            return tip == null ? 0 : tip.GetMsgCount();
        }

        private class NameCheckingTask : CharacterUITask
        {
            public NameCheckingTask()
                : base("NameCheckingTask")
            {
            }

            public bool Validate(string name)
            {
                return ValidateInputCharacterName(name);
            }
        }
    }
}
