/*
 * Runs the player ship's side of an interaction with another ship in space and charges its costs
 * to the player ship's armor, energy and shield. CheckCondForInteractionStart refuses while a
 * target id is set, resolves the target through the space context and lets the target's
 * interaction component judge it. It then checks that the template's one-time costs are
 * affordable. InitInteractionWithTemplate stores the template and applies its one-time effects,
 * TickInteractionProcess applies its continuous effects per tick, and GetInteractionInfluenceInfo
 * reports which stats those continuous effects touch.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [System.Serializable]
    public class LogicBlockShipCompInteractionMakerBase
    {
        /// <summary>
        /// Holds null when the ship given to Initialize is not an ILBInSpacePlayerShip, because
        /// Initialize converts it with as.
        /// </summary>
        protected ILBInSpacePlayerShip m_ownerShip;

        /// <summary>
        /// Zero means no interaction is in progress, and CheckCondForInteractionStart treats any
        /// nonzero value as busy.
        /// </summary>
        protected uint m_interactionTargetId;
        /// <summary>
        /// Template of the current interaction. InitInteractionWithTemplate sets it and
        /// ClearInteractionTemplate clears it, while TickInteractionProcess and
        /// GetInteractionInfluenceInfo read it.
        /// </summary>
        protected EllaLio.ConfigData.ConfigDataNpcInteractionTemplate m_interactionTemplateConfInfo;

        public LogicBlockShipCompInteractionMakerBase()
        {
        }

        public virtual bool Initialize(ILBInSpaceShip ownerShip)
        {
            m_ownerShip = ownerShip as ILBInSpacePlayerShip;
            return true;
        }

        public virtual bool PostInitialize()
        {
            return true;
        }

        public virtual void Tick(uint currTime)
        {
        }


        /// <summary>
        /// Setting 0 marks the ship as idle again for CheckCondForInteractionStart.
        /// </summary>
        public void SetInteractionTargetId(uint targetId)
        {
            m_interactionTargetId = targetId;
        }

        public uint GetInteractionTargetId()
        {
            return m_interactionTargetId;
        }

        /// <summary>
        /// A null target covers both a missing object and a non-ship object, since the caller
        /// converts with as. The target's own check covers interaction type, the fight flag and
        /// distance to this ship, and its error code is passed through unchanged.
        /// </summary>
        protected virtual bool IsInteractionAvailable(ILBInSpaceShip target, out int errCode)
        {
            if (target == null || target.IsWaitForRemove())
            {
                errCode = -(int)ErrorCodes.TargetObjNotExistInCurrSpace;
                return false;
            }

            if (!target.GetLBInteraction().IsInteractionAvailable(m_ownerShip, out errCode))
            {
                return false;
            }

            errCode = 0;
            return true;
        }

        public bool CheckCondForInteractionStart(uint npcObjId, out int errCode)
        {
            // While busy, the answer depends on the requested id. For example, if the ship is
            // interacting with 7, a request for 9 gives InvalidTargetObjId and a request for 7
            // gives AlreadyInInteraction.
            if (m_interactionTargetId != 0)
            {
                if (m_interactionTargetId != npcObjId)
                {
                    errCode = -(int)ErrorCodes.InteractionFailBecauseOfInvalidTargetObjId;
                    return false;
                }

                errCode = -(int)ErrorCodes.InteractionFailBecauseOfAlreadyInInteraction;
                return false;
            }

            var target = m_ownerShip.GetSpaceCtx().GetSpaceTargetById(npcObjId);
            // A target that is not an ILBInSpaceShip becomes null here and is reported as
            // TargetObjNotExistInCurrSpace.
            var targetShip = target as ILBInSpaceShip;
            if (!IsInteractionAvailable(targetShip, out errCode))
            {
                return false;
            }

            // targetShip is non-null at this point because IsInteractionAvailable rejects null. A
            // null template passes as having no costs.
            if (!CheckInteractionOnceEffect(targetShip.GetLBInteraction().GetInteractionTemplate(), out errCode))
            {
                return false;
            }

            // errCode is already 0 from the cost check. This method only checks: it neither sets
            // the target id nor applies any effect.
            return true;
        }

        /// <summary>
        /// Applies the one-time effects immediately without checking their costs again, so
        /// CheckCondForInteractionStart is expected to have passed first. A null template is stored
        /// as-is and applies nothing.
        /// </summary>
        protected virtual void InitInteractionWithTemplate(ConfigDataNpcInteractionTemplate template)
        {
            m_interactionTemplateConfInfo = template;
            if (template != null)
            {
                ApplyInteractionOnceEffect(template);
            }
        }

        protected virtual void ClearInteractionTemplate()
        {
            m_interactionTemplateConfInfo = null;
        }

        /// <summary>
        /// Only negative amounts are checked, since a positive one cannot push a stat below zero.
        /// Percent types scale the stat's maximum by the parameter. For example, armor 30, max 200
        /// and parameter -0.2 gives 30 + 200 * -0.2 = -10, which fails. Reaching exactly 0 passes.
        /// </summary>
        protected bool CheckInteractionOnceEffect(ConfigDataNpcInteractionTemplate template, out int errCode)
        {
            errCode = 0;
            if (null != template)
            {
                // Each entry is compared with the current value on its own, without the other
                // entries' amounts. The loop does not stop on a failure, so a later failing entry
                // replaces an earlier error code. Effect types not listed in the switch are
                // ignored.
                foreach (var pair in template.OnceEffectInfo)
                {
                    if (pair.effectParam < 0)
                    {
                        switch (pair.effectType)
                        {
                            case NpcInteractionOnceEffectType.NpcInteractionOnceEffectType_ArmorChange:
                                {
                                    float curr = m_ownerShip.GetLBBasicCtx().GetCurrArmor();
                                    if (curr + pair.effectParam < 0)
                                    {
                                        errCode = -(int) ErrorCodes.InteractionLostBecauseOfArmorNotEnough;
                                    }

                                    break;
                                }
                            case NpcInteractionOnceEffectType.NpcInteractionOnceEffectType_ArmorChangePercent:
                                {
                                    float curr = m_ownerShip.GetLBBasicCtx().GetCurrArmor();
                                    float max = m_ownerShip.GetLBBasicCtx().GetArmorMax();
                                    if (curr + max * pair.effectParam < 0)
                                    {
                                        errCode = -(int) ErrorCodes.InteractionLostBecauseOfArmorNotEnough;
                                    }

                                    break;
                                }
                            case NpcInteractionOnceEffectType.NpcInteractionOnceEffectType_EnergyChange:
                                {
                                    float curr = m_ownerShip.GetLBBasicCtx().GetCurrEnergy();
                                    if (curr + pair.effectParam < 0)
                                    {
                                        errCode = -(int) ErrorCodes.InteractionLostBecauseOfEnergyNotEnough;
                                    }

                                    break;
                                }
                            case NpcInteractionOnceEffectType.NpcInteractionOnceEffectType_EnergyChangePercent:
                                {
                                    float curr = m_ownerShip.GetLBBasicCtx().GetCurrEnergy();
                                    float max = m_ownerShip.GetLBBasicCtx().GetEnergyMax();
                                    if (curr + max * pair.effectParam < 0)
                                    {
                                        errCode = -(int) ErrorCodes.InteractionLostBecauseOfEnergyNotEnough;
                                    }

                                    break;
                                }
                            case NpcInteractionOnceEffectType.NpcInteractionOnceEffectType_ShieldChange:
                                {
                                    float curr = m_ownerShip.GetLBBasicCtx().GetCurrShield();
                                    if (curr + pair.effectParam < 0)
                                    {
                                        errCode = -(int) ErrorCodes.InteractionLostBecauseOfShieldNotEnough;
                                    }

                                    break;
                                }
                            case NpcInteractionOnceEffectType.NpcInteractionOnceEffectType_ShieldChangePercent:
                                {
                                    float curr = m_ownerShip.GetLBBasicCtx().GetCurrShield();
                                    float max = m_ownerShip.GetLBBasicCtx().GetShieldMax();
                                    if (curr + max * pair.effectParam < 0)
                                    {
                                        errCode = -(int) ErrorCodes.InteractionLostBecauseOfShieldNotEnough;
                                    }

                                    break;
                                }
                        }
                    }
                }
            }

            return errCode == 0;
        }

        /// <summary>
        /// Applies every entry in order, positive or negative, so each entry reads the value the
        /// previous one left. Armor and shield are written as the current value plus the amount.
        /// Energy goes through ChangeCurrEnergy with only the amount, or for the percent type the
        /// maximum times the parameter.
        /// </summary>
        void ApplyInteractionOnceEffect(ConfigDataNpcInteractionTemplate template)
        {
            foreach (var pair in template.OnceEffectInfo)
            {
                switch (pair.effectType)
                {
                    case NpcInteractionOnceEffectType.NpcInteractionOnceEffectType_ArmorChange:
                        {
                            float curr = m_ownerShip.GetLBBasicCtx().GetCurrArmor();
                            m_ownerShip.GetLBBasicCtx().SetCurrArmor(curr + pair.effectParam);
                            break;
                        }
                    case NpcInteractionOnceEffectType.NpcInteractionOnceEffectType_ArmorChangePercent:
                        {
                            float curr = m_ownerShip.GetLBBasicCtx().GetCurrArmor();
                            float max = m_ownerShip.GetLBBasicCtx().GetArmorMax();
                            m_ownerShip.GetLBBasicCtx().SetCurrArmor(curr + max * pair.effectParam);
                            break;
                        }
                    case NpcInteractionOnceEffectType.NpcInteractionOnceEffectType_EnergyChange:
                        {
                            m_ownerShip.GetLBBasicCtx().ChangeCurrEnergy(pair.effectParam);
                            break;
                        }
                    case NpcInteractionOnceEffectType.NpcInteractionOnceEffectType_EnergyChangePercent:
                        {
                            float max = m_ownerShip.GetLBBasicCtx().GetEnergyMax();
                            m_ownerShip.GetLBBasicCtx().ChangeCurrEnergy(max * pair.effectParam);
                            break;
                        }
                    case NpcInteractionOnceEffectType.NpcInteractionOnceEffectType_ShieldChange:
                        {
                            float curr = m_ownerShip.GetLBBasicCtx().GetCurrShield();
                            m_ownerShip.GetLBBasicCtx().SetCurrShield(curr + pair.effectParam);
                            break;
                        }
                    case NpcInteractionOnceEffectType.NpcInteractionOnceEffectType_ShieldChangePercent:
                        {
                            float curr = m_ownerShip.GetLBBasicCtx().GetCurrShield();
                            float max = m_ownerShip.GetLBBasicCtx().GetShieldMax();
                            m_ownerShip.GetLBBasicCtx().SetCurrShield(curr + max * pair.effectParam);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Continuous parameters are per-second rates and deltaTime is in milliseconds. For
        /// example, a parameter of -5 over 200 ms gives -5 * 200 / 1000 = -1. For percent types
        /// that delta is further multiplied by the stat's maximum, so -0.01 with max 1000 over 500
        /// ms changes the stat by -5.
        /// </summary>
        protected virtual bool TickInteractionProcess(uint deltaTime, out int errCode)
        {
            errCode = 0;

            // With no template or no continuous effects, nothing changes and the tick counts as
            // successful.
            if (null == m_interactionTemplateConfInfo ||
                m_interactionTemplateConfInfo.ContinuousEffectInfo.Count == 0)
            {
                return true;
            }

            foreach (var pair in m_interactionTemplateConfInfo.ContinuousEffectInfo)
            {
                float delta = pair.effectParam * deltaTime / 1000;
                switch (pair.effectType)
                {
                    case NpcInteractionContinuousEffectType.NpcInteractionContinuousEffectType_ArmorChangeContinually:
                        {
                            float curr = m_ownerShip.GetLBBasicCtx().GetCurrArmor();
                            // Armor and shield that would drop below zero are set to 0 and the
                            // entry reports its error. The loop still goes on to the remaining
                            // entries.
                            if (curr + delta < 0)
                            {
                                errCode = -(int) ErrorCodes.InteractionLostBecauseOfArmorNotEnough;
                                m_ownerShip.GetLBBasicCtx().SetCurrArmor(0);
                            }
                            else
                            {
                                m_ownerShip.GetLBBasicCtx().SetCurrArmor(curr + delta);
                            }

                            break;
                        }
                    case NpcInteractionContinuousEffectType.NpcInteractionContinuousEffectType_ArmorChangePercentContinually:
                        {
                            float curr = m_ownerShip.GetLBBasicCtx().GetCurrArmor();
                            float max = m_ownerShip.GetLBBasicCtx().GetArmorMax();
                            if (curr + max * delta < 0)
                            {
                                errCode = -(int) ErrorCodes.InteractionLostBecauseOfArmorNotEnough;
                                m_ownerShip.GetLBBasicCtx().SetCurrArmor(0);
                            }
                            else
                            {
                                m_ownerShip.GetLBBasicCtx().SetCurrArmor(curr + max * delta);
                            }

                            break;
                        }
                    case NpcInteractionContinuousEffectType.NpcInteractionContinuousEffectType_EnergyChangeContinually:
                        {
                            float curr = m_ownerShip.GetLBBasicCtx().GetCurrEnergy();
                            // Unlike armor and shield, energy still receives the full change after
                            // the error is recorded, because ChangeCurrEnergy runs on both paths.
                            if (curr + delta < 0)
                            {
                                errCode = -(int) ErrorCodes.InteractionLostBecauseOfEnergyNotEnough;
                            }

                            m_ownerShip.GetLBBasicCtx().ChangeCurrEnergy(delta);
                            break;
                        }
                    case NpcInteractionContinuousEffectType.NpcInteractionContinuousEffectType_EnergyChangePercentContinually:
                        {
                            float curr = m_ownerShip.GetLBBasicCtx().GetCurrEnergy();
                            float max = m_ownerShip.GetLBBasicCtx().GetEnergyMax();
                            if (curr + max * delta < 0)
                            {
                                errCode = -(int) ErrorCodes.InteractionLostBecauseOfEnergyNotEnough;
                            }

                            m_ownerShip.GetLBBasicCtx().ChangeCurrEnergy(max * delta);
                            break;
                        }
                    case NpcInteractionContinuousEffectType.NpcInteractionContinuousEffectType_ShieldChangeContinually:
                        {
                            float curr = m_ownerShip.GetLBBasicCtx().GetCurrShield();
                            if (curr + delta < 0)
                            {
                                errCode = -(int) ErrorCodes.InteractionLostBecauseOfShieldNotEnough;
                                m_ownerShip.GetLBBasicCtx().SetCurrShield(0);
                            }
                            else
                            {
                                m_ownerShip.GetLBBasicCtx().SetCurrShield(curr + delta);
                            }

                            break;
                        }
                    case NpcInteractionContinuousEffectType.NpcInteractionContinuousEffectType_ShieldChangePercentContinually:
                        {
                            float curr = m_ownerShip.GetLBBasicCtx().GetCurrShield();
                            float max = m_ownerShip.GetLBBasicCtx().GetShieldMax();
                            if (curr + max * delta < 0)
                            {
                                errCode = -(int) ErrorCodes.InteractionLostBecauseOfShieldNotEnough;
                                m_ownerShip.GetLBBasicCtx().SetCurrShield(0);
                            }
                            else
                            {
                                m_ownerShip.GetLBBasicCtx().SetCurrShield(curr + max * delta);
                            }

                            break;
                        }
                }
            }

            // True only when no entry in this tick recorded an error. When several fail, errCode
            // holds the last one.
            return errCode == 0;
        }

        /// <summary>
        /// Looks only at continuous effects, not one-time effects. Absolute and percent types of a
        /// stat set the same flag, and a null template leaves all three flags false.
        /// </summary>
        protected void GetInteractionInfluenceInfo(out bool isShieldAffected, out bool isArmorAffected,
            out bool isEnergyAffected)
        {
            isShieldAffected = isArmorAffected = isEnergyAffected = false;
            if (null == m_interactionTemplateConfInfo)
            {
                return;
            }

            foreach (var pair in m_interactionTemplateConfInfo.ContinuousEffectInfo)
            {
                switch (pair.effectType)
                {
                    case NpcInteractionContinuousEffectType.NpcInteractionContinuousEffectType_ArmorChangeContinually:
                    case
                        NpcInteractionContinuousEffectType.NpcInteractionContinuousEffectType_ArmorChangePercentContinually
                        :
                        isArmorAffected = true;
                        break;
                    case
                        NpcInteractionContinuousEffectType.NpcInteractionContinuousEffectType_EnergyChangeContinually:
                    case
                        NpcInteractionContinuousEffectType.NpcInteractionContinuousEffectType_EnergyChangePercentContinually
                        :
                        isEnergyAffected = true;
                        break;
                    case
                        NpcInteractionContinuousEffectType.NpcInteractionContinuousEffectType_ShieldChangeContinually:
                    case
                        NpcInteractionContinuousEffectType.NpcInteractionContinuousEffectType_ShieldChangePercentContinually
                        :
                        isShieldAffected = true;
                        break;
                }
            }
        }
    }
}
