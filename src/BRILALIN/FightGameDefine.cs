/*
 * Holds two static floats, the fight-in positions of the monkey and enemy.
 */
using UnityEngine;

namespace BRILALIN
{	
	public class FightGameDefine : MonoBehaviour 
	{	
		public static float MonkeyFightInPos = 366;
		public static float EnemyFightInPos = -176;
	}
}
