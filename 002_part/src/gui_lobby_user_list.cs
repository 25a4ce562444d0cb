/*
 * Draws a lobby side panel with two tabs over a background that slides in from the left,
 * overshoots, settles, and later slides back out. LoadRes must run first: it finds the shared game
 * objects, loads textures from the bundle, lays out the rectangles and adds the child list panel
 * component. Show and Hide set the state and the start time, and DrawGUI advances the slide state
 * machine on each GUI pass. Update works only in the settled state; it switches tabs and starts a
 * pulse effect, and when the pulse ends the child panel is told which list to show.
 */
using System;
using UnityEngine;

[Serializable]
public class gui_lobby_user_list : MonoBehaviour
{
    /// <summary>
    /// Slide states, in order of use: NONE draws nothing, SLIDE_IN moves past the rest position,
    /// LOCATING eases back to it, NORMAL accepts clicks, and SLIDE_OUT leaves to the left.
    /// </summary>
    private int LB_STATE_NONE = 0;

    private int LB_STATE_SLIDE_IN = 1;

    private int LB_STATE_LOCATING = 2;

    private int LB_STATE_SLIDE_OUT = 3;

    private int LB_STATE_NORMAL = 4;

    /// <summary>
    /// Tab indices; selTab holds one of them, and the flag passed to the child panel is true only
    /// for the rival tab.
    /// </summary>
    private int TAB_RECOMMEND = 0;

    private int TAB_RIVAL = 1;

    private game_info gi;

    private play_sound sfx;

    /// <summary>
    /// UI scale from game_info, applied to every texture size.
    /// </summary>
    private float sc;

    private int state;

    private int slideX;

    private float startTime;

    /// <summary>
    /// Start time of the tab pulse effect; any value not above zero means no pulse is running.
    /// </summary>
    private float effStartTime = -1;

    private int selTab;

    private Texture2D back;

    private Texture2D effBt;

    private Texture2D[] btRecom = new Texture2D[2];

    private Texture2D[] btRival = new Texture2D[2];

    private Rect rcBack;

    private Rect rcRecom;

    private Rect rcRival;

    private gui_lobby_user_list_panel scPanel;

    public virtual void LoadRes(AssetBundle ab)
    {
        this.gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
        font_list font_list = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
        this.sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
        this.sc = this.gi.GetScale();
        this.back = (Texture2D)ab.Load("Sub_Lobby_Bg", typeof(Texture2D));
        this.btRecom[0] = (Texture2D)ab.Load("Sub_Lobby_Btn_Recommend", typeof(Texture2D));
        this.btRecom[1] = (Texture2D)ab.Load("Sub_Lobby_Btn_Recommend_se", typeof(Texture2D));
        this.btRival[0] = (Texture2D)ab.Load("Sub_Lobby_Btn_RivalList", typeof(Texture2D));
        this.btRival[1] = (Texture2D)ab.Load("Sub_Lobby_Btn_RivalList_se", typeof(Texture2D));
        this.effBt = (Texture2D)ab.Load("Btn_QuickStart_eff", typeof(Texture2D));
        // The background's right edge sits at 54% of screen width and its top at 15.7% of height;
        // for example, width 1000 and a texture 600 wide at scale 1 give x = -60, which the next
        // check moves to 1.
        this.rcBack = new Rect(this.gi.width * 0.54f - (float)this.back.width * this.sc, this.gi.height * 0.157f, (float)this.back.width * this.sc, (float)this.back.height * this.sc);
        if (this.rcBack.x < 0f)
        {
            this.rcBack.x = 1f;
        }
        // Both tab buttons share the background's top; the rival tab follows the recommend tab
        // after a gap of 1.5% of the background width.
        this.rcRecom = new Rect(this.rcBack.x + this.rcBack.width * 0.035f, this.rcBack.y, (float)this.btRecom[0].width * this.sc, (float)this.btRecom[0].height * this.sc);
        this.rcRival = new Rect(this.rcRecom.x + this.rcRecom.width + this.rcBack.width * 0.015f, this.rcBack.y, (float)this.btRival[0].width * this.sc, (float)this.btRival[0].height * this.sc);
        this.scPanel = (gui_lobby_user_list_panel)base.gameObject.AddComponent(typeof(gui_lobby_user_list_panel));
        this.scPanel.LoadRes(ab);
    }

    /// <summary>
    /// Only stops drawing; the textures and the child panel stay loaded.
    /// </summary>
    public virtual void UnloadResources()
    {
        this.state = this.LB_STATE_NONE;
    }

    public virtual void ShowLobbyUserList()
    {
        // Starts one background width to the left of zero, so it begins off-screen, and always
        // resets to the recommend tab.
        this.startTime = Time.time;
        this.slideX = (int)(-this.rcBack.width);
        this.state = this.LB_STATE_SLIDE_IN;
        this.selTab = this.TAB_RECOMMEND;
        this.scPanel.ShowLobbyUserListPanel(this.rcBack, this.selTab == this.TAB_RIVAL);
    }

    public virtual void HideLobbyUserList()
    {
        this.startTime = Time.time;
        this.state = this.LB_STATE_SLIDE_OUT;
        this.scPanel.HideLobbyUserListPanel();
    }

