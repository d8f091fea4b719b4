/*
 * Debug controls for the fight scene. Each frame, Update polls function keys and letter keys, and
 * OnGUI draws a grid of buttons; both send their actions to the FightGameFlow that Start looks up
 * by object name. Most inputs call one FightGameFlow action. F1, F2 and F3 also call Play straight
 * after, but the matching buttons do not. F5 instead builds an ice panel under the base UI object
 * itself. Start must run before any input, since every handler dereferences MainThread.
 */
using UnityEngine;

namespace BRILALIN
{
	public class CheatKey : MonoBehaviour {
		
		private FightGameFlow MainThread;
		// Use this for initialization
		void Start () {
			// If no object is named FightScript, GameObject.Find returns null and this line
			// throws. MainThread then stays null, so every later key or button fails.
			MainThread = GameObject.Find ("FightScript").GetComponent<FightGameFlow>();
		}
		
		// Update is called once per frame
		void Update () {
			
			if(Input.GetKeyDown(KeyCode.F6)){
				// F6 is tested again further down, so one press both toggles the console and calls
				// Wind.
				DebugConsole.IsOpen = !DebugConsole.IsOpen;
			}
			
			if(Input.GetKeyDown(KeyCode.F7)){
				MainThread.Rock();
			}
			if(Input.GetKeyDown(KeyCode.F8)){
				MainThread.Shock();
			}
			if(Input.GetKeyDown(KeyCode.F9)){
				MainThread.Rotate(true);
			}
			if(Input.GetKeyDown(KeyCode.F10)){
				MainThread.Lose();
			}
			if(Input.GetKeyDown(KeyCode.F11)){
				MainThread.Growing();
			}
			//F1 FightIn
			if(Input.GetKeyDown(KeyCode.F1)){
				// The action is set up first and Play then starts it. The GUI "In" button calls
				// only FightIn.
				MainThread.FightIn();
				MainThread.Play();
			}
			//F12 Fire
			if(Input.GetKeyDown(KeyCode.F12)){
				MainThread.Fire();
			}
			
			if(Input.GetKeyDown(KeyCode.F2)){
	            MainThread.MonkeyStick();
				MainThread.Play();
			}
			if(Input.GetKeyDown(KeyCode.F3)){
				MainThread.SpiderPoison();
				MainThread.Play();
			}
			
			if(Input.GetKeyDown(KeyCode.F5)){ 
                // The base UI object is activated before the panel is parented under it.
                FightResourceManager.Instance.GetUIGameObject(UIObjList.Base).SetActive(true);
                GameObject lIcePrefabObj = (Instantiate(Resources.Load("IcePanel")) as GameObject);
									
				lIcePrefabObj.transform.parent = FightResourceManager.Instance.GetUIGameObject(UIObjList.Base).transform;
		        // Random.Range with int arguments excludes its maximum, so x lands in 100..299 and
		        // y in -60..59 in the parent's local space.
		        lIcePrefabObj.transform.localPosition = new Vector3(200 + Random.Range(-100,100), 0 + Random.Range(-60,60),0);
				lIcePrefabObj.transform.localScale = new Vector3(0.3f,0.3f,0.3f);
				lIcePrefabObj.transform.localRotation = Quaternion.Euler(new Vector3(0,0,90));
			
			}
			if(Input.GetKeyDown(KeyCode.F6)){
				MainThread.Wind();
			}
			
			
			//D=dragon , P=Princess , T=ThreeEye
			if(Input.GetKeyDown(KeyCode.D)){
				// These keys only store the enemy choice in ShowEnemyName; no fight action is
				// started here.
				MainThread.ShowEnemyName = State_OpenGameObject.ObjectName.Dragon;
			}
			if(Input.GetKeyDown(KeyCode.S)){
				MainThread.ShowEnemyName = State_OpenGameObject.ObjectName.Spider;
			}
			if(Input.GetKeyDown(KeyCode.T)){
				MainThread.ShowEnemyName = State_OpenGameObject.ObjectName.ThreeEye;
			}
			if(Input.GetKeyDown(KeyCode.P)){
				MainThread.ShowEnemyName = State_OpenGameObject.ObjectName.Princess;
			}
			
		
			
		}
		
		/// <summary>
		/// Buttons are 100 by 100 pixels on a grid whose columns start at x 5 and rows at y 100.
		/// Play, Stop and Close are placed from the screen's bottom-right, so they move with the
		/// resolution. GUI.Button returns true only for the event that completes a click.
		/// </summary>
		void OnGUI()
		{
			if(GUI.Button(new Rect(5,100,100,100),"SpiderPoison"))
				MainThread.SpiderPoison();
			
			if(GUI.Button(new Rect(5,200,100,100),"In"))
				MainThread.FightIn ();

			
			// The button labelled Fight calls MonkeyStick, the same action as F2, but without the
			// Play that follows it there.
			if(GUI.Button(new Rect(5,300,100,100),"Fight"))
				MainThread.MonkeyStick();
			
			if(GUI.Button(new Rect(5,400,100,100),"Ice"))
				MainThread.Ice();
			
			if(GUI.Button(new Rect(5,500,100,100),"Lose"))
				MainThread.Lose();
			
			if(GUI.Button(new Rect(105,500,100,100),"MonkeyLose"))
				MainThread.MonkeyLose();
			
			if(GUI.Button(new Rect(205,100,100,100),"Fire"))
				MainThread.Fire ();
			
			if(GUI.Button(new Rect(205,200,100,100),"Wind"))
				MainThread.Wind ();
			
			if(GUI.Button(new Rect(205,300,100,100),"EnemyHit"))
				MainThread.EnemyHit();
			
			if(GUI.Button(new Rect(205,400,100,100),"MonkeyHit"))
				MainThread.MonkeyHit();
			
			if(GUI.Button(new Rect(205,500,100,100),"ThreeWind"))
				MainThread.ThreeWind ();
			
			if(GUI.Button(new Rect(305,100,100,100),"Normal"))
				MainThread.Normal();
			
			if(GUI.Button(new Rect(305,200,100,100),"EnemyNormal"))
				MainThread.EnemyNormal ();
			
			if(GUI.Button(new Rect(305,300,100,100),"Win"))
				MainThread.Win();
			
			if(GUI.Button(new Rect(305,400,100,100),"StickMore"))
				MainThread.MonkeyStickMore();
			
			if(GUI.Button(new Rect(405,100,100,100),"MonkeyMad"))
				MainThread.MonkeyMad();
			
			if(GUI.Button(new Rect(405,200,100,100),"MadRewind"))
				MainThread.MonkeyMadRewind();
			
			if(GUI.Button(new Rect(505,100,100,100),"ScratchR"))
				MainThread.MonkeyScratchR ();
			
			if(GUI.Button(new Rect(505,200,100,100),"ScratchL"))
				MainThread.MonkeyScratchL ();
			
			if(GUI.Button(new Rect(Screen.width - 205,Screen.height - 200,100,100),"Play"))
					MainThread.Play();
			
			if(GUI.Button(new Rect(Screen.width - 205,Screen.height - 300,100,100),"Stop"))
				MainThread.Stop();
			
			if(GUI.Button(new Rect(Screen.width - 205,Screen.height - 400,100,100),"Close"))
				Application.Quit();
			
			if(GUI.Button(new Rect(405,400,100,100),"EnemyGray"))
				MainThread.EnemyGray ();
			
			if(GUI.Button(new Rect(505,400,100,100),"MonkeyGray"))
				MainThread.MonkeyGray ();
		}
			
	}
}
