using UnityEngine;

namespace BRILALIN
{
	public class FlashTool : ControlToolBase 
	{
		private UISprite m_UISprite;
		
		private float m_CountTime;
		
		private bool m_bPlay;
		
		public AnimationCurve m_Curve;
		
		private float m_StopCountTime;
		private bool m_bLoop = true;
		/// <summary>
		/// -1 means no timed stop. The value persists across Play; Stop ends the flash at once and
		/// leaves it as it is, so a later Play flashes again.
		/// </summary>
		private float m_StopTime = -1;
		
		public override void Play ()
		{
			m_CountTime = 0;
			m_StopCountTime = 0;
			m_bPlay = true;
		}
		
		public override bool IsPlay ()
		{
			return m_bPlay;
		}
		
		public override void Stop ()
		{
			m_bPlay = false;
			if(m_UISprite != null)
				m_UISprite.alpha = 0.0f;
		}
		
		public void SetStopTime(float fTime)
		{
			m_bLoop = true;
			m_StopTime = fTime;
		}
		
		void Start()
		{
			m_UISprite = GetComponent<UISprite>();
		}
		
		
		void Update()
		{
			if(m_bPlay == false)
				return;
			
			if(m_UISprite != null)
			{
				m_CountTime += Time.deltaTime;
				
				// A curve value of zero or below ends a cycle. m_bLoop is always true here, so the
				// flash loops until the stop time.
				float tmp = m_Curve.Evaluate(m_CountTime);
				if(tmp > 0)
					m_UISprite.alpha = tmp;
				else
				{
					m_UISprite.alpha = 0.0f;
					m_CountTime = 0;
					m_bPlay = m_bLoop;
				}
			}
			
			if(m_StopTime != -1)
			{	
				m_StopCountTime += Time.deltaTime;
				
				if(m_StopCountTime > m_StopTime)
				{
					m_CountTime = 0;
					m_StopCountTime = 0;
					
					if(m_UISprite != null)
					{	
						m_UISprite.alpha = 0.0f;
					}
					
					m_bPlay = false;
				}
				
			}
		}
	}
}
