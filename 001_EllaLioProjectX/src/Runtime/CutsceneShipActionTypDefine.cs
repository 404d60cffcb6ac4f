using UnityEngine;

namespace EllaLio.ProjectX.Runtime
{
    /// <summary>
    /// 动画名称定义类
    /// </summary>
    public class CutsceneShipActionTypDefine
    {
        /// <summary>
        /// 蓄力
        /// </summary>
        public const string ChargeAction = "Charge";
        /// <summary>
        /// 攻击
        /// </summary>
        public const string AttackAction = "Attack";
        /// <summary>
        /// 蓄力
        /// </summary>
        public const string SuperChargeAction = "SuperCharge";
        /// <summary>
        /// 攻击
        /// </summary>
        public const string SuperAttackAction = "SuperAttack";
        /// <summary>
        /// 死亡
        /// </summary>
        public const string DeathAction = "Death";

    }
}
