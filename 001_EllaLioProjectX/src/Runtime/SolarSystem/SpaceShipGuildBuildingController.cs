/*
 * Shows a guild building's status on a ship model through animator parameters and a
 * deploy-progress shader value. SetGuildBuildingInfo turns the building and battle status into at
 * most one animator parameter, switches off the one set before, and stores the state's start and
 * end time. Update then pushes a progress between 0 and 1 each frame into the ship material's
 * _DeployMode and into the display switcher. When Init(SpaceShipController) has given an owner
 * ship, animation and material changes go through it. Otherwise they go to the Animator and
 * material found under the object passed to Init(GameObject).
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.PlayerContext;
using System;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class SpaceShipGuildBuildingController : PrefabControllerBase
    {
        private SpaceShipController m_ownerShip;
        private GameObject m_shipObject;
        private Animator m_shipAnimator;
        private Material m_shipMaterial;

        private string m_currAnimatorParamName;
        private GuildBuildingStatus m_buildingStatus;
        private GuildBattleStatus m_buildingBattleStatus;
        /// <summary>
        /// MinValue marks an unset time until SetGuildBuildingInfo stores real ones.
        /// </summary>
        private DateTime m_currStateStartTime = DateTime.MinValue;
        private DateTime m_currStateEndTime = DateTime.MinValue;
        private float m_currStateLifeTime;

        /// <summary>
        /// These are animator parameter names. PlayShipAnimator sets the first three as bools and
        /// Declaration as an integer.
        /// </summary>
        private const string AnimatorStateUnableAttack = "Custom1";
        private const string AnimatorStateReinforcement = "Custom2";
        private const string AnimatorStateOffLine = "Custom3";
        private const string AnimatorStateDeclaration = "Custom4";
        /// <summary>
        /// If this is left unassigned, Init(GameObject) looks for the switcher on this same
        /// GameObject.
        /// </summary>
        public BuildingNodeDisplaySwitcher m_switcher;

        public void Init(SpaceShipController ownerShip)
        {
            m_ownerShip = ownerShip;   
        }

        public void Init(GameObject shipObject)
        {
            m_shipObject = shipObject;
            // Passing true also finds components on inactive children.
            m_shipAnimator = m_shipObject.GetComponentInChildren<Animator>(true);
            var meshRenderer = m_shipObject.GetComponentInChildren<MeshRenderer>(true);
            if (meshRenderer != null)
            {
                // This creates a material instance owned by this controller; OnDestroy destroys
                // it.
                m_shipMaterial = meshRenderer.material;
            }

            if (null == m_switcher)
            {
                m_switcher = GetComponent<BuildingNodeDisplaySwitcher>();
            }
        }

        public void SetGuildBuildingInfo(GuildBuildingStatus buildingStatus, GuildBattleStatus buildingBattleStatus,
            DateTime currStateStartTime, DateTime currStateEndTime)
        {
            string buildingAnimatorName;
            int buildingAnimatorParam;
            GetBuildingAnimatorInfoByBuildingInfo(buildingStatus, buildingBattleStatus, out buildingAnimatorName, out buildingAnimatorParam);
            
            // The previous parameter is set back to 0/false before the new one is set, so only one
            // state parameter stays on. For example, moving from Declaration to Offline sets
            // Custom4 to 0 and then Custom3 to true.
            if (!string.IsNullOrEmpty(m_currAnimatorParamName))
            {
                PlayShipAnimator(m_currAnimatorParamName, 0);
            }

            m_currStateStartTime = DateTime.MinValue;
            m_currStateEndTime = DateTime.MinValue;
            m_currAnimatorParamName = buildingAnimatorName;
            if (!string.IsNullOrEmpty(m_currAnimatorParamName))
            {
                PlayShipAnimator(m_currAnimatorParamName, buildingAnimatorParam);
            }
            
            m_buildingStatus = buildingStatus;
            m_buildingBattleStatus = buildingBattleStatus;
            m_currStateStartTime = currStateStartTime;
            m_currStateEndTime = currStateEndTime;
            // The state's length in seconds; a five-minute window gives 300. Update divides the
            // remaining time by it.
            m_currStateLifeTime = (float) (m_currStateEndTime - m_currStateStartTime).TotalSeconds;
        }

        private void OnDestroy()
        {
            if (m_shipMaterial != null)
            {
                Destroy(m_shipMaterial);
                m_shipMaterial = null;
            }
        }

        private void Update()
        {
            // Runs every frame. The NULL status and any status not listed leave the material and
            // switcher untouched.
            switch (m_buildingStatus)
            {
                case GuildBuildingStatus.Normal:
                    SetGuildBuildingDeployProcess(1.0f);

                    if (null != m_switcher)
                    {
                        m_switcher.SetProcess(1.0f);
                    }

                    break;
                case GuildBuildingStatus.Offline:
                    SetGuildBuildingDeployProcess(0.0f);

                    if (null != m_switcher)
                    {
                        m_switcher.SetProcess(0.0f);
                    }

                    break;
                case GuildBuildingStatus.Deploying:
                {
                    float giftProcess;
                    // Deploying progress is the elapsed fraction, 1 - remaining / lifetime. With a
                    // lifetime of 300 and 75 seconds left it is 0.75.
                    giftProcess = 1.0f - (float) (m_currStateEndTime -
                                                  ((ProjectXPlayerContext) GameManager.Instance.PlayerContext)
                                                  .GetCurrServerTime()).TotalSeconds / m_currStateLifeTime;
                    // Clamping covers server times before the start or after the end of the
                    // window.
                    giftProcess = giftProcess < 0 ? 0 : giftProcess;
                    giftProcess = giftProcess > 1 ? 1 : giftProcess;

                    SetGuildBuildingDeployProcess(giftProcess);

                    if (null != m_switcher)
                    {
                        m_switcher.SetProcess(giftProcess);
                    }
                }
                    break;
                case GuildBuildingStatus.Recycling:
                {
                    float giftProcess;
                    // Recycling uses remaining / lifetime instead, so progress falls to 0 as the
                    // end time approaches. With 75 of 300 seconds left it is 0.25.
                    giftProcess = (float) (m_currStateEndTime - ((ProjectXPlayerContext) GameManager.Instance.PlayerContext)
                                               .GetCurrServerTime()).TotalSeconds / m_currStateLifeTime;
                    giftProcess = giftProcess < 0 ? 0 : giftProcess;
                    giftProcess = giftProcess > 1 ? 1 : giftProcess;

                    SetGuildBuildingDeployProcess(giftProcess);

                    if (null != m_switcher)
                    {
                        m_switcher.SetProcess(giftProcess);
                    }
                }
                    break;
                default:
                    break;
            }
        }

        private void GetBuildingAnimatorInfoByBuildingInfo(GuildBuildingStatus buildingState,
            GuildBattleStatus buildingBattleState, out string buildingAnimatorName, out int buildingAnimatorParam)
        {
            buildingAnimatorName = string.Empty;
            buildingAnimatorParam = 0;

            // NULL and Recycling set no parameter. Deploying has no branch either, so it also
            // keeps the empty defaults.
            if (buildingState == GuildBuildingStatus.NULL ||
                buildingState == GuildBuildingStatus.Recycling)
            {
                buildingAnimatorName = string.Empty;
                buildingAnimatorParam = 0;
            }
            else if (buildingState == GuildBuildingStatus.Normal)
            {
                if (buildingBattleState == GuildBattleStatus.NotOccupy)
                {
                    buildingAnimatorName = AnimatorStateUnableAttack;
                    buildingAnimatorParam = 1;
                }
                else if (buildingBattleState == GuildBattleStatus.Declaration)
                {
                    buildingAnimatorName = AnimatorStateDeclaration;
                    buildingAnimatorParam = 1;
                }
                else if (buildingBattleState == GuildBattleStatus.Reinforcement)
                {
                    buildingAnimatorName = AnimatorStateReinforcement;
                    buildingAnimatorParam = 1;
                }
                else
                {
                    // A Normal building with any other battle status sets no parameter.
                    buildingAnimatorName = string.Empty;
                    buildingAnimatorParam = 0;
                }
            }
            else if (buildingState == GuildBuildingStatus.Offline)
            {
                buildingAnimatorName = AnimatorStateOffLine;
                buildingAnimatorParam = 1;
            }
        }

        private void PlayShipAnimator(string animatorParamName, int animatorParamValue)
        {
            // The owner ship takes priority over a locally found Animator. Names that match no
            // constant, including the empty string, do nothing.
            if (m_ownerShip != null)
            {
                if (animatorParamName == AnimatorStateUnableAttack ||
                    animatorParamName == AnimatorStateReinforcement ||
                    animatorParamName == AnimatorStateOffLine)
                {
                    // For the bool parameters, a value of 1 means true and anything else means
                    // false. Declaration receives the integer unchanged.
                    m_ownerShip.StartPlayShipAnimation(animatorParamName, animatorParamValue == 1, false);
                }
                else if (animatorParamName == AnimatorStateDeclaration)
                {
                    m_ownerShip.StartPlayShipAnimation(animatorParamName, animatorParamValue, false);
                }
            }
            else if (m_shipAnimator != null)
            {
                if (animatorParamName == AnimatorStateUnableAttack ||
                    animatorParamName == AnimatorStateReinforcement ||
                    animatorParamName == AnimatorStateOffLine)
                {
                    m_shipAnimator.SetBool(animatorParamName, animatorParamValue == 1);
                }
                else if (animatorParamName == AnimatorStateDeclaration)
                {
                    m_shipAnimator.SetInteger(animatorParamName, animatorParamValue);
                }
            }
        }

        private void SetGuildBuildingDeployProcess(float process)
        {
            if (m_ownerShip != null)
            {
                // On the owner path, the body material and switcher come from the ship's LOD
                // controller. Update also calls m_switcher, so both switchers can receive the same
                // progress.
                var shipBodyMaterial = m_ownerShip.GetSpaceShipLODController().GetShipBodyMaterial();
                if (shipBodyMaterial != null)
                {
                    shipBodyMaterial.SetFloat("_DeployMode", process);
                }

                var switcher = m_ownerShip.GetSpaceShipLODController().GetSwitcher();
                if (null != switcher)
                {
                    switcher.SetProcess(process);
                }
            }
            else if (m_shipMaterial != null)
            {
                m_shipMaterial.SetFloat("_DeployMode", process);
            }
        }
    }
}
