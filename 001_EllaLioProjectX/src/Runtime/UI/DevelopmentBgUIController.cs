/*
 * Drives the development background scene: maps each BackGroundStateType value to an animator
 * trigger and sets the preview and result item sprites. Sprites are looked up by resource path in
 * the caller's resDict. UpdateResultInfo builds three paths from one item: the icon from its item
 * type and config id, the corner mark from the rank of its config info, and the background from
 * its sub-rank.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TouchScript.Gestures;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class DevelopmentBgUIController : UIControllerBase
    {
        /// <summary>
        /// These names are passed to Animator.SetTrigger, so they must match parameter names in the
        /// animator controller on AnimControl.
        /// </summary>
        private const string TriggerIdle = "Conversion_Idle";
        private const string TriggerProcess = "Conversion_Ready";
        private const string TriggerReady = "Conversion_ReadyDone";
        private const string TriggerTransformation = "Conversion_Activate";

        [AutoBind("./AnimControl/Canvas/Image_BaseMap", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_resultItemBgImage;

        [AutoBind("./AnimControl", AutoBindAttribute.InitState.NotInit, false)]
        public UIAnimationEventHandler m_animationHandler;

        [AutoBind("./ManipulationGesture", AutoBindAttribute.InitState.NotInit, false)]
        public TapGesture m_tapGesture;

        [AutoBind("./Camera", AutoBindAttribute.InitState.NotInit, false)]
        public Camera m_camera;

        [AutoBind("./AnimControl/Canvas/Image_CornerMark ", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_resultItemCornerMarkImage;

        [AutoBind("./AnimControl/Canvas/Image_Object", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_resultItemImage;

        [AutoBind("./AnimControl/Canvas/Image_PreView", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_previewImage;

        /// <summary>
        /// This binds the same node as m_animationHandler, and this Animator receives the state
        /// triggers.
        /// </summary>
        [AutoBind("./AnimControl", AutoBindAttribute.InitState.NotInit, false)]
        public Animator m_animator;

        /// <summary>
        /// Sets one trigger per call. Each of the four listed states has its own trigger, and any
        /// other value changes nothing. A set trigger stays on until the animator consumes it, so
        /// the animator controller decides which transition fires.
        /// </summary>
        public void UpdateAnimationState(DevelopmentBgUITask.BackGroundStateType type)
        {
            switch (type)
            {
                case DevelopmentBgUITask.BackGroundStateType.Idle:
                    {
                        m_animator.SetTrigger(TriggerIdle);
                        break;
                    }
                case DevelopmentBgUITask.BackGroundStateType.Process:
                    {
                        m_animator.SetTrigger(TriggerProcess);
                        break;
                    }
                case DevelopmentBgUITask.BackGroundStateType.Ready:
                    {
                        m_animator.SetTrigger(TriggerReady);
                        break;
                    }
                case DevelopmentBgUITask.BackGroundStateType.Transforamtion:
                    {
                        m_animator.SetTrigger(TriggerTransformation);
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Only the preview image changes here; the result item images are set by UpdateResultInfo.
        /// </summary>
        public void UpdatePreivewIcon(string previewIconPath, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_previewImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, previewIconPath, true);
        }

        public void UpdateResultInfo(FakeLBStoreItem resultItemInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            // UI展示Item图片
            string itemIconPath = Common.Client.ClientStoreItemBaseHelper.GetItemIconResFullPath(
                resultItemInfo.GetItemType(), resultItemInfo.GetConfgId()
            );
            m_resultItemImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, itemIconPath, true);

            // UI展示Item角标
            ConfigData.RankType rankType = Common.Client.ClientStoreItemBaseHelper.GetItemRankLevel(resultItemInfo.GetConfigInfo<object>());
            // The rank is read from the item's config info, while the sub-rank below is read from
            // the item itself. This uses GetItemRankLevelResFullPath rather than the WithoutShadow
            // variant used by DevelopmentApplicationNodeUIController.
            string rankIconResPath = Common.Client.ClientStoreItemBaseHelper.GetItemRankLevelResFullPath( rankType);           
            m_resultItemCornerMarkImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, rankIconResPath, true);

            // UI展示Item背景
            ConfigData.SubRankType subRankType = Common.Client.ClientStoreItemBaseHelper.GetItemSubRankLevel(resultItemInfo);
            string strResultItemBgImagePath = Common.Client.ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPath(subRankType);
            m_resultItemBgImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, strResultItemBgImagePath, true);
        }

    }
}
