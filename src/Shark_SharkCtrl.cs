/*
 * Runs one round of a shark show over a food list shared with its caller. Start creates seven
 * shark instances, and SetFoodList must supply the food before RunSharkResult turns on per-frame
 * play. While playing, Update gives each idle shark the farthest eligible food, lets sharks in
 * their eating window kill nearby extra food up to a cap, and kills food the sharks have marked.
 * Once the round's end condition holds, play either finishes at once or an emit coroutine takes
 * over and sets the finish flag later, which callers poll through SharkPlayingFinish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class Shark_SharkCtrl : MonoBehaviour {

	public GameObject SharkPrefab;
	public Transform SharkListParent;
	public UIAtlas[] SharkAtlas;

	private List<Shark_SharkInstance> SharkList;	private List<Shark_FoodInstance> FoodList;

	private bool bSharkPlayFinish = false;
	private bool bSharkPlaying = false;
	private bool bIsEatAll = false;
	private bool plusFlag = false;

	private int resultFish;
	private int resultSharkIndex;
	
	/// <summary>
	/// Kill radius for extra food around a shark. RunSharkResult multiplies the current value,
	/// turning 40 into 48 for silver, 54 for gold and 60 for king, so ClearAllShark must restore 40
	/// between rounds or the radius compounds.
	/// </summary>
	private float extraFishDetectDistance = 40;
	/// <summary>
	/// Cap and running count of food deaths, shared by all sharks; the count is reset whenever an
	/// idle shark takes a new target and grows with both extra kills and marked deaths.
	/// </summary>
	private int maxFishDieAtSameTime = 0;
	private int curFishDieAtSameTime = 0;

	private enum SharkIndex
	{
		NORMAL1	= 0,
		NORMAL2 = 1,
		NORMAL3	= 2,
		NORMAL4	= 3,
		SILVER	= 4,
		GOLD	= 5,
		KING	= 6,
	}

	private readonly Vector3[] SHARK_BEGIN_POSITION = new Vector3[]
	{
		new Vector3(650f, 150f, 0),
		new Vector3(-650f, -50f, 0),
		new Vector3(650f, -200f, 0),
		new Vector3(-650f, 200f, 0),
		new Vector3(300f, 500f, 0),
		new Vector3(-300f, -500f, 0),
		new Vector3(-100f, 500f, 0),
	};
	
	private readonly Vector3[] SHARK_BEGIN_DIRECTION = new Vector3[]
	{ 
		new Vector3(-1f, -0.1f, 0),
		new Vector3( 1f,  0.1f, 0),
		new Vector3(-1f,  0.1f, 0),
		new Vector3( 1f, -0.1f, 0),
		new Vector3(-0.1f, -1f, 0),
		new Vector3( 0.1f, 1f, 0),
		new Vector3( 0.1f, -1f, 0),
	};

	public delegate void delegateDef();
	/// <summary>
	/// Invoked in the two-stage emit sequence, so it must be assigned before a round with result
	/// code 4 or 5.
	/// </summary>
	public delegateDef dgOnSilverSharkEmit;

	public bool SharkPlayingFinish
	{
		get{ return bSharkPlayFinish; }
	}

	void Start () 
	{
		SharkList = new List<Shark_SharkInstance>();
		generateShark();
	}
	
	void Update()
	{
		if (!bSharkPlaying)
			return;

		for (int i = 0; i < SharkList.Count; i++)
		{
			if (SharkList[i].IsIdleNow && findNextTargetIndex(i) != -1)
			{
				SharkList[i].AddTarget(FoodList[findNextTargetIndex(i)]);
				// Starting a new chase gives the next eating window a fresh allowance of deaths.
				curFishDieAtSameTime = 0;	// Reset
			}

			if (SharkList[i].IsCanEatMutiFish)
				checkExtraFishDie(i);
		}

		for (int i = 0; i < FoodList.Count; i++)
		{
			// Food marked at the end of a shark's bite dies here, counts against the same cap, and
			// each death re-tests whether the round has ended.
			if (FoodList[i].isMarkDie)
			{
				FoodList[i].Die();
				curFishDieAtSameTime++;	

				checkIsPlayFinish();
			}
		}
	}

	void OnDestroy()
	{
		SharkList.Clear();
		SharkList = null;
		FoodList = null;
	}

	public void SetFoodList(List<Shark_FoodInstance> mFoodList)
	{
		FoodList = mFoodList;
	}

	/// <summary>
	/// Stops play and hides every shark; bIsEatAll, resultSharkIndex and the cap are not reset
	/// here.
	/// </summary>
	public void ClearAllShark()
	{
		bSharkPlaying = false;
		bSharkPlayFinish = false;
		plusFlag = false;
		extraFishDetectDistance = 40;

		for (int i = 0; i < SharkList.Count; i++)
			SharkList[i].CloseShark();
	}

	/// <summary>
	/// mResultFish indexes FoodList. In mResultShark, 0 sends two normal sharks that must leave the
	/// result fish uneaten, 1 is silver, 2 gold and 3 king, while 4 (gold) and 5 (king) add the
	/// two-stage emit; codes 1 to 5 eat everything. Any other code sets playing with no shark
	/// running.
	/// </summary>
	public void RunSharkResult(uint mResultFish, uint mResultShark)
	{
		bSharkPlaying = true;

		resultFish = (int)mResultFish;

		switch (mResultShark)
		{
		default:
			break;
		case 0:
			bIsEatAll = false;
			maxFishDieAtSameTime = 2;

			SharkList[(int)SharkIndex.NORMAL1].RunShark(SHARK_BEGIN_POSITION[(int)SharkIndex.NORMAL1], SHARK_BEGIN_DIRECTION[(int)SharkIndex.NORMAL1]);
			SharkList[(int)SharkIndex.NORMAL2].RunShark(SHARK_BEGIN_POSITION[(int)SharkIndex.NORMAL2], SHARK_BEGIN_DIRECTION[(int)SharkIndex.NORMAL2]);
			break;
		case 1:
			bIsEatAll = true;
			maxFishDieAtSameTime = 3;
			extraFishDetectDistance = extraFishDetectDistance * 1.2f;
			resultSharkIndex = (int)SharkIndex.SILVER;

			SharkList[(int)SharkIndex.SILVER].RunShark(SHARK_BEGIN_POSITION[(int)SharkIndex.SILVER], SHARK_BEGIN_DIRECTION[(int)SharkIndex.SILVER]);
			break;
		case 4:
			plusFlag = true;
			bIsEatAll = true;
			maxFishDieAtSameTime = 3;
			extraFishDetectDistance = extraFishDetectDistance * 1.35f;
			resultSharkIndex = (int)SharkIndex.GOLD;

			SharkList[(int)SharkIndex.GOLD].RunShark(SHARK_BEGIN_POSITION[(int)SharkIndex.GOLD], SHARK_BEGIN_DIRECTION[(int)SharkIndex.GOLD]);
			break;
		case 2:
			bIsEatAll = true;
			maxFishDieAtSameTime = 3;
			extraFishDetectDistance = extraFishDetectDistance * 1.35f;
			resultSharkIndex = (int)SharkIndex.GOLD;

			SharkList[(int)SharkIndex.GOLD].RunShark(SHARK_BEGIN_POSITION[(int)SharkIndex.GOLD], SHARK_BEGIN_DIRECTION[(int)SharkIndex.GOLD]);
			break;
		case 5:
			plusFlag = true;
			bIsEatAll = true;
			maxFishDieAtSameTime = 3;
			extraFishDetectDistance = extraFishDetectDistance * 1.5f;
			resultSharkIndex = (int)SharkIndex.KING;

			SharkList[(int)SharkIndex.KING].RunShark(SHARK_BEGIN_POSITION[(int)SharkIndex.KING], SHARK_BEGIN_DIRECTION[(int)SharkIndex.KING]);
			break;
		case 3:
			bIsEatAll = true;
			maxFishDieAtSameTime = 3;
			extraFishDetectDistance = extraFishDetectDistance * 1.5f;
			resultSharkIndex = (int)SharkIndex.KING;

			SharkList[(int)SharkIndex.KING].RunShark(SHARK_BEGIN_POSITION[(int)SharkIndex.KING], SHARK_BEGIN_DIRECTION[(int)SharkIndex.KING]);
			break;
		}
	}

	/// <summary>
	/// Started once every food is dead in an eat-all round. Plain path: the result shark emits, the
	/// result fish comes back through Emitted, and the shark wanders off. Two-stage path: the
	/// result shark emits, the silver shark appears at the origin, both wander opposite routes,
	/// five shakes play 0.4 s apart, and 2 s later the silver shark emits the fish. The finish flag
	/// follows 1 s after either path.
	/// </summary>
	private IEnumerator ieRunEmit()
	{
		if(plusFlag)
		{
			SharkList[resultSharkIndex].StartEmitting();
			while(!SharkList[resultSharkIndex].IsEmitFinish)
				yield return null;

			SharkList[(int)SharkIndex.SILVER].RunShark(Vector3.zero, Vector3.right);
			SharkList[(int)SharkIndex.SILVER].StartWandering(true);
			SharkList[resultSharkIndex].StartWandering(false);

			Shark_SoundMgr.Instance.PlaySE(Shark_SoundMgr.Instance.Emit);
			dgOnSilverSharkEmit();
			for(int i = 0; i < 5; i++)
			{
				iG_ShakeEffect.Instance.doShake(12, 10, false, null, 0.9f);
				yield return new WaitForSeconds(0.4f);
			}

			yield return new WaitForSeconds(2f);

			SharkList[(int)SharkIndex.SILVER].StartEmitting();
			while(!SharkList[(int)SharkIndex.SILVER].IsEmitFinish)
				yield return null;
			
			Shark_SoundMgr.Instance.PlaySE(Shark_SoundMgr.Instance.Emit);
			FoodList[resultFish].Emitted();
			SharkList[(int)SharkIndex.SILVER].StartWandering(true);
		}
		else
		{
			SharkList[resultSharkIndex].StartEmitting();
			while(!SharkList[resultSharkIndex].IsEmitFinish)
				yield return null;

			Shark_SoundMgr.Instance.PlaySE(Shark_SoundMgr.Instance.Emit);
			FoodList[resultFish].Emitted();
			SharkList[resultSharkIndex].StartWandering(false);
		}

		yield return new WaitForSeconds(1f);

		bSharkPlayFinish = true;
	}

	private void generateShark()
	{
		for (int i = 0; i < 7; i++)
		{
			GameObject SharkOBJ = Instantiate(SharkPrefab) as GameObject;
			Shark_SharkInstance mSharkInstance = SharkOBJ.GetComponent<Shark_SharkInstance>();
			SharkOBJ.transform.parent = SharkListParent;
			SharkOBJ.transform.localPosition = Vector3.zero;
			SharkOBJ.transform.localScale = Vector3.one;
			SharkList.Add(mSharkInstance);

			// Indexes 0-3 share type 0 and atlas 0; silver, gold and king get types and atlases 1,
			// 2 and 3, so SharkAtlas needs four entries.
			if (i < (int)SharkIndex.SILVER)
				mSharkInstance.GenerateSharkInfo(0u, SharkAtlas[0]);
			else if (i == (int)SharkIndex.SILVER)
				mSharkInstance.GenerateSharkInfo(1u, SharkAtlas[1]);
			else if (i == (int)SharkIndex.GOLD)
				mSharkInstance.GenerateSharkInfo(2u, SharkAtlas[2]);
			else
				mSharkInstance.GenerateSharkInfo(3u, SharkAtlas[3]);
		}
	}
	
	/// <summary>
	/// Eat-all rounds end when no food is alive and hand off to the emit coroutine, which sets the
	/// finish flag later; other rounds finish at once when every food except resultFish is dead.
	/// </summary>
	private void checkIsPlayFinish()
	{
		if(bIsEatAll)
		{
			for (int i = 0; i < FoodList.Count; i++)
			{
				if(FoodList[i].isAlive)
					return;
			}

			bSharkPlaying = false;
			StartCoroutine(ieRunEmit());
		}
		else
		{
			for (int i = 0; i < FoodList.Count; i++)
			{
				if(FoodList[i].isAlive && i != resultFish)
					return;
			}
			
			bSharkPlayFinish = true;
			bSharkPlaying = false;
		}
	}

	/// <summary>
	/// Kills eligible food within extraFishDetectDistance of the shark while the shared count is
	/// below the cap; with a cap of 3 and one death already counted, at most two more die.
	/// </summary>
	private void checkExtraFishDie(int sharkIndex)
	{
		for (int i = 0; i < FoodList.Count; i++)
		{
			// If food is targeted or not alive, ignore.
			if (FoodList[i].isLock || FoodList[i].isMarkDie || !FoodList[i].isAlive)
				continue;

			// Only one of three fish is edible
			if (!bIsEatAll && i == resultFish)
				continue;

			// Check fish position in shark mouth
			float dis = (FoodList[i].transform.localPosition - SharkList[sharkIndex].transform.localPosition).magnitude;
			if (curFishDieAtSameTime < maxFishDieAtSameTime && dis < extraFishDetectDistance)
			{
				curFishDieAtSameTime++;
				FoodList[i].Die();

				checkIsPlayFinish();
			}
		}
	}

	/// <summary>
	/// Picks the farthest eligible food, not the nearest. The strict comparison keeps the first of
	/// equal distances and never picks food at distance 0, and -1 means nothing is eligible.
	/// </summary>
	private int findNextTargetIndex(int index)
	{
		Vector3 mPosition = SharkList[index].gameObject.transform.localPosition;
		
		int reIndex = -1;
		float maxDistance = 0;
		float curDistance = 0;

		for (int i = 0; i < FoodList.Count; i++)
		{
			// If food is targeted or not alive, ignore.
			if (FoodList[i].isLock || FoodList[i].isMarkDie || !FoodList[i].isAlive)
				continue;

			// Only one of three fish is edible
			if (!bIsEatAll && i == resultFish)
				continue;

			curDistance = (FoodList[i].transform.localPosition - mPosition).magnitude;
			if (curDistance > maxDistance)
			{
				maxDistance = curDistance;
				reIndex = i;
			}
		}

		return reIndex;
	}
}
