/*
 * Converts between credits and cents with an integer ratio held in a shared instance. The instance
 * methods use the stored Ratio when ratio is left at -1; the static ones take it explicitly. All
 * results are truncated toward zero.
 */
using igamingslib;

public class iG_RatioCtrl {
    /// <summary>
    /// -1 marks a ratio that has not been set.
    /// </summary>
    private int m_iRatio = -1;

    #region mySingleton
    private static iG_RatioCtrl m_Instance = new iG_RatioCtrl();
    public static iG_RatioCtrl Instance {
        get {
            return m_Instance;
        }
    }
    #endregion

    /// <summary>
    /// 設定ratio值
    /// </summary>
    public int Ratio {
        get {
            return m_iRatio;
        }
        set {
            m_iRatio = value;
        }
    }

    /// <summary>
    /// 換算成cent
    /// </summary>
    /// <param name="_credit">原值</param>
    /// <param name="ratio">換算比</param>
    /// <returns></returns>
    public int CreditToCent(float _credit, int ratio = -1) {
        // Zero returns early, before any ratio is needed.
        if (_credit == 0f) {
            return 0;
        }

        #region 變更後
        /*換算為cent時直接捨去，不然cent數字會算不出來*/
        //ratio預設不帶，則直接使用設定值
        if (ratio == -1) {
            if (m_iRatio == -1) {
                UnityEngine.Debug.LogError("請先設定幣值比");
            } else {
                ratio = m_iRatio;
            }
        }

        // The product is taken in decimal and the cast drops the fraction: 1.257 credits at ratio
        // 100 gives 125.
        return (int)(ratio * (decimal)_credit);
        #endregion
    }

    /// <summary>
    /// 換算成credit
    /// </summary>
    /// <param name="_cent">原值</param>
    /// <param name="ratio">換算比</param>
    /// <returns>credit值</returns>
    public int CentToCredit(float _cent, int ratio = -1) {
        if (_cent == 0f) {
            return 0;
        }

        #region 變更後
        //ratio預設不帶，則直接使用設定值
        if (ratio == -1) {
            if (m_iRatio == -1) {
                UnityEngine.Debug.LogError("請先設定幣值比");
            } else {
                ratio = m_iRatio;
            }
        }

        // Float division, then truncation: 250 cents at ratio 100 gives 2, not 2.5.
        return (int)(_cent / ratio);
        #endregion
    }

    /// <summary>
    /// 換算成cent(static)
    /// </summary>
    /// <param name="_credit">原值</param>
    /// <param name="ratio">換算比</param>
    /// <returns></returns>
    public static int creditToCent(float _credit, int ratio) {
        return (int)(ratio * (decimal)_credit);
    }

    /// <summary>
    /// 換算成credit(static)
    /// </summary>
    /// <param name="_cent">原值</param>
    /// <param name="ratio">換算比</param>
    /// <returns>credit值</returns>
    public static int centToCredit(float _cent, int ratio) {
        return (int)(_cent / ratio);
    }

}
