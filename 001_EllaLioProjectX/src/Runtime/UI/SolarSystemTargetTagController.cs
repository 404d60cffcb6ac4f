/*
 * Keeps one on-screen marker for a space object and swaps among four tag variants (normal, normal
 * with name, selected and locked), so that at most one is attached at a time. Each Update method
 * moves the marker and fetches the wanted variant by prefab key through the caller's alloc
 * callback, but only when none is held. It then re-applies style, notice and crime state, and
 * hands every other variant back through the free callback. When the target is hidden, the wanted
 * variant is freed too, leaving nothing attached. Release frees all four.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;
using System;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The caller owns the pool: objects come from allocTagItemFunc and return through
    /// freeTagItemFunc, and this controller only holds them between those calls.
    /// </summary>
    public class SolarSystemTargetTagController : PrefabControllerBase
    {
        /// <summary>
        /// After any Update call returns, at most one of these four fields is non-null. Each holds
        /// the component found on an allocated object.
        /// </summary>
        protected SolarSystemTargetNormalTagUIController m_normalTagCtrl;
        protected SolarSystemTargetNormalWithNameTagUIController m_normalWithNameTagCtrl;
        protected SolarSystemTargetLockedTagUIController m_lockedTagCtrl;
        protected SolarSystemTargetSelectedTagUIController m_selectedTagCtrl;
        /// <summary>
        /// This is written only through TargetName. It is read on each visible update of the
        /// selected, normal-with-name and locked variants, and the normal tag ignores it.
        /// </summary>
        protected string m_targetName;

        /// <summary>
        /// Shows a configured solar-system object with the selected variant. The shield and armor
        /// fractions are fixed at 1, so the bars read full.
        /// </summary>
        public void UpdateSelectedSolarSystemConfigObjectsState(
          Func<string, GameObject> allocTagItemFunc,
          Action<GameObject> freeTagItemFunc,
          bool isVisible,
          SpaceObjectType spcaObjectType,
          Vector3 pos,
          double distance,
          string targetCrimeState)
        {
            // The position is set before the visibility check, so even a hidden marker moves to
            // the latest spot.
            this.gameObject.transform.localPosition = pos;
            if (isVisible)
            {
                // A tag is allocated only when none is held, so repeated calls reuse the same
                // object instead of pulling from the pool again.
                if (m_selectedTagCtrl == null)
                {
                    GameObject obj = allocTagItemFunc("SelectedTargetTag");
                    this.AttachHudItem(obj);
                    this.m_selectedTagCtrl = obj.GetComponent<SolarSystemTargetSelectedTagUIController>();
                }
                // Scene objects count as buildings here, but in the normal config variant below
                // only stations and stargates do.
                this.m_selectedTagCtrl.SetBuildingCelestialHudIcon(spcaObjectType == SpaceObjectType.SpaceObjectType_SpaceStation || spcaObjectType == SpaceObjectType.SpaceObjectType_StarGate || spcaObjectType == SpaceObjectType.SpaceObjectType_Scene, "Nomal", false);
                // Config objects get no fake-building flag, empty subscript and colour states, and
                // no sprite.
                this.m_selectedTagCtrl.SetTargetIconStyle(spcaObjectType, false, string.Empty, string.Empty, null);
                this.m_selectedTagCtrl.SetProgressBarStateByObjType(spcaObjectType);
                this.m_selectedTagCtrl.UpdateTagInfo(distance, 1f, 1f);
                this.m_selectedTagCtrl.SetTargetNoticeType("None");
                this.m_selectedTagCtrl.SetTargetPvpFlagState(targetCrimeState);
                this.m_selectedTagCtrl.SetTargetName(this.m_targetName);
            }
            else if (m_selectedTagCtrl != null)
            {
                // When hidden, the object is returned and the field cleared, so the next visible
                // call allocates a fresh one.
                freeTagItemFunc.Invoke(this.m_selectedTagCtrl.gameObject);
                this.m_selectedTagCtrl = null;
            }
            // Freeing the other variants keeps only one tag attached. For example, a marker that
            // held a locked tag has it freed here when it switches to config-selected.
            if (m_normalTagCtrl != null)
            {
                freeTagItemFunc.Invoke(this.m_normalTagCtrl.gameObject);
                this.m_normalTagCtrl = null;
            }
            if (m_normalWithNameTagCtrl != null)
            {
                freeTagItemFunc.Invoke(this.m_normalWithNameTagCtrl.gameObject);
                this.m_normalWithNameTagCtrl = null;
            }
            // The negated comparison is a plain null test, and the early return skips the free
            // when no locked tag is held.
            if (!(m_lockedTagCtrl != null))
                return;
            freeTagItemFunc.Invoke(this.m_lockedTagCtrl.gameObject);
            this.m_lockedTagCtrl = null;
        }

        /// <summary>
        /// This is the normal-tag version for configured objects. No name, distance or bars are
        /// set, only icon, notice and crime state.
        /// </summary>
        public void UpdateSolarSystemConfigObjectsState(
          Func<string, GameObject> allocTagItemFunc,
          Action<GameObject> freeTagItemFunc,
          bool isVisible,
          SpaceObjectType spcaObjectType,
          Vector3 pos,
          double distance,
          string targetCrimeState)
        {
            this.gameObject.transform.localPosition = pos;
            if (isVisible)
            {
                if (m_normalTagCtrl == null)
                {
                    GameObject obj = allocTagItemFunc("NormalTargetTag");
                    this.AttachHudItem(obj);
                    this.m_normalTagCtrl = obj.GetComponent<SolarSystemTargetNormalTagUIController>();
                }
                this.m_normalTagCtrl.SetBuildingCelestialHudIcon(spcaObjectType == SpaceObjectType.SpaceObjectType_SpaceStation || spcaObjectType == SpaceObjectType.SpaceObjectType_StarGate, "Nomal", false);
                this.m_normalTagCtrl.SetTargetIconStyle(spcaObjectType, false, string.Empty, string.Empty, null);
                this.m_normalTagCtrl.SetTargetNoticeType("None");
                this.m_normalTagCtrl.SetTargetPvpFlagState(targetCrimeState);
            }
            else if (m_normalTagCtrl != null)
            {
                freeTagItemFunc.Invoke(this.m_normalTagCtrl.gameObject);
                this.m_normalTagCtrl = null;
            }
            if (m_normalWithNameTagCtrl != null)
            {
                freeTagItemFunc.Invoke(this.m_normalWithNameTagCtrl.gameObject);
                this.m_normalWithNameTagCtrl = null;
            }
            if (m_lockedTagCtrl != null)
            {
                freeTagItemFunc.Invoke(this.m_lockedTagCtrl.gameObject);
                this.m_lockedTagCtrl = null;
            }
            if (!(m_selectedTagCtrl != null))
                return;
            freeTagItemFunc.Invoke(this.m_selectedTagCtrl.gameObject);
            this.m_selectedTagCtrl = null;
        }

        /// <summary>
        /// This shows targets with the icon only. Distance is not taken, and the icon style comes
        /// from the caller's subscript state, colour state and sprite.
        /// </summary>
        public void UpdateNormalTargetTagState(
      Func<string, GameObject> allocTagItemFunc,
      Action<GameObject> freeTagItemFunc,
      Vector3 pos,
      SpaceObjectType objType,
      bool isFakeBuildingNpc,
      string HudSubscriptState,
      string HudColorState,
      string targetNoticeState,
      string targetCrimeState,
      bool isTargetVisible,
      Sprite sprite)
        {
            this.gameObject.transform.localPosition = pos;
            if (isTargetVisible)
            {
                if (m_normalTagCtrl == null)
                {
                    GameObject obj = allocTagItemFunc("NormalTargetTag");
                    this.AttachHudItem(obj);
                    this.m_normalTagCtrl = obj.GetComponent<SolarSystemTargetNormalTagUIController>();
                }
                this.m_normalTagCtrl.SetTargetIconStyle(objType, isFakeBuildingNpc, HudSubscriptState, HudColorState, sprite);
                this.m_normalTagCtrl.SetTargetNoticeType(targetNoticeState);
                this.m_normalTagCtrl.SetTargetPvpFlagState(targetCrimeState);
            }
            else if (m_normalTagCtrl != null)
            {
                freeTagItemFunc.Invoke(this.m_normalTagCtrl.gameObject);
                this.m_normalTagCtrl = null;
            }
            if (m_normalWithNameTagCtrl != null)
            {
                freeTagItemFunc.Invoke(this.m_normalWithNameTagCtrl.gameObject);
                this.m_normalWithNameTagCtrl = null;
            }
            if (m_lockedTagCtrl != null)
            {
                freeTagItemFunc.Invoke(this.m_lockedTagCtrl.gameObject);
                this.m_lockedTagCtrl = null;
            }
            if (!(m_selectedTagCtrl != null))
                return;
            freeTagItemFunc.Invoke(this.m_selectedTagCtrl.gameObject);
            this.m_selectedTagCtrl = null;
        }

        /// <summary>
        /// Like the normal tag, but it also pushes distance and the stored name. Here
        /// isTargetVisible comes after the style strings, unlike its place in
        /// UpdateNormalTargetTagState.
        /// </summary>
        public void UpdateNormalWithNameTagState(
      Func<string, GameObject> allocTagItemFunc,
      Action<GameObject> freeTagItemFunc,
      Vector3 pos,
      SpaceObjectType objType,
      bool isFakeBuildingNpc,
      string HudSubscriptState,
      string HudColorState,
      bool isTargetVisible,
      string targetNoticeState,
      string targetCrimeState,
      double dist,
      Sprite sprite)
        {
            this.gameObject.transform.localPosition = pos;
            if (isTargetVisible)
            {
                if (m_normalWithNameTagCtrl == null)
                {
                    GameObject obj = allocTagItemFunc("NormalWithNameTargetTag");
                    this.AttachHudItem(obj);
                    this.m_normalWithNameTagCtrl = obj.GetComponent<SolarSystemTargetNormalWithNameTagUIController>();
                }
                this.m_normalWithNameTagCtrl.SetTargetIconStyle(objType, isFakeBuildingNpc, HudSubscriptState, HudColorState, sprite);
                // Only distance is passed to this variant, with no shield or armor fractions.
                this.m_normalWithNameTagCtrl.UpdateTagInfo(dist);
                this.m_normalWithNameTagCtrl.SetTargetNoticeType(targetNoticeState);
                this.m_normalWithNameTagCtrl.SetTargetPvpFlagState(targetCrimeState);
                this.m_normalWithNameTagCtrl.SetTargetName(this.m_targetName);
            }
            else if (m_normalWithNameTagCtrl != null)
            {
                freeTagItemFunc.Invoke(this.m_normalWithNameTagCtrl.gameObject);
                this.m_normalWithNameTagCtrl = null;
            }
            if (m_normalTagCtrl != null)
            {
                freeTagItemFunc.Invoke(this.m_normalTagCtrl.gameObject);
                this.m_normalTagCtrl = null;
            }
            if (m_lockedTagCtrl != null)
            {
                freeTagItemFunc.Invoke(this.m_lockedTagCtrl.gameObject);
                this.m_lockedTagCtrl = null;
            }
            if (!(m_selectedTagCtrl != null))
                return;
            freeTagItemFunc.Invoke(this.m_selectedTagCtrl.gameObject);
            this.m_selectedTagCtrl = null;
        }

        /// <summary>
        /// Selected variant for live targets. The shield and armor fractions default to 1, so
        /// callers that omit them pass full values.
        /// </summary>
        public void UpdateSelectedTargetTagState(
      Func<string, GameObject> allocTagItemFunc,
      Action<GameObject> freeTagItemFunc,
      Vector3 pos,
      SpaceObjectType objType,
      bool isFakeBuildingNpc,
      string HudSubscriptState,
      string HudColorState,
      bool isTargetVisible,
      string targetNoticeState,
      string targetCrimeState,
      double dist,
      Sprite sprite,
      float shieldPerc = 1f,
      float armorPerc = 1f)
        {
            this.gameObject.transform.localPosition = pos;
            if (isTargetVisible)
            {
                if (m_selectedTagCtrl == null)
                {
                    GameObject obj = allocTagItemFunc("SelectedTargetTag");
                    this.AttachHudItem(obj);
                    this.m_selectedTagCtrl = obj.GetComponent<SolarSystemTargetSelectedTagUIController>();
                }
                this.m_selectedTagCtrl.SetTargetIconStyle(objType, isFakeBuildingNpc, HudSubscriptState, HudColorState, sprite);
                // The bar layout is chosen by object type before UpdateTagInfo fills in distance
                // and the two fractions.
                this.m_selectedTagCtrl.SetProgressBarStateByObjType(objType);
                this.m_selectedTagCtrl.UpdateTagInfo(dist, shieldPerc, armorPerc);
                this.m_selectedTagCtrl.SetTargetNoticeType(targetNoticeState);
                this.m_selectedTagCtrl.SetTargetPvpFlagState(targetCrimeState);
                this.m_selectedTagCtrl.SetTargetName(this.m_targetName);
            }
            else if (m_selectedTagCtrl != null)
            {
                freeTagItemFunc.Invoke(this.m_selectedTagCtrl.gameObject);
                this.m_selectedTagCtrl = null;
            }
            if (m_normalTagCtrl != null)
            {
                freeTagItemFunc.Invoke(this.m_normalTagCtrl.gameObject);
                this.m_normalTagCtrl = null;
            }
            if (m_normalWithNameTagCtrl != null)
            {
                freeTagItemFunc.Invoke(this.m_normalWithNameTagCtrl.gameObject);
                this.m_normalWithNameTagCtrl = null;
            }
            if (!(m_lockedTagCtrl != null))
                return;
            freeTagItemFunc.Invoke(this.m_lockedTagCtrl.gameObject);
            this.m_lockedTagCtrl = null;
        }

        /// <summary>
        /// This follows the same flow under the LockedTargetTag key. A target that moves from
        /// selected to locked releases its selected object at the end.
        /// </summary>
        public void UpdateLockedTargetTagState(
      Func<string, GameObject> allocTagItemFunc,
      Action<GameObject> freeTagItemFunc,
      Vector3 pos,
      SpaceObjectType objType,
      bool isFakeBuildingNpc,
      string HudSubscriptState,
      string HudColorState,
      bool isTargetVisible,
      string targetNoticeState,
      string targetCrimeState,
      double dist,
      Sprite sprite,
      float sheildPerc = 1f,
      float armorPerc = 1f)
        {
            this.gameObject.transform.localPosition = pos;
            if (isTargetVisible)
            {
                if (m_lockedTagCtrl == null)
                {
                    GameObject obj = allocTagItemFunc("LockedTargetTag");
                    this.AttachHudItem(obj);
                    this.m_lockedTagCtrl = obj.GetComponent<SolarSystemTargetLockedTagUIController>();
                }
                this.m_lockedTagCtrl.SetTargetIconStyle(objType, isFakeBuildingNpc, HudSubscriptState, HudColorState, sprite);
                this.m_lockedTagCtrl.SetProgressBarStateByObjType(objType);
                // sheildPerc is passed in the shield slot, matching shieldPerc in the selected
                // variant.
                this.m_lockedTagCtrl.UpdateTagInfo(dist, sheildPerc, armorPerc);
                this.m_lockedTagCtrl.SetTargetNoticeType(targetNoticeState);
                this.m_lockedTagCtrl.SetTargetPvpFlagState(targetCrimeState);
                this.m_lockedTagCtrl.SetTargetName(this.m_targetName);
            }
            else if (m_lockedTagCtrl != null)
            {
                freeTagItemFunc.Invoke(this.m_lockedTagCtrl.gameObject);
                this.m_lockedTagCtrl = null;
            }
            if (m_normalTagCtrl != null)
            {
                freeTagItemFunc.Invoke(this.m_normalTagCtrl.gameObject);
                this.m_normalTagCtrl = null;
            }
            if (m_normalWithNameTagCtrl != null)
            {
                freeTagItemFunc.Invoke(this.m_normalWithNameTagCtrl.gameObject);
                this.m_normalWithNameTagCtrl = null;
            }
            if (!(m_selectedTagCtrl != null))
                return;
            freeTagItemFunc.Invoke(this.m_selectedTagCtrl.gameObject);
            this.m_selectedTagCtrl = null;
        }

        /// <summary>
        /// Frees every held variant and nulls its field, so a later Update call allocates afresh.
        /// Fields already null are skipped, so a second call frees nothing.
        /// </summary>
        public void Release(Action<GameObject> freeTagItemFunc)
        {
            if (m_normalTagCtrl != null)
            {
                freeTagItemFunc.Invoke(this.m_normalTagCtrl.gameObject);
                this.m_normalTagCtrl = null;
            }
            if (m_normalWithNameTagCtrl != null)
            {
                freeTagItemFunc.Invoke(this.m_normalWithNameTagCtrl.gameObject);
                this.m_normalWithNameTagCtrl = null;
            }
            if (m_selectedTagCtrl != null)
            {
                freeTagItemFunc.Invoke(this.m_selectedTagCtrl.gameObject);
                this.m_selectedTagCtrl = null;
            }
            if (!(m_lockedTagCtrl != null))
                return;
            freeTagItemFunc.Invoke(this.m_lockedTagCtrl.gameObject);
            this.m_lockedTagCtrl = null;
        }

        /// <summary>
        /// With worldPositionStays false, the prefab's local position, rotation and scale are kept,
        /// so the tag sits relative to this marker rather than at its old world placement.
        /// </summary>
        private void AttachHudItem(GameObject obj)
        {
            obj.transform.SetParent(transform, false);
        }

        /// <summary>
        /// This property is set-only and does not redraw. The new name appears on the next visible
        /// update of a variant that shows a name.
        /// </summary>
        public string TargetName
        {
            set
            {
                this.m_targetName = value;
            }
        }
    }
}
