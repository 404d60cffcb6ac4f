/*
 * Shows a guild or alliance logo as a background sprite layered under a painting sprite, each
 * tinted with a colour. Callers pass logo ids or a resource path together with a dictionary of
 * already loaded resources. Ids are turned into resource paths, sprites are looked up in that
 * dictionary, and colours are applied only once both sprites were found. If either lookup fails,
 * the controller falls back to a default logo shown through the background image alone. The
 * sprites present at binding time are kept so ResetPreview can restore them.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildLogoController : UIControllerBase
    {
        public GameObject m_bgImage;

        [AutoBind("./SignBgImage")]
        public Image m_previewBgImage;
        [AutoBind("./SignImage01")]
        public Image m_previewPaintingImage;

        private Sprite m_defaultBg;
        private Sprite m_defaultPainting;

        /// <summary>
        /// Captures the bound images' initial sprites for ResetPreview. It replaces m_bgImage with
        /// the child named BGImage when one exists, otherwise keeping whatever was assigned.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            m_defaultBg = m_previewBgImage.sprite;
            m_defaultPainting = m_previewPaintingImage.sprite;

            Transform bg = transform.Find("BGImage");
            if (bg != null)
            {
                m_bgImage = bg.gameObject;
            }
        }

        /// <summary>
        /// Returns whether the key resolved to a sprite. On a miss the current sprite stays, so
        /// callers must check the result to avoid showing a stale image.
        /// </summary>
        public bool SetBgPreview(string resKey, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            var sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, resKey, false);
            if(sprite != null)
            {
                m_previewBgImage.sprite = sprite;
            }
            return sprite != null;
        }

        /// <summary>
        /// Disabling hides the painting and counts as success, which lets a single-image logo pass
        /// the both-sprites check in callers.
        /// </summary>
        public bool SetPaintingPreview(string resKey, Dictionary<string, UnityEngine.Object> dynamicResCacheDict, bool isEnable = true)
        {
            m_previewPaintingImage.gameObject.SetActive(isEnable);
            if (!isEnable) return true;

            var sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, resKey, false);
            if (sprite != null)
            {
                m_previewPaintingImage.sprite = sprite;
            }
            return sprite != null;
        }

        /// <summary>
        /// Colour is skipped while the image is hidden, so after SetFullPathLog the painting keeps
        /// its previous tint.
        /// </summary>
        public void SetBgColor(Color color)
        {
            if (m_previewBgImage.gameObject.activeSelf)
            {
                m_previewBgImage.color = color;
            }
        }

        public void SetPaintingColor(Color color)
        {
            if (m_previewPaintingImage.gameObject.activeSelf)
            {
                m_previewPaintingImage.color = color;
            }
        }

        /// <summary>
        /// Only sprites are restored; colours and the painting's visibility keep their current
        /// state.
        /// </summary>
        public void ResetPreview()
        {
            m_previewBgImage.sprite = m_defaultBg;
            m_previewPaintingImage.sprite = m_defaultPainting;
        }

        public void SetPreview(LogoHelper.LogoInfo logoInfo, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            SetPreview(logoInfo.BgId, logoInfo.PaintingId, logoInfo.BgColorId, logoInfo.PaintingColorId, dynamicResCacheDict, logoInfo.Type);
        }

        public void SetLogo(GuildLogoInfo logo, Dictionary<string, UnityEngine.Object> dynamicResCacheDict, bool showBg = true)
        {
            SetPreview(logo.GetBgId(), logo.GetPaintingId(), logo.GetBgColor(), logo.GetPaintingColor(), dynamicResCacheDict, LogoHelper.LogoUsageType.Guild, showBg);
        }

        public void SetLogo(AllianceLogoInfo logo, Dictionary<string, UnityEngine.Object> dynamicResCacheDict, bool showBg = true)
        {
            SetPreview(logo.GetBgId(), logo.GetPaintingId(), logo.GetBgColor(), logo.GetPaintingColor(), dynamicResCacheDict, LogoHelper.LogoUsageType.Alliance, showBg);
        }

        /// <summary>
        /// Because SetPaintingPreview is called with its default enable flag, this re-shows a
        /// painting hidden by an earlier full-path logo. Example: if the background is found but
        /// the painting is missing, bgFlag is true and paintingFlag is false, so the default logo
        /// replaces both and neither colour id is used.
        /// </summary>
        public void SetPreview(int bgId, int paitingId, int bgColorId, int paintingColorId, Dictionary<string, UnityEngine.Object> dynamicResCacheDict, LogoHelper.LogoUsageType type = LogoHelper.LogoUsageType.Guild, bool showBg = true)
        {
            if (m_bgImage != null)
            {
                UnityUtil.SetGameObjectActive(m_bgImage, showBg);
            }

            var bgRes = GuildUIHelper.GetLogoResPathById(bgId, LogoHelper.LogoPositionType.BG, type);
            var paintingRes = GuildUIHelper.GetLogoResPathById(paitingId, LogoHelper.LogoPositionType.Painting, type);

            var bgFlag = SetBgPreview(bgRes, dynamicResCacheDict);
            var paintingFlag = SetPaintingPreview(paintingRes, dynamicResCacheDict);

            if (!(bgFlag && paintingFlag))
            {
                SetDefaultLogo(dynamicResCacheDict);
                return;
            }

            SetBgColor(GuildUIHelper.GetLogoColorById(bgColorId, LogoHelper.LogoPositionType.BG));
            SetPaintingColor(GuildUIHelper.GetLogoColorById(paintingColorId, LogoHelper.LogoPositionType.Painting));
        }

        /// <summary>
        /// The given path is expanded to a full icon path under a fixed UI image folder before
        /// lookup.
        /// </summary>
        public void SetLogo(string logoPath, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            SetFullPathLog(CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/", logoPath), dynamicResCacheDict);
        }

        /// <summary>
        /// The painting layer is hidden and its success assumed, so the result depends only on the
        /// background lookup. Both colours are then set to white, though the painting tint is
        /// skipped because that image is now inactive.
        /// </summary>
        public void SetFullPathLog(string logoPath, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            var bgFlag = SetBgPreview(logoPath, dynamicResCacheDict);
            var paintingFlag = SetPaintingPreview(null, null, false);

            if (!(bgFlag && paintingFlag))
            {
                SetDefaultLogo(dynamicResCacheDict);
                return;
            }

            SetBgColor(Color.white);
            SetPaintingColor(Color.white);
        }

        private void SetDefaultLogo(Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            // The key and its sprite are checked first so a missing or unusable default only logs
            // an error and leaves the previous sprites in place.
            if (dynamicResCacheDict.ContainsKey(GuildUIHelper.DefaultLogoResPath) && SetBgPreview(GuildUIHelper.DefaultLogoResPath, dynamicResCacheDict))
            {
                // The default key was just confirmed to resolve, so this call succeeds and does
                // not loop back into SetDefaultLogo. It hides the painting and whitens the
                // background.
                SetFullPathLog(GuildUIHelper.DefaultLogoResPath, dynamicResCacheDict);
            }
            else
            {
                Debug.LogError("军团logo默认资源不存在！！！");
            }
        }
    }
}
