using UnityEngine;

namespace BRILALIN
{
	/// <summary>
	/// Plays the fight's moves on the two fighters. A move shows its fighter's frame, named
	/// "<fighter>_<move>" (the monkey is "Monkey", the enemy is ShowEnemyName), and plays the effects
	/// beside it: the fire, and the hit flash of the fighter a blow lands on. FightIn, MonkeyStick and
	/// SpiderPoison are set up first and played by Play; Stop stops the effects.
	/// </summary>
	public class FightGameFlow : MonoBehaviour
	{
		const float DEF_FLASH_TIME = 0.5f;
		const float DEF_FIGHT_IN_TIME = 0.5f;

		public UISprite m_Monkey;
		public UISprite m_Enemy;
		public FireScript m_Fire;
		public FlashTool m_MonkeyFlash;
		public FlashTool m_EnemyFlash;
		public TweenRotation m_EnemyRotate;

		private State_OpenGameObject.ObjectName m_ShowEnemyName = State_OpenGameObject.ObjectName.Dragon;
		private System.Action m_ReadyMove = null;

		/// <summary>The enemy of the fight; it stands ready when chosen.</summary>
		public State_OpenGameObject.ObjectName ShowEnemyName
		{
			get { return m_ShowEnemyName; }
			set
			{
				m_ShowEnemyName = value;
				EnemyNormal();
			}
		}

		public void FightIn()		{ m_ReadyMove = PlayFightIn; }
		public void MonkeyStick()	{ m_ReadyMove = () => MonkeyBlow("Stick"); }
		public void SpiderPoison()	{ m_ReadyMove = () => { m_Enemy.spriteName = "Spider_Poison"; Flash(m_MonkeyFlash); }; }

		/// <summary>Plays the move set up last.</summary>
		public void Play()
		{
			if (m_ReadyMove != null)
				m_ReadyMove();
			m_ReadyMove = null;
		}

		/// <summary>The fighters come in to their fight positions.</summary>
		void PlayFightIn()
		{
			TweenPosition.Begin(m_Monkey.gameObject, DEF_FIGHT_IN_TIME, new Vector3(FightGameDefine.MonkeyFightInPos, m_Monkey.transform.localPosition.y, 0));
			TweenPosition.Begin(m_Enemy.gameObject, DEF_FIGHT_IN_TIME, new Vector3(FightGameDefine.EnemyFightInPos, m_Enemy.transform.localPosition.y, 0));
		}

		public void Stop()
		{
			m_Fire.Stop();
			m_MonkeyFlash.Stop();
			m_EnemyFlash.Stop();
		}

		public void Fire()				{ m_Fire.Play(); }
		public void Rock()				{ MonkeyBlow("Rock"); }
		public void MonkeyStickMore()	{ MonkeyBlow("StickMore"); }
		public void MonkeyScratchR()	{ MonkeyBlow("ScratchR"); }
		public void MonkeyScratchL()	{ MonkeyBlow("ScratchL"); }
		public void Shock()				{ EnemyBlow("Shock"); }
		public void Wind()				{ EnemyBlow("Wind"); }
		public void ThreeWind()			{ EnemyBlow("ThreeWind"); }
		public void Ice()				{ EnemyBlow("Ice"); }
		public void EnemyHit()			{ Enemy("Hit"); Flash(m_EnemyFlash); }
		public void MonkeyHit()			{ Monkey("Hit"); Flash(m_MonkeyFlash); }
		public void Lose()				{ Enemy("Lose"); }
		public void MonkeyLose()		{ Monkey("Lose"); }
		public void Win()				{ Monkey("Win"); }
		public void MonkeyMad()			{ Monkey("Mad"); }
		public void MonkeyMadRewind()	{ Monkey("MadRewind"); }
		public void Normal()			{ Monkey("Normal"); }
		public void EnemyNormal()		{ Enemy("Normal"); }
		public void MonkeyGray()		{ m_Monkey.color = Color.gray; }
		public void EnemyGray()			{ m_Enemy.color = Color.gray; }

		/// <summary>The enemy grows to one and a half times its size.</summary>
		public void Growing()
		{
			TweenScale.Begin(m_Enemy.gameObject, DEF_FIGHT_IN_TIME, Vector3.one * 1.5f);
		}

		/// <summary>The enemy spins while bRotate is set.</summary>
		public void Rotate(bool bRotate)
		{
			m_EnemyRotate.enabled = bRotate;
		}

		void Monkey(string move)
		{
			m_Monkey.color = Color.white;
			m_Monkey.spriteName = "Monkey_" + move;
		}

		void Enemy(string move)
		{
			m_Enemy.color = Color.white;
			m_Enemy.spriteName = m_ShowEnemyName + "_" + move;
		}

		void MonkeyBlow(string move)
		{
			Monkey(move);
			Flash(m_EnemyFlash);
		}

		void EnemyBlow(string move)
		{
			Enemy(move);
			Flash(m_MonkeyFlash);
		}

		void Flash(FlashTool flash)
		{
			flash.SetStopTime(DEF_FLASH_TIME);
			flash.Play();
		}
	}
}
