/*
 * Slides two mirrored result panels, one for the local player and one for the opponent, in from
 * opposite screen edges, then reveals their DP, EXP and TOKENS rows one at a time. LoadRes must
 * run first, because it cuts the digit strip into glyphs, finds game_info and builds the styles
 * that the other methods read. ShowVSResult and HideVSResult only set flags and wait. DrawGUI
 * moves the panels on each call and clears those flags, so it must keep being called for either
 * coroutine to finish. VSInfo is a separate serializable data holder.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public partial class gui_vs_result : MonoBehaviour
{
    Texture2D bgImg;
    Texture2D txtDP;
    Texture2D txtExp;
    Texture2D txtGP;

    /// <summary>
    /// Glyphs cut from the number strip by LoadRes: indices 0 to 9 hold the digits, and the sign
    /// glyphs follow.
    /// </summary>
    Texture2D[] fontR;

    GUIStyle titleSt;
    GUIStyle nameSt;
    GUIStyle textSt;
    GUIStyle numSt;

    /// <summary>
    /// These are the resting rects of the two panels. rcR has a negative width, so it extends
    /// leftward from its x.
    /// </summary>
    Rect rcL;
    Rect rcR;

    private game_info gi;
    private float sc;

    string dpStr;
    string expStr;
    string goldStr;
    string dpPlusStr;
    string expPlusStr;
    string goldPlusStr;

    /// <summary>
    /// adventGUI is true while the panels slide in and exitGUI while they slide out. isShow is
    /// cleared when the slide-out ends, which releases HideVSResult.
    /// </summary>
    bool adventGUI;
    float guiTime;
    bool exitGUI;

    float startTime;
    bool isShow = false;

    /// <summary>
    /// xl and xr hold the current panel x. tl and tr are the off-screen start positions, reused as
    /// the exit targets.
    /// </summary>
    int xl, xr, tl, tr;

    /// <summary>
    /// Number of stat rows, from 0 to 3, that DrawContents reveals.
    /// </summary>
    int showStep = 0;
    float showStepTime = 0;

    public virtual void LoadRes(AssetBundle ab)
    {
        bgImg = (Texture2D)ab.Load("Result_VsFirends_UserInfo_Bg", typeof(Texture2D));

        Texture2D numTex = (Texture2D)ab.Load("Result_Number04", typeof(Texture2D));

        // The strip holds 13 equal cells side by side. For example, a 260-pixel-wide texture gives
        // 20-pixel glyphs, with cell i starting at x = 20*i.
        int w = numTex.width / 13;
        int h = numTex.height;
        fontR = new Texture2D[13];

        for (int i = 0; i < fontR.Length; i++)
        {
            Color[] colors = numTex.GetPixels(i * w, 0, w, h);
            fontR[i] = new Texture2D(w, h, TextureFormat.RGBA32, false);
            fontR[i].SetPixels(0, 0, w, h, colors);
            // Apply uploads the copied pixels; without it the new textures would not show them.
            fontR[i].Apply();
        }

        gi = (game_info)GameObject.FindWithTag("GameInfo").GetComponent(typeof(game_info));
        font_list fonts = (font_list)GameObject.FindWithTag("GameInfo").GetComponent(typeof(font_list));

        sc = gi.GetScale();

        titleSt = new GUIStyle();
        titleSt.alignment = TextAnchor.MiddleLeft;
        titleSt.normal.textColor = new Color(0.42f, 0.56f, 0.63f);
        // Screens taller than 320 use the larger font of each pair.
        titleSt.font = (gi.height > 320) ? fonts.font16 : fonts.font10;

        nameSt = new GUIStyle();
        nameSt.alignment = TextAnchor.MiddleLeft;
        nameSt.normal.textColor = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
        nameSt.font = (gi.height > 320) ? fonts.font16 : fonts.font10;

        textSt = new GUIStyle();
        textSt.alignment = TextAnchor.MiddleLeft;
        textSt.normal.textColor = new Color(204.0f / 255.0f, 204.0f / 255.0f, 204.0f / 255.0f);
        textSt.font = (gi.height > 320) ? fonts.font24 : fonts.font12;

        numSt = new GUIStyle();
        numSt.alignment = TextAnchor.MiddleRight;
        numSt.normal.textColor = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
        numSt.font = (gi.height > 320) ? fonts.font24 : fonts.font12;
    }

    private VSResultInfo youInfo;
    private VSResultInfo opponentInfo;

    public virtual IEnumerator ShowVSResult(VSResultInfo you, VSResultInfo opponent)
    {
        youInfo = you;
        opponentInfo = opponent;

        youInfo.SetStr();
        opponentInfo.SetStr();

        adventGUI = true;
        exitGUI = false;
        isShow = true;
        guiTime = Time.time;
        showStep = 0;

        youInfo.nationFlag = gi.GetNationFlagIcon(you.nation);
        opponentInfo.nationFlag = gi.GetNationFlagIcon(opponent.nation);

        // The left panel rests 3.5% in from the left edge. The negative width puts the right
        // panel's right edge 3.5% in from the right edge. Both sit at 70% of the screen height.
        rcL = new Rect(gi.width * 0.035f, gi.height * 0.7f, bgImg.width * sc, bgImg.height * sc);
        rcR = new Rect(gi.width * 0.965f, gi.height * 0.7f, -bgImg.width * sc, bgImg.height * sc);

        // Each panel starts a full panel width beyond its own screen edge.
        tl = xl = (int)(-bgImg.width * sc);
        tr = xr = (int)(gi.width + bgImg.width * sc);

        // Only DrawGUI clears adventGUI, when the left panel arrives, so this wait depends on
        // DrawGUI being called.
        while (adventGUI)
            yield return null;

        yield return new WaitForSeconds(0.15f);

        // After a 0.15 s pause, showStep becomes 1, 2 and then 3, with 0.08 s between steps.
        for (int i = 0; i < 3; i++)
        {
            showStep = i + 1;
            yield return new WaitForSeconds(0.08f);
        }
    }

    public virtual IEnumerator HideVSResult()
    {
        // Resetting guiTime restarts the lerp clock for the slide-out.
        exitGUI = true;
        guiTime = Time.time;

        while (isShow)
            yield return null;
    }

    public virtual void DrawContents(int x, int y, VSResultInfo info)
    {
        // nation flag
        float height = gi.height * 0.05f;
        float width = height * 1.2f;
        GUI.DrawTexture(new Rect(x + gi.height * 0.02f, y + gi.height * 0.025f, width, height), info.nationFlag);

        GUI.Label(new Rect(x + gi.height * 0.13f, y + gi.height * 0.01f, gi.width * 0.4f, gi.height * 0.05f), info.title, titleSt);

        GUI.Label(new Rect(x + gi.height * 0.13f, y + gi.height * 0.05f, gi.width * 0.4f, gi.height * 0.05f), info.name, nameSt);

        float cy = y + gi.height * 0.1f;
        float gap = gi.height * 0.05f;

        // The flag, title and name draw at every step. Each stat row below returns early until
        // showStep reaches it.
        if (showStep < 1) return;

        // DP
        GUI.Label(new Rect(x + gi.height * 0.02f, cy, gi.width * 0.1f, gi.height * 0.05f), "DP", textSt);
        GUI.Label(new Rect(x + gi.height * 0.13f, cy, gi.width * 0.13f, gi.height * 0.05f), info.dpStr, numSt);
        DrawFontR(new Vector2(x + gi.height * 0.4f, cy), info.dpPlusStr);
        cy += gap;

        if (showStep < 2) return;

        // EXP
        GUI.Label(new Rect(x + gi.height * 0.02f, cy, gi.width * 0.1f, gi.height * 0.05f), "EXP", textSt);
        GUI.Label(new Rect(x + gi.height * 0.13f, cy, gi.width * 0.13f, gi.height * 0.05f), info.expStr, numSt);
        DrawFontR(new Vector2(x + gi.height * 0.4f, cy), info.expPlusStr);
        cy += gap;

        if (showStep < 3) return;

        // GOLD
        GUI.Label(new Rect(x + gi.height * 0.02f, cy, gi.width * 0.1f, gi.height * 0.05f), "TOKENS", textSt);
        GUI.Label(new Rect(x + gi.height * 0.13f, cy, gi.width * 0.13f, gi.height * 0.05f), info.gpStr, numSt);
        DrawFontR(new Vector2(x + gi.height * 0.4f, cy), info.gpPlusStr);
        cy += gap;
    }

    /// <summary>
    /// Right-aligns str to pos.x like gui_result.DrawFontR; in this 13-glyph strip '+' is glyph 10
    /// and '-' glyph 11.
    /// </summary>
    public virtual void DrawFontR(Vector2 pos, string str)
    {
        float tw = fontR[0].width * sc;
        float th = fontR[0].height * sc;
        // The start is moved left by the whole string width at 0.75-glyph spacing, so the text
        // ends at pos.x. For example, with a glyph width of 20, "+15" starts 45 pixels to the
        // left, and neighbouring glyphs overlap by a quarter.
        float xx = pos.x - tw * 0.75f * str.Length;
        for (int i = 0; i < str.Length; i++)
        {
            // Digits map by subtracting 48, the code of '0', so '7' draws glyph 7.
            int cc = (str[i] == '+') ? 10 : (str[i] == '-') ? 11 : str[i] - 48;
            GUI.DrawTexture(new Rect(xx, pos.y, tw, th), fontR[cc]);
            xx += tw * 0.75f;
        }
    }

    public virtual void DrawGUI(Vector2 ap)
    {
        if (!isShow)
            return;

        float spd = 5f;

        if (adventGUI)
        {
            // t is (Time.time - guiTime) * 5, and xl is fed back on each call, so the panels ease
            // in and land on the target once 0.2 s have passed and t reaches 1. The int cast lets
            // the equality test below match exactly.
            xl = (int)Mathf.Lerp(xl, rcL.x, (Time.time - guiTime) * spd);
            xr = (int)Mathf.Lerp(xr, rcR.x, (Time.time - guiTime) * spd);

            // Only the left panel is checked, because both panels share the same t and reach their
            // targets together.
            if (xl == (int)rcL.x)
                adventGUI = false;
        }
        else if (exitGUI)
        {
            // The slide-out runs only after the slide-in has finished, since it is the else
            // branch.
            xl = (int)Mathf.Lerp(xl, tl, (Time.time - guiTime) * spd);
            xr = (int)Mathf.Lerp(xr, tr, (Time.time - guiTime) * spd);

            if (xl == tl)
            {
                exitGUI = false;
                isShow = false;
            }
        }

        // ap shifts both panels at draw time without changing xl or xr.
        GUI.DrawTexture(new Rect(xl + ap.x, rcL.y + ap.y, rcL.width, rcL.height), bgImg);
        DrawContents((int)(xl + ap.x + gi.height * 0.05f), (int)(rcL.y + ap.y + gi.height * 0.02f), youInfo);

        GUI.DrawTexture(new Rect(xr + ap.x, rcR.y + ap.y, rcR.width, rcR.height), bgImg);
        // Because rcR.width is negative, xr + rcR.width is the right panel's left edge. The
        // contents start 0.1 screen heights in from that edge, against 0.05 on the left panel.
        DrawContents((int)(xr + ap.x + rcR.width + gi.height * 0.1f), (int)(rcR.y + ap.y + gi.height * 0.02f), opponentInfo);
    }
}


/// <summary>
/// A serializable holder for a name, a title, a flag, HP values and three timers; nothing in
/// gui_vs_result reads it.
/// </summary>
[Serializable]
public class VSInfo
{
    public string name;
    public string callTitle;

    public Texture2D flag;

    public int maxHP;
    public int curHP;
    public int refillHP;
    public int waitDamage;

    public float convTime;        // text converstaion time
    public float damageTime;      // damage time
    public float refillTime;      // refill time
}
