/*
 * Virtual Play, Stop and IsPlay; the base versions only log, and IsPlay returns false.
 */
using UnityEngine;

namespace BRILALIN
{	
	public class ControlToolBase : MonoBehaviour
	{
		public virtual void Play ()
		{
			Debug.Log ("Work On Base");
		}
		
		public virtual void Stop ()
		{
			Debug.Log ("Work On Base");
		}
		
		public virtual bool IsPlay ()
		{
			Debug.Log ("Work On Base");
			return false;
		}
	}
}
