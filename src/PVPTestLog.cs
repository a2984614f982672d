/*
 * Shows the current round number as a large orange label starting at the top centre of the screen;
 * the round is derived from a time passed to the static SetTime.
 */
using UnityEngine;
public class PVPTestLog : MonoBehaviour
{
    public static string MineHeroData = string.Empty;
    public static string EnemyHeroData = string.Empty;
    static float CurTime;
    static int iCurRound;
    public static void SetTime(float t)
    {
        PVPTestLog.CurTime = t;
        // Each round is 0.2 time units long and the result is truncated: t = 1.05 gives 5.25,
        // stored as round 5.
        PVPTestLog.iCurRound = (int)(t / 0.2f);
    }

    void OnGUI()
    {
        GUIStyle style = new GUIStyle();
        style.normal.background = null;
        style.normal.textColor = new Color(1.0f, 0.5f, 0.0f);
        style.fontSize = 80;
        GUI.Label(new Rect(Screen.width / 2, 0, 200, 200), "当前回合数: " + iCurRound, style);
    }
}
