/*
 * Draws the top title bar, with a channel or lobby caption and help and back buttons, and animates
 * it sliding down from above the screen and back up. ShowTopChannel and ShowTopLobby pick the
 * caption and start the slide-in, and that caption also decides whether GoHelp and GoExit send
 * "channel" or "lobby" with their messages. Update ignores input during slides and during the
 * button burst effect. HideTop is a coroutine that starts the slide-out and finishes only after
 * DrawGUI ends it, so DrawGUI must keep being called while it waits.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class gui_lobby_top : MonoBehaviour
{
    private Texture2D[] btBack_ = new Texture2D[3];

    private Texture2D[] btHelp_ = new Texture2D[3];

    private Texture2D titleChannel_;

    private Texture2D titleLobby_;

    private Texture2D titleBack_;

    /// <summary>
    /// GoHelp and GoExit compare this to titleChannel_ to choose their message argument.
    /// </summary>
    private Texture2D refTitle_;

    private Texture2D effImg_;

    private game_info gi;

    private play_sound sfx;

    private float sc;

    private Rect rcTitle;

    private Rect rcTxt;

    private Rect rcExit;

    private Rect rcHelp;

    /// <summary>
    /// Rectangle of the running burst effect, set together with effImg_ by GoHelp or GoExit.
    /// </summary>
    private Rect rcEff;

    private bool isShow;

    /// <summary>
    /// While true, the pressed texture is drawn for the matching button.
    /// </summary>
    private bool isBtHelp;

    private bool isBtExit;

    private float startTime = -1;

    /// <summary>
    /// Start of the current slide; both slide branches measure their progress from it.
    /// </summary>
    private float titleTime = -1;

    private bool titleSlideIn;

    private bool titleSlideOut;

    /// <summary>
    /// −1 when no burst is running; input is blocked while it is positive.
    /// </summary>
    private float effStartTime = -1;

    public virtual void LoadRes(AssetBundle ab)
    {
        gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
        sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
        sc = gi.GetScale();
        titleChannel_ = (Texture2D)ab.Load("Sub_Title_Channel", typeof(Texture2D));
        titleLobby_ = (Texture2D)ab.Load("Sub_Title_Lobby", typeof(Texture2D));
        titleBack_ = (Texture2D)ab.Load("Main_Menu_Bg", typeof(Texture2D));
        btBack_[0] = (Texture2D)ab.Load("Btn_Back_no", typeof(Texture2D));
        btBack_[1] = (Texture2D)ab.Load("Btn_Back_pr", typeof(Texture2D));
        btBack_[2] = (Texture2D)ab.Load("Btn_Back_eff", typeof(Texture2D));
        btHelp_[0] = (Texture2D)ab.Load("Main_Btn_Help_no", typeof(Texture2D));
        btHelp_[1] = (Texture2D)ab.Load("Main_Btn_Help_pr", typeof(Texture2D));
        btHelp_[2] = (Texture2D)Resources.Load("gui/button_effect", typeof(Texture2D));
        // The bar spans the full width, starts 1% of screen height down and is 13% of it tall.
        rcTitle = new Rect(0f, (float)gi.height * 0.01f, gi.width, (float)gi.height * 0.13f);
        rcTxt = new Rect((float)gi.width * 0.03f, rcTitle.y + rcTitle.height * 0.1f, (float)titleChannel_.width * sc, (float)titleChannel_.height * sc);
        // Back sits 1% of the width from the right edge; Help goes left of it after a 0.5% gap,
        // offset by Back's width.
        rcExit = new Rect((float)gi.width * 0.99f - (float)btBack_[0].width * sc, (float)gi.height * 0.017f, (float)btBack_[0].width * sc, (float)btBack_[0].height * sc);
        rcHelp = new Rect(rcExit.x - (float)gi.width * 0.005f - rcExit.width, rcExit.y, (float)btHelp_[0].width * sc, (float)btHelp_[0].height * sc);
    }

    public virtual void ShowTopChannel()
    {
        refTitle_ = titleChannel_;
        isShow = true;
        titleSlideIn = true;
        titleSlideOut = false;
        titleTime = Time.time;
    }

    public virtual void ShowTopLobby()
    {
        refTitle_ = titleLobby_;
        isShow = true;
        titleSlideIn = true;
        titleSlideOut = false;
        titleTime = Time.time;
    }

    /// <summary>
    /// Keeps the caption set by the last ShowTopChannel or ShowTopLobby.
    /// </summary>
    public virtual void ShowTopHelp()
    {
        isShow = true;
        titleSlideIn = true;
        titleSlideOut = false;
        titleTime = Time.time;
    }

    /// <summary>
    /// Callers can yield on this to wait for the slide-out; the loop ends when DrawGUI clears
    /// titleSlideOut and hides the bar.
    /// </summary>
    public virtual IEnumerator HideTop()
    {
        titleSlideOut = true;
        titleTime = Time.time;
        while (titleSlideOut)
            yield return null;
    }

    public virtual void GoHelp()
    {
        effStartTime = Time.time;
        rcEff = rcHelp;
        effImg_ = btHelp_[2];
        sfx.Play(play_sound.SFX_TICK_02);
        if (refTitle_ == titleChannel_)
            gameObject.SendMessage("OnClickedHelp", "channel");
        else
            gameObject.SendMessage("OnClickedHelp", "lobby");
    }
    
    public virtual void GoExit()
    {
        effStartTime = Time.time;
        rcEff = rcExit;
        effImg_ = btBack_[2];
        sfx.Play(play_sound.SFX_TOUCH);
        if (refTitle_ == titleChannel_)
            gameObject.SendMessage("OnClickedExit", "channel");
        else
            gameObject.SendMessage("OnClickedExit", "lobby");
    }

    public virtual void Update()
    {
        // No input while hidden, during either slide, or until a burst finishes.
        if (!isShow || !gi.isInputAvail || effStartTime > 0 || titleSlideIn || titleSlideOut)
            return;
        // Escape does the same as pressing Back.
        if (Input.GetKeyDown(KeyCode.Escape))
            GoExit();
        else if(Input.GetMouseButtonDown(0))
        {
            // Help is tested first, so it wins where the two rectangles overlap.
            var m = gi.GetMousePos();
            if (rcHelp.Contains(m))
                GoHelp();
            else if(rcExit.Contains(m))
                GoExit();
        }
    }

    public virtual void DrawGUI()
    {
        if (!isShow)
            return;
        if(titleSlideIn)
        {
            // Factor 3 slides the bar down in a third of a second; the slide ends once the
            // interpolation factor reaches 1.
            var refY = Mathf.Lerp(-rcTitle.height, rcTitle.y, (Time.time - titleTime) * 3);
            // subY is how far the bar sits above its resting place, and the caption and buttons
            // are raised by the same amount. On a 480-px screen the rest y is 4.8 and the height
            // 62.4; at 1/6 s the factor is 0.5, so refY = −28.8 and subY = 33.6.
            var subY = rcTitle.y - refY;
            GUI.DrawTexture(new Rect(rcTitle.x, refY, rcTitle.width, rcTitle.height), titleBack_);
            GUI.DrawTexture(new Rect(rcTxt.x, rcTxt.y - subY, refTitle_.width * sc, refTitle_.height * sc), refTitle_);
            if (isBtHelp)
                GUI.DrawTexture(new Rect(rcHelp.x, rcHelp.y - subY, rcHelp.width, rcHelp.height), btHelp_[1]);
            else
                GUI.DrawTexture(new Rect(rcHelp.x, rcHelp.y - subY, rcHelp.width, rcHelp.height), btHelp_[0]);
            if (isBtExit)
                GUI.DrawTexture(new Rect(rcExit.x, rcExit.y - subY, rcExit.width, rcExit.height), btBack_[1]);
            else
                GUI.DrawTexture(new Rect(rcExit.x, rcExit.y - subY, rcExit.width, rcExit.height), btBack_[0]);
            if ((Time.time - titleTime) * 3 >= 1)
                titleSlideIn = false;
        }
        else if(titleSlideOut)
        {
            // The slide-out runs at factor 5, so it takes 0.2 s; the bar then moves past the top
            // edge and is hidden.
            var refY = Mathf.Lerp(rcTitle.y, -rcTitle.height, (Time.time - titleTime) * 5);
            var subY = rcTitle.y - refY;
            GUI.DrawTexture(new Rect(rcTitle.x, refY, rcTitle.width, rcTitle.height), titleBack_);
            GUI.DrawTexture(new Rect(rcTxt.x, rcTxt.y - subY, refTitle_.width * sc, refTitle_.height * sc), refTitle_);
            if (isBtHelp)
                GUI.DrawTexture(new Rect(rcHelp.x, rcHelp.y - subY, rcHelp.width, rcHelp.height), btHelp_[1]);
            else
                GUI.DrawTexture(new Rect(rcHelp.x, rcHelp.y - subY, rcHelp.width, rcHelp.height), btHelp_[0]);
            if (isBtExit)
                GUI.DrawTexture(new Rect(rcExit.x, rcExit.y - subY, rcExit.width, rcExit.height), btBack_[1]);
            else
                GUI.DrawTexture(new Rect(rcExit.x, rcExit.y - subY, rcExit.width, rcExit.height), btBack_[0]);
            if ((Time.time - titleTime) * 5 >= 1)
            {
                titleSlideOut = false;
                isShow = false;
            }
        }
        else
        {
            GUI.DrawTexture(rcTitle, titleBack_);
            GUI.DrawTexture(new Rect(rcTxt.x, rcTxt.y, refTitle_.width * sc, refTitle_.height * sc), refTitle_);
            if (isBtHelp)
                GUI.DrawTexture(rcHelp, btHelp_[1]);
            else
                GUI.DrawTexture(rcHelp, btHelp_[0]);
            if (isBtExit)
                GUI.DrawTexture(rcExit, btBack_[1]);
            else
                GUI.DrawTexture(rcExit, btBack_[0]);
        }
        
        if (!(effStartTime <= 0))
        {
            // The burst doubles in size and fades to zero over 1/8 s, centered on rcEff. GUI alpha
            // is restored afterwards, and because Lerp clamps, s reaches exactly 2, which ends the
            // effect.
            float s = Mathf.Lerp(1f, 2f, (Time.time - effStartTime) * 8);
            float a = Mathf.Lerp(1f, 0, (Time.time - effStartTime) * 8);
            float a2 = GUI.color.a;
            Color A_ = GUI.color;
            A_.a = a;
            GUI.color = A_;
            GUI.DrawTexture(new Rect(rcEff.x - (rcEff.width * s - rcEff.width) / 2, rcEff.y - (rcEff.height * s - rcEff.height) / 2, rcEff.width * s, rcEff.height * s), effImg_);
            A_ = GUI.color;
            A_.a = a2;
            GUI.color = A_;
            if (s == 2f)
                effStartTime = -1;
        }
    }

    public virtual void Main()
    {
    }
}
