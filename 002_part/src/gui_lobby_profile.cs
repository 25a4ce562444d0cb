/*
 * Draws a rank panel for the current user that slides in from the right edge, settles at its
 * layout position and later slides back out. LoadRes must run first; it fetches the shared
 * game_info and fonts and precomputes the rectangles from the background size. ShowLobbyProfile
 * formats the ranks, DP and earned honors from gi.curUser and starts the slide. DrawGUI, called on
 * each GUI pass, moves state through slide-in, locating, normal and slide-out, and
 * HideLobbyProfile starts the exit.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class gui_lobby_profile : MonoBehaviour
{
    /// <summary>
    /// NONE keeps the default 0, which is also the initial value of state, so nothing draws until
    /// ShowLobbyProfile starts a slide-in.
    /// </summary>
    private int LB_STATE_NONE;

    private int LB_STATE_SLIDE_IN = 1;

    private int LB_STATE_LOCATING = 2;

    private int LB_STATE_SLIDE_OUT = 3;

    private int LB_STATE_NORMAL = 4;

    private game_info gi;

    private float sc;

    private bool isShow;

    private int state;

    /// <summary>
    /// Integer x used during slide-in; DrawGUI writes each interpolated step back into it, and the
    /// locating phase starts from its final value.
    /// </summary>
    private int slideX;

    private float startTime;

    private Texture2D back;

    private Rect rcBack;

    private Rect rcWorld;

    private Rect rcLocal;

    private Rect rcRival;

    private Rect rcDP;

    /// <summary>
    /// Position i in arrHonors selects slot i, so earned honors are packed left to right with no
    /// gaps.
    /// </summary>
    private Rect[] rcHonors = new Rect[7];

    private GUIStyle stRankL = new GUIStyle();

    private GUIStyle stRankS = new GUIStyle();

    private GUIStyle stNumS = new GUIStyle();

    private string strWorld = string.Empty;

    private string strLocal = string.Empty;

    private string strRival = string.Empty;

    private string strDP = string.Empty;

    private Array arrHonors = new Array();

    public virtual void LoadRes(AssetBundle ab)
    {
        gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
        font_list fl = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
        sc = gi.GetScale();
        back = (Texture2D)ab.Load("Sub_Lobby_Rank_Bg", typeof(Texture2D));
        rcBack = new Rect((float)gi.width * 0.59f, (float)gi.height * 0.158f, (float)back.width * sc, (float)back.height * sc);
        // A panel that would overrun the right edge is pulled left by the overflow: with width
        // 800, a 400-px background and sc 1, x starts at 472, the right edge is 872, so x becomes
        // 400.
        if (!(rcBack.x + rcBack.width <= (float)gi.width))
            rcBack.x = rcBack.x - (rcBack.x + rcBack.width - (float)gi.width);
        rcWorld = new Rect(rcBack.x, rcBack.y + rcBack.height * 0.14f, rcBack.width, rcBack.height * 0.25f);
        rcLocal = new Rect(-1, -1, 0, 0);
        rcRival = new Rect(rcBack.x, rcBack.y + rcBack.height * 0.42f, rcBack.width, rcBack.height * 0.25f);
        rcDP = new Rect(rcBack.x, rcBack.y + rcBack.height * 0.7f, rcBack.width, rcBack.height * 0.2f);
        Vector2 vbSize = gi.GetHonorSize();
        // The row is seven slots of 1.2 icon widths, centered in the background: 40-px icons give
        // w = 336, so a 400-wide panel starts the row 32 px in.
        float w = vbSize.x * 1.2f * (float)rcHonors.Length;
        float hx = rcBack.x + ((float)rcBack.width - w) * 0.5f;
        for (int i = 0; i < rcHonors.Length; i = checked(i + 1))
        {
            rcHonors[i] = new Rect(hx + (float)i * vbSize.x * 1.2f, rcBack.y + rcBack.height * 0.82f, vbSize.x, vbSize.y);
        }

        stRankL.alignment = TextAnchor.UpperCenter;
        stRankL.normal.textColor = new Color(0.85f, 0.85f, 0.85f);
        stRankL.font = (gi.height <= 320 ? fl.font16 : fl.font48);
        stRankS.alignment = TextAnchor.LowerRight;
        stRankS.normal.textColor = new Color(0.85f, 0.85f, 0.85f);
        stRankS.font = (gi.height <= 320 ? fl.font10 : fl.font16);
        stNumS.alignment = TextAnchor.UpperCenter;
        stNumS.normal.textColor = new Color(0.85f, 0.85f, 0.85f);
        stNumS.font = (gi.height <= 320 ? fl.font12 : fl.font24);
    }

    public virtual void UnloadResources()
    {
        isShow = false;
    }

    public virtual Rect GetRect()
    {
        return rcBack;
    }

    public virtual void IsShowProfile(bool boo)
    {
        isShow = boo;
    }

    public virtual void ShowLobbyProfile()
    {
        isShow = true;
        state = LB_STATE_SLIDE_IN;
        startTime = Time.time;
        slideX = gi.width;
        // A rank below 1 means unrated and shows the not-yet-rated text; otherwise Num2Comma3
        // formats the number.
        if (gi.curUser.worldRank < 1)
            strWorld = gi.GetText(gi.TXT_NOT_YET_RATED);
        else
            strWorld = game_info.Num2Comma3(gi.curUser.worldRank);
        if (gi.curUser.localRank < 1)
            strLocal = gi.GetText(gi.TXT_NOT_YET_RATED);
        else
            strLocal = game_info.Num2Comma3(gi.curUser.localRank);
        if (gi.curUser.rivalRank < 1)
            strRival = gi.GetText(gi.TXT_NOT_YET_RATED);
        else
            strRival = game_info.Num2Comma3(gi.curUser.rivalRank);
        strDP = RuntimeServices.op_Addition("DP  ", game_info.Num2Comma3(gi.curUser.dp));

        // Keeps the indices of honors with a level of at least 1; DrawGUI uses each index both to
        // read the level and to pick the icon.
        arrHonors.Clear();
        for (int i = 0; i < gi.curUser.honors.Length; i = checked(i + 1))
        {
            if (gi.curUser.honors[i] < 1)
            {
                continue;
            }
            arrHonors.Add(i);
        }
    }

    public virtual void HideLobbyProfile()
    {
        // isShow stays true; DrawGUI sets state to NONE once the panel reaches the screen edge,
        // which stops drawing.
        startTime = Time.time;
        state = LB_STATE_SLIDE_OUT;
    }

    public virtual void DrawGUI()
    {
        if (!isShow || state == LB_STATE_NONE)
            return;
        float cx = rcBack.x;
        int num = state;
        if (num == LB_STATE_SLIDE_IN)
        {
            // Lerps from the previous slideX toward mid-screen with a growing factor, so the panel
            // decelerates: width 800, t = 0.016 gives 793.6, truncated to 793. At t ≥ 1 Lerp
            // returns exactly 400 and the state advances.
            cx = slideX = checked((int)Mathf.Lerp((float)slideX, (float)gi.width * 0.5f, Time.time - startTime));

            if (slideX == UnityBuiltins.parseInt((float)gi.width * 0.5f))
            {
                state = LB_STATE_LOCATING;
                startTime = Time.time;
            }
        }
        else if (num == LB_STATE_LOCATING)
        {
            // Reaches the layout position in half a second; Lerp clamps its factor, so cx equals
            // rcBack.x exactly at the end.
            cx = Mathf.Lerp((float)slideX, rcBack.x, (Time.time - startTime) * 2);
            if (cx == rcBack.x)
                state = LB_STATE_NORMAL;
        }
        else if (num == LB_STATE_SLIDE_OUT)
        {
            cx = Mathf.Lerp(rcBack.x, (float)gi.width, (Time.time - startTime) * 4);
            if (cx == (float)gi.width)
                state = LB_STATE_NONE;
        }

        // At rest the precomputed rects are used; otherwise every element is shifted by the offset
        // cx − rcBack.x, so the panel moves as one piece.
        if (cx == rcBack.x)
        {
            GUI.DrawTexture(rcBack, back);
            GUI.Label(rcWorld, strWorld, stRankL);
            GUI.Label(rcLocal, strLocal, stRankS);
            GUI.Label(rcRival, strRival, stRankL);
            GUI.Label(rcDP, strDP, stNumS);
            for (int i = 0; i < arrHonors.length; i = checked(i + 1))
            {
                int hIdx = RuntimeServices.UnboxInt32(arrHonors[i]);
                GUI.DrawTexture(rcHonors[i], gi.GetHonorIcon(hIdx, gi.curUser.honors[hIdx]));
            }
        }
        else
        {
            GUI.DrawTexture(new Rect(cx, rcBack.y, rcBack.width, rcBack.height), back);
            cx -= rcBack.x;

            GUI.Label(new Rect(cx + rcWorld.x, rcWorld.y, rcWorld.width, rcWorld.height), strWorld, stRankL);
            GUI.Label(new Rect(cx + rcLocal.x, rcLocal.y, rcLocal.width, rcLocal.height), strLocal, stRankS);
            GUI.Label(new Rect(cx + rcRival.x, rcRival.y, rcRival.width, rcRival.height), strRival, stRankL);
            GUI.Label(new Rect(cx + rcDP.x, rcDP.y, rcDP.width, rcDP.height), strDP, stNumS);
            for (int i = 0; i < arrHonors.length; i = checked(i + 1))
            {
                int hIdx = RuntimeServices.UnboxInt32(arrHonors[i]);
                GUI.DrawTexture(new Rect(cx + rcHonors[i].x, rcHonors[i].y, rcHonors[i].width, rcHonors[i].height), gi.GetHonorIcon(hIdx, gi.curUser.honors[hIdx]));
            }
        }

    }

    public virtual void Main()
    {
    }
}
