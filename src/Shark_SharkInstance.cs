/*
 * Moves and animates one shark through a per-frame state machine. Each frame it advances along its
 * heading, turns the sprite to match, follows the locked food's position, steers toward the
 * target, and lets the current state ease the speed and choose the next state. A chase runs
 * through USUAL, ROTATE or RUSH into EAT_PREPARE, after which the ieEat coroutine times the bite,
 * COOL_DOWN and the return to IDLE. StartEmitting drives MOVE_TO_EMIT, the emit animation and
 * EMIT_WANDERING. GenerateSharkInfo must run first because it caches the sprite and animation
 * components.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(iG_UISpriteAnimation))]
[RequireComponent(typeof(UISprite))]
public class Shark_SharkInstance : MonoBehaviour 
{
	#region Shark Initial Settings
	private UISprite MainSprite;
	private iG_UISpriteAnimation MainAni;

	private uint mySharkType;
	private float curSpeed;
	private Vector3 curPosition;
	private Vector3 curDirection;
	private Vector3 targetPosition;
	private Shark_FoodInstance target;

	/// <summary>
	/// True from 0.7 s to 1.6 s into ieEat; the controller polls it to kill extra food near the
	/// mouth.
	/// </summary>
	private bool bCanEatMutiFish = false;
	private bool bEmitFinish = false;

	/// <summary>
	/// Target speeds per state, as multiples of moveLengthPerSecond: usual speed 1.5 moves 360
	/// units per second.
	/// </summary>
	private float idleSpeed = 1.2f;
	private float usualSpeed = 1.5f;
	private float rushSpeed = 2f;
	private float rotateSpeed = 0.25f;
	private float wanderSpeed = 1f;

	private int moveLengthPerSecond = 240;
	/// <summary>
	/// Steering rate: at 60 frames per second the heading turns 3 degrees per frame.
	/// </summary>
	private int rotateAnglePerSecond = 180;
	private int rushDistanceTrigger = 500;
	/// <summary>
	/// Scaled by shark type in GenerateSharkInfo; 1.5 times this value is also the range inside
	/// which chase states stop steering.
	/// </summary>
	private int eatDistanceTrigger = 80;

	private float speedChangeFactor = 1.5f;

	private enum State
	{
		NONE			= 0,
		IDLE			= 1,
		USUAL			= 2,
		RUSH			= 3,
		ROTATE			= 4,
		EAT_PREPARE		= 5,
		EAT				= 6,
		COOL_DOWN		= 7,
		MOVE_TO_EMIT	= 8,
		EMIT_WANDERING	= 9,
	}

	private enum AniMode
	{
		SWIM			= 0,
		EAT				= 1,
		EMIT			= 2,
		EMIT_REVERSE	= 3,
	}

	private State mState;
	private readonly Vector3 SHARK_WANDER_POS1 = new Vector3(600, 25, 0);
	private readonly Vector3 SHARK_WANDER_POS2 = new Vector3(20, 360, 0);
	private readonly Vector3 SHARK_WANDER_POS3 = new Vector3(-600, -25, 0);
	private readonly Vector3 SHARK_WANDER_POS4 = new Vector3(-20, -300, 0);
	private readonly Vector3 SHARK_WANDER_POS5 = new Vector3(400, 200, 0);
	private readonly Vector3 SHARK_WANDER_POS6 = new Vector3(-350, 100, 0);
	private readonly Vector3 SHARK_WANDER_POS7 = new Vector3(-350, -125, 0);
	private readonly Vector3 SHARK_WANDER_POS8 = new Vector3(300, -150, 0);
	private readonly Vector3 SHARK_WANDER_POSX = new Vector3(50000, 50000, 0);

	public bool IsIdleNow
	{
		get{ return mState == State.IDLE; }
	}

	public bool IsCanEatMutiFish
	{
		get{ return bCanEatMutiFish; }
	}

	public bool IsEmitFinish
	{
		get{ return bEmitFinish; }
	}

	void Start () 
	{
	}
	#endregion

	#region State Machine
	/// <summary>
	/// The shark moves on last frame's heading before the target is refreshed and steering runs, so
	/// each change takes effect one frame later. NONE freezes the shark entirely, which holds it in
	/// place while the emit animation plays.
	/// </summary>
	void Update () 
	{
		if (mState == State.NONE)
			return;

		curPosition = curPosition + curSpeed * curDirection * moveLengthPerSecond * Time.deltaTime;
		gameObject.transform.localEulerAngles = new Vector3(0, 0, caculateRotation(curDirection));
		gameObject.transform.localPosition = curPosition;
		
		updateTargetPosition();
		caculateNewDirection();
		
		switch (mState)
		{
		default:
			break;
		case State.NONE:
			break;
		case State.IDLE:
			Idle();
			break;
		case State.USUAL:
			Usual();
			break;
		case State.RUSH:
			Rush();
			break;
		case State.ROTATE:
			Rotate();
			break;
		case State.EAT_PREPARE:
			PrepareEat();
			break;
		case State.EAT:
			Eat();
			break;
		case State.COOL_DOWN:
			CoolDown();
			break;
		case State.MOVE_TO_EMIT:
			MoveToEmit();
			break;
		case State.EMIT_WANDERING:
			EmitWandering();
			break;
		}
	}
	#endregion

	#region Function
	// Generate shark information
	public void GenerateSharkInfo(uint sharkTypeResult, UIAtlas sharkAtlas)
	{
		mySharkType = sharkTypeResult;
		// Multiplies the current value, so this must run only once per shark: type 1 gives 80 *
		// 1.1 = 88 and type 2 gives 96.
		eatDistanceTrigger = (int)(eatDistanceTrigger * (1 + sharkTypeResult * 0.1f));

		MainSprite = GetComponent<UISprite>();
		MainSprite.atlas = sharkAtlas;
		MainAni = GetComponent<iG_UISpriteAnimation>();

		setAniMode(AniMode.SWIM);
		MainAni.enabled = false;
		gameObject.SetActive(false);
	}

	// Run shark to begin position, else cancel Emit matter.
	public void RunShark(Vector3 startPosition, Vector3 startDirection, float speed = 1)
	{
		// Resets the emit and multi-eat flags but not targetPosition; IDLE skips steering, so the
		// shark keeps startDirection until it gets a target.
		mState = State.IDLE;
		bEmitFinish = false;
		bCanEatMutiFish = false;

		curPosition = startPosition;
		curDirection = startDirection;
		curSpeed = speed;
		gameObject.SetActive(true);
		
		MainAni.enabled = true;
		MainAni.Play(true);
	}
	
	// TargetFunction
	public void AddTarget(Shark_FoodInstance mTarget, float delay = 0)
	{
		// The delayed path leaves the state unchanged until the coroutine fires; both paths lock
		// the food so the controller's searches skip it.
		if (delay > 0)
			StartCoroutine(ieAddTarget(mTarget, delay));
		else
		{
			mState = State.USUAL;
			target = mTarget;
			target.Lock();
		}
	}

	public void CloseShark()
	{
		// Stopping coroutines first keeps a pending ieEat or emit step from changing the state
		// again after it is set to NONE.
		StopAllCoroutines();
		mState = State.NONE;

		setAniMode(AniMode.SWIM);
		MainAni.enabled = false;
		gameObject.SetActive(false);
	}

	// Play Emit Wandering
	public void StartWandering(bool bReverseRoute)
	{
		StopAllCoroutines();
		mState = State.EMIT_WANDERING;
		StartCoroutine(ieWandering(bReverseRoute));
	}

	public void StartEmitting()
	{
		StopAllCoroutines();
		// The emit spot is the origin; MoveToEmit approaches it and parks the shark there.
		targetPosition = Vector3.zero;
		setAniMode(AniMode.SWIM);
		bCanEatMutiFish = false;
		mState = State.MOVE_TO_EMIT;
	}
	#endregion

	#region StateMachine Function
	// =================== State Machine Functions =================
	private void Idle()
	{
		speedCheck(idleSpeed);
	}

	private void Usual()
	{
		speedCheck(usualSpeed);

		// Facing away from the target (dot product not positive) is checked before rushing, and
		// rushing before starting to eat.
		if (!isOnTargetDirection())
			mState = State.ROTATE;
		else if (isNeedRush())
			mState = State.RUSH;
		else if (isPrepareToEat())
			mState = State.EAT_PREPARE;
	}

	private void Rush()
	{
		// Reaches rush speed twice as fast; the only way back to USUAL is through ROTATE.
		speedCheck(rushSpeed, 2);

		if (!isOnTargetDirection())
			mState = State.ROTATE;
		else if (isPrepareToEat())
			mState = State.EAT_PREPARE;
	}

	/// <summary>
	/// Lasts a single frame: it starts the bite animation and ieEat, then moves to EAT so neither
	/// starts again on the next frame.
	/// </summary>
	private void PrepareEat()
	{
		setAniMode(AniMode.EAT);
		MainAni.Play(true);
		StartCoroutine(ieEat());

		mState = State.EAT;
	}

	private void Eat()
	{}

	private void Rotate()
	{
		speedCheck(rotateSpeed);

		if (isOnTargetDirection())
			mState = Shark_SharkInstance.State.USUAL;
	}

	private void CoolDown()
	{
		speedCheck(idleSpeed);
	}

	private void MoveToEmit()
	{
		// Speed eases toward 0.5 but is held at 0.3 within 40 units. Within 12 units the shark
		// snaps to the spot, stops and enters NONE, so Update stops moving it while
		// ieEmitAnimation runs.
		speedCheck(0.5f);
		if ((curPosition - targetPosition).magnitude < 40)
			curSpeed = 0.3f;

		if ((curPosition - targetPosition).magnitude < 12)
		{	
			curSpeed = 0;
			curPosition = targetPosition;
			gameObject.transform.localPosition = targetPosition;

			mState = Shark_SharkInstance.State.NONE;
			StartCoroutine(ieEmitAnimation());
		}
	}
	
	private void EmitWandering()
	{
		speedCheck(wanderSpeed);
	}

	#endregion

	#region Coroutine Function
	private IEnumerator ieDelayToEmit(float delay)
	{
		yield return new WaitForSeconds(delay);

		mState = State.MOVE_TO_EMIT;
	}

	private IEnumerator ieAddTarget(Shark_FoodInstance mTarget, float delay)
	{
		yield return new WaitForSeconds(delay);

		mState = State.USUAL;
		target = mTarget;
		target.Lock();
	}

	/// <summary>
	/// Bite timeline: speed halves, then grows 1.5x at 0.25 s and again at 0.55 s (1.125x the
	/// start), since EAT does not ease speed. The multi-eat window opens at 0.7 s, and the target
	/// is marked dead at 0.85 s for the controller to kill. Cooldown lasts until the window closes
	/// at 1.6 s, and IDLE returns at 2.6 s, when the controller may assign new food.
	/// </summary>
	private IEnumerator ieEat()
	{
		Shark_SoundMgr.Instance.PlaySE(Shark_SoundMgr.Instance.Swim);
		curSpeed = curSpeed * 0.5f;

		yield return new WaitForSeconds(0.25f);

		curSpeed = curSpeed * 1.5f;

		yield return new WaitForSeconds(0.3f);
		
		curSpeed = curSpeed * 1.5f;
		Shark_SoundMgr.Instance.PlaySE(Shark_SoundMgr.Instance.Eat);
		
		yield return new WaitForSeconds(0.15f);
		bCanEatMutiFish = true;

		yield return new WaitForSeconds(0.15f);
		
		target.MarkDie();
		target = null;

		mState = State.COOL_DOWN;

		yield return new WaitForSeconds(0.75f);

		setAniMode(AniMode.SWIM);
		bCanEatMutiFish = false;

		yield return new WaitForSeconds(1f);

		mState = State.IDLE;
	}

	/// <summary>
	/// After a 1 s pause, three forward and reverse passes over frames 35-48 take 0.6 s each, about
	/// as long as 14 frames at 23 fps, so IsEmitFinish turns true about 4.6 s after the shark
	/// parks.
	/// </summary>
	private IEnumerator ieEmitAnimation()
	{
		yield return new WaitForSeconds(1f);

		for (int i = 0; i < 3; i++)
		{
			setAniMode(AniMode.EMIT);
			MainAni.enabled = true;
			MainAni.Play(false);

			yield return new WaitForSeconds(0.6f);

			setAniMode(AniMode.EMIT_REVERSE);
			MainAni.enabled = true;
			MainAni.Play(false);
			
			yield return new WaitForSeconds(0.6f);
		}

		bEmitFinish = true;
		mState = State.EMIT_WANDERING;
	}
	
	/// <summary>
	/// The loop body runs only once: five targets one second apart, then the distant point. Targets
	/// change each second whether or not they were reached, so the shark may turn toward the next
	/// point early.
	/// </summary>
	private IEnumerator ieWandering(bool bWanderReverse)
	{
		setAniMode(AniMode.SWIM);

		MainAni.enabled = true;
		MainAni.Play(true);

		while (mState == State.EMIT_WANDERING)
		{
			if (!bWanderReverse)
			{
				targetPosition = SHARK_WANDER_POS6;
				yield return new WaitForSeconds(1f);
				targetPosition = SHARK_WANDER_POS7;
				yield return new WaitForSeconds(1f);
				targetPosition = SHARK_WANDER_POS8;
				yield return new WaitForSeconds(1f);
				targetPosition = SHARK_WANDER_POS5;
				yield return new WaitForSeconds(1f);
				targetPosition = SHARK_WANDER_POS2;
				yield return new WaitForSeconds(1f);
				targetPosition = SHARK_WANDER_POSX;
				yield break;
			}
			else
			{
				targetPosition = SHARK_WANDER_POS1;
				yield return new WaitForSeconds(1f);
				targetPosition = SHARK_WANDER_POS8;
				yield return new WaitForSeconds(1f);
				targetPosition = SHARK_WANDER_POS4;
				yield return new WaitForSeconds(1f);
				targetPosition = SHARK_WANDER_POS7;
				yield return new WaitForSeconds(1f);
				targetPosition = SHARK_WANDER_POS3;
				yield return new WaitForSeconds(1f);
				targetPosition = SHARK_WANDER_POSX;
				yield break;
			}
		}
	}
	#endregion

	#region Self definition function
	private void setAniMode(AniMode aniMode)
	{
		// The EMIT modes keep the current sprite name and reuse eat frames 35-48, forward or
		// reversed; only SWIM and EAT reset the sprite.
		switch (aniMode)
		{
		case AniMode.EAT:
			MainSprite.spriteName = "Shark_Eat_01";
			MainAni.namePrefix = "Shark_Eat_";
			MainAni.m_iStartIndex = 0;
			MainAni.m_iEndIndex = 0;
			MainAni.framesPerSecond = 30;
			MainAni.ResetToBeginning(false);
			break;
		case AniMode.SWIM:
			MainSprite.spriteName = "Shark_Swim_01";
			MainAni.namePrefix = "Shark_Swim_";
			MainAni.m_iStartIndex = 0;
			MainAni.m_iEndIndex = 0;
			MainAni.framesPerSecond = 30;
			MainAni.ResetToBeginning(false);
			break;
		case AniMode.EMIT:
			MainAni.namePrefix = "Shark_Eat_";
			MainAni.m_iStartIndex = 35;
			MainAni.m_iEndIndex = 48;
			MainAni.framesPerSecond = 23;
			MainAni.ResetToBeginning(false);
			break;
		case AniMode.EMIT_REVERSE:
			MainAni.namePrefix = "Shark_Eat_";
			MainAni.m_iStartIndex = 48;
			MainAni.m_iEndIndex = 35;
			MainAni.framesPerSecond = 23;
			MainAni.ResetToBeginning(false);
			break;
		}
	}

	// =============== Algorithm Services ================
	private void speedCheck(float finalSpeed, float factor = 1)
	{
		// Steps by deltaTime * 1.5 * factor and snaps when within one step; at 60 fps, going from
		// 1.0 to 1.5 takes about 20 frames, or 10 with factor 2.
		if (curSpeed == finalSpeed)
			return;

		float changeSpeed = Time.deltaTime * speedChangeFactor * factor;
		if (curSpeed + changeSpeed < finalSpeed)
			curSpeed += changeSpeed;
		else if (curSpeed - changeSpeed > finalSpeed)
			curSpeed -= changeSpeed;
		else
			curSpeed = finalSpeed;
	}

	// Caculate rotation Degree on Z by unitDirction
	private float caculateRotation(Vector3 unitDirection)
	{
		// Returns the heading angle plus 90 degrees: acos measures 0 to 180 from +X and the sign
		// of y picks the side, so (1,0) gives 90, (0,1) gives 180 and (0,-1) gives 0.
		float angle = (float)Math.Acos(Vector3.Dot(Vector3.right, unitDirection.normalized));
		float degree = unitDirection.y > 0 ? 90 + angle * 180 / 3.1415926f : 90 - angle * 180 / 3.1415926f;

		return degree;
	}

	// Caculate the new direction
	private void caculateNewDirection()
	{
		// Not use this function
		if (mState == State.IDLE || mState == State.COOL_DOWN)
			return;
		// Eat function is different
		if (mState != State.EAT && mState != State.MOVE_TO_EMIT)
		{
			// Not be called when close to target, saving time
			if ((curPosition - targetPosition).magnitude < eatDistanceTrigger * 1.5f)
				return;
		}
		
		// Vector is fixed now
		Vector3 nowDirection = targetPosition - curPosition;
		// Tries one frame's turn in each direction and keeps whichever raises the cosine to the
		// target; if neither does, the target already lies close to the heading and the heading
		// snaps straight at it.
		float baseCos = Vector3.Dot(nowDirection.normalized, curDirection.normalized);

		// Vector will change next tick
		// re1: Clockwise rotate (+);		re2: Counterclockwise rotate (-)
		Vector3 re1 = Quaternion.Euler(0, 0, rotateAnglePerSecond * Time.deltaTime) * curDirection;
		Vector3 re2 = Quaternion.Euler(0, 0, -rotateAnglePerSecond * Time.deltaTime) * curDirection;

		// Cos compare
		float cos1 = Vector3.Dot(nowDirection.normalized, re1);
		float cos2 = Vector3.Dot(nowDirection.normalized, re2);

		// Take the best cos and return new direction "Normalized"
		if (cos1 > baseCos)
			curDirection = re1.normalized;
		else if (cos2 > baseCos)
			curDirection = re2.normalized;
		else
			curDirection = nowDirection.normalized;
	}

	// Check if shark is need to rotate.
	private bool isOnTargetDirection()
	{
		Vector3 mDir = targetPosition - curPosition;
		return Vector3.Dot(mDir, curDirection) > 0 ? true : false;
	}

	// Check if shark is need to rush.
	private bool isNeedRush()
	{
		return (targetPosition - curPosition).magnitude > rushDistanceTrigger ? true : false;
	}

	// Check if shark is ready to eat.
	private bool isPrepareToEat()
	{
		// Projects 0.7 s ahead at the current speed, which is 252 units at speed 1.5; eating
		// starts once that point is within eatDistanceTrigger of the target.
		Vector3 newPosition = curPosition + curDirection * moveLengthPerSecond * curSpeed * 0.7f;
		return (newPosition - targetPosition).magnitude < eatDistanceTrigger ? true : false;
	}

	// Update target position
	private void updateTargetPosition()
	{
		// Skips states that steer to fixed points. If the food is no longer alive before the bite
		// begins, the shark drops it and idles so the controller can retarget it; during
		// EAT_PREPARE and EAT the target is kept so ieEat can still mark it.
		if (mState == State.IDLE || mState == State.COOL_DOWN || mState == State.EMIT_WANDERING || mState == State.MOVE_TO_EMIT || target == null)
			return;

		if (!target.isAlive && mState != State.EAT && mState != State.EAT_PREPARE)
		{
			target = null;
			mState = State.IDLE;
			return;
		}

		targetPosition = target.transform.localPosition;
	}
	#endregion
}
