/*
 * Provides a floating screen-recorder widget that the user can drag around its parent and tap to
 * open a menu. DragableButtonUIController turns pointer positions into fractions of the screen and
 * raises press, move, release and click events. ScreenRecorderUIController scales those fractions
 * by its container size and follows the pointer while dragging. On release it stores a normalized
 * position in PlayerPrefs and snaps to it. Clicks and SetStatus switch named states on several
 * CommonUIStateController instances according to the current RecordingStatus.
 * OnBindFiledsCompleted must run first, because it caches the sizes and subscribes to the drag
 * events.
 */
using System;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Runtime;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine.EventSystems;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ScreenRecorderUIController : UIControllerBase
    {
        private const string KeyScreenRecordPosX = "ScreenRecordPosX";
        private const string KeyScreenRecordPosY = "ScreenRecordPosY";

        private const string StatClose = "Close";
        private const string StatLiveShow = "LiveShow";
        private const string StatRecAndLiveShow = "RecAndLiveShow";
        private const string StatStart = "Start";
        private const string StatVideo = "Video";
        private const string StatLive = "Live";
        private const string StatNormal = "Normal";
        private const string StatChoose = "Choose";
        private const string StatShow = "Show";
        private const string StatOn = "On";
        private const string StatOff = "Off";
        

        /// <summary>
        /// Used by SetRecordTime: above one hour (3600 seconds) the value is multiplied by 1/60, so
        /// 5400 becomes 90.
        /// </summary>
        private const float TimeMulti = 1 / 60f;
        private const float HourValue = 60 * 60f;
        protected bool m_isRecording;
        protected DateTime m_recordingStartTime;

        [AutoBind("./VideoGroup/VideoIndependentButton/TimeImage/TimeText")]
        public FrequentChangeText m_timeText;

        [AutoBind("./")] 
        public CommonUIStateController m_screenRecorderStateCtrl;
        [AutoBind("./UIDragButton")] 
        public DragableButtonUIController m_dragBtn;
        [AutoBind("./VideoGroup")] 
        public CommonUIStateController m_btnStat;
        [AutoBind("./VideoGroup/UnfoldImage")] 
        public CommonUIStateController m_menuStat;
        [AutoBind("./VideoGroup/StartGroup")] 
        public CommonUIStateController m_start;
        [AutoBind("./VideoGroup/VideoIndependentButton")] 
        public CommonUIStateController m_video;
        [AutoBind("./VideoGroup/LiveIndependentButton")] 
        public CommonUIStateController m_live;
        
        [AutoBind("./VideoGroup/UnfoldImage/RecButton")]
        public ButtonEx m_btnRecord;
        [AutoBind("./VideoGroup/UnfoldImage/LiveButton")]
        public ButtonEx m_btnCast;
        [AutoBind("./VideoGroup/UnfoldImage/SuspendButton")]
        public ButtonEx m_btnStop;
        [AutoBind("./VideoGroup/UnfoldImage/VoiceButton")]
        public ButtonEx m_btnEnableMicrophone;
        [AutoBind("./VideoGroup/UnfoldImage/CameraButton")]
        public ButtonEx m_btnEnableCamera;
        
        [AutoBind("./VideoGroup/UnfoldImage/VoiceButton")]
        public CommonUIStateController m_btnEnableMicrophoneStat;
        [AutoBind("./VideoGroup/UnfoldImage/CameraButton")]
        public CommonUIStateController m_btnEnableCameraStat;
        
        /// <summary>
        /// Both sizes are cached once in OnBindFiledsCompleted, so later resizing of this rect or
        /// its parent does not affect positioning.
        /// </summary>
        private Vector2 m_size;
        private Vector2 m_containerSize;
        /// <summary>
        /// Difference between the widget's local position and the pointer at press time, kept for
        /// the whole drag so the widget does not jump under the finger.
        /// </summary>
        private Vector2 m_dragOffset;
        public event Action EventOnStopRecord;
        
        /// <summary>
        /// The last value passed to SetStatus; the click handler decides which menu to open from
        /// it.
        /// </summary>
        public RecordingStatus m_recordingStatus;

        public void ShowScreenRecorder(bool isShow)
        {
            var state = isShow ? StatShow : StatClose;
            m_screenRecorderStateCtrl.SetToUIStateExtra(state);
            if (isShow)
            {
                SetPosition();
            }
        }

        /// <summary>
        /// Maps the saved 0..1 fractions onto the range in which the widget fits inside its parent,
        /// with 0.5 at the centre. For example, a container 1000 wide and a widget 200 wide give
        /// posOffset.x 800, and the default x of 0.7 gives a local x of 800 * 0.2 = 160.
        /// </summary>
        private void SetPosition()
        {
            var x = PlayerPrefs.GetFloat(KeyScreenRecordPosX, 0.7f);
            var y = PlayerPrefs.GetFloat(KeyScreenRecordPosY, 1f);
            Vector2 posOffset = m_containerSize - m_size;
            transform.localPosition = new Vector2(posOffset.x * (x - 0.5f), posOffset.y * (y - 0.5f));
        }

        /// <summary>
        /// The casts throw if this object or its parent has no RectTransform. The menu is closed
        /// and the status reset to None, so the widget always starts idle.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            m_size = ((RectTransform)transform).sizeDelta;
            m_containerSize = ((RectTransform) transform.parent).rect.size;
            m_dragBtn.EventPressPosition += M_dragBtn_EventPressPosition;
            m_dragBtn.EventMoveToNewPosition += M_dragBtn_EventMoveToNewPosition;
            m_dragBtn.EventReleasePosition += M_dragBtn_EventReleasePosition;
            m_dragBtn.EventClicked += M_dragBtn_EventClicked;
            m_menuStat.SetToUIStateExtra(StatClose);
            SetStatus(RecordingStatus.None);
        }

        /// <summary>
        /// If the menu is open, a click only closes it and reapplies the current status. Otherwise,
        /// while recording the click raises EventOnStopRecord, while casting it opens the live
        /// menu, and when idle it opens the record-and-live menu.
        /// </summary>
        private void M_dragBtn_EventClicked()
        {
            if (!m_menuStat.CheckCurrentState(StatClose))
            {
                m_menuStat.SetToUIStateExtra(StatClose);
                SetStatus(m_recordingStatus);
                return;
            }
            
            switch (m_recordingStatus)
            {
                case RecordingStatus.Recording:
                    m_menuStat.SetToUIStateExtra(StatClose);
                    this.EventOnStopRecord?.Invoke();
                    break;
                case RecordingStatus.Casting:
                    m_menuStat.SetToUIStateExtra(StatLiveShow);
                    m_live.SetToUIStateExtra(StatChoose);
                    break;
                case RecordingStatus.None:
                    m_menuStat.SetToUIStateExtra(StatRecAndLiveShow);
                    m_start.SetToUIStateExtra(StatChoose);
                    break;
            }
            
        }

        /// <summary>
        /// The screen fraction is scaled by the container size, so pointer and widget are measured
        /// in the same units before the offset is taken.
        /// </summary>
        private void M_dragBtn_EventPressPosition(Vector2 pos)
        {
            var eventPosition = new Vector2(pos.x * m_containerSize.x, pos.y * m_containerSize.y);

            m_dragOffset = new Vector2(transform.localPosition.x, transform.localPosition.y) - eventPosition;
        }

        /// <summary>
        /// Reverses SetPosition, then snaps any fraction within 0.1 of an edge to 0 or 1. For
        /// example, currPosition.x 360 with posOffset.x 800 gives 0.45 + 0.5 = 0.95, which becomes
        /// 1. The value is saved and then reapplied through SetPosition, so the widget visibly
        /// snaps.
        /// </summary>
        private void M_dragBtn_EventReleasePosition(Vector2 pos)
        {
            var eventPosition = new Vector2(pos.x * m_containerSize.x, pos.y * m_containerSize.y);
            Vector2 posOffset = m_containerSize - m_size;
            Vector2 currPosition = eventPosition + m_dragOffset;

            var x = currPosition.x / posOffset.x + 0.5f;
            var y = currPosition.y / posOffset.y + 0.5f;
            x = x < 0.1f ? 0 : (x > 0.9f ? 1 : x);
            y = y < 0.1f ? 0 : (y > 0.9f ? 1 : y);
            
            PlayerPrefs.SetFloat(KeyScreenRecordPosX, x);
            PlayerPrefs.SetFloat(KeyScreenRecordPosY, y);
            PlayerPrefs.Save();
            SetPosition();
        }

        /// <summary>
        /// Follows the pointer with no clamping; limits and edge snapping are applied only on
        /// release.
        /// </summary>
        private void M_dragBtn_EventMoveToNewPosition(Vector2 pos)
        {
            var eventPosition = new Vector2(pos.x * m_containerSize.x, pos.y * m_containerSize.y);

            transform.localPosition = eventPosition + m_dragOffset;
        }

        public void SetRecordTime(double seconds)
        {
            m_timeText.SetNumber(seconds > HourValue ? seconds * TimeMulti : seconds);
        }

        /// <summary>
        /// Sets the outer group and the matching sub-control for the new status, then stores it.
        /// Values other than the three handled cases change no visuals but are still stored.
        /// </summary>
        public void SetStatus(RecordingStatus recordingStatus)
        {
            switch (recordingStatus)
            {
                case RecordingStatus.None:
                    m_btnStat.SetToUIStateExtra(StatStart);
                    m_start.SetToUIStateExtra(StatNormal);
                    break;
                case RecordingStatus.Recording:
                    m_btnStat.SetToUIStateExtra(StatVideo);
                    m_video.SetToUIStateExtra(StatShow);
                    break;
                case RecordingStatus.Casting:
                    m_btnStat.SetToUIStateExtra(StatLive);
                    m_live.SetToUIStateExtra(StatNormal);
                    break;
            }

            m_recordingStatus = recordingStatus;
        }

        public void OnMenuButtonClick()
        {
            m_menuStat.SetToUIStateExtra(StatClose);
        }

        public void SetEnableMicrophone(bool isEnabled)
        {
            m_btnEnableMicrophoneStat.SetToUIStateExtra(isEnabled ? StatOn : StatOff);
        }

        public void SetEnableCamera(bool isEnabled)
        {
            m_btnEnableCameraStat.SetToUIStateExtra(isEnabled ? StatOn : StatOff);
        }
    }

    /// <summary>
    /// Reports pointer positions as fractions of the screen. Movement is polled in Update from the
    /// press event data held since OnPointerDown.
    /// </summary>
    public class DragableButtonUIController : UIControllerBase, IPointerDownHandler, IPointerUpHandler
    {
        public event Action<Vector2> EventPressPosition;
        public event Action<Vector2> EventMoveToNewPosition;
        public event Action<Vector2> EventReleasePosition;
        public event Action EventClicked; 

        private PointerEventData m_pressEventData;
        private bool m_pointMoved;
        
        /// <summary>
        /// Runs only while a press is held and a move listener exists. m_pointMoved is set only
        /// here, so without a move listener every release counts as a click.
        /// </summary>
        private void Update()
        {
            if (m_pressEventData != null && EventMoveToNewPosition != null)
            {
                if (m_pressEventData.IsPointerMoving())
                {
                    EventMoveToNewPosition.Invoke(ScreenPosition(m_pressEventData.position));
                    m_pointMoved = true;
                }
            }
        }

        /// <summary>
        /// The event data is kept so Update can poll IsPointerMoving until OnPointerUp clears it.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            if (EventPressPosition != null)
                EventPressPosition.Invoke(ScreenPosition(eventData.position));
            m_pointMoved = false;
            m_pressEventData = eventData;
        }

        /// <summary>
        /// The release event fires before the click check, even for a plain tap, so listeners also
        /// see a release on taps.
        /// </summary>
        public void OnPointerUp(PointerEventData eventData)
        {
            if (EventReleasePosition != null)
                EventReleasePosition.Invoke(ScreenPosition(eventData.position));

            if (!m_pointMoved)
            {
                if (EventClicked != null)
                    EventClicked.Invoke();
            }
            m_pointMoved = false;
            m_pressEventData = null;
        }

        /// <summary>
        /// For example, x 540 on a screen 1080 wide gives 0.5.
        /// </summary>
        Vector2 ScreenPosition(Vector2 eventPosition)
        {
            return new Vector2(eventPosition.x / Screen.width, eventPosition.y / Screen.height);
        }
    }
}
