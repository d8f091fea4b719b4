/*
 * Draws one entry of a row of result badges: a main badge plus up to two small carry badges,
 * styled from a fish type and a shark type. SetInfo picks the sprites from the slot index and the
 * two types, then places the item. AddIndex moves the item one slot right and redraws it when it
 * leaves slot 0. ResetInfoToNewOne reuses the item as a new slot-0 entry that drops into place.
 * The last types given are kept so AddIndex can redraw without the caller passing them again.
 */
using UnityEngine;

public class Shark_HistoryItem : MonoBehaviour
{
	public UISprite MainBoard;
	public UISprite MainBackGround;
	public UISprite MainSymbol;
	public UISprite Carry1_Board;
	public UISprite Carry1_BackGround;
	public UISprite Carry1_Symbol;

	public UISprite Carry2_Board;
	public UISprite Carry2_BackGround;
	public UISprite Carry2_Symbol;

    /// <summary>
    /// Stored by SetInfo and reused by AddIndex when the item moves from slot 0 to slot 1.
    /// </summary>
    uint curFishType;
    uint curSharkType;

    int myIndex;
    public int Index
	{
        get
		{
            return myIndex;
        }
    }

    // Use this for initialization
    void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	public void SetIndex( int index )
	{
        myIndex = index;
	}

	public void SetInfo( uint fishType, uint sharkType, bool bSetPosition = true )
	{
		// Slot 0 gets the "CircleFirst" boards raised 5 units, and other slots get plain boards at
		// zero. A nonzero sharkType forces orange and yellow; otherwise a fishType of 4 or more
		// picks blue and lower picks green.
		if( myIndex == 0
		&&  sharkType != 0 )
		{
			MainBackGround.spriteName = "Circle_Orange";
			MainBoard.spriteName      = "CircleFirst_Yellow";
			MainBoard.gameObject.transform.localPosition = Vector3.up * 5f;
        }
		else
		if( myIndex == 0 )
		{
			MainBackGround.spriteName = ( fishType >= 4 ? "Circle_Blue"      : "Circle_Green");
			MainBoard.spriteName      = ( fishType >= 4 ? "CircleFirst_Blue" : "CircleFirst_Green" );
            MainBoard.gameObject.transform.localPosition = Vector3.up * 5f;
        }
		else if( sharkType != 0 )
		{
			MainBackGround.spriteName                    = "Circle_Orange";
			MainBoard.spriteName                         = "Board_Yellow";
			MainBoard.gameObject.transform.localPosition = Vector3.zero;
		}
		else
		{
			MainBackGround.spriteName                    = ( fishType >= 4 ? "Circle_Blue" : "Circle_Green");
            MainBoard.spriteName                         = ( fishType >= 4 ? "Board_Blue" : "Board_Green" );
			MainBoard.gameObject.transform.localPosition = Vector3.zero;
		}
		MainBackGround.MakePixelPerfect();
		MainBoard     .MakePixelPerfect();

		// All carry sprites are hidden first so a reused item drops badges from its earlier
		// content; the cases below turn back on only the ones they need.
		Carry1_BackGround.gameObject.SetActive( false );
		Carry2_BackGround.gameObject.SetActive( false );

		Carry1_Board.gameObject.SetActive( false );
		Carry2_Board.gameObject.SetActive( false );

		Carry1_Symbol.gameObject.SetActive( false );
		Carry2_Symbol.gameObject.SetActive( false );

		switch( sharkType )
		{
		case 0:
			MainSymbol.spriteName = "HistoryBig_" + fishType;
			break;

		case 1:
		case 2:
		case 3:
			// Shark types 1 to 3 map to main symbols 10 to 12, so 2 gives "HistoryBig_11"; the
			// fish is shown as a single carry badge.
			MainSymbol.spriteName = "HistoryBig_" + ( sharkType + 10 - 1 );

			Carry1_Board     .gameObject.SetActive( true );
			Carry1_Symbol    .gameObject.SetActive( true );
			Carry1_BackGround.gameObject.SetActive( true );

			Carry1_BackGround.spriteName = ( fishType >= 4 ? "Circle_Blue" : "Circle_Green");
			Carry1_Board     .spriteName = ( fishType >= 4 ? "Board_Blue"  : "Board_Green" );
			Carry1_Symbol    .spriteName = "HistorySmall_" + fishType;
			break;

		case 4:
		case 5:
			// Here 4 gives "HistoryBig_11" and 5 gives "HistoryBig_12". The second carry badge is
			// always orange and yellow with symbol 10.
			MainSymbol.spriteName = "HistoryBig_" + ( sharkType + 11 - 4 );

			Carry1_Board     .gameObject.SetActive( true );
			Carry2_Board     .gameObject.SetActive( true );
			Carry1_Symbol    .gameObject.SetActive( true );
			Carry2_Symbol    .gameObject.SetActive( true );
            Carry1_BackGround.gameObject.SetActive( true );
			Carry2_BackGround.gameObject.SetActive( true );

			Carry1_BackGround.spriteName = ( fishType >= 4 ? "Circle_Blue" : "Circle_Green");
			Carry2_BackGround.spriteName = "Circle_Orange";

			Carry1_Board       .spriteName = ( fishType >= 4 ? "Board_Blue"  : "Board_Green" );
			Carry2_Board       .spriteName = "Board_Yellow";
			Carry1_Symbol  .spriteName     = "HistorySmall_" + fishType;
            Carry2_Symbol  .spriteName     = "HistorySmall_" + 10u;
			break;

		// Other shark types leave MainSymbol as it was and keep every carry badge hidden.
		default:
			break;
		}

        curFishType  = fishType;
        curSharkType = sharkType;

		if( bSetPosition )
		{
            // Slot 0 sits 20 units left, and slot n sits 66·n right, so index 3 lands at x = 198.
            base.gameObject.transform.localPosition = ( myIndex == 0 ) ? Vector3.left * 20f : Vector3.right * 66f * myIndex;
            base.gameObject.SetActive( true );
		}
    }

    /// <summary>
    /// SetInfo places the item at slot 0; the item is then lifted 100 units and tweened back down
    /// over 0.5 seconds.
    /// </summary>
    public void ResetInfoToNewOne( uint fishType, uint sharkType )
    {
		myIndex = 0;
		SetInfo( fishType , sharkType );

		var goalPosition = base.gameObject.transform.localPosition;

		var original = base.gameObject.transform.localPosition + Vector3.up * 100f;
		base.gameObject.transform.localPosition = original;
		TweenPosition.Begin( base.gameObject, 0.5f, goalPosition );
    }

    public void AddIndex()
	{
        myIndex++;

		var newPosition = Vector3.right * 66f * myIndex;
		if( myIndex == 1 )
		{
			// Only the step from slot 0 needs a redraw, because slot 0 alone uses the first-slot
			// styling. Passing false keeps SetInfo from snapping the position before the tween.
			SetInfo( curFishType , curSharkType , false );
		}

		// Items past slot 10 jump straight to their position instead of tweening.
		if( myIndex <= 10 )
		{
			TweenPosition.Begin( base.gameObject, 0.5f, newPosition );
		}
		else
		{
			base.gameObject.transform.localPosition = newPosition;
		}
    }
}
