/*
 * One animated fish sprite that loops along one of three waypoint paths. A controller fills it
 * with GenerateFoodInfo and then AddPositon calls. StartWandering activates it and starts
 * ieRunning, which snaps to each waypoint, tweens to the next, and lets Update turn it over the
 * same span. Speed scales both the step time (0.5 s / speed) and the frame rate. Emitted flies it
 * spinning from a fixed point onto the path chosen by an earlier StartWandering, then resumes
 * running. Die hides it and reports through dgOnFoodDie; the lock and death-mark flags are only
 * stored for callers to read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UISprite))]
[RequireComponent(typeof(iG_UISpriteAnimation))]
public class Shark_FoodInstance : MonoBehaviour {
	
	public delegate void delegateDef(int index);
	
	private float				mMoveSpeed = 1.0f;
	
	private int					mFoodType;
	private int					mFoodKind;
	
	private UISprite			mFoodSprite;
	private iG_UISpriteAnimation mFoodAnimate;
	
	private bool				bIsAlive = false;
	private bool				bRotate = false;
	private bool				bEmitRoate = false;
	private bool				bLock = false;
	private bool				bMarkDie = false;
	
	private float				zCurRotateAngle;
	private float				zNextRotateAngle;
	
	private List<Vector3>		mPositionList1;
	private List<Vector3>		mPositionList2;
	private List<Vector3>		mPositionList3;
	private List<Vector3>		mCurPosList;
	private int					mPosIndex;
	
	/// <summary>
	/// Added to every stored waypoint; ieEmitting's start point (0, -70) is this offset applied to
	/// the origin.
	/// </summary>
	private Vector3				offsetForPosition = new Vector3(0, -70, 0);
	
	public delegateDef			dgOnFoodDie;
	public delegateDef			dgOnFoodEmit;
	
	public bool isAlive {
		get {	return this.bIsAlive; }
	}
	
	public bool isLock {
		get {	return this.bLock;	 }
	}
	
	public bool isMarkDie {
		get {	return this.bMarkDie; }
	}

	void Start () {
	}
	
	void Update () {
		if (bIsAlive && bRotate) {
			// Spreads the turn evenly over one step: the angle change, already kept within ±180 by
			// ieRunning, is divided by the step time and scaled by frame time. Example: a 90°
			// change at speed 1 turns at 180° per second for 0.5 s.
			gameObject.transform.localEulerAngles += new Vector3(0, 0, ((zNextRotateAngle - zCurRotateAngle) % 360) / (0.5f / mMoveSpeed) * Time.deltaTime);
		}
		if (bEmitRoate) {
			// While emitting, the fish spins at two full turns per second.
			gameObject.transform.localEulerAngles += new Vector3(0, 0, 720 * Time.deltaTime);
		}
	}
	
	void OnDestroy() {
		mPositionList1 = null;
		mPositionList2 = null;
		mPositionList3 = null;
		mFoodSprite = null;
		mFoodAnimate = null;
		
		dgOnFoodDie = null;
		dgOnFoodEmit = null;
	}
	
	private void runPath(int listIndex, int posIndex) {
		// Stopping the previous loop keeps a single ieRunning moving the fish; an unknown
		// listIndex keeps the previous path.
		StopAllCoroutines();
		mPosIndex = posIndex;
		
		switch (listIndex) {
		case 0:
			mCurPosList = mPositionList1;
			break;
		case 1:
			mCurPosList = mPositionList2;
			break;
		case 2:
			mCurPosList = mPositionList3;
			break;
		}
		
		mFoodAnimate.ResetToBeginning(false);
		mFoodAnimate.enabled = true;
		StartCoroutine(ieRunning());
	}
	
	private void setAlive(bool isAlive) {
		bIsAlive = isAlive;
		gameObject.SetActive(isAlive);
	}
	
	private void setSpeed(float speed = 1.0f) {
		mMoveSpeed = speed;
		// The frame rate is 12 + 4 × speed: 16 fps at speed 1, 20 at 2 and 28 at 4.
		mFoodAnimate.framesPerSecond = (int)(12 + 4 * speed);
	}
	
	public void GenerateFoodInfo(int foodType, int foodKind) {
		mFoodType = foodType;
		mFoodKind = foodKind;
		
		mFoodSprite = gameObject.GetComponent<UISprite>();
		// Kind 3 gives the first frame "Fish3_01" and the animation prefix "Fish3_".
		mFoodSprite.spriteName = "Fish" + mFoodKind + "_01";
		mFoodSprite.MakePixelPerfect();
		
		mFoodAnimate = gameObject.GetComponent<iG_UISpriteAnimation>();
		mFoodAnimate.namePrefix = "Fish" + mFoodKind + "_";
		mFoodAnimate.ResetToBeginning(false);
		mFoodAnimate.enabled = false;
		
		// Fresh lists mean a repeat call discards earlier waypoints. The object is left inactive
		// until StartWandering or Emitted.
		mPositionList1 = new List<Vector3>();
		mPositionList2 = new List<Vector3>();
		mPositionList3 = new List<Vector3>();
		
		gameObject.SetActive(false);
	}
	
	public void AddPositon(int listIndex, Vector3 pos) {
		pos += offsetForPosition;
		switch (listIndex) {
		case 0:
			mPositionList1.Add(pos);
			break;
		case 1:
			mPositionList2.Add(pos);
			break;
		case 2:
			mPositionList3.Add(pos);
			break;
		}
	}
	
	public void StartWandering(int listIndex, int posIndex = 0) {
		bLock = false;
		bMarkDie = false;
		setAlive(true);
		setSpeed(1.0f);
		runPath(listIndex, posIndex);
	}
	
	public void StartEscaping() {
		setSpeed(4.0f);
	}
	
	public void Die() {
		mFoodAnimate.enabled = false;
		// Deactivating the object also stops its coroutines. The kind, not the type, goes to
		// dgOnFoodDie, which must be assigned.
		bMarkDie = false;
		setAlive(false);
		dgOnFoodDie(mFoodKind);
	}
	
	public void Survive() {
		setSpeed(1.0f);
	}
	
	public void MarkDie() {
		bMarkDie = true;
	}
	
	public void Lock() {
		bLock = true;
	}
	
	public void Emitted() {
		setAlive(true);
		mFoodAnimate.enabled = true;
		StartCoroutine(ieEmitting());
	}
	
	private int findNearestPosIndex(Vector3 position) {
		int index = -1;
		float minDist = 100000;
		// Only every fourth waypoint is checked, so the result is a multiple of 4. It is -1 if the
		// list is empty or every checked point is at least 100000 away.
		for (int i = 0; i < mCurPosList.Count; i += 4) {
			float dist = (position - mCurPosList[i]).magnitude;
			if (dist < minDist) {
				minDist = dist;
				index = i;
			}
		}
		return index;
	}
	
	private float caculateZRotation(Vector3 nextPoint, Vector3 currentPoint) {
		Vector3 nextVect = (nextPoint - currentPoint).normalized;
		
		// Acos of the dot product with the x axis gives 0–180°; 90 is added above the axis and
		// subtracted below it. Example: moving right gives 90, up gives 180, down gives 0 and left
		// gives -90.
		float angle_now = (float) Math.Acos((double) Vector3.Dot(Vector3.right, nextVect));
		float angle = (nextVect.y > 0) ? (90.0f + angle_now * 180.0f / Mathf.PI) : (90.0f - angle_now * 180.0f / Mathf.PI);
		
		return angle;
	}
	
	private IEnumerator ieEmitting() {
		int posIndex = findNearestPosIndex(new Vector3(-300, -100, 0));
		
		setAlive(true);
		gameObject.transform.localPosition = new Vector3(0, -70, 0);
		mFoodAnimate.ResetToBeginning(false);
		mFoodAnimate.enabled = true;
		bEmitRoate = true;
		TweenPosition.Begin(gameObject, 1.0f, mCurPosList[posIndex]);
		
		yield return new WaitForSeconds(1.0f);
		bEmitRoate = false;
		// After the 1 s flight the emit callback fires, and the fish runs on from that waypoint at
		// double speed.
		dgOnFoodEmit(mFoodKind);
		
		mPosIndex = posIndex;
		setSpeed(2.0f);
		StartCoroutine(ieRunning());
	}
	
	private IEnumerator ieRunning() {		
		while (bIsAlive) {
			// The heading comes from the previous waypoint, wrapping to the last one at index 0.
			// Snapping to the current point drops any drift from the last tween.
			zCurRotateAngle = caculateZRotation(mCurPosList[mPosIndex], mCurPosList[(mCurPosList.Count + mPosIndex - 1) % mCurPosList.Count]);
			
			gameObject.transform.localPosition = mCurPosList[mPosIndex];
			gameObject.transform.localEulerAngles = new Vector3(0, 0, zCurRotateAngle);
			
			if (mPosIndex == (mCurPosList.Count - 1)) {
				zNextRotateAngle = caculateZRotation(mCurPosList[0], mCurPosList[mPosIndex]);
				TweenPosition.Begin(gameObject, 0.5f / mMoveSpeed, mCurPosList[0]);
				mPosIndex = 0;
			}
			else {
				zNextRotateAngle = caculateZRotation(mCurPosList[mPosIndex+1], mCurPosList[mPosIndex]);
				TweenPosition.Begin(gameObject, 0.5f / mMoveSpeed, mCurPosList[mPosIndex+1]);
				mPosIndex++;
			}
			// Keeps the turn the short way round: a change from 170 to -170 becomes a +20 turn.
			if (zNextRotateAngle - zCurRotateAngle > 180)
				zNextRotateAngle -= 360;
			if (zNextRotateAngle - zCurRotateAngle < -180)
				zNextRotateAngle += 360;
			
			bRotate = true;
			yield return new WaitForSeconds(0.5f / mMoveSpeed);
			bRotate = false;
		}
	}
}
