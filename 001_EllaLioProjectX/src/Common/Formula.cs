using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    ///  策划公式保存和转换而来
    /// </summary>
    public static class Formula
    {
        /// <summary>
        /// 舰队游严计算大战约时间倍率最小值
        /// </summary>
        private const double DelegateFightTimeMultiMin = 0.5f;

        /// <summary>
        /// 舰队游严计算大战时间倍率最大值
        /// </summary>
        private const double DelegateFightTimeMultiMax = 5f;

        /// <summary>
        /// 计算常规属性，加法乘法
        /// </summary>
        /// <returns>The common formula for add and multi.</returns>
        /// <param name="baseValue">基础值</param>
        /// <param name="addEnhanceFactor">加强系数</param>
        /// <param name="multiEnhanceFactor">乘强系数</param>
        /// <param name="nerfFactor">惩罚系数</param>
        public static float CalcCommonFormulaForAddAndMulti(
            float baseValue,
            float addEnhanceFactor,
            float multiEnhanceFactor,
            float nerfFactor,
            bool hasPunish)
        {
            // The multiplier factors are fractions, so 0.2 means +20%. The nerf is applied last,
            // to the whole value including adds.
            float punish = 1 - CalcNerfParam(nerfFactor, hasPunish);
            return AddAndMulti(baseValue, addEnhanceFactor, 1 + multiEnhanceFactor) * punish;
        }

        public static float CalcCommonFormulaForAddAndMulti(
            float baseValue,
            float addESFactor,
            float addEDFactor,
            float multiESFactor,
            float multiEDFactor,
            float NSFactor,
            float NDFactor,
            bool hasPunish = true)
        {
            // ES and ED are summed within each kind. NS and ND are multiplied together into one
            // nerf factor, which the curve applies by default.
            float punish = 1 - CalcNerfParam(NSFactor * NDFactor, hasPunish);
            return AddAndMulti(baseValue, addESFactor + addEDFactor, 1 + multiESFactor + multiEDFactor) * punish;
        }

        /// <summary>
        /// 计算常规属性，乘法加法
        /// </summary>
        /// <returns>The common formula for multi and add.</returns>
        /// <param name="baseValue">基础值</param>
        /// <param name="addEnhanceFactor">加强系数</param>
        /// <param name="multiEnhanceFactor">乘强系数</param>
        /// <param name="nerfFactor">惩罚系数</param>
        public static float CalcCommonFormulaForMultiAndAdd(
            float baseValue, float addEnhanceFactor, float multiEnhanceFactor, float nerfFactor, bool hasPunish)
        {
            // The nerf applies to the whole value after adds.
            float punish = 1 - CalcNerfParam(nerfFactor, hasPunish);
            return MultiAndAdd(baseValue, addEnhanceFactor, 1 + multiEnhanceFactor) * punish;
        }

        /// <summary>
        /// 计算常规属性，乘法加法
        /// </summary>
        /// <returns>The common formula for multi and add.</returns>
        /// <param name="baseValue">基础值</param>
        /// <param name="addESFactor">ES加法系数</param>
        /// <param name="addEDFactor">ED加法系数</param>
        /// <param name="multiESFactor">ES乘法系数</param>
        /// <param name="multiEDFactor">ED乘法系数</param>
        /// <param name="NSFactor">NS惩罚系数</param>
        /// <param name="NDFactor">ND惩罚系数</param>
        public static float CalcCommonFormulaForMultiAndAdd(
            float baseValue,
            float addESFactor,
            float addEDFactor,
            float multiESFactor,
            float multiEDFactor,
            float NSFactor,
            float NDFactor,
            bool hasPunish = true)
        {
            // Same combining as the add-then-multiply overload, but the adds are not scaled.
            float punish = 1 - CalcNerfParam(NSFactor * NDFactor, hasPunish);
            return MultiAndAdd(baseValue, addESFactor + addEDFactor, 1 + multiESFactor + multiEDFactor) * punish;
        }

        #region 舰船数据计算
        /// <summary>
        /// 计算舰船(或护盾 或装甲)最终值
        /// </summary>
        /// <returns></returns>
        /// <param name="baseValue">装备提供的基础值</param>
        /// <param name="npcGainBase">NPC增益 </param>
        /// <param name="addESFactor">ES/PDS技能提供的加法修正参数</param>
        /// <param name="addEDFactor">ED装备的提供的加法修正参数</param>
        /// <param name="multiESFactor">ES技能提供的乘法修正参数</param>
        /// <param name="multiEDFactor">ED装备/DS技能 提供的乘法修正参数</param>
        /// <param name="NSFactor">NS减益载荷提供的惩罚参数</param>
        /// <param name="NDFactor">ND减益载荷提供的惩罚参数</param>
        /// <param name="charDefGainFinal">驾驶员防御加成总值 </param>
        public static float CalcShipShieldOrArmorFinal(
            float baseValue,
            float npcGainBase,
            float addESFactor,
            float addEDFactor,
            float multiESFactor,
            float multiEDFactor,
            float NSFactor,
            float NDFactor,
            float charDefGainFinal)
        {
            // The NPC gain scales the base before the shared formula, and the character defense
            // gain joins the ES+ED multiplier sum. Example: base 100, npc 0.5, multipliers summing
            // to 0.3, adds 10, no nerf gives 150 * 1.3 + 10 = 205.
            return CalcCommonFormulaForMultiAndAdd(baseValue * (1 + npcGainBase), addESFactor + addEDFactor, multiESFactor + multiEDFactor + charDefGainFinal, NSFactor * NDFactor, true);
        }

        /// <summary>
        /// 计算驾驶员某项属性加成的最终数值
        /// </summary>
        /// <returns>加成后的驾驶员属性数值</returns>
        /// <param name="charactorProperty">驾驶员某项属性数值</param>
        /// <param name="gainMultiValue">加成系数</param>
        public static float CalcCharactorPropertyGain(float charactorProperty, float gainMultiValue)
        {
            // Both the property and the gain are on a scale where 10000 stands for 1. Example:
            // property 500 with gain 200 gives 10.
            return charactorProperty * gainMultiValue / 10000;
        }

        #endregion

        /// <summary>
        /// 计算射击间隔(单组武器射击的组间隔)
        /// </summary>
        /// <returns>射击间隔</returns>
        /// <param name="baseValue">基础值</param>
        /// <param name="addESFactor">加法ES系数</param>
        /// <param name="addEDFactor">加法ED系数</param>
        /// <param name="multiESFactor">乘法ES系数</param>
        /// <param name="multiEDFactor">乘法ED系数</param>
        /// <param name="NSFactor">惩罚NS系数</param>
        /// <param name="NDFactor">惩罚ND系数</param>
        /// <param name="NSFactorForWeaponType">惩罚NS系数for武器射击类型</param>
        public static float CalcWeaponCD4NextGroup(
            float baseValue,
            float addESFactor,
            float addEDFactor,
            float multiESFactor,
            float multiEDFactor,
            float NSFactor,
            float NDFactor,
            float NSFactorForWeaponType = 1f)
        {
            // The weapon-type NS factor defaults to 1, which leaves the NS * ND product unchanged.
            return CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor + addEDFactor, multiESFactor + multiEDFactor, NSFactor * NDFactor * NSFactorForWeaponType, true);
        }

        /// <summary>
        /// 基础惩罚参数计算
        /// </summary>
        /// <returns>The nerf param.</returns>
        /// <param name="nerfFactor">Nerf factor.</param>
        /// <param name="hasPunish">Has punish.</param>
        private static float CalcNerfParam(float nerfFactor, bool hasPunish = true)
        {
            // A nerf factor of 1 or more leaves 0 here, so the value returned is 0 and callers' "1
            // - result" multiplier stays at 1 (no penalty). The clamp stops factors above 1 from
            // turning into a bonus.
            float punish = Math.Max(1 - nerfFactor, 0);
            if (hasPunish)
            {
                // With the curve on, the result for a factor in [0, 1] rises steadily from 0 to
                // 0.85921, so the callers' multiplier falls from 1 down to 0.14079 and never quite
                // reaches zero. Example: factor 0.5 gives p = 0.5, then -0.34189*0.25 + 1.2011*0.5
                // = 0.5151, so the stat keeps about 48.5%. With the curve off, the multiplier is
                // simply the factor itself, clamped to 1.
                punish = -0.34189f * punish * punish + 1.2011f * punish;
            }
            return punish;
        }

        #region 船体属性相关
        /// <summary>
        /// 计算体积最终比值
        /// </summary>
        /// <returns>与对方体积的比值(计算伤害时用，不可作为体积数值显示)</returns>
        /// <param name="targetVolumnFinal">目标体积最终值</param>
        /// <param name="fireCtrlAccuracyFinal">人员火控系统精度因素</param>
        public static float CalcVolumnRatioFinal(
            float targetVolumnFinal,
            float fireCtrlAccuracyFinal)
        {
            // Both inputs are on a scale where 10000 stands for 1, and the ratio is capped at 1 so
            // size can only shrink damage or hit. Example: volume 5000 with accuracy 1 gives 0.5.
            // There is no lower bound, so negative inputs pass through.
            return Math.Min(1, targetVolumnFinal * fireCtrlAccuracyFinal / 10000);
        }

        /// <summary>
        /// 计算体积最终值(计算伤害时用到的)
        /// </summary>
        /// <returns>体积最终值</returns>
        /// <param name="volumnFinalWithoutSpeed">volume final without speed.</param>
        /// <param name="volumnSpeedEffectFactor">Volumn speed effect factor.</param>
        public static float CalcVolumnFinal(
            float volumnFinalWithoutSpeed,
            float volumnSpeedEffectFactor)
        {
            // The speed factor comes from CalcVolumnSpeedEffectFactor and lies in [0.25, 2) for
            // the shown inputs with positive volumes.
            return volumnFinalWithoutSpeed * volumnSpeedEffectFactor;
        }

        /// <summary>
        /// 计算体积最终值（不考虑速度）
        /// </summary>
        /// <returns>The volumn final without speed.</returns>
        /// <param name="volumnBaseValue">体积基础值</param>
        /// <param name="volumnAdd_ES">技能提供的体积加法</param>
        /// <param name="volumnAdd_ED">装备提供的体积加法</param>
        /// <param name="volumnMulti_ES">技能提供的体积乘法</param>
        /// <param name="volumnMulti_ED">装备提供的体积乘法</param>
        /// <param name="volumn_NS">负载系数</param>
        /// <param name="volumn_ND">减益类主动技能系数</param>
        public static float CalcVolumnFinalWithoutSpeed(
            float volumnBaseValue,
            float volumnAdd_ES,
            float volumnAdd_ED,
            float volumnMulti_ES,
            float volumnMulti_ED,
            float volumn_NS,
            float volumn_ND)
        {
            return CalcCommonFormulaForMultiAndAdd(volumnBaseValue, volumnAdd_ES + volumnAdd_ED, volumnMulti_ES + volumnMulti_ED, volumn_NS * volumn_ND, true);
        }

        /// <summary>
        /// 计算速度对体积的影响系数
        /// </summary>
        /// <returns>速度对体积比的影响系数</returns>
        /// <param name="selfVolumn">自己的体积</param>
        /// <param name="attackerVolumn">攻击者的体积</param>
        /// <param name="attackerWeaponTransverseVelocity">攻击者武器的横移速度</param>
        /// <param name="onhitTransverseVelocity">对手的横移速度 </param>
        public static float CalcVolumnSpeedEffectFactor(
            float selfVolumn,
            float attackerVolumn,
            float attackerWeaponTransverseVelocity,
            float onhitTransverseVelocity)
        {
            float firePunishFactor = 1;
            // The speed penalty only applies when the target moves sideways faster than the weapon
            // can track. Otherwise the factor stays at 1.
            if (attackerWeaponTransverseVelocity < onhitTransverseVelocity)
            {
                // A weapon with zero transverse speed keeps this huge penalty, which drives the
                // factor to its 0.25 floor below instead of dividing by zero.
                float percentHitPenalty = float.MaxValue;
                if (attackerWeaponTransverseVelocity != 0)
                {
                    // The penalty grows with how far the target's transverse speed exceeds the
                    // weapon's, relative to the weapon's own speed. Example: weapon 10, target 20
                    // gives (20 - 10) * 0.2 / 10 = 0.2, so the factor is 0.8.
                    percentHitPenalty = (onhitTransverseVelocity - attackerWeaponTransverseVelocity) * 0.2f / attackerWeaponTransverseVelocity;
                }
                // However far the target outpaces the weapon, at least a quarter of the effect is
                // kept.
                firePunishFactor = Math.Max(0.25f, 1 - percentHitPenalty);
            }
            // Only a target smaller than the attacker raises the factor. An equal or larger target
            // gives 0. Example: attacker 200, self 100 gives (200 - 100) / 200 = 0.5, so the size
            // term is 1.5.
            var speedFiectFactor = Math.Max(0, 1 * (attackerVolumn - selfVolumn) / attackerVolumn);
            return firePunishFactor * (1 + speedFiectFactor);
        }
        #endregion

        /// <summary>
        /// 加法乘法计算
        /// </summary>
        /// <returns>The and multi.</returns>
        /// <param name="baseValue">Base value.</param>
        /// <param name="addFactor">Add factor.</param>
        /// <param name="multiFactor">Multi factor.</param>
        private static float AddAndMulti(float baseValue, float addFactor, float multiFactor)
        {
            // The add is scaled along with the base. Example: base 100, add 10, multiplier 1.5
            // gives 165, versus 160 from MultiAndAdd.
            return (baseValue + addFactor) * multiFactor;
        }

        /// <summary>
        /// 乘法加法计算
        /// </summary>
        /// <returns>The and multi.</returns>
        /// <param name="baseValue">Base value.</param>
        /// <param name="addFactor">Add factor.</param>
        /// <param name="multiFactor">Multi factor.</param>
        private static float MultiAndAdd(float baseValue, float addFactor, float multiFactor)
        {
            // The add is applied after scaling, so it is not boosted by the multiplier. Example:
            // base 100, add 10, multiplier 1.5 gives 160.
            return baseValue * multiFactor + addFactor;
        }

        /// <summary>
        /// 计算元素伤害最终结果
        /// </summary>
        /// <returns>The elemontal damage final.</returns>
        /// <param name="sourceDamageFinal">Source damage final.</param>
        /// <param name="ammoElementalDamagePercent">弹药(激光)的元素伤害百分比参数</param>
        public static float CalcElementalDamageFinal(
            float sourceDamageFinal,
            float ammoElementalDamagePercent)
        {
            // The percent is a fraction of the source damage, so 0.3 gives 30%.
            return sourceDamageFinal * ammoElementalDamagePercent;
        }

        /// <summary>
        /// 计算收到的伤害最终结果
        /// </summary>
        /// <returns>收到的伤害的最终结果</returns>
        /// <param name="sourceDamageFinal">源伤害最终结果</param>
        /// <param name="realDamageReduceFinal">真实伤害削弱最终结果</param>
        /// <param name="srcAllDamageMulti">伤害增强所有伤害乘数 </param>
        /// <param name="volumnRatio">体积伤害修正(计算伤害时用，不可作为体积数值显示)</param>
        public static float CalcReceivedDamageFinalWithTarget(
            float sourceDamageFinal,
            float realDamageReduceFinal,
            float srcAllDamageMulti,
            float volumnRatio)
        {
            // Only the combined reduce/boost multiplier is floored at 0. A reduction above 1
            // yields zero damage rather than healing. volumnRatio is not clamped here.
            return sourceDamageFinal * volumnRatio * Math.Max(0, (1 - realDamageReduceFinal) * (1 + srcAllDamageMulti));
        }

        /// <summary>
        /// 计算原始伤害最终值
        /// </summary>
        /// <returns>原始伤害最终值</returns>
        /// <param name="sourceDamageBaseValue">源伤害基础值</param>
        /// <param name="charAttGainFinal">人员攻击参数总乘数(0~1)</param>
        /// <param name="npcAttGainBase">npc攻击参数基础乘数 precent的整数值</param>
        /// <param name="sourceDamageAdd_ES">源伤害技能ES附加值</param>
        /// <param name="sourceDamageAdd_ED">源伤害技能ED附加值</param>
        /// <param name="sourceDamageMulti_ES">源伤害技能ES基础乘数 (0~1)</param>
        /// <param name="sourceDamageMulti_ED">源伤害技能ED基础乘数 (0~1)</param>
        /// <param name="sourceDamage_NS">自身状态系数NS </param>
        /// <param name="sourceDamage_ND">Nd根據武器类型獲得的负载参数 </param>
        /// <param name="flagShipDamagMulti_ED">旗舰伤害加成参数</param>
        public static float CalcSourceDamageFinal(
            float sourceDamageBaseValue,
            float charAttGainFinal,
            float npcAttGainBase,
            float sourceDamageAdd_ES,
            float sourceDamageAdd_ED,
            float sourceDamageMulti_ES,
            float sourceDamageMulti_ED,
            float sourceDamage_NS,
            float sourceDamage_ND,
            float flagShipDamagMulti_ED)
        {
            // Caps only the ED multiplier at +70%. ES and character/NPC gains are not limited.
            float sourceMultiEDLimit = 0.7f;
            // The extra Max(0) guards the multiplier. CalcNerfParam is called here with its
            // default, so the curve always applies.
            float punish = Math.Max(0, 1 - CalcNerfParam(sourceDamage_NS * sourceDamage_ND));
            // Two separate multiplier groups are multiplied together: ES+ED modifiers and
            // character+NPC gains. Adds are applied after scaling. Example: base 100, add 10, ES
            // 0.2, ED 0.9 capped to 0.7, char+npc 0.1, no nerf gives 100 * 1.9 * 1.1 + 10 = 219.
            float damage = MultiAndAdd(sourceDamageBaseValue, sourceDamageAdd_ES + sourceDamageAdd_ED, (1 + sourceDamageMulti_ES + Math.Min(sourceMultiEDLimit, sourceDamageMulti_ED)) * (1 + charAttGainFinal + npcAttGainBase)) * punish;
            // The flagship bonus multiplies after the nerf, so it is not reduced by it.
            return damage * (1 + flagShipDamagMulti_ED);
        }

        /// <summary>
        /// 计算源伤害最终结果（不缓存）
        /// </summary>
        /// <returns>The source damage final no cache.</returns>
        /// <param name="damageFinal">Damage final.</param>
        /// <param name="damageFinalModifyFrameCache">Damage final modify frame cache.</param>
        /// <param name="damageFinalModifyNoCache">Damage final modify no cache.</param>
        public static float CalcSourceDamageFinalNoCache(float damageFinal, float damageFinalModifyFrameCache, float damageFinalModifyNoCache)
        {
            // Both modifiers are summed before multiplying, so they stack additively rather than
            // compounding.
            return damageFinal * (1 + damageFinalModifyFrameCache + damageFinalModifyNoCache);
        }

        /// <summary>
        /// 计算源伤害最终结果(帧内缓存)
        /// </summary>
        /// <returns>The source damage final frame cache.</returns>
        /// <param name="damageFinal">伤害数值最终修正</param>
        /// <param name="damageFinalModifyFrameCache">伤害数值帧内修正</param>
        public static float CalcSourceDamageFinalFrameCache(float damageFinal, float damageFinalModifyFrameCache)
        {
            return damageFinal * (1 + damageFinalModifyFrameCache);
        }

        /// <summary>
        /// 计算源伤害基础值
        /// </summary>
        /// <returns>The source damage base value.</returns>
        /// <param name="weaponDamageFinal">武器伤害最终结果</param>
        /// <param name="ammoDamage">弹药提供的伤害</param>
        /// <param name="ammoDamageModify">弹药提供的伤害系数</param>
        public static float CalcSourceDamageBaseValue(
            float weaponDamageFinal,
            float ammoDamage,
            float ammoDamageModify)
        {
            // Ammo damage is added before the ammo modifier, so the modifier scales weapon damage
            // too.
            return (weaponDamageFinal + ammoDamage) * ammoDamageModify;
        }

        /// <summary>
        /// 计算真实元素伤害最终结果
        /// </summary>
        /// <returns>The elemental real damage final with target.</returns>
        /// <param name="sourceRealDamageFinal">元素伤害最终结果</param>
        /// <param name="realDamageReduceFinal">Real damage reduce final.</param>
        public static float CalcElementalRealDamageFinalWithTarget(
            float sourceRealDamageFinal,
            float realDamageReduceFinal)
        {
            // A reduction of 1 or more yields 0 rather than negative damage.
            return sourceRealDamageFinal * Math.Max(0, 1 - realDamageReduceFinal);
        }

        /// <summary>
        /// 计算真实伤害最终结果
        /// </summary>
        /// <returns>The source real damage final.</returns>
        /// <param name="sourceRealDamageAdd_ES">真实伤害技能ES附加值</param>
        /// <param name="sourceRealDamageAdd_ED">真实伤害技能ED附加值</param>
        public static float CalcSourceRealDamageFinal(
            float sourceRealDamageAdd_ES,
            float sourceRealDamageAdd_ED)
        {
            return sourceRealDamageAdd_ES + sourceRealDamageAdd_ED;
        }

        /// <summary>
        /// 计算原始伤害包含目标护甲百分比伤害增加最终值
        /// </summary>
        /// <returns>计算原始伤害包含目标护甲百分比伤害增加最终值.</returns>
        /// <param name="sourceRealDamageFinal">源伤害最终值</param>
        /// <param name="targetShieldPercent">目标护盾百分比 0-1</param>
        /// <param name="targetShieldRatioDmg_multi">目标护盾低于阀值时, 源伤害增加系数</param>
        public static float CalcSourceDamageIncludeTargetShieldRatioDmgMulti(float sourceRealDamageFinal, float targetShieldPercent, float targetShieldRatioDmg_multi)
        {
            // The bonus applies only strictly below 25% shield. Exactly 0.25 gets none.
            if (targetShieldPercent < 0.25)
            {
                return sourceRealDamageFinal * (1 + targetShieldRatioDmg_multi);
            }
            return sourceRealDamageFinal;
        }

        /// <summary>
        /// 计算命中率最终值
        /// </summary>
        /// <returns>命中率最终值</returns>
        /// <param name="fireCtrlAccuracyBaseValue">火控系统精度装备提供的基础值</param>
        /// <param name="fireCtrlAccuracyAdd_ES">技能提供的加法强化参数</param>
        /// <param name="fireCtrlAccuracyAdd_ED">装备提供的加法强化参数</param>
        /// <param name="fireCtrlAccuracyMulti_ES">技能提供的乘法强化参数</param>
        /// <param name="fireCtrlAccuracyMulti_ED">装备提供的乘法强化参数</param>
        /// <param name="fireCtrlAccuracy_NS">负载参数</param>
        /// <param name="fireCtrlAccuracy_ND">减益类主动技能提供的惩罚参数</param>
        public static float CalcFireCtrlAccuracyFinal(
            float fireCtrlAccuracyBaseValue,
            float fireCtrlAccuracyAdd_ES,
            float fireCtrlAccuracyAdd_ED,
            float fireCtrlAccuracyMulti_ES,
            float fireCtrlAccuracyMulti_ED,
            float fireCtrlAccuracy_NS,
            float fireCtrlAccuracy_ND)
        {
            // The base accuracy is inverted before modifiers apply: base 10000 gives 1 and base
            // 5000 gives 2. A larger base therefore yields a smaller value here. Because this is
            // float division, a base of 0 gives infinity rather than an exception.
            return CalcCommonFormulaForMultiAndAdd(10000 / fireCtrlAccuracyBaseValue, fireCtrlAccuracyAdd_ES + fireCtrlAccuracyAdd_ED, fireCtrlAccuracyMulti_ES + fireCtrlAccuracyMulti_ED, fireCtrlAccuracy_NS * fireCtrlAccuracy_ND, true);
        }

        /// <summary>
        /// 计算暴击最终结果
        /// </summary>
        /// <returns>计算暴击最终结果</returns>
        /// <param name="sourceCriticalFinal">源暴击最终结果</param>
        /// <param name="beCriticalMulti_ED">被暴击增强的 （负载乘）</param>
        public static float CalcCriticalFinalWithTarget(
            float sourceCriticalFinal,
            float beCriticalMulti_ED = 0f)
        {
            // The target's ED term is a fraction added to 1. No cap is applied here, so the result
            // can exceed 1.
            return sourceCriticalFinal * (1 + beCriticalMulti_ED);
        }

        /// <summary>
        /// 计算暴击数值结果
        /// </summary>
        /// <returns>计算暴击数值结果</returns>
        /// <param name="criticalBaseValue">暴击装备基础值</param>
        /// <param name="criticalAdd_ES">暴击技能加法参数</param>
        /// <param name="criticalAdd_ED">暴击装备加法参数</param>
        /// <param name="criticalMulti_ES">暴击技能乘法参数</param>
        /// <param name="criticalMulti_ED">暴击装备乘法参数</param>
        /// <param name="critical_NS">暴击NS参数</param>
        /// <param name="critical_ND">暴击ND参数</param>
        public static float CalcCriticalFinal(
            float criticalBaseValue,
            float criticalAdd_ES,
            float criticalAdd_ED,
            float criticalMulti_ES,
            float criticalMulti_ED,
            float critical_NS,
            float critical_ND)
        {
            // Critical chance is capped at 1 but not floored.
            return Math.Min(1, CalcCommonFormulaForMultiAndAdd(criticalBaseValue, criticalAdd_ES + criticalAdd_ED, criticalMulti_ES + criticalMulti_ED, critical_NS * critical_ND, true));
        }

        /// <summary>
        /// 计算暴击伤害比例最终结果
        /// </summary>
        /// <returns>计算暴击伤害比例最终结果</returns>
        /// <param name="sourceCriticalDamageRatioFinal">源暴击伤害比例最终结果</param>
        /// <param name="beCriticalDamageRatioMulti_ED">被爆伤害比例增强的 </param>
        public static float CalcCriticalDamageRatioFinalWithTarget(
            float sourceCriticalDamageRatioFinal,
            float beCriticalDamageRatioMulti_ED = 0f)
        {
            return sourceCriticalDamageRatioFinal * (1 + beCriticalDamageRatioMulti_ED);
        }

        /// <summary>
        /// 计算暴击伤害比例结果
        /// </summary>
        /// <returns>Calcs the critical damage ratio final.</returns>
        /// <param name="criticalDamageRatioBaseValue">暴击伤害比例装备基础值</param>
        /// <param name="criticalDamageRatioAdd_ES">暴击伤害比例技能加法参数</param>
        /// <param name="criticalDamageRatioAdd_ED">暴击伤害比例装备加法参数</param>
        /// <param name="criticalDamageRatioMulti_ES">暴击伤害比例技能乘法参数</param>
        /// <param name="criticalDamageRatioMulti_ED">暴击伤害比例装备乘法参数</param>
        /// <param name="criticalDamageRatio_NS">暴击伤害比例NS参数</param>
        /// <param name="criticalDamageRatio_ND">暴击伤害比例ND参数</param>
        public static float CalcCriticalDamageRatioFinal(
            float criticalDamageRatioBaseValue,
            float criticalDamageRatioAdd_ES,
            float criticalDamageRatioAdd_ED,
            float criticalDamageRatioMulti_ES,
            float criticalDamageRatioMulti_ED,
            float criticalDamageRatio_NS,
            float criticalDamageRatio_ND)
        {
            return CalcCommonFormulaForMultiAndAdd(criticalDamageRatioBaseValue, criticalDamageRatioAdd_ES + criticalDamageRatioAdd_ED, criticalDamageRatioMulti_ES + criticalDamageRatioMulti_ED, criticalDamageRatio_NS * criticalDamageRatio_ND, true);
        }

        /// <summary>
        /// 计算伤害抵抗最终值
        /// </summary>
        /// <returns>伤害抵抗最终值</returns>
        /// <param name="damageResistBase">伤害抵抗装备基础值</param>
        /// <param name="damageResist_ES">伤害抵抗技能参数</param>
        /// <param name="damageResist_ED">伤害抵抗装备参数</param>
        /// <param name="damageResist_NS">伤害抵抗NS参数</param>
        /// <param name="damageResist_ND">伤害抵抗ND参数</param>
        public static float CalcDamageResistFinal(
            float damageResistBase,
            float damageResist_ES,
            float damageResist_ED,
            float damageResist_NS,
            float damageResist_ND)
        {
            // The inverse of 1 - base is scaled by ES * ED, then the result is multiplied by NS *
            // ND. Example: base 0.2, ES 1.25, ED 1, NS * ND 1 gives 1 - 0.8 / 1.25 = 0.36. ES or
            // ED of 1 leaves the base unchanged. A product of 0 makes this float division
            // infinite.
            var damageResistFinal = (1 - (1 - damageResistBase) / (damageResist_ES * damageResist_ED)) * (damageResist_NS * damageResist_ND);
            // Resistance is capped at 95% so some damage always gets through. There is no lower
            // bound, and negative values pass through.
            return Math.Min(damageResistFinal, 0.95F);
        }

        /// <summary>
        /// 计算伤害抵抗最终值(帧内缓存)
        /// </summary>
        /// <returns>伤害抵抗最终值(帧内缓存)</returns>
        /// <param name="damageResistFinal">伤害抵抗装备最终值</param>
        /// <param name="damageResistFinalModifyFrameCache">伤害抵抗帧内缓存值</param>
        public static float CalcDamageResistFinalFramCache(
            float damageResistFinal,
            float damageResistFinalModifyFrameCache)
        {
            var damageResistFinalFrameCache = damageResistFinal + damageResistFinalModifyFrameCache;
            // The frame-cached modifier is added, not multiplied, and the same 95% cap is applied
            // again after it.
            return Math.Min(damageResistFinalFrameCache, 0.95F);
        }

        /// <summary>
        /// 计算真实伤害削弱最终结果
        /// </summary>
        /// <returns>计算真实伤害削弱最终结果</returns>
        /// <param name="realDamageReduce_ES">第一个伤害削弱</param>
        /// <param name="realDamageReduce_ED">第二个伤害削弱</param>
        /// <param name="realDamage_ES">第一个伤害</param>
        /// <param name="realDamage_ED">第二个伤害.</param>
        public static float CalcRealDamageReduceFinal(
            float realDamageReduce_ES,
            float realDamageReduce_ED,
            float realDamage_ES,
            float realDamage_ED)
        {
            // The four factors are multiplied, floored at 0, then subtracted from 1. A product of
            // 0 gives a reduction of 1, and a product above 1 gives a negative reduction.
            return 1 - Math.Max(0, realDamageReduce_ES * realDamageReduce_ED * realDamage_ES * realDamage_ED);
        }

        #region 旗舰技能相关

        /// <summary>
        /// 计算出舰游历守标间
        /// </summary>
        /// <returns>The delegate fight time multi.</returns>
        /// <param name="damageNeedValue">守标需求参数</param>
        /// <param name="damageCapabilityValue">守标伤害能力参数</param>
        /// <param name="constFightTimeMult">战斗时间换算倍数</param>
        public static double CalcDelegateFightTimeMulti(float damageNeedValue, float damageCapabilityValue, int constFightTimeMult, float delegateFightSpeedMulti_ES)
        {

            // Zero capability returns positive infinity directly. That value skips the clamp
            // below, so it is the only result outside [0.5, 5].
            if (damageCapabilityValue == 0)
            {
                return double.PositiveInfinity;
            }
            else
            {
                // The result scales with the damage need and the conversion multiple and inversely
                // with capability. The ES speed term cuts the result: 0.2 removes 20%. Example:
                // need 100, multiple 2, ES 0.2, capability 80 gives 100 * 2 * 0.8 / 80 = 2.
                double delegateFightTImeMulti = damageNeedValue * constFightTimeMult * (1d - delegateFightSpeedMulti_ES) / damageCapabilityValue;

                // Clamped to [DelegateFightTimeMultiMin, DelegateFightTimeMultiMax], i.e. [0.5,
                // 5]. However strong the fleet, the time never drops below half, and however weak,
                // it never exceeds five times.
                if (delegateFightTImeMulti < DelegateFightTimeMultiMin)
                {
                    delegateFightTImeMulti = DelegateFightTimeMultiMin;
                }
                else if (delegateFightTImeMulti > DelegateFightTimeMultiMax)
                {
                    delegateFightTImeMulti = DelegateFightTimeMultiMax;
                }

                return delegateFightTImeMulti;
            }
        }

        /// <summary>
        /// 计算出舰游历正在维修百分比
        /// </summary>
        /// <returns>The delegate fight need repair percent.</returns>
        /// <param name="survivalNeedValue">维修需求参数</param>
        /// <param name="survivalCapabilityValue">生存能力参数</param>
        /// <param name="constRepairTimeMult">维修时间换算倍数</param>
        public static double CalcDelegateFightNeedRepairPercent(
            float survivalNeedValue,
            float survivalCapabilityValue,
            int constRepairTimeMult,
            float delegateFightSpeedMulti_ES)
        {
            // Zero survival capability returns positive infinity without clamping, as the fight
            // version does.
            if (survivalCapabilityValue == 0)
            {
                return double.PositiveInfinity;
            }
            else
            {
                // Uses the same formula shape and the same [0.5, 5] bounds as the fight time
                // multiplier. Changing those constants changes both results.
                double delegateNeedRepairPercentMulti = survivalNeedValue * constRepairTimeMult * (1d - delegateFightSpeedMulti_ES) / survivalCapabilityValue;

                if (delegateNeedRepairPercentMulti < DelegateFightTimeMultiMin)
                {
                    delegateNeedRepairPercentMulti = DelegateFightTimeMultiMin;
                }
                else if (delegateNeedRepairPercentMulti > DelegateFightTimeMultiMax)
                {
                    delegateNeedRepairPercentMulti = DelegateFightTimeMultiMax;
                }

                return delegateNeedRepairPercentMulti;
            }
        }

        /// <summary>
        /// 计算委托采掘需要的时间
        /// </summary>
        /// <returns>The delegate mineral time.</returns>
        /// <param name="mineralCount">故事矿个数</param>
        /// <param name="mineralPackedSize">单个队列位置消耗</param>
        /// <param name="miningEfficiency">舰船委托采掘效率</param>
        /// <param name="itemStoreSpace">舰船货舱容量</param>
        public static double CalcDelegateMineralTime(
            int mineralCount,
            float mineralPackedSize,
            double miningEfficiency,
            double itemStoreSpace)
        {
            // Zero efficiency returns positive infinity instead of dividing by zero.
            if (miningEfficiency == 0)
            {
                return double.PositiveInfinity;
            }
            else
            {
                // The uncapped time is simply the mineral count divided by efficiency. Example:
                // 100 minerals at efficiency 2 gives 50.
                double delegateMineralTime = mineralCount / miningEfficiency;

                // A packed size of 0 means the hold never fills, so no cargo cap applies and the
                // uncapped time is returned.
                if (mineralPackedSize == 0) return delegateMineralTime;

                // The time in which the hold fills. Mining stops at whichever comes first.
                // Example: hold 40, packed size 1, efficiency 2 gives 40 / 2 = 20, so min(50, 20)
                // = 20.
                double mineralTimeLimit = itemStoreSpace / (mineralPackedSize * miningEfficiency);
                delegateMineralTime = Math.Min(delegateMineralTime, mineralTimeLimit);
                return delegateMineralTime;
            }
        }

        /// <summary>
        /// 计算委托运输需要的时间
        /// </summary>
        /// <returns>The delegate transport time.</returns>
        /// <param name="goodsCount">物资量</param>
        /// <param name="jumpDistanceCount">每跳的距离比</param>
        /// <param name="itemStoreSpace">舰船货舱容量</param>
        /// <param name="oneJumpTime">单倍跳跃时间</param>
        public static double CalcDelegateTransportTime(
            int goodsCount,
            int jumpDistanceCount,
            double itemStoreSpace,
            int oneJumpTime,
            float delegateTransportSpeedMulti_ES)
        {
            // A zero-capacity hold can never carry anything, so it returns positive infinity.
            if (itemStoreSpace == 0)
            {
                return double.PositiveInfinity;
            }
            else
            {
                // A partially filled hold still needs a full trip, hence the ceiling. Example: 25
                // goods with a 10-space hold gives 3 trips.
                double delegateTranportJumpCount = Math.Ceiling(goodsCount / itemStoreSpace);
                // Example: 3 trips, one jump 60, distance 2, speed ES 0.25 gives 3 * 60 * 2 * 0.75
                // = 270. Zero goods gives zero trips and zero time.
                double delegateTransportTime = delegateTranportJumpCount * oneJumpTime * jumpDistanceCount * (1d - delegateTransportSpeedMulti_ES);
                return delegateTransportTime;
            }
        }

        #endregion 旗舰技能相关

        /// <summary>
        /// 计算电子能力最终结果
        /// </summary>
        /// <returns>计算电子能力最终结果</returns>
        /// <param name="strengthBaseValue">电子能力基础值</param>
        /// <param name="strengthAdd_ES">电子能力ES加成值</param>
        /// <param name="strengthAdd_ED">电子能力ED加成值</param>
        /// <param name="strengthMulti_ES">电子能力ES乘法值</param>
        /// <param name="strengthMulti_ED">电子能力ED乘法值</param>
        /// <param name="strength_NS">电子能力NS乘数</param>
        /// <param name="strength_ND">电子能力ND乘数</param>
        /// <param name="charElectricGainFinal">人员技能强化系数</param>
        public static float CalcECMEquipStrengthFinal(
            float strengthBaseValue,
            float strengthAdd_ES,
            float strengthAdd_ED,
            float strengthMulti_ES,
            float strengthMulti_ED,
            float strength_NS,
            float strength_ND,
            float charElectricGainFinal)
        {
            // The character electronic gain multiplies the whole result, after adds and nerf,
            // unlike the shield case where it joins the multiplier sum.
            return CalcCommonFormulaForMultiAndAdd(strengthBaseValue, strengthAdd_ES + strengthAdd_ED, strengthMulti_ES + strengthMulti_ED, strength_NS * strength_ND, true) * (1 + charElectricGainFinal);
        }

        /// <summary>
        /// 计算最大化续最终值
        /// </summary>
        /// <returns>计算最大化续最终值</returns>
        /// <param name="shipMassFinal">船体质量最终值. ≠ 0</param>
        /// <param name="shipMaxSpeedNoBoosterFinal">支持速度最终值（不带加力）</param>
        /// <param name="boosterMultiParam">加力速度倍率</param>
        /// <param name="modifyConstParam">推力参数</param>
        public static float CalcShipMaxSpeedFinal(
            float shipMassFinal,
            float shipMaxSpeedNoBoosterFinal,
            float boosterMultiParam,
            float modifyConstParam)
        {
            // Booster gain falls as mass rises. Example: speed 100, booster 2, thrust 50, mass 200
            // gives 100 * (1 + 0.5) = 150. Mass 0 in float division gives infinity or NaN rather
            // than an exception.
            return shipMaxSpeedNoBoosterFinal * (1 + boosterMultiParam * modifyConstParam / shipMassFinal);
        }

        /// <summary>
        /// 计算船引力最终结果
        /// </summary>
        /// <returns>计算船引力最终结果</returns>
        /// <param name="shipMassBaseValue">船引力基础值</param>
        /// <param name="shipMassAdd_ES">船引力加法ES</param>
        /// <param name="shipMassAdd_ED">船引力加法ED</param>
        public static float CalcShipMassFinal(
            float shipMassBaseValue,
            float shipMassAdd_ES,
            float shipMassAdd_ED)
        {
            return (shipMassBaseValue + shipMassAdd_ES + shipMassAdd_ED);
        }

        /// <summary>
        /// 计算船最大化速度最终值（无加力）
        /// </summary>
        /// <returns>最大化速度最终值（无加力）</returns>
        /// <param name="shipMaxSpeedBaseValue">船最大化速度基础值</param>
        /// <param name="shipMaxSpeedAdd_ES">船最大化速度加法ES</param>
        /// <param name="shipMaxSpeedAdd_ED">船最大化速度加法ED</param>
        /// <param name="shipMaxSpeedMulti_ES">船最大化速度乘法ES</param>
        /// <param name="shipMaxSpeedMulti_ED">船最大化速度乘法ED</param>
        /// <param name="shipMaxSpeed_NS">船最大化速度NS</param>
        /// <param name="shipMaxSpeed_ND">船最大化速度ND</param>
        public static float CalcShipMaxSpeedNoBoosterFinal(
            float shipMaxSpeedBaseValue,
            float shipMaxSpeedAdd_ES,
            float shipMaxSpeedAdd_ED,
            float shipMaxSpeedMulti_ES,
            float shipMaxSpeedMulti_ED,
            float shipMaxSpeed_NS,
            float shipMaxSpeed_ND,
            float charactorDriveGain)
        {
            // Caps the ED multiplier at +100%. The character drive gain and ES are added uncapped.
            float shipMaxSpeedMultiEDLimit = 1;
            return CalcCommonFormulaForMultiAndAdd(shipMaxSpeedBaseValue, shipMaxSpeedAdd_ES + shipMaxSpeedAdd_ED, charactorDriveGain + shipMaxSpeedMulti_ES + Math.Min(shipMaxSpeedMultiEDLimit, shipMaxSpeedMulti_ED), shipMaxSpeed_NS * shipMaxSpeed_ND, true);
        }

        /// <summary>
        /// 计算跳跃最大化速度最终值
        /// </summary>
        /// <returns>跳跃最大化速度最终值</returns>
        /// <param name="shipJumpMaxSpeedBaseValue">舰船跳跃最大化速度基础值</param>
        /// <param name="shipJumpMaxSpeedAdd_ES">舰船跳跃最大化速度加法ES</param>
        /// <param name="shipJumpMaxSpeedAdd_ED">舰船跳跃最大化速度加法ED</param>
        /// <param name="shipJumpMaxSpeedMulti_ES">舰船跳跃最大化速度乘法ES</param>
        /// <param name="shipJumpMaxSpeedMulti_ED">舰船跳跃最大化速度乘法ED</param>
        /// <param name="shipJumpMaxSpeed_NS">舰船跳跃最大化速度NS</param>
        /// <param name="shipJumpMaxSpeed_ND">舰船跳跃最大化速度ND</param>
        public static float CalcShipJumpMaxSpeedFinal(
            float shipJumpMaxSpeedBaseValue,
            float shipJumpMaxSpeedAdd_ES,
            float shipJumpMaxSpeedAdd_ED,
            float shipJumpMaxSpeedMulti_ES,
            float shipJumpMaxSpeedMulti_ED,
            float shipJumpMaxSpeed_NS,
            float shipJumpMaxSpeed_ND)
        {
            return CalcCommonFormulaForMultiAndAdd(shipJumpMaxSpeedBaseValue, shipJumpMaxSpeedAdd_ES + shipJumpMaxSpeedAdd_ED, shipJumpMaxSpeedMulti_ES + shipJumpMaxSpeedMulti_ED, shipJumpMaxSpeed_NS * shipJumpMaxSpeed_ND, true);
        }

        /// <summary>
        /// 计算舰船跳涡稳定度最终值
        /// </summary>
        /// <returns>舰船跳涡稳定度</returns>
        /// <param name="shipJumpSteadyBaseValue">舰船跳涡稳定性基础值</param>
        /// <param name="shipJumpSteadyAdd_ES">舰船跳涡稳定性加成ES值</param>
        /// <param name="shipJumpSteadyAdd_ED">舰船跳涡稳定性加成ED值</param>
        /// <param name="shipJumpSteadyDisturb_ES">舰船跳涡稳定性不利影响ES</param>
        /// <param name="shipJumpSteadyDisturb_ED">舰船跳涡稳定性不利影响ED</param>
        public static float CalcShipJumpSteadyFinal(
            float shipJumpSteadyBaseValue,
            float shipJumpSteadyAdd_ES,
            float shipJumpSteadyAdd_ED,
            float shipJumpSteadyDisturb_ES,
            float shipJumpSteadyDisturb_ED)
        {
            float shipJumpSteadyFinal = shipJumpSteadyBaseValue + shipJumpSteadyAdd_ES + shipJumpSteadyAdd_ED - shipJumpSteadyDisturb_ES - shipJumpSteadyDisturb_ED;
            // Disturbances can push the sum below zero, so it is floored at 0. There is no upper
            // cap.
            shipJumpSteadyFinal = Math.Max(0, shipJumpSteadyFinal);
            return shipJumpSteadyFinal;
        }

        /// <summary>
        /// 计算超级武器爆发触发
        /// </summary>
        /// <returns>The u super weapon burst trigger interval final.</returns>
        /// <param name="burstTriggerIntervalBaseValue">超级武器爆发触发间隔最终值</param>
        /// <param name="burstTriggerIntervalMulti_ES">超级武器爆发触发间隔ES加成值（技能提供）</param>
        /// <param name="burstTriggerIntervalMulti_ED">超级武器爆发触发间隔ED加成值（装备提供）</param>
        /// <param name="burstTriggerInterval_NS">超级武器爆发触发间隔NS乘数</param>
        /// <param name="burstTriggerInterval_ND">超级武器爆发触发间隔ND乘数</param>
        /// <param name="burstTriggerIntervalRandomFactor">超级武器爆发触发间隔随机参数</param>
        public static float CalcuSuperWeaponBurstTriggerIntervalFinal(
            float burstTriggerIntervalBaseValue,
            float burstTriggerIntervalMulti_ES,
            float burstTriggerIntervalMulti_ED,
            float burstTriggerInterval_NS,
            float burstTriggerInterval_ND,
            float burstTriggerIntervalRandomFactor)
        {
            // Unlike most stats, NS and ND multiply directly here without the nerf curve, so a
            // product of 0.5 halves the interval exactly.
            return burstTriggerIntervalBaseValue
                * (1 + burstTriggerIntervalMulti_ES + burstTriggerIntervalMulti_ED)
                * burstTriggerInterval_NS
                * burstTriggerInterval_ND
                * (1 + burstTriggerIntervalRandomFactor);
        }

        /// <summary>
        /// 计算超级武器最终填充速度
        /// </summary>
        /// <returns>计算超级武器最终填充速度</returns>
        /// <param name="chargeSpeedBaseValue">超级武器填充坏最终值</param>
        /// <param name="chargeSpeedMulti_ES">超级武器填充速度ES加成值（技能提供）</param>
        /// <param name="chargeSpeedMulti_ED">超级武器填充速度ED加成值（装备提供）</param>
        /// <param name="chargeSpeed_NS">超级武器填充速度NS乘数</param>
        /// <param name="chargeSpeed_ND">超级武器填充速度ND乘数</param>
        public static float CalcuSuperWeaponChargeSpeedFinal(
            float chargeSpeedBaseValue,
            float chargeSpeedMulti_ES,
            float chargeSpeedMulti_ED,
            float chargeSpeed_NS,
            float chargeSpeed_ND)
        {
            // NS and ND multiply linearly here too, bypassing the nerf curve.
            return chargeSpeedBaseValue * (1 + chargeSpeedMulti_ES + chargeSpeedMulti_ED) * chargeSpeed_NS * chargeSpeed_ND;
        }

        /// <summary>
        /// 计算轨道大炮和等离子炮最终命中
        /// </summary>
        /// <returns>The railgun plasm cannon hit final.</returns>
        /// <param name="sourceHitFinal">来源命中（数值）.</param>
        /// <param name="volumnRatioFinal">命中参数, 体积伤害比修正 </param>
        public static float CalcRailgunPlasmaCannonHitWithTarget(float sourceHitFinal, float volumnRatioFinal)
        {
            // Plain scaling by the size ratio, which CalcVolumnRatioFinal keeps at or below 1.
            return sourceHitFinal * volumnRatioFinal;
        }

        /// <summary>
        /// 计算轨道大炮和等离子炮数值最终结果
        /// </summary>
        /// <returns>The railgun plasm cannon hit final.</returns>
        /// <param name="hitBaseValue">轨道大炮和等离子炮命中基础值</param>
        /// <param name="hitMulti_ES">ES部分乘法旁路</param>
        /// <param name="hitMulti_ED">ED部分乘法旁路</param>
        /// <param name="hit_NS">NS</param>
        /// <param name="hit_ND">ND</param>
        public static float CalcRailgunPlasmaHitFinal(float hitBaseValue, float hitMulti_ES, float hitMulti_ED, float hit_NS, float hit_ND)
        {
            // The add term is always 0, so only multipliers and the nerf affect hit.
            return CalcCommonFormulaForMultiAndAdd(hitBaseValue, 0, hitMulti_ED + hitMulti_ES, hit_NS * hit_ND, true);
        }

        /// <summary>
        /// 计算无人机命中最终结果
        /// </summary>
        /// <returns>The drone hit final with target.</returns>
        /// <param name="sourceHitFinal">来源命中（数值）.</param>
        /// <param name="volumnRatioFinal">体积命中修正</param>
        public static float CalcDroneHitFinalWithTarget(float sourceHitFinal, float volumnRatioFinal)
        {
            // Plain scaling by the size ratio, as for railgun hit.
            return sourceHitFinal * volumnRatioFinal;
        }

        /// <summary>
        /// 计算无人机数值最终结果
        /// </summary>
        /// <returns>The drone hit final.</returns>
        /// <param name="hitBaseValue">命中无人机炮基础值.</param>
        /// <param name="hitMulti_ES">ES大类所有乘法旁路.</param>
        /// <param name="hitMulti_ED">ED大类所有乘法旁路.</param>
        /// <param name="hit_NS">NS.</param>
        /// <param name="hit_ND">ND.</param>
        public static float CalcDroneHitFinal(float hitBaseValue, float hitMulti_ES, float hitMulti_ED, float hit_NS, float hit_ND)
        {
            // As with railgun hit: no add term, multipliers and nerf only.
            return CalcCommonFormulaForMultiAndAdd(hitBaseValue, 0, hitMulti_ED + hitMulti_ES, hit_NS * hit_ND, true);
        }

        /// <summary>
        /// 计算导弹命中数值最终结果
        /// </summary>
        /// <returns>The missile hit final.</returns>
        /// <param name="hitBaseValue">导弹命中基础值</param>
        /// <param name="hitMulti_ES">第一个乘法参数</param>
        /// <param name="hitMulti_ED">第二个乘法参数</param>
        /// <param name="hit_NS">命中参数NS</param>
        /// <param name="hit_ND">命中参数ND</param>
        public static float CalcMissileHitFinal(float hitBaseValue, float hitMulti_ES, float hitMulti_ED, float hit_NS, float hit_ND)
        {
            // As with railgun hit: no add term, multipliers and nerf only.
            return CalcCommonFormulaForMultiAndAdd(hitBaseValue, 0, hitMulti_ED + hitMulti_ES, hit_NS * hit_ND, true);
        }

        /// <summary>
        /// 计算浏佳射击距离最终值
        /// </summary>
        /// <returns>The optimal fire range final.</returns>
        /// <param name="optimalFireRangeBaseValue">最佳射击距离基础值.</param>
        /// <param name="ammoOptimalFireRangeModify">弹药、武器修正参数(带百分号，需处理).</param>
        /// <param name="optimalFireRangeAdd_ES">Optimal fire range add es.</param>
        /// <param name="optimalFireRangeAdd_ED">Optimal fire range add ed.</param>
        /// <param name="optimalFireRangeMulti_ES">Optimal fire range multi es.</param>
        /// <param name="optimalFireRangeMulti_ED">Optimal fire range multi ed.</param>
        /// <param name="optimalFireRange_NS">Optimal fire range ns.</param>
        /// <param name="optimalFireRange_ND">Optimal fire range nd.</param>
        public static float CalcOptimalFireRangeFinal(float optimalFireRangeBaseValue, float ammoOptimalFireRangeModify, float optimalFireRangeAdd_ES, float optimalFireRangeAdd_ED, float optimalFireRangeMulti_ES, float optimalFireRangeMulti_ED, float optimalFireRange_NS, float optimalFireRange_ND)
        {
            // The ammo/weapon modifier is a fraction applied to the base before the shared
            // formula.
            return CalcCommonFormulaForMultiAndAdd(optimalFireRangeBaseValue * (1 + ammoOptimalFireRangeModify), optimalFireRangeAdd_ES + optimalFireRangeAdd_ED, optimalFireRangeMulti_ES + optimalFireRangeMulti_ED, optimalFireRange_NS * optimalFireRange_ND, true);
        }

        /// <summary>
        /// 计算最大射击距离最终值
        /// </summary>
        /// <returns>The max fire range final.</returns>
        /// <param name="maxFireRangeBaseValue">最大射击距离基础值.</param>
        /// <param name="ammoMaxFireRangeModify">弹药、武器修正参数(带百分号，需处理).</param>
        /// <param name="maxFireRangeAdd_ES">Max fire range add es.</param>
        /// <param name="maxFireRangeAdd_ED">Max fire range add ed.</param>
        /// <param name="maxFireRangeMulti_ES">Max fire range multi es.</param>
        /// <param name="maxFireRangeMulti_ED">Max fire range multi ed.</param>
        /// <param name="maxFireRange_NS">Max fire range ns.</param>
        /// <param name="maxFireRange_ND">Max fire range nd.</param>
        public static float CalcMaxFireRangeFinal(float maxFireRangeBaseValue, float ammoMaxFireRangeModify, float maxFireRangeAdd_ES, float maxFireRangeAdd_ED, float maxFireRangeMulti_ES, float maxFireRangeMulti_ED, float maxFireRange_NS, float maxFireRange_ND)
        {
            // Caps the ED multiplier at +60% for max range only. The optimal range has no such
            // cap.
            float maxFireRangeMultiEDLimit = 0.6f;
            // The ammo/weapon modifier is a fraction (0.1 = +10%) that scales the base before the
            // shared formula applies.
            return CalcCommonFormulaForMultiAndAdd(maxFireRangeBaseValue * (1 + ammoMaxFireRangeModify), maxFireRangeAdd_ES + maxFireRangeAdd_ED, maxFireRangeMulti_ES + Math.Min(maxFireRangeMultiEDLimit, maxFireRangeMulti_ED), maxFireRange_NS * maxFireRange_ND, true);
        }

        /// <summary>
        /// 计算导弹飞行速度最终值
        /// </summary>
        /// <returns>The missile fly speed final.</returns>
        /// <param name="missileFlySpeedBaseValue">导弹飞行速度基础值.</param>
        /// <param name="missileFlySpeedAdd_ES">Missile fly speed add es.</param>
        /// <param name="missileFlySpeedAdd_ED">Missile fly speed add ed.</param>
        /// <param name="missileFlySpeedMulti_ES">Missile fly speed multi es.</param>
        /// <param name="missileFlySpeedMulti_ED">Missile fly speed multi ed.</param>
        /// <param name="missileFlySpeed_NS">Missile fly speed ns.</param>
        /// <param name="missileFlySpeed_ND">Missile fly speed nd.</param>
        public static float CalcMissileFlySpeedFinal(float missileFlySpeedBaseValue, float missileFlySpeedAdd_ES, float missileFlySpeedAdd_ED, float missileFlySpeedMulti_ES, float missileFlySpeedMulti_ED, float missileFlySpeed_NS, float missileFlySpeed_ND)
        {
            return CalcCommonFormulaForMultiAndAdd(missileFlySpeedBaseValue, missileFlySpeedAdd_ES + missileFlySpeedAdd_ED, missileFlySpeedMulti_ES + missileFlySpeedMulti_ED, missileFlySpeed_NS * missileFlySpeed_ND, true);
        }

        /// <summary>
        /// 计算无人机工作时间最终值
        /// </summary>
        /// <returns>The drone fight duration final.</returns>
        /// <param name="droneFightDurationBaseValue">无人机工作时间基础值.</param>
        /// <param name="droneFightDurationModify">弹药、武器修正参数(带百分号，需处理).</param>
        /// <param name="droneFightDurationAdd_ES">Drone fight duration add es.</param>
        /// <param name="droneFightDurationAdd_ED">Drone fight duration add ed.</param>
        /// <param name="droneFightDurationMulti_ES">Drone fight duration multi es.</param>
        /// <param name="droneFightDurationMulti_ED">Drone fight duration multi ed.</param>
        /// <param name="droneFightDuration_NS">Drone fight duration ns.</param>
        /// <param name="droneFightDuration_ND">Drone fight duration nd.</param>
        public static float CalcDroneFightDurationFinal(float droneFightDurationBaseValue, float droneFightDurationModify, float droneFightDurationAdd_ES, float droneFightDurationAdd_ED, float droneFightDurationMulti_ES, float droneFightDurationMulti_ED, float droneFightDuration_NS, float droneFightDuration_ND)
        {
            // The ammo/weapon modifier is a fraction applied to the base before the shared
            // formula.
            return CalcCommonFormulaForMultiAndAdd(droneFightDurationBaseValue * (1 + droneFightDurationModify), droneFightDurationAdd_ES + droneFightDurationAdd_ED, droneFightDurationMulti_ES + droneFightDurationMulti_ED, droneFightDuration_NS * droneFightDuration_ND, true);
        }

        /// <summary>
        /// 计算无人机横移速度最终值
        /// </summary>
        /// <returns>The drone transverse velocity final.</returns>
        /// <param name="droneTransverseVelocityBaseValue">无人机横移速度基础值.</param>
        /// <param name="droneTransverseVelocityAdd_ES">Drone transverse velocity add es.</param>
        /// <param name="droneTransverseVelocityAdd_ED">Drone transverse velocity add ed.</param>
        /// <param name="droneTransverseVelocityMulti_ES">Drone transverse velocity multi es.</param>
        /// <param name="droneTransverseVelocityMulti_ED">Drone transverse velocity multi ed.</param>
        /// <param name="droneTransverseVelocity_NS">Drone transverse velocity ns.</param>
        /// <param name="droneTransverseVelocity_ND">Drone transverse velocity nd.</param>
        public static float CalcDroneTransverseVelocityFinal(float droneTransverseVelocityBaseValue, float droneTransverseVelocityAdd_ES, float droneTransverseVelocityAdd_ED, float droneTransverseVelocityMulti_ES, float droneTransverseVelocityMulti_ED, float droneTransverseVelocity_NS, float droneTransverseVelocity_ND)
        {
            return CalcCommonFormulaForMultiAndAdd(droneTransverseVelocityBaseValue, droneTransverseVelocityAdd_ES + droneTransverseVelocityAdd_ED, droneTransverseVelocityMulti_ES + droneTransverseVelocityMulti_ED, droneTransverseVelocity_NS * droneTransverseVelocity_ND, true);
        }

        /// <summary>
        /// 计算激光横移速度最终值
        /// </summary>
        /// <returns>The laser transverse velocity final.</returns>
        /// <param name="LaserTransverseVelocityBaseValue">激光横移速度基础值.</param>
        /// <param name="LaserTransverseVelocityAdd_ES">Laser transverse velocity add es.</param>
        /// <param name="LaserTransverseVelocityAdd_ED">Laser transverse velocity add ed.</param>
        /// <param name="LaserTransverseVelocityMulti_ES">Laser transverse velocity multi es.</param>
        /// <param name="LaserTransverseVelocityMulti_ED">Laser transverse velocity multi ed.</param>
        /// <param name="LaserTransverseVelocity_NS">Laser transverse velocity ns.</param>
        /// <param name="LaserTransverseVelocity_ND">Laser transverse velocity nd.</param>
        public static float CalcLaserTransverseVelocityFinal(float LaserTransverseVelocityBaseValue, float LaserTransverseVelocityAdd_ES, float LaserTransverseVelocityAdd_ED, float LaserTransverseVelocityMulti_ES, float LaserTransverseVelocityMulti_ED, float LaserTransverseVelocity_NS, float LaserTransverseVelocity_ND)
        {
            return CalcCommonFormulaForMultiAndAdd(LaserTransverseVelocityBaseValue, LaserTransverseVelocityAdd_ES + LaserTransverseVelocityAdd_ED, LaserTransverseVelocityMulti_ES + LaserTransverseVelocityMulti_ED, LaserTransverseVelocity_NS * LaserTransverseVelocity_ND, true);
        }

        /// <summary>
        /// 计算轨道大炮横移速度最终值
        /// </summary>
        /// <returns>The railgun transverse velocity final.</returns>
        /// <param name="RailgunTransverseVelocityBaseValue">Railgun transverse velocity base value.</param>
        /// <param name="RailgunTransverseVelocityAdd_ES">Railgun transverse velocity add es.</param>
        /// <param name="RailgunTransverseVelocityAdd_ED">Railgun transverse velocity add ed.</param>
        /// <param name="RailgunTransverseVelocityMulti_ES">Railgun transverse velocity multi es.</param>
        /// <param name="RailgunTransverseVelocityMulti_ED">Railgun transverse velocity multi ed.</param>
        /// <param name="RailgunTransverseVelocity_NS">Railgun transverse velocity ns.</param>
        /// <param name="RailgunTransverseVelocity_ND">Railgun transverse velocity nd.</param>
        public static float CalcRailgunTransverseVelocityFinal(float RailgunTransverseVelocityBaseValue, float RailgunTransverseVelocityAdd_ES, float RailgunTransverseVelocityAdd_ED, float RailgunTransverseVelocityMulti_ES, float RailgunTransverseVelocityMulti_ED, float RailgunTransverseVelocity_NS, float RailgunTransverseVelocity_ND)
        {
            return CalcCommonFormulaForMultiAndAdd(RailgunTransverseVelocityBaseValue, RailgunTransverseVelocityAdd_ES + RailgunTransverseVelocityAdd_ED, RailgunTransverseVelocityMulti_ES + RailgunTransverseVelocityMulti_ED, RailgunTransverseVelocity_NS * RailgunTransverseVelocity_ND, true);
        }

        /// <summary>
        /// 计算等离子炮横移速度最终值
        /// </summary>
        /// <returns>The plasma transverse velocity final.</returns>
        /// <param name="PlasmaTransverseVelocityBaseValue">Plasma transverse velocity base value.</param>
        /// <param name="PlasmaTransverseVelocityAdd_ES">Plasma transverse velocity add es.</param>
        /// <param name="PlasmaTransverseVelocityAdd_ED">Plasma transverse velocity add ed.</param>
        /// <param name="PlasmaTransverseVelocityMulti_ES">Plasma transverse velocity multi es.</param>
        /// <param name="PlasmaTransverseVelocityMulti_ED">Plasma transverse velocity multi ed.</param>
        /// <param name="PlasmaTransverseVelocity_NS">Plasma transverse velocity ns.</param>
        /// <param name="PlasmaTransverseVelocity_ND">Plasma transverse velocity nd.</param>
        public static float CalcPlasmaTransverseVelocityFinal(float PlasmaTransverseVelocityBaseValue, float PlasmaTransverseVelocityAdd_ES, float PlasmaTransverseVelocityAdd_ED, float PlasmaTransverseVelocityMulti_ES, float PlasmaTransverseVelocityMulti_ED, float PlasmaTransverseVelocity_NS, float PlasmaTransverseVelocity_ND)
        {
            return CalcCommonFormulaForMultiAndAdd(PlasmaTransverseVelocityBaseValue, PlasmaTransverseVelocityAdd_ES + PlasmaTransverseVelocityAdd_ED, PlasmaTransverseVelocityMulti_ES + PlasmaTransverseVelocityMulti_ED, PlasmaTransverseVelocity_NS * PlasmaTransverseVelocity_ND, true);
        }

        /// <summary>
        /// 计算导弹横移速度最终值
        /// </summary>
        /// <returns>The missile transverse velocity final.</returns>
        /// <param name="MissileTransverseVelocityBaseValue">Missile transverse velocity base value.</param>
        /// <param name="MissileTransverseVelocityAdd_ES">Missile transverse velocity add es.</param>
        /// <param name="MissileTransverseVelocityAdd_ED">Missile transverse velocity add ed.</param>
        /// <param name="MissileTransverseVelocityMulti_ES">Missile transverse velocity multi es.</param>
        /// <param name="MissileTransverseVelocityMulti_ED">Missile transverse velocity multi ed.</param>
        /// <param name="MissileTransverseVelocity_NS">Missile transverse velocity ns.</param>
        /// <param name="MissileTransverseVelocity_ND">Missile transverse velocity nd.</param>
        public static float CalcMissileTransverseVelocityFinal(float MissileTransverseVelocityBaseValue, float MissileTransverseVelocityAdd_ES, float MissileTransverseVelocityAdd_ED, float MissileTransverseVelocityMulti_ES, float MissileTransverseVelocityMulti_ED, float MissileTransverseVelocity_NS, float MissileTransverseVelocity_ND)
        {
            return CalcCommonFormulaForMultiAndAdd(MissileTransverseVelocityBaseValue, MissileTransverseVelocityAdd_ES + MissileTransverseVelocityAdd_ED, MissileTransverseVelocityMulti_ES + MissileTransverseVelocityMulti_ED, MissileTransverseVelocity_NS * MissileTransverseVelocity_ND, true);
        }

        /// <summary>
        /// 计算普通攻击（枪械）横移速度最终值
        /// </summary>
        /// <returns>The normal attack transverse velocity final.</returns>
        /// <param name="NormalAttackTransverseVelocityBaseValue">Normal attack transverse velocity base value.</param>
        /// <param name="NormalAttackTransverseVelocityAdd_ES">Normal attack transverse velocity add es.</param>
        /// <param name="NormalAttackTransverseVelocityAdd_ED">Normal attack transverse velocity add ed.</param>
        /// <param name="NormalAttackTransverseVelocityMulti_ES">Normal attack transverse velocity multi es.</param>
        /// <param name="NormalAttackTransverseVelocityMulti_ED">Normal attack transverse velocity multi ed.</param>
        /// <param name="NormalAttackTransverseVelocity_NS">Normal attack transverse velocity ns.</param>
        /// <param name="NormalAttackTransverseVelocity_ND">Normal attack transverse velocity nd.</param>
        public static float CalcNormalAttackTransverseVelocityFinal(float NormalAttackTransverseVelocityBaseValue, float NormalAttackTransverseVelocityAdd_ES, float NormalAttackTransverseVelocityAdd_ED, float NormalAttackTransverseVelocityMulti_ES, float NormalAttackTransverseVelocityMulti_ED, float NormalAttackTransverseVelocity_NS, float NormalAttackTransverseVelocity_ND)
        {
            return CalcCommonFormulaForMultiAndAdd(NormalAttackTransverseVelocityBaseValue, NormalAttackTransverseVelocityAdd_ES + NormalAttackTransverseVelocityAdd_ED, NormalAttackTransverseVelocityMulti_ES + NormalAttackTransverseVelocityMulti_ED, NormalAttackTransverseVelocity_NS * NormalAttackTransverseVelocity_ND, true);
        }


    }
}
