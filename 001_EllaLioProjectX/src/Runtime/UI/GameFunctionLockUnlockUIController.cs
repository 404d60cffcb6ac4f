/*
 * Shows lock and unlock overlays over UI elements, cloned from a circle template and a rect
 * template and tracked by a caller-chosen name. SetLockEffectStateByName reuses the overlay
 * registered under that name, or else takes one from the matching unused pool or clones the
 * template. It then places the overlay, sets its function type and switches its
 * CommonUIStateController to Lock or Unlock, calling onEnd when that finishes. Clear hides every
 * registered overlay and pools it by object name for later reuse.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine.UI;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GameFunctionLockUnlockUIController : UIControllerBase
    {
        [AutoBind("./CircleEffectUIRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_circleEffectUIObj;

        [AutoBind("./RectEffectUIRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_rectEffectUIObj;

        /// <summary>
        /// Hidden overlays waiting for reuse are taken from the front and returned at the back.
        /// </summary>
        private LinkedList<GameObject> m_unusedCircleEffectUIObjList = new LinkedList<GameObject>();
        private LinkedList<GameObject> m_unusedRectEffectUIObjList = new LinkedList<GameObject>();

        /// <summary>
        /// Maps each caller name to its active overlay; a name keeps the same overlay until Clear,
        /// whatever effect type later calls ask for.
        /// </summary>
        private Dictionary<string, GameObject> m_lockEffectObjDict = new Dictionary<string, GameObject>();

        private Camera m_canvasCamera;

        #region Awake function init

        private void Awake()
        {
            // The templates are hidden so only their clones appear; clones are activated
            // explicitly when first used.
            m_circleEffectUIObj.SetActive(false);
            m_rectEffectUIObj.SetActive(false);

            // GetComponentInParent also checks this object, so the camera may sit here or on any
            // ancestor; the placement code converts every position through it.
            m_canvasCamera = GetComponentInParent<Camera>();
        }

        #endregion

        #region Interface function

        public void SetLockEffectStateByName(GameFunctionLockEffectType effectType , string name,
            RectTransform showAreaTransform, 
            RectTransform clickAreaTransform,
            bool isLocked,SystemFuncType funcType,
            Action onEnd = null)
        {
            GameObject lockEffectObj = null;
            bool notNeedPlayAni = false;
            // A new entry, pooled or cloned, gets notNeedPlayAni true, while a repeat call for a
            // registered name passes false to the state controller.
            if (!m_lockEffectObjDict.TryGetValue(name, out lockEffectObj))
            {
                lockEffectObj = GetUnusedEffectUIObjByType(effectType);
                if (lockEffectObj == null)
                {
                    var prefab = GetSourceEffectUIObjByType(effectType);
                    if (prefab == null)
                    {
                        Debug.LogError(string.Format("GameFunctionLockUnlockUIController.SetLockEffectStateByName failed, effectType == {0} not valid",effectType.ToString()));
                        // No overlay plays, so the caller's chain goes on as after a finished state.
                        if (onEnd != null)
                            onEnd();
                        return;
                    }
                    // SetParent with one argument keeps the world position, but
                    // SetLockEffectUITransform below overwrites position, size and scale anyway.
                    lockEffectObj = GameObject.Instantiate(prefab);
                    lockEffectObj.transform.SetParent(this.transform);
                    // The name records the type, and Clear relies on it to return the object to
                    // the right pool.
                    lockEffectObj.name = GetEffectUIObjNameByType(effectType);
                    var buttonUIComponent = lockEffectObj.GetComponent<GameFunctionLockAndUnlockButtonUIController>();
                    if (buttonUIComponent != null)
                    {
                        // Init adds the click listener, so it runs only here, when the object is
                        // cloned, and not when it is taken back from a pool.
                        buttonUIComponent.Init();
                    }
                }
                lockEffectObj.SetActive(true);
                m_lockEffectObjDict.Add(name, lockEffectObj);
                notNeedPlayAni = true;
            }
            else
            {
                notNeedPlayAni = false;
            }

            // Placement runs on every call, so a moved or resized target is followed when the
            // state is set again.
            this.SetLockEffectUITransform(lockEffectObj, showAreaTransform, clickAreaTransform);

            var uiState = lockEffectObj.GetComponent<CommonUIStateController>();
            var target = isLocked ? "Lock" : "Unlock";
            var buttonUiControl = lockEffectObj.GetComponent <GameFunctionLockAndUnlockButtonUIController>();
            if(buttonUiControl!=null)
            {
                // This is set on each call, so the click tip uses the latest funcType even for a
                // reused overlay.
                buttonUiControl.m_systemFunType = funcType;
            }
            // onEnd is called from the state controller's completion callback, and its result
            // argument is ignored.
            uiState.SetToUIStateExtra(target, false, notNeedPlayAni, (res) =>
              {
                  if (onEnd != null)
                      onEnd();
              });
        }

        #endregion

        #region Clear


        public override void Clear()
        {
            foreach (var item in m_lockEffectObjDict)
            {
                item.Value.SetActive(false);
                // Any name other than RectEffect goes to the circle pool; only clones named by
                // GetEffectUIObjNameByType reach here, because invalid types return before
                // cloning.
                if (item.Value.name == GetEffectUIObjNameByType(GameFunctionLockEffectType.Rect))
                {
                    m_unusedRectEffectUIObjList.AddLast(item.Value);
                }
                else
                {
                    m_unusedCircleEffectUIObjList.AddLast(item.Value);
                }
            }
            // Pooled objects stay hidden and parented under this controller.
            m_lockEffectObjDict.Clear();
        }

        #endregion

        #region Tools

        private GameObject GetSourceEffectUIObjByType(GameFunctionLockEffectType effectType)
        {
            switch (effectType)
            {
                case GameFunctionLockEffectType.Circle: return m_circleEffectUIObj;
                case GameFunctionLockEffectType.Rect: return m_rectEffectUIObj;
            }
            // Types other than Circle and Rect have no template, so the caller logs an error,
            // calls onEnd and returns.
            return null;
        }

        private GameObject GetUnusedEffectUIObjByType(GameFunctionLockEffectType effectType)
        {
            GameObject unusedObj = null;
            switch (effectType)
            {
                case GameFunctionLockEffectType.Circle:
                    {
                        if (m_unusedCircleEffectUIObjList.Count > 0)
                        {
                            // Takes the oldest pooled object; a null result tells the caller to
                            // clone instead.
                            unusedObj = m_unusedCircleEffectUIObjList.First.Value;
                            m_unusedCircleEffectUIObjList.RemoveFirst();
                        }
                        break;
                    }
                case GameFunctionLockEffectType.Rect:
                    {
                        if (m_unusedRectEffectUIObjList.Count > 0)
                        {
                            unusedObj = m_unusedRectEffectUIObjList.First.Value;
                            m_unusedRectEffectUIObjList.RemoveFirst();
                        }
                        break;
                    }
            }

            return unusedObj;
        }

        private string GetEffectUIObjNameByType(GameFunctionLockEffectType effectType)
        {
            switch (effectType)
            {
                case GameFunctionLockEffectType.Circle: return "CircleEffect";
                case GameFunctionLockEffectType.Rect: return "RectEffect";
            }
            return "UnknownEffect";
        }


        #endregion

        #region Set Lock Effect

        private void SetLockEffectStateImpl(GameObject lockEffectObj, bool isLocked)
        {
            // Switches state with both flags false and no completion callback, unlike
            // SetLockEffectStateByName, which passes its own flag and onEnd.
            var uiState = lockEffectObj.GetComponent<CommonUIStateController>();
            var target = isLocked ? "Lock" : "Unlock";
            uiState.SetToUIStateExtra(target, false, false, null);
        }

        #endregion

        #region Lock UI Transform Adjust

        private void SetLockEffectUITransform(GameObject lockEffectObj, RectTransform showAreaRectTrans , RectTransform clickAreaRectTrans)
        {
            // The show area's world position is projected to screen space with the canvas camera,
            // then mapped into the local space of the first Canvas on or under that camera,
            // inactive ones included. That point becomes the overlay's local position.
            Vector2 rectTransformScreenPos = UnityEngine.RectTransformUtility.WorldToScreenPoint(m_canvasCamera, showAreaRectTrans.position) ;
            Vector2 localMousePos;
            var canvas = this.m_canvasCamera.GetComponentInChildren<Canvas>(true);
            UnityEngine.RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.gameObject.transform as RectTransform, rectTransformScreenPos, m_canvasCamera, out localMousePos);

            // showAreaRectTrans , clickArea Transform ,兼容新的UI改动，还是兼容以前自动设置，在autobind指定
            var btnSetter = lockEffectObj.GetComponent<GameFunctionLockAndUnlockButtonUIController>();
            if(btnSetter!=null)
            {
                // For button overlays, the click area's screen point is mapped into the show
                // area's local space and used as the ClickCollider's local position.
                Vector2 screenClickPos = UnityEngine.RectTransformUtility.WorldToScreenPoint(m_canvasCamera, clickAreaRectTrans.position);
                Vector2 clickLocalPos;
                UnityEngine.RectTransformUtility.ScreenPointToLocalPointInRectangle(showAreaRectTrans, screenClickPos, m_canvasCamera, out clickLocalPos);

                btnSetter.UpdateLockArea(localMousePos, showAreaRectTrans, clickLocalPos, clickAreaRectTrans);
            }
            else
            {
                // Plain overlays copy the show area's pivot and size and take the canvas-local
                // point with unit scale.
                Vector2 size = showAreaRectTrans.rect.size;

                (lockEffectObj.transform as RectTransform).pivot = showAreaRectTrans.pivot;
                (lockEffectObj.transform as RectTransform).sizeDelta = size;
                lockEffectObj.transform.localPosition = localMousePos;
                lockEffectObj.transform.localScale = Vector3.one;
            }
           
        }

        #endregion

    }
}
