using System.Collections.Generic;
using UnityEngine;

namespace BRILALIN
{
	/// <summary>The UI objects of the fight scene, listed in the order of UIObjList.</summary>
	public enum UIObjList { Base }

	public class FightResourceManager : MonoBehaviour
	{
		private static FightResourceManager m_Instance;
		public static FightResourceManager Instance { get { return m_Instance; } }

		public List<GameObject> m_UIObjects = new List<GameObject>();

		void Awake()
		{
			m_Instance = this;
		}

		public GameObject GetUIGameObject(UIObjList obj)
		{
			return m_UIObjects[(int)obj];
		}
	}
}
