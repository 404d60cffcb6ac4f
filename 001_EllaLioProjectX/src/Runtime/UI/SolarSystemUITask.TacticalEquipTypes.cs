namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class SolarSystemUITask
    {
        /// <summary>
        /// How the number on the tactical equipment effect changed at its last refresh.
        /// </summary>
        public enum TacticalNumberChangeType
        {
            Invariable,
        }

        /// <summary>
        /// The cooldown event the tactical equipment effect last showed the end of.
        /// </summary>
        public enum CDOver
        {
            None,
        }

        /// <summary>
        /// The state arrays the tactical equipment effect shows (one byte each for the bottom,
        /// centre, number and flicker groups, see SolarSystemTacticalEquipEffectUIController):
        /// while its buf grows and once it is full.
        /// </summary>
        public class TacticalEquiData
        {
            public byte[] growState;
            public byte[] fullState;
        }
    }
}
