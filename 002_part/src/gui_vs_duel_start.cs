/*
 * Draws the pre-duel screen: both players' info panels, a duel-start button that toggles a ready
 * state, and a forced-start countdown. LoadRes must run first, since it caches game_info, the
 * sound player, the styles, the textures and every layout rect. ShowDuelStart begins a fade-in and
 * HideDuelStart a fade-out. Each frame, Update handles the click and the countdown, while DrawGUI
 * draws and advances the fades, the button's light pulse and the click burst. Ready changes go out
 * through SendMessage("OnReadyButton", bool): a click sends the toggled state, and the countdown
 * reaching zero sends true.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
[Serializable]
public class gui_vs_duel_start : MonoBehaviour
{
    public int selIdx;
    private Texture2D info;
    private Texture2D flagL;
    private Texture2D flagR;
    private Texture2D[] btDual;
    private Texture2D[] btExp;
    private Rect rcBtDual;
    private Rect rcInfoL;
    private Rect rcInfoR;
    private Rect rcExp;
    private Rect rcExpMax;
    private Rect rcCount;
    private game_info gi;
    private play_sound sfx;
    private float sc;
    private CharInfo ci;
    /// <summary>
    /// isShow gates all input and drawing, isFadeIn and isFadeOut block clicks while a fade runs,
    /// and isActive is the ready state that picks the pressed button texture.
    /// </summary>
    private bool isShow;
    private bool isFadeIn;
    private bool isFadeOut;
    private bool isActive;
    /// <summary>
    /// Start time of whichever timed phase is running: the fade, or after the fade-in the current
    /// light-pulse step.
    /// </summary>
    private float startTime;
    /// <summary>
    /// Light-pulse step: 0 while the light texture fades in, 1 while it fades out; DrawGUI
    /// alternates the two.
    /// </summary>
    private int lightStep;
    private bool isLight;
    private GUIStyle nameSt;
    private GUIStyle sbSt;
    private GUIStyle lvSt;
    private GUIStyle countSt;
    private GUIStyle name1St;
    /// <summary>
    /// Time of the last click burst, or -1 when none is running; Update accepts clicks only while
    /// this is negative.
    /// </summary>
    private float effStartTime;
    private Rect effectRc;
    /// <summary>
    /// Per-level exp baselines kept as strings and parsed on use; DrawInfoLeft reads entry lv-1, so
    /// the selected slot's lv must be between 1 and 31 for the index to exist.
    /// </summary>
    private string[] expBeforeLvMax;
    /// <summary>
    /// Seconds left in the forced-start countdown; 0 or less means no countdown is running.
    /// </summary>
    private float remainTime;
    /// <summary>
    /// Last whole second shown by the countdown; -1 keeps DrawForceStart hidden.
    /// </summary>
    private int remainTimeInt;
    public gui_vs_duel_start()
    {
        this.expBeforeLvMax = new string[] { "0", "35", "100", "175", "262", "359", "547", "753", "978", "1222", "1484", "1765", "2065", "2384", "2722", "3388", "4090", "4828", "5600", "6407", "7249", "8127", "9040", "9987", "10970", "11988", "13041", "14129", "15252", "16411", "2000000000" };
        this.remainTimeInt = -1;
    }

    public virtual void LoadRes(AssetBundle ab)
    {
        this.gi = (game_info) GameObject.Find("GameInfo").GetComponent(typeof(game_info));
        font_list list = (font_list) GameObject.Find("GameInfo").GetComponent(typeof(font_list));
        this.ci = this.gi.GetSelectedChar();
        this.sfx = (play_sound) GameObject.Find("SFX").GetComponent(typeof(play_sound));
        this.nameSt = new GUIStyle();
        this.nameSt.alignment = TextAnchor.MiddleLeft;
        this.nameSt.normal.textColor = new Color(1f, 1f, 1f);
        // Screens 320 pixels high or less get the small fonts throughout these styles.
        this.nameSt.font = (this.gi.height <= 320) ? list.font10 : list.font16;
        this.sbSt = new GUIStyle();
        this.sbSt.alignment = TextAnchor.MiddleLeft;
        this.sbSt.normal.textColor = new Color(0.42f, 0.56f, 0.63f);
        this.sbSt.font = (this.gi.height <= 320) ? list.font10 : list.font16;
        this.lvSt = new GUIStyle();
        this.lvSt.alignment = TextAnchor.MiddleLeft;
        this.lvSt.normal.textColor = new Color(0.83f, 0.24f, 0.02f);
        this.lvSt.font = (this.gi.height <= 320) ? list.font10 : list.font12;
        this.name1St = new GUIStyle();
        this.name1St.alignment = TextAnchor.MiddleCenter;
        this.name1St.normal.textColor = new Color(1f, 1f, 1f);
        // For Korean, han9 or han12 is chosen at the 320 cut. English uses han9 up to 480 pixels
        // high and font12 above that. Any other language uses japan9 or japan12.
        this.name1St.font = (!this.gi.IsLangKr()) ? ((!this.gi.IsLangEn()) ? ((this.gi.height <= 320) ? list.japan9 : list.japan12) : ((this.gi.height <= 480) ? list.han9 : list.font12)) : ((this.gi.height <= 320) ? list.han9 : list.han12);
        this.countSt = new GUIStyle();
        this.countSt.alignment = TextAnchor.MiddleCenter;
        this.countSt.normal.textColor = new Color(0.85f, 0.85f, 0.85f);
        this.countSt.font = (this.gi.height <= 320) ? list.font16 : list.font48;
        this.info = (Texture2D) ab.Load("Sub_Room_UserInfo_Bg", typeof(Texture2D));
        this.btDual = new Texture2D[] { (Texture2D) ab.Load("Btn_DuelStart_no", typeof(Texture2D)), (Texture2D) ab.Load("Btn_DuelStart_pr", typeof(Texture2D)), (Texture2D) ab.Load("Btn_DuelStart_Light", typeof(Texture2D)), (Texture2D) ab.Load("Btn_DuelStart_eff", typeof(Texture2D)) };
        // btExp[0] is the exp bar background and btExp[1] its fill; both come from Resources
        // rather than from the bundle.
        this.btExp = new Texture2D[] { (Texture2D) Resources.Load("gui/white", typeof(Texture2D)), (Texture2D) Resources.Load("gui/patcher/patcher_bar", typeof(Texture2D)) };
        // Every texture size used for the layout below is multiplied by this scale.
        this.sc = this.gi.GetScale();
        // The button is centred horizontally with its top at 70% of the screen height, sized from
        // the normal button texture.
        this.rcBtDual = new Rect((this.gi.width * 0.5f) - ((this.btDual[0].width * this.sc) * 0.5f), this.gi.height * 0.7f, this.btDual[0].width * this.sc, this.btDual[0].height * this.sc);
        // The left panel ends at 49% of the screen width; its top sits half the button's height
        // below the button's top.
        this.rcInfoL = new Rect((this.gi.width * 0.49f) - (this.info.width * this.sc), this.rcBtDual.y + (this.rcBtDual.height / 2f), this.info.width * this.sc, this.info.height * this.sc);
        // The right panel has a negative width, so its rect spans from 51% of the width to 51%
        // plus the panel width, and Unity draws the texture mirrored. DrawInfoRight adds this
        // negative width back onto x to reach the panel's left edge for its content.
        this.rcInfoR = new Rect((this.gi.width * 0.51f) + (this.info.width * this.sc), this.rcBtDual.y + (this.rcBtDual.height / 2f), -this.info.width * this.sc, this.info.height * this.sc);
        // The countdown box has the button's size, is centred horizontally, and has its top at
        // half the screen height.
        this.rcCount = new Rect((this.gi.width * 0.5f) - ((this.btDual[0].width * this.sc) * 0.5f), this.gi.height * 0.5f, this.btDual[0].width * this.sc, this.btDual[0].height * this.sc);
    }

    public virtual void Update()
    {
        // Clicks and the countdown are processed only while shown, not fading, and while game_info
        // reports input as available.
        if (this.isShow && (!this.isFadeIn) && (!this.isFadeOut) && this.gi.isInputAvail)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Vector2 zero = Vector2.zero;
                zero = this.gi.GetMousePos();
                // A click during the burst effect is ignored, so the ready state cannot toggle
                // again within the burst's eighth of a second.
                if ((this.effStartTime < 0f) && this.rcBtDual.Contains(zero))
                {
                    this.OnClickedDuelStart();
                }
            }
            if (!(this.remainTime <= 0f))
            {
                this.remainTime -= Time.deltaTime;
                // remainTimeInt changes only below 11 seconds and only when the whole-second value
                // differs. The assignment inside the condition stores the new value, and a value
                // of 0 or less sends ready true. Example: OnForceReady(15, true) keeps it at -1
                // for about four seconds, then it shows 10, 9 and so on down to 0, and the ready
                // message is sent when it first reaches 0.
                if (((this.remainTimeInt != UnityScript.Lang.UnityBuiltins.parseInt(this.remainTime)) && !(this.remainTime >= 11f)) && (this.remainTimeInt = UnityScript.Lang.UnityBuiltins.parseInt(this.remainTime)) <= 0)
                {
                    base.SendMessage("OnReadyButton", true);
                }
            }
        }
    }

    /// <summary>
    /// Flips the ready state, starts the burst from the button rect, plays the click sound, and
    /// reports the new state to the components on this GameObject through SendMessage.
    /// </summary>
    public virtual void OnClickedDuelStart()
    {
        bool flag = true;
        this.effectRc = this.rcBtDual;
        this.effStartTime = Time.time;
        // Comparing isActive with true yields its negation, so each click toggles ready.
        this.isActive = ((this.isActive != flag) ? 1 : 0) != 0;
        this.sfx.Play(play_sound.SFX_BUTTON_02);
        base.SendMessage("OnReadyButton", this.isActive);
    }

    /// <summary>
    /// gi.oppUser must be set before this call, because both flags are fetched here. The call also
    /// resets ready to false and cancels any burst.
    /// </summary>
    public virtual void ShowDuelStart()
    {
        this.isShow = true;
        this.isFadeIn = true;
        this.isFadeOut = false;
        this.isActive = false;
        this.startTime = Time.time;
        this.effStartTime = -1f;
        this.flagL = this.gi.GetNationFlagIcon(this.gi.curUser.nation);
        this.flagR = this.gi.GetNationFlagIcon(this.gi.oppUser.nation);
    }

    /// <summary>
    /// Starts the fade-out from full opacity; DrawGUI clears isShow once the alpha reaches 0.
    /// </summary>
    public virtual void HideDuelStart()
    {
        this.isFadeOut = true;
        this.isActive = false;
        this.startTime = Time.time;
        this.effStartTime = -1f;
    }

    public virtual void ChangePitcherSlot(int idx)
    {
        this.selIdx = idx;
    }

    /// <summary>
    /// ready true starts a countdown of remainTimeSec seconds for Update. false stops it and sets
    /// remainTimeInt to -1, which hides the numbers.
    /// </summary>
    public virtual void OnForceReady(int remainTimeSec, bool ready)
    {
        Debug.Log(" OnForceReady ============ready== " + ready);
        if (ready)
        {
            this.remainTime = remainTimeSec;
        }
        else
        {
            this.remainTime = 0f;
            this.remainTimeInt = -1;
        }
    }

    public virtual void DrawForceStart(Vector2 ap)
    {
        // Shows only after Update has set a whole second from 10 down to 0. The caption is placed
        // at 0.9 of the box's y, above the count.
        if ((this.remainTimeInt < 11) && (this.remainTimeInt > -1))
        {
            GUI.Label(new Rect(this.rcCount.x + ap.x, (this.rcCount.y * 0.9f) + ap.y, this.rcCount.width, this.rcCount.height), this.gi.GetText(this.gi.TXT_START_VS_GAME), this.name1St);
            GUI.Label(new Rect(this.rcCount.x + ap.x, this.rcCount.y + ap.y, this.rcCount.width, this.rcCount.height), RuntimeServices.op_Addition(string.Empty, this.remainTimeInt), this.countSt);
        }
    }

    /// <summary>
    /// Draws the local player's panel: flag, call title, name, world rank, and a level-progress bar
    /// for the selected slot.
    /// </summary>
    public virtual void DrawInfoLeft(Vector2 ap)
    {
        GUI.DrawTexture(new Rect(this.rcInfoL.x + ap.x, this.rcInfoL.y + ap.y, this.rcInfoL.width, this.rcInfoL.height), this.info);
        // The flag is a square 9% of the screen height on a side; num2 also spaces the text that
        // follows it.
        float num = this.gi.height * 0.09f;
        float num2 = num;
        GUI.DrawTexture(new Rect((this.rcInfoL.x + (this.gi.height * 0.1f)) + ap.x, (this.rcInfoL.y + (this.gi.height * 0.02f)) + ap.y, num2, num), this.flagL);
        GUIContent content = new GUIContent(this.gi.curUser.callTitle);
        Vector2 vector = this.sbSt.CalcSize(content);
        // The title starts 1.5 flag widths past the flag's x position.
        GUI.Label(new Rect(((this.rcInfoL.x + (this.gi.height * 0.1f)) + ap.x) + (num2 * 1.5f), (this.rcInfoL.y + (this.gi.height * 0.06f)) + ap.y, vector.x, vector.y), content, this.sbSt);
        content = new GUIContent(this.gi.curUser.name);
        Vector2 vector2 = this.sbSt.CalcSize(content);
        // Name and rank are placed after the title's measured width plus two flag widths, so a
        // longer title pushes both to the right.
        GUI.Label(new Rect((((this.rcInfoL.x + (this.gi.height * 0.1f)) + ap.x) + (num2 * 2f)) + vector.x, (this.rcInfoL.y + (this.gi.height * 0.042f)) + ap.y, vector2.x, vector2.y), content, this.nameSt);
        string text = "Rank " + this.gi.curUser.worldRank;
        content = new GUIContent(text);
        vector2 = this.sbSt.CalcSize(content);
        GUI.Label(new Rect((((this.rcInfoL.x + (this.gi.height * 0.1f)) + ap.x) + (num2 * 2f)) + vector.x, (this.rcInfoL.y + (this.gi.height * 0.078f)) + ap.y, vector2.x, vector2.y), text, this.nameSt);
        // The bar length is 70% of the panel width.
        float num3 = this.rcInfoL.width * 0.7f;
        float width = 0f;
        string text2 = string.Empty;
        float a = 0.5f;
        Color color = GUI.color;
        // The bar background is drawn at half alpha, and the alpha returns to 1 before the fill
        // and the label.
        float num5 = color.a = a;
        GUI.color = color;
        GUI.DrawTexture(new Rect((this.rcInfoL.x + (this.gi.height * 0.05f)) + ap.x + num2, (this.rcInfoL.y + (this.gi.height * 0.13f)) + ap.y, num3, this.rcInfoL.height * 0.05f), this.btExp[0]);
        float num6 = 1f;
        Color color2 = GUI.color;
        float num8 = color2.a = num6;
        GUI.color = color2;
        // The fill is the level fraction times the bar length: (exp minus this level's baseline)
        // over (expMax minus the same baseline). Example: lv 2 uses baseline 35, so exp 60 and
        // expMax 100 give 25/65 of the bar, about 38%.
        width = ((((long) unchecked((int) this.gi.slots[this.gi.selectedSlot].exp)) - UnityScript.Lang.UnityBuiltins.parseInt(this.expBeforeLvMax[this.gi.slots[this.gi.selectedSlot].lv - 1])) * num3) / ((((long) unchecked((int) this.gi.slots[this.gi.selectedSlot].expMax)) - UnityScript.Lang.UnityBuiltins.parseInt(this.expBeforeLvMax[this.gi.slots[this.gi.selectedSlot].lv - 1])));
        GUI.DrawTexture(new Rect((this.rcInfoL.x + (this.gi.height * 0.05f)) + ap.x + num2, (this.rcInfoL.y + (this.gi.height * 0.13f)) + ap.y, width, this.rcInfoL.height * 0.05f), this.btExp[1]);
        // This is the same fraction as a whole percentage using long integer division, so the
        // example above gives 2500/65 = 38 and the text "38/100".
        text2 = RuntimeServices.op_Addition(((((long) unchecked((int) this.gi.slots[this.gi.selectedSlot].exp)) - UnityScript.Lang.UnityBuiltins.parseInt(this.expBeforeLvMax[this.gi.slots[this.gi.selectedSlot].lv - 1])) * 100L) / ((((long) unchecked((int) this.gi.slots[this.gi.selectedSlot].expMax)) - UnityScript.Lang.UnityBuiltins.parseInt(this.expBeforeLvMax[this.gi.slots[this.gi.selectedSlot].lv - 1]))), "/100");
        content = new GUIContent(text2);
        vector2 = this.lvSt.CalcSize(content);
        // The label follows the end of the fill but stops moving at 80% of the bar length.
        if (width < (num3 * 0.8f))
        {
            GUI.Label(new Rect(((this.rcInfoL.x + (this.gi.height * 0.03f)) + ap.x) + num2 + width, (this.rcInfoL.y + (this.gi.height * 0.11f)) + ap.y, vector2.x, vector2.y), text2, this.lvSt);
        }
        else
        {
            GUI.Label(new Rect(((this.rcInfoL.x + (this.gi.height * 0.03f)) + ap.x) + num2 + (num3 * 0.8f), (this.rcInfoL.y + (this.gi.height * 0.11f)) + ap.y, vector2.x, vector2.y), text2, this.lvSt);
        }
    }

    /// <summary>
    /// Draws the opponent's panel like the left one but without the exp bar, and draws nothing
    /// while gi.oppUser is null.
    /// </summary>
    public virtual void DrawInfoRight(Vector2 ap)
    {
        if (this.gi.oppUser != null)
        {
            GUI.DrawTexture(new Rect(this.rcInfoR.x + ap.x, this.rcInfoR.y + ap.y, this.rcInfoR.width, this.rcInfoR.height), this.info);
            float num = this.gi.height * 0.09f;
            float num2 = num;
            // x plus the negative width is the panel's left edge, and the content starts 14% of
            // the screen height in from there.
            GUI.DrawTexture(new Rect(((this.rcInfoR.x + (this.gi.height * 0.14f)) + this.rcInfoR.width) + ap.x, (this.rcInfoR.y + (this.gi.height * 0.02f)) + ap.y, num2, num), this.flagR);
            GUIContent content = new GUIContent(this.gi.oppUser.callTitle);
            Vector2 vector = this.sbSt.CalcSize(content);
            GUI.Label(new Rect(((this.rcInfoR.x + (this.gi.height * 0.14f)) + (num2 * 1.5f)) + this.rcInfoR.width + ap.x, (this.rcInfoR.y + (this.gi.height * 0.06f)) + ap.y, vector.x, vector.y), content, this.sbSt);
            content = new GUIContent(this.gi.oppUser.name);
            Vector2 vector2 = this.sbSt.CalcSize(content);
            GUI.Label(new Rect((((this.rcInfoR.x + (this.gi.height * 0.14f)) + (num2 * 2f)) + this.rcInfoR.width) + ap.x + vector.x, (this.rcInfoR.y + (this.gi.height * 0.042f)) + ap.y, vector2.x, vector2.y), content, this.nameSt);
            string text = "Rank " + this.gi.oppUser.worldRank;
            content = new GUIContent(text);
            vector2 = this.sbSt.CalcSize(content);
            GUI.Label(new Rect((((this.rcInfoR.x + (this.gi.height * 0.14f)) + (num2 * 2f)) + this.rcInfoR.width) + ap.x + vector.x, (this.rcInfoR.y + (this.gi.height * 0.078f)) + ap.y, vector2.x, vector2.y), text, this.nameSt);
        }
    }

    /// <summary>
    /// Draws everything while shown and advances the animations. The alpha set for a fade also dims
    /// the panels and the button drawn after it, and the alpha is reset to 1 at the end.
    /// </summary>
    public virtual void DrawGUI(Vector2 ap)
    {
        if (this.isShow)
        {
            float a;
            if (this.isFadeOut)
            {
                // Mathf.Lerp clamps t at 1, so the alpha reaches exactly 0 after 0.2 s and the
                // hide completes.
                a = Mathf.Lerp(1f, (float) 0, (Time.time - this.startTime) * 5f);
                Color colorOut = GUI.color;
                colorOut.a = a;
                GUI.color = colorOut;
                if (a == 0f)
                {
                    this.isFadeOut = false;
                    this.isLight = false;
                    this.isShow = false;
                }
            }
            else if (this.isFadeIn)
            {
                // The fade-in takes a third of a second. When the alpha reaches exactly 1, the
                // light pulse starts with a fresh startTime.
                a = Mathf.Lerp((float) 0, 1f, (Time.time - this.startTime) * 3f);
                Color colorIn = GUI.color;
                colorIn.a = a;
                GUI.color = colorIn;
                if (a == 1f)
                {
                    this.isFadeIn = false;
                    this.isLight = true;
                    this.lightStep = 0;
                    this.startTime = Time.time;
                }
            }
            this.DrawInfoLeft(ap);
            this.DrawInfoRight(ap);
            // The pressed texture is drawn while ready and the normal texture otherwise.
            if (this.isActive)
            {
                GUI.DrawTexture(new Rect(this.rcBtDual.x + ap.x, this.rcBtDual.y + ap.y, this.rcBtDual.width, this.rcBtDual.height), this.btDual[1]);
            }
            else
            {
                GUI.DrawTexture(new Rect(this.rcBtDual.x + ap.x, this.rcBtDual.y + ap.y, this.rcBtDual.width, this.rcBtDual.height), this.btDual[0]);
            }
            this.DrawForceStart(ap);
            // The light overlay pulses only while not ready. It fades in over 2 s in step 0 and
            // out over 0.5 s in step 1, switching steps when the clamped alpha hits 1 or 0.
            if ((!this.isActive) && this.isLight)
            {
                float num6;
                float num9;
                if (this.lightStep == 0)
                {
                    num6 = Mathf.Lerp((float) 0, 1f, (Time.time - this.startTime) * 0.5f);
                    Color colorLightIn = GUI.color;
                    colorLightIn.a = num6;
                    GUI.color = colorLightIn;
                    if (GUI.color.a == 1f)
                    {
                        this.lightStep = 1;
                        this.startTime = Time.time;
                    }
                }
                else if (this.lightStep == 1)
                {
                    num9 = Mathf.Lerp(1f, (float) 0, (Time.time - this.startTime) * 2f);
                    Color colorLightOut = GUI.color;
                    colorLightOut.a = num9;
                    GUI.color = colorLightOut;
                    if (GUI.color.a == 0f)
                    {
                        this.lightStep = 0;
                        this.startTime = Time.time;
                    }
                }
                GUI.DrawTexture(new Rect(this.rcBtDual.x + ap.x, this.rcBtDual.y + ap.y, this.rcBtDual.width, this.rcBtDual.height), this.btDual[2]);
            }
            // The burst grows from 1 to 3 times the button rect while fading out over an eighth of
            // a second. Reaching scale 3 resets effStartTime to -1, which lets Update accept
            // clicks again.
            if (this.effStartTime > 0f)
            {
                float num12 = Mathf.Lerp(1f, 3f, (Time.time - this.effStartTime) * 8f);
                a = Mathf.Lerp(1f, (float) 0, (Time.time - this.effStartTime) * 8f);
                Color colorEffect = GUI.color;
                colorEffect.a = a;
                GUI.color = colorEffect;
                // Half of the extra width and height is taken off x and y, so the enlarged rect
                // stays centred on the button.
                GUI.DrawTexture(new Rect((this.effectRc.x - (((this.effectRc.width * num12) - this.effectRc.width) / 2f)) + ap.x, (this.effectRc.y - (((this.effectRc.height * num12) - this.effectRc.height) / 2f)) + ap.y, this.effectRc.width * num12, this.effectRc.height * num12), this.btDual[3]);
                if (num12 == 3f)
                {
                    this.effStartTime = -1f;
                }
            }
            // Restores full alpha so that GUI drawn after this is not faded.
            float num15 = 1f;
            Color color = GUI.color;
            float num16 = color.a = num15;
            GUI.color = color;
        }
    }

    public virtual void Main()
    {
    }
}