    public virtual void Update()
    {
        // Clicks count only once the panel has settled and input is enabled; clicking the tab that
        // is already selected does nothing.
        if (this.state != this.LB_STATE_NORMAL || !this.gi.isInputAvail)
        {
            return;
        }
        if (!Input.GetMouseButtonDown(0))
        {
            return;
        }
        Vector2 mousePos = this.gi.GetMousePos();
        if (this.rcRecom.Contains(mousePos) && this.selTab != this.TAB_RECOMMEND)
        {
            this.selTab = this.TAB_RECOMMEND;
            this.effStartTime = Time.time;
            this.sfx.Play(play_sound.SFX_BUTTON_02);
            // Sent to every script on this GameObject, which includes the child panel added in
            // LoadRes.
            base.SendMessage("ResetScrollPosion");
        }
        else if (this.rcRival.Contains(mousePos) && this.selTab != this.TAB_RIVAL)
        {
            this.selTab = this.TAB_RIVAL;
            this.effStartTime = Time.time;
            this.sfx.Play(play_sound.SFX_BUTTON_02);
            base.SendMessage("ResetScrollPosion");
        }
    }

    public virtual void DrawGUI()
    {
        if (this.state == this.LB_STATE_NONE)
        {
            return;
        }
        float posX = this.rcBack.x;
        if (this.state == this.LB_STATE_SLIDE_IN)
        {
            // Lerp clamps its factor, so after half a second slideX reaches the overshoot target,
            // 10% of screen width right of rest. slideX is fed back as the start, so the motion
            // also eases frame by frame. Values are truncated to int, and the equality test
            // compares the truncated values.
            posX = (float)(this.slideX = (int)Mathf.Lerp((float)this.slideX, this.rcBack.x + this.gi.width * 0.1f, (Time.time - this.startTime) * 2f));
            if (this.slideX == (int)(this.rcBack.x + this.gi.width * 0.1f))
            {
                this.state = this.LB_STATE_LOCATING;
                this.startTime = Time.time;
            }
        }
        else if (this.state == this.LB_STATE_LOCATING)
        {
            // Eases back from the overshoot to rest over half a second; exact equality holds once
            // the factor clamps to 1.
            posX = Mathf.Lerp((float)this.slideX, this.rcBack.x, (Time.time - this.startTime) * 2f);
            if (posX == this.rcBack.x)
            {
                this.state = this.LB_STATE_NORMAL;
            }
        }
        else if (this.state == this.LB_STATE_SLIDE_OUT)
        {
            // Slide-out runs twice as fast, taking a quarter second, and ends one background width
            // left of zero.
            posX = Mathf.Lerp(this.rcBack.x, -this.rcBack.width, (Time.time - this.startTime) * 4f);
            if (posX == -this.rcBack.width)
            {
                this.state = this.LB_STATE_NONE;
            }
        }
        // At rest the stored rectangles are used and the child list panel is drawn; while moving,
        // only the background and tabs are drawn, shifted by their offset from rest.
        if (posX == this.rcBack.x)
        {
            GUI.DrawTexture(this.rcBack, this.back);
            if (this.scPanel)
            {
                this.scPanel.DrawGUI();
            }
            if (this.selTab == this.TAB_RECOMMEND)
            {
                GUI.DrawTexture(this.rcRecom, this.btRecom[1]);
            }
            else
            {
                GUI.DrawTexture(this.rcRecom, this.btRecom[0]);
            }
            if (this.selTab == this.TAB_RIVAL)
            {
                GUI.DrawTexture(this.rcRival, this.btRival[1]);
            }
            else
            {
                GUI.DrawTexture(this.rcRival, this.btRival[0]);
            }
        }
        else
        {
            GUI.DrawTexture(new Rect(posX, this.rcBack.y, this.rcBack.width, this.rcBack.height), this.back);
            posX -= this.rcBack.x;
            if (this.selTab == this.TAB_RECOMMEND)
            {
                GUI.DrawTexture(new Rect(posX + this.rcRecom.x, this.rcRecom.y, this.rcRecom.width, this.rcRecom.height), this.btRecom[1]);
            }
            else
            {
                GUI.DrawTexture(new Rect(posX + this.rcRecom.x, this.rcRecom.y, this.rcRecom.width, this.rcRecom.height), this.btRecom[0]);
            }
            if (this.selTab == this.TAB_RIVAL)
            {
                GUI.DrawTexture(new Rect(posX + this.rcRival.x, this.rcRival.y, this.rcRival.width, this.rcRival.height), this.btRival[1]);
            }
            else
            {
                GUI.DrawTexture(new Rect(posX + this.rcRival.x, this.rcRival.y, this.rcRival.width, this.rcRival.height), this.btRival[0]);
            }
        }
        if (this.effStartTime > 0f)
        {
            // The pulse grows from 1x to 2x and fades out over 1/8 second, centred on the selected
            // tab's rectangle.
            float scale = Mathf.Lerp(1f, 2f, (Time.time - this.effStartTime) * 8f);
            float alpha = Mathf.Lerp(1f, 0f, (Time.time - this.effStartTime) * 8f);
            Rect rect = (this.selTab != this.TAB_RECOMMEND) ? this.rcRival : this.rcRecom;
            // Alpha is restored afterwards so later GUI drawing is not faded.
            float oldAlpha = GUI.color.a;
            Color color = GUI.color;
            color.a = alpha;
            GUI.color = color;
            GUI.DrawTexture(new Rect(rect.x - (rect.width * scale - rect.width) / 2f, rect.y - (rect.height * scale - rect.height) / 2f, rect.width * scale, rect.height * scale), this.effBt);
            Color color2 = GUI.color;
            color2.a = oldAlpha;
            GUI.color = color2;
            // When the pulse finishes, the child panel is told to show the newly chosen tab's
            // list, so the content changes only after the effect.
            if (scale == 2f)
            {
                this.effStartTime = -1f;
                this.scPanel.ShowLobbyUserListPanel(this.rcBack, this.selTab == this.TAB_RIVAL);
            }
        }
    }

    public virtual void Main()
    {
    }
}
