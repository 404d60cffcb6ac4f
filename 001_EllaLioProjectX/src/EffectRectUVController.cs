/*
 * Plays a sprite-sheet animation on a RawImage by moving its uvRect across a grid of ColNumber by
 * RowNumber frames. It advances one frame each time DurationTime divided by the frame count has
 * passed, showing StartFrame to EndFrame in order. A non-looping run deactivates the object at the
 * end. RePlayEffect restarts this controller and every controller found under it.
 */
using UnityEngine;
using UnityEngine.UI;


public class EffectRectUVController : MonoBehaviour 
{
	public int RowNumber;
	public int ColNumber;
	public bool IsLoop;
	public int StartFrame;
	public int EndFrame;
	public float DurationTime;


	private EffectRectUVController[] m_effectChilds;

	private float m_curFramePosX;
	private float m_curFramePosY;
	private float m_frameWidth;
	private float m_frameHeight;
	private float m_deltaTime;
	private float m_lastUpdateTime;

	private int m_totalFrame;
	private int m_curFrame;
	private RawImage m_rawImg;

	private bool m_isPlay = true;
	public bool AutoPlayOnStart = true;

	void Start () 
	{
		m_frameWidth = 1f / ColNumber;
		m_frameHeight = 1f / RowNumber;

		// StartFrame 1 to EndFrame 8 over 0.8 seconds gives 8 frames, one every 0.1 seconds.
		m_totalFrame = EndFrame - StartFrame + 1;
		m_deltaTime = DurationTime /  m_totalFrame;
		m_curFrame = StartFrame;
		
		this.gameObject.SetActive(true);
		
		m_rawImg = this.gameObject.GetComponent<RawImage>();
		if(m_rawImg == null)
		{
			Debug.LogError("EffectRectUVController::Start Get RawImage Fail: " + this.gameObject.name);
			this.gameObject.SetActive(false);
		}
		
		m_effectChilds = this.gameObject.GetComponentsInChildren<EffectRectUVController>();
		if(m_effectChilds == null)
		{
			Debug.LogError("EffectRectUVController::Start Get m_effectChilds Fail: " + this.gameObject.name);
			this.gameObject.SetActive(false);
		}

		m_isPlay = AutoPlayOnStart;
	}
	
	void Update () 
	{
		if(m_isPlay == false)
		{
			return;
		}
		
		PlayUVRectEffectToNextFrame();
	}

	public void RePlayEffect()
	{
		this.gameObject.SetActive(true);
		m_isPlay = true;
		m_curFrame = StartFrame;
		if(m_effectChilds != null)
		{
			foreach(EffectRectUVController child in m_effectChilds)
			{
				if(child != this)
				{
					child.RePlayEffect();
				}
			}
		}
	}

	//判断是否正在播放
	public bool IsPlaying()
	{
		return m_isPlay;
	}
	
	void PlayUVRectEffectToNextFrame()
	{
		//使用帧更新的deltaTime来判断是否进入下一帧
		if((Time.time - m_lastUpdateTime) < m_deltaTime)
		{
			return;
		}
		m_lastUpdateTime = Time.time;
	
		// Once the last frame has been shown, the counter has passed EndFrame; it rewinds to
		// StartFrame and then either loops or stops and hides the object.
		if((m_curFrame - StartFrame) >= m_totalFrame)
		{
			m_curFrame = StartFrame;
			if(IsLoop == false)
			{
				m_isPlay = false;
				this.gameObject.SetActive(false);
				return;
			}
		}

		CalcCurFramePos();
		
		ShowCurrentFrame();
		
		m_curFrame ++;
	}

	void CalcCurFramePos()
	{
		// Frames count from 1, left to right and then top to bottom, while UV y grows upward. With
		// 4 columns and 2 rows, frame 1 maps to (0, 0.5), frame 4 to (0.75, 0.5) and frame 5 to
		// (0, 0).
		m_curFramePosX = m_curFrame % ColNumber - 1;
		if(m_curFramePosX == -1)
			m_curFramePosX = ColNumber - 1;
		
		m_curFramePosY = RowNumber - 1 - (int)Mathf.Floor((m_curFrame - 1) / ColNumber);
		
		m_curFramePosX = m_curFramePosX * m_frameWidth;
		m_curFramePosY = m_curFramePosY * m_frameHeight;
	}

	void ShowCurrentFrame()
	{
		this.m_rawImg.uvRect = new Rect(m_curFramePosX, m_curFramePosY, m_frameWidth, m_frameHeight);
	}
}
