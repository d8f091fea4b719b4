/*
 * Sets the left and right line-number sprites to the normal, lit or disabled image for one pay
 * line. m_LineNumID picks the entry in the three name tables and the type picks the table.
 */
using UnityEngine;

public class Alice_LineMark : MonoBehaviour
{

    /// <summary>
    /// The three tables hold 15 names each in the same order, so one zero-based ID indexes all of
    /// them; ID 0 selects the number01 names.
    /// </summary>
    private string[] strLightSpriteName = new string[]{
   "number01_Light","number02_Light","number03_Light","number04_Light","number05_Light","number06_Light",
   "number07_Light","number08_Light","number09_Light","number10_Light","number11_Light","number12_Light","number13_Light",
   "number14_Light","number15_Light"};

    private string[] strNormalSpriteName = new string[]{
    "number01_Normal","number02_Normal","number03_Normal","number04_Normal","number05_Normal","number06_Normal",
    "number07_Normal","number08_Normal","number09_Normal","number10_Normal","number11_Normal","number12_Normal","number13_Normal",
    "number14_Normal","number15_Normal"};

    private string[] strDarkSpriteName = new string[]{
    "number01_Disable","number02_Disable","number03_Disable","number04_Disable","number05_Disable","number06_Disable",
    "number07_Disable","number08_Disable","number09_Disable","number10_Disable","number11_Disable","number12_Disable","number13_Disable",
    "number14_Disable","number15_Disable"};


    public enum emLineMarkType
    {
        Normal,
        Light,
        Dark,
        Max,
    };


    public UISprite m_UISprite_Left_Script;
    public UISprite m_UISprite_Right_Script;

    public int m_LineNumID = 0;



    // Use this for initialization
    void Awake()
    {

    }


    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public void showLineMark(emLineMarkType type)
    {
        // The range check uses only the Light table's length, which equals the other two; an
        // out-of-range ID logs an error and leaves both sprites unchanged.
        if (m_LineNumID < 0 || m_LineNumID >= strLightSpriteName.Length)
        {
            Debug.LogError("showLineMark Error !!! " + m_LineNumID + " , " + strLightSpriteName.Length);
            return;
        }
        string strSpriteName = string.Empty;

        // Max matches no case, so both sprites receive the empty string set above.
        switch (type)
        {
            case emLineMarkType.Normal:
                strSpriteName = strNormalSpriteName[m_LineNumID].ToString();
                break;

            case emLineMarkType.Light:
                strSpriteName = strLightSpriteName[m_LineNumID].ToString();
                break;

            case emLineMarkType.Dark:
                strSpriteName = strDarkSpriteName[m_LineNumID].ToString();
                break;
        }
        // Both sides always show the same name.
        m_UISprite_Left_Script.spriteName = strSpriteName;
        m_UISprite_Right_Script.spriteName = strSpriteName;
    }
}
