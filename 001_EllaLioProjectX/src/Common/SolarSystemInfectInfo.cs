using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// This is a serializable value type, so assigning it copies all three fields.
    /// </summary>
    [Serializable]
    public struct SolarSystemInfectInfo
    {
        /// <summary>
        /// 扇区id
        /// </summary>
        public int m_solarSystemId;

        /// <summary>
        /// 毒化进度
        /// </summary>
        public float m_progress;

        /// <summary>
        /// 毒化终点战斗关卡id
        /// </summary>
        public int m_finalBattleSceneId;
    }
}
