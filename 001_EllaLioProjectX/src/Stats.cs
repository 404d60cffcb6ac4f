/*
 * Draws an on-screen label with the frame rate, frame time in milliseconds and screen resolution.
 * The label shows while m_isShowStats is set, or for a limited time after ShowStatsByGm. The rate
 * is measured only while the label is shown.
 */
using System;
using UnityEngine;

public class Stats : MonoBehaviour
{
    public bool m_isShowStats = true;
    int m_updateCount;
    float m_fps;
    float m_lastFpsResetTime;
    int m_unit;
    GUIStyle m_textStyle;

    private bool m_isShowStatsByGM;
    private DateTime m_showStatsByGMFinishTime = DateTime.MinValue;

    void Start()
    {
    }

    void Update()
    {
        if (m_isShowStatsByGM)
        {
            if (m_showStatsByGMFinishTime < System.DateTime.Now)
            {
                m_isShowStatsByGM = false;
            }
        }
        if (m_isShowStats || m_isShowStatsByGM)
        {
            ComputeFps();
        }
    }

    void ComputeFps()
    {
        m_updateCount++;
        float realTime = Time.realtimeSinceStartup;
        float deltaTime = realTime - m_lastFpsResetTime;
        // Rates are averaged over windows longer than a quarter second of real time: 15 updates in
        // 0.3 seconds give 50 FPS, shown as 20 ms.
        if (deltaTime > 0.25f)
        {
            m_fps = m_updateCount / deltaTime;
            m_updateCount = 0;
            m_lastFpsResetTime = realTime;
        }
    }

    void OnGUI()
    {
        if (m_isShowStats || m_isShowStatsByGM)
        {
            // A 1000-pixel-wide screen gives a unit of 20, a font size of 17 and a 400 by 80 label
            // at (20, 20). The style is rebuilt only when the width changes the unit.
            int unit = Screen.width / 50;
            if (unit != m_unit)
            {
                m_unit = unit;
                m_textStyle = new GUIStyle(GUI.skin.label);
                m_textStyle.normal.textColor = Color.white;
                m_textStyle.fontSize = m_unit * 7 / 8;
            }
            int x = m_unit, y = m_unit;
            GUI.Label(new Rect(x, y, m_unit * 20, m_unit * 4), string.Format("FPS  {0:F1} ({1:F1})  Resolution:{2}X{3}", m_fps, 1000 / m_fps, Screen.currentResolution.width, Screen.currentResolution.height), m_textStyle);
        }
    }

    public void ShowStatsByGm(float showTime)
    {
        // Has no effect while stats are already shown permanently; otherwise the deadline uses
        // local wall-clock time.
        if (m_isShowStats == false)
        {
            m_isShowStatsByGM = true;
            m_showStatsByGMFinishTime = System.DateTime.Now.AddSeconds(showTime);
        }
    }
}
