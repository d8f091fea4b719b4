/*
 * Animates every child whose name contains "Big" as a looping flame that rises, grows and fades,
 * with one AnimationCurve per child. Start gathers those children into parallel lists plus a
 * per-child timer, in hierarchy order. Big_Curve[i] therefore pairs with the i-th matching child
 * and needs at least that many entries. Play resets each child to its bottom pose and enables
 * Update, which advances each timer and maps the curve value to scale, height and alpha. A child
 * restarts once its curve turns negative.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BRILALIN
{
	public class FireScript : ControlToolBase 
	{
		private List<UISprite> m_BigUISpriteObjectList = new List<UISprite>();
		private List<GameObject> m_BigObjectList = new List<GameObject>();
		
		private List<GameObject> m_EffectObjectList = new List<GameObject>();
		
		private List<float> mEffectCountTime = new List<float>();
		
		public AnimationCurve [] Big_Curve;
		
		private bool bActive;
		
		// Use this for initialization
		void Start () {
			//Get All ??_Big UIObject
			Transform FireGameObjArray = GetComponent<Transform>();
			foreach(Transform aa in FireGameObjArray)
			{
				if(aa.gameObject.name.IndexOf("Big") != -1)
				{
					m_BigUISpriteObjectList.Add(aa.gameObject.GetComponent<UISprite>());
					
					m_EffectObjectList.Add(aa.gameObject);
					aa.gameObject.SetActive(true);
					
					mEffectCountTime.Add(0);
				}
			}
		}
		
		public override void Play ()
		{	
			//Init
			for(int i = 0 ; i < mEffectCountTime.Count ; i++)
			{
				m_BigUISpriteObjectList[i].alpha = 0.1f;
				
				// Timers restart at 0.02 rather than 0, both here and on each loop in Update.
				mEffectCountTime[i] = 0.02f;
				m_EffectObjectList[i].transform.localPosition = new Vector3(m_EffectObjectList[i].transform.localPosition.x,
																			-150f,
																			m_EffectObjectList[i].transform.localPosition.z);
				
				m_EffectObjectList[i].transform.localScale = new Vector3(Big_Curve[i].Evaluate(mEffectCountTime[i]),
																		 Big_Curve[i].Evaluate(mEffectCountTime[i]),
																		 Big_Curve[i].Evaluate(mEffectCountTime[i]));
			}
			
			bActive = true;
			
		}
		
		public override void Stop ()
		{
			bActive = false;
			
		}
		
		
		// Update is called once per frame
		void Update () {
			
			if(bActive == false)
			{
				return;	
			}
			
			for(int i = 0 ; i < mEffectCountTime.Count ; i++)
			{
				mEffectCountTime[i] += Time.deltaTime;
			
				float tmp = Big_Curve[i].Evaluate(mEffectCountTime[i]);
				
				// A negative value ends one rise. Because tmp was read before the reset, the tmp
				// >= 0 block is skipped this frame and the reset pose is what shows.
				if(Big_Curve[i].Evaluate(mEffectCountTime[i]) < 0)
				{
					mEffectCountTime[i] = 0.02f;
					
					//object的位置移動到某個位置
					m_EffectObjectList[i].transform.localPosition = new Vector3(m_EffectObjectList[i].transform.localPosition.x,
																				-150f,
																				m_EffectObjectList[i].transform.localPosition.z);
					//object的大小縮放到某個大小
					m_EffectObjectList[i].transform.localScale = new Vector3(Big_Curve[i].Evaluate(mEffectCountTime[i]),
																			 Big_Curve[i].Evaluate(mEffectCountTime[i]),
																			 Big_Curve[i].Evaluate(mEffectCountTime[i]));
					
				}
				
				if(tmp >= 0)
				{
					//從不透明變到透明
					m_BigUISpriteObjectList[i].alpha = 1 - Big_Curve[i].Evaluate(mEffectCountTime[i]);
				
					//object的大小縮放
					m_EffectObjectList[i].transform.localScale = new Vector3(tmp,tmp,tmp);
				
					//object的位置平移
					m_EffectObjectList[i].transform.localPosition = new Vector3(m_EffectObjectList[i].transform.localPosition.x,
																				-150f + tmp * 300f,//Y軸的+-150位置 ,tmp[0.02 ~ 1]
																				m_EffectObjectList[i].transform.localPosition.z);
				}
			}
		}
	}
}
