/*
 * Each shape here packs its arguments into a new object array in parameter order, calls the shared
 * Invoke<T>, and returns what Convert makes of the replacement's value. When that value is null,
 * the shape returns the default of its result type.
 */
namespace IL
{
    /// <summary>
    /// The call shapes that return player context and screen types (see DelegateBridge.cs).
    /// </summary>
    public partial class DelegateBridge
    {
        /// <summary>
        /// Only the instance goes in. Imp3957 returns the same ProjectXPlayerContext type but takes
        /// no argument at all.
        /// </summary>
        public global::EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext __Gen_Delegate_Imp1306(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Common.Client.LogicBlockGuildClient __Gen_Delegate_Imp3931(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Common.Client.LogicBlockGuildClient>(new object[] { p0 });
        }

        /// <summary>
        /// The array is empty, so the replacement is called with no parameters and no instance.
        /// This fits a game method that is called without one.
        /// </summary>
        public global::EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext __Gen_Delegate_Imp3957()
        {
            return Invoke<global::EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext>(new object[0]);
        }

        /// <summary>
        /// Slot 0 holds a bool, not an instance object, so this shape also serves a method called
        /// without an instance. Imp4877 starts the same way, with two objects after the bool.
        /// </summary>
        public global::EllaLio.ProjectX.Runtime.UI.ActivityInfoUITask __Gen_Delegate_Imp4103(bool p0, object p1)
        {
            return Invoke<global::EllaLio.ProjectX.Runtime.UI.ActivityInfoUITask>(new object[] { p0, p1 });
        }

        public global::EllaLio.ProjectX.Common.Client.LogicBlockActivityClient __Gen_Delegate_Imp4112(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Common.Client.LogicBlockActivityClient>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Runtime.UI.QuestListCategoryUIController.CategoryQuestType __Gen_Delegate_Imp4174(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Runtime.UI.QuestListCategoryUIController.CategoryQuestType>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Runtime.UI.UnAcceptedQuestUIInfo __Gen_Delegate_Imp4177(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Runtime.UI.UnAcceptedQuestUIInfo>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Runtime.UI.MotherShipUITask __Gen_Delegate_Imp4877(bool p0, object p1, object p2)
        {
            return Invoke<global::EllaLio.ProjectX.Runtime.UI.MotherShipUITask>(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// The int goes into slot 2, after the two objects. A null result comes back through
        /// Convert as default(UserGuidePrepare4StepResultType).
        /// </summary>
        public global::EllaLio.ProjectX.Runtime.UI.UserGuideUITask.UserGuidePrepare4StepResultType __Gen_Delegate_Imp5320(object p0, object p1, int p2)
        {
            return Invoke<global::EllaLio.ProjectX.Runtime.UI.UserGuideUITask.UserGuidePrepare4StepResultType>(new object[] { p0, p1, p2 });
        }
    }
}
