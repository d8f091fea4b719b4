/*
 * Moves a displayed value one step toward a target per call, with step sizes read from a table the
 * caller passes in. Each table row holds a distance limit and a step. The first row whose limit is
 * at least the remaining distance gives the step, which is scaled by the elapsed time, rounded to
 * four decimals and clamped so the value never passes the target. A distance beyond the last row,
 * a null table or any exception returns the target at once. The tables are instance fields,
 * reached through the shared Instance.
 */
using System;
using System.Linq;

public class iG_JpRollingMgr {
    public readonly float[,] ROLLING_TYPE_C = {
                                                  {2,0.03f},
                                                  {5,0.06f},
                                                  {10,0.1f},
                                                  {20,0.13f},
                                                  {30,0.16f},
                                                  {40,0.2f},
                                                  {50,0.23f},
                                                  {150,0.5f},
                                                  {250,1f},
                                                  {1000,11f}
                                              };
    public readonly float[,] ROLLING_TYPE_B = {
                                                  {2,0.015f},
                                                  {5,0.03f},
                                                  {10,0.05f},
                                                  {20,0.065f},
                                                  {30,0.08f},
                                                  {40,0.1f},
                                                  {50,0.115f},
                                                  {150,0.25f},
                                                  {250,0.6f},
                                                  {1000,11f}
                                              };
    /// <summary>
    /// Matches ROLLING_TYPE_S4R row for row except the last step, which is 11 here and 1.2 there.
    /// </summary>
    public readonly float[,] ROLLING_TYPE_A = {
                                                  {2,0.0075f},
                                                  {5,0.015f},
                                                  {10,0.025f},
                                                  {20,0.0325f},
                                                  {30,0.04f},
                                                  {40,0.05f},
                                                  {50,0.05575f},
                                                  {150,0.125f},
                                                  {250,0.3f},
                                                  {1000,11f}
                                              };
    /// <summary>
    /// 鯊魚4星Rolling Rule
    /// </summary>
    public readonly float[,] ROLLING_TYPE_S4R = {
                                                  {2,0.0075f},
                                                  {5,0.015f},
                                                  {10,0.025f},
                                                  {20,0.0325f},
                                                  {30,0.04f},
                                                  {40,0.05f},
                                                  {50,0.05575f},
                                                  {150,0.125f},
                                                  {250,0.3f},
                                                  {1000,1.2f}
                                              };

    #region mySingleton
    private static iG_JpRollingMgr _instance = new iG_JpRollingMgr();
    public static iG_JpRollingMgr Instance {
        get { return _instance; }
    }
    #endregion 

    /// <summary>
    /// 依據經過時間，轉譯移動值
    /// </summary>
    /// <param name="move">原始移動值</param>
    /// <returns>轉譯移動值</returns>
    private float _translate_move_by_frameRate(float move, int passTime) {
        // A passTime of 40 gives a factor of 1, so the table step is used unchanged; 80 doubles it
        // and 0 gives no movement.
        float result = move * passTime * 0.025f;
        result = (float)Math.Round(result, 4);
        return result;
    }

    /// <summary>
    /// 取得相對應的Rolling值
    /// </summary>
    /// <param name="from">現在值</param>
    /// <param name="to">目標值</param>
    /// <param name="rule">RollingRule</param>
    /// <returns>相對應的Rolling值，
    /// 失敗時(null OR 超過RollingRule範圍)回傳目標值
    /// </returns>
    public float GetRollingValue(float from, float to, float[,] rule, int passTime) {
        //依據ruke是否null回應
        if (rule == null)
            return to;
        //若長度為0則回應目標值
        if (rule.Rank == 0)
            return to;
        //若相等反不變化，直接回傳
        if (from == to)
            return to;

        float dist = to - from;
        float df = Math.Abs(dist);
        // Equal values return earlier, so isAdd is true only for a rising value.
        bool isAdd = (dist >= 0);

        try {
            #region 依據rule回傳
            //走訪計算
            float sgDiff;
            float sgChg;
            if (isAdd) {
                //走訪
                for (int i = 0, cnt = rule.Length / rule.Rank; i < cnt; ++i) {

                    sgDiff = rule[i, 0];
                    sgChg = _translate_move_by_frameRate(rule[i, 1], passTime);
                    // Example with ROLLING_TYPE_C and passTime 40: going from 100 to 103 leaves 3,
                    // which is past the limit 2 and within 5, so the step is 0.06 and the result
                    // is 100.06.
                    if (df <= sgDiff) {
                        float check = from + sgChg;
                        // Clamping stops overshoot: from 102.99, the same step would reach 103.05,
                        // so 103 is returned.
                        if (check > to)
                            check = to;
                        return check;
                    }
                }
            } else {
                for (int i = 0, cnt = rule.Length / rule.Rank; i < cnt; ++i) {
                    sgDiff = rule[i, 0];
                    sgChg = _translate_move_by_frameRate(rule[i, 1], passTime);
                    if (df <= sgDiff) {
                        // Counting down mirrors the upward case, subtracting the step and clamping
                        // at the target from below.
                        float check = from - sgChg;
                        if (check < to)
                            check = to;
                        return check;
                    }
                }
            }
            #endregion
        } catch (Exception) { return to; }

        //都沒撞上時indexOutOfRange則直接回傳目標值
        return to;
    }

}
