/*
 * Fills one history row from a dice result packed as a three-digit integer, one die per decimal
 * digit. ChangeInfo shows each die and the two-digit total, then marks the row as triple, big or
 * small using a label and a text color.
 */
using UnityEngine;

public class Sicbo3D_HistoryInfo : MonoBehaviour
{

    public UILabel m_HistoryNum1;
    public UILabel m_HistoryNum2;
    public UILabel m_HistoryNum3;
    public UILabel m_HistoryTotalNum1;
    public UILabel m_HistoryTotalNum2;
    public GameObject m_LabelB;
    public GameObject m_LabelS;
    public GameObject m_LabelT;


	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {        
	}

    public void ChangeInfo(int result)
    {
        // Decodes by place value: 245 gives 2, 4 and 5.
        int HundredsDigit = result / 100;            //百位數    
        int TensDigit = (result - HundredsDigit * 100) / 10; //十位數
        int Digits = (result - HundredsDigit * 100) % 10;    //個位數

        m_HistoryNum1.text = HundredsDigit.ToString();
        m_HistoryNum2.text = TensDigit.ToString();
        m_HistoryNum3.text = Digits.ToString();
        // The total is split over two labels as tens and units: 2+4+5 = 11 shows "1" and "1", and
        // a total of 9 shows "0" and "9".
        m_HistoryTotalNum1.text = ((HundredsDigit + TensDigit + Digits) / 10).ToString();
        m_HistoryTotalNum2.text = ((HundredsDigit + TensDigit + Digits) % 10).ToString();

        // Triple is tested first, so 444 (total 12, inside the big range) is marked T in green
        // rather than B.
        if (HundredsDigit == TensDigit && TensDigit == Digits)
        {
            m_LabelB.SetActive(false);
            m_LabelS.SetActive(false);
            m_LabelT.SetActive(true);                                    
            m_HistoryNum1.color = new Color(0, 1, 0); 
            m_HistoryNum2.color = new Color(0, 1, 0);
            m_HistoryNum3.color = new Color(0, 1, 0);
            m_HistoryTotalNum1.color = new Color(0, 1, 0);
            m_HistoryTotalNum2.color = new Color(0, 1, 0);

        }
        else if((HundredsDigit + TensDigit + Digits >= 11) && (HundredsDigit + TensDigit + Digits) <= 17)
        {
            // Totals 11–17 mark B in red; the next branch marks totals 4–10 as S in orange (255,
            // 190, 0).
            m_LabelB.SetActive(true);
            m_LabelS.SetActive(false);
            m_LabelT.SetActive(false);
            m_HistoryNum1.color = new Color(1, 0, 0);
            m_HistoryNum2.color = new Color(1, 0, 0);
            m_HistoryNum3.color = new Color(1, 0, 0);
            m_HistoryTotalNum1.color = new Color(1, 0, 0);
            m_HistoryTotalNum2.color = new Color(1, 0, 0);

        }
        else if((HundredsDigit + TensDigit + Digits >= 4) && (HundredsDigit + TensDigit + Digits) <= 10)
        {
            m_LabelB.SetActive(false);
            m_LabelS.SetActive(true);
            m_LabelT.SetActive(false);
            m_HistoryNum1.color = new Color(255 / 255.0f, 190 / 255.0f, 0 / 255.0f);
            m_HistoryNum2.color = new Color(255 / 255.0f, 190 / 255.0f, 0 / 255.0f);
            m_HistoryNum3.color = new Color(255 / 255.0f, 190 / 255.0f, 0 / 255.0f);
            m_HistoryTotalNum1.color = new Color(255 / 255.0f, 190 / 255.0f, 0 / 255.0f);
            m_HistoryTotalNum2.color = new Color(255 / 255.0f, 190 / 255.0f, 0 / 255.0f);
       
        }
        else  
        {
            // With every die in 1–6, a non-triple always totals 4–17, so reaching this branch
            // needs a digit outside that range, such as 120 with total 3. All three marks are
            // hidden, and the label colors stay as the previous call set them.
            m_LabelB.SetActive(false);
            m_LabelS.SetActive(false);
            m_LabelT.SetActive(false);
        }

    }

}//end class
