/*
 * Shows a modal two-button prompt and records which button was pressed in gi.dlgChoiceNum: 1 for
 * the left button, 0 for the right. LoadRes must run first, because it sets up the textures,
 * layout, fonts, game_info and sound references that every other method uses. A Show variant sets
 * the text and button art, turns off gi.isInputAvail and starts a fade-in. Update accepts a click
 * only once the fade-in has finished. DrawGUI plays a short burst on the pressed button and then
 * calls HideDlgChoice, which re-enables input and fades the dialog out; isShow is cleared only
 * when the fade-out reaches zero.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class dialog_choice : MonoBehaviour
{
    // Textures
    private Texture2D back;
    private Texture2D black;
    private Texture2D btEff;

    private Texture2D btRe;
    private Texture2D btReA;
    private Texture2D btCancel;
    private Texture2D btCancelA;    
    private Texture2D btYes;
    private Texture2D btYesA;
    private Texture2D btNo;
    private Texture2D btNoA;
    private Texture2D btBlank;
    private Texture2D btBlankA;

    private float sc;                    // scale factor
    private byte idx;
    private bool isShow;
    private string showTitle;
    private string showTxt;
    private Rect rcBack;
    private Rect rcMsg;
    private Rect rcRe;
    private Rect rcCancel;
    private GUIStyle stBt;
    private GUIStyle stTitle;
    private game_info gi;
    private play_sound sfx;
    private GUIStyle stLabel;
    private GUIStyle stLabelSF;
    /// <summary>
    /// Set when the left button is pressed, as cancelPushed is for the right one; once either is
    /// true, Update ignores further clicks until the next Show call clears both.
    /// </summary>
    private bool rePushed;
    private bool cancelPushed;
    /// <summary>
    /// Time.time of the button press that drives the burst effect; -1 means no burst is running,
    /// since DrawGUI only animates while this is above zero.
    /// </summary>
    private float startTime;
    /// <summary>
    /// Fade state: 0 is steady (fully shown or idle), 1 is fading in and 2 is fading out; fadeTime
    /// holds when the current fade started.
    /// </summary>
    private int fadeDir;
    private float fadeTime;
    /// <summary>
    /// Chooses the button art: isYes swaps OK/Cancel for Yes/No, and isBlank uses blank buttons
    /// with text labels; each Show variant sets both.
    /// </summary>
    private bool isYes;
    private bool isBlank;

    /// <summary>
    /// The rectangles below read the loaded button textures' sizes and gi's screen size, so
    /// textures and gi have to be in place before the layout is computed.
    /// </summary>
    public void LoadRes()
    {
        back = (Texture2D)Resources.Load("gui/Popup_Bg", typeof(Texture2D));
        black = (Texture2D)Resources.Load("gui/black", typeof(Texture2D));

        btEff = (Texture2D)Resources.Load("gui/Btn_Effect02", typeof(Texture2D));        
        btRe = (Texture2D)Resources.Load("gui/Btn_Ok_no", typeof(Texture2D));
        btReA = (Texture2D)Resources.Load("gui/Btn_Ok_pr", typeof(Texture2D));
        btCancel = (Texture2D)Resources.Load("gui/Btn_Cancel_no", typeof(Texture2D));
        btCancelA = (Texture2D)Resources.Load("gui/Btn_Cancel_pr", typeof(Texture2D));
        btYes = (Texture2D)Resources.Load("gui/Btn_Yes_no", typeof(Texture2D));
        btYesA = (Texture2D)Resources.Load("gui/Btn_Yes_pr", typeof(Texture2D));
        btNo = (Texture2D)Resources.Load("gui/Btn_No_no", typeof(Texture2D));
        btNoA = (Texture2D)Resources.Load("gui/Btn_No_pr", typeof(Texture2D));

        btBlank = (Texture2D)Resources.Load("gui/Btn_blank_no", typeof(Texture2D));
        btBlankA = (Texture2D)Resources.Load("gui/Btn_blank_pr", typeof(Texture2D));
 
        // sound
        sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));

        // game_info
        gi = (game_info)gameObject.GetComponent(typeof(game_info));
        

        // font_list
        font_list fl = (font_list)gameObject.GetComponent(typeof(font_list));

        // scale factor
        sc = gi.GetResourcesScale();

        // The panel covers the middle half of the width and 40% of the height; for a 960x640
        // screen that is x=240, y=192, 480x256, with text in its central 80% width and top 75%.
        rcBack = new Rect(gi.width * 0.25f, gi.height * 0.3f, gi.width * 0.50f, gi.height * 0.40f);
        rcMsg = new Rect(rcBack.x + rcBack.width * 0.1f, rcBack.y, rcBack.width * 0.8f, rcBack.height * 0.75f);
        // Each button is centred at 33% or 66% of the panel width, at 53% of the screen height:
        // with rcBack.x=240, width 480 and a 100px scaled button, rcRe.x = 240 + 158.4 - 50 =
        // 348.4.
        rcRe = new Rect(rcBack.x + rcBack.width * 0.33f - btRe.width * sc * 0.5f, gi.height * 0.53f, btRe.width * sc, btRe.height * sc);
        rcCancel = new Rect(rcBack.x + rcBack.width * 0.66f - btCancel.width * sc * 0.5f, gi.height * 0.53f, btCancel.width * sc, btCancel.height * sc);
        stLabel = new GUIStyle();
        stLabel.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
        stLabel.alignment = TextAnchor.MiddleCenter;
        stLabel.wordWrap = true;

        // The font is chosen by screen height: English gets font24 above 480, font16 above 320 and
        // font10 at 320 or less; Korean uses the han fonts, and any other language uses the japan
        // fonts.
        if (gi.IsLangEn())
            stLabel.font = (gi.height > 320) ? (gi.height > 480) ? fl.font24 : fl.font16 : fl.font10;
        else if (gi.IsLangKr())
            stLabel.font = (gi.height > 320 ? fl.han19 : fl.han12);
        else
            stLabel.font = (gi.height > 320) ? fl.japan19 : fl.japan12;

        // A smaller-font copy of stLabel for English, used for long messages and for the blank
        // buttons' labels.
        stLabelSF = new GUIStyle();
        stLabelSF.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
        stLabelSF.alignment = TextAnchor.MiddleCenter;
        stLabelSF.wordWrap = true;

        if (gi.IsLangEn())
            stLabelSF.font = (gi.height > 320) ? (gi.height > 480) ? fl.font16 : fl.font12 : fl.font10;
        else if (gi.IsLangKr())
            stLabelSF.font = (gi.height > 320 ? fl.han19 : fl.han12);
        else
            stLabelSF.font = (gi.height > 320) ? fl.japan19 : fl.japan12;

        stTitle = new GUIStyle();
        stTitle.normal.textColor = new Color(0.6f, 0.1f, 0.1f);
        stTitle.alignment = TextAnchor.UpperCenter;
        stTitle.wordWrap = true;
        stTitle.font = (gi.height > 320) ? (gi.height > 480) ? fl.font24 : fl.font16 : fl.font12;

        isYes = false;
        isBlank = false;
    }

    /// <summary>
    /// Starts the plain OK/Cancel prompt with no title; Input.ResetInputAxes keeps the click that
    /// opened it from counting as a press on this frame.
    /// </summary>
    public void ShowDlgChoice(string txt)
    {
        // A repeated call during a fade-in keeps the current fade timing; a call during a fade-out
        // switches it back to a fade-in from transparent.
        if (fadeDir != 1) { fadeDir = 1; fadeTime = Time.time; }
        showTitle = null;
        showTxt = txt;
        isShow = true;
        gi.isInputAvail = false;
        rePushed = false;
        cancelPushed = false;
        startTime = -1;
        sfx.Play(play_sound.SFX_BUZZER_02);
        isYes = false;
        isBlank = false;

        print("ShowDlgChoice");
        Input.ResetInputAxes();
    }

    /// <summary>
    /// The leading newlines push the top-anchored title down a little, and the single newline keeps
    /// the centred message below it, since both are drawn in rcMsg.
    /// </summary>
    public void ShowDlgChoice(string title, string txt)
    {
        if (fadeDir != 1) { fadeDir = 1; fadeTime = Time.time; }
        showTitle = RuntimeServices.op_Addition("\n\n", title);
        showTxt = RuntimeServices.op_Addition("\n", txt);
        isShow = true;
        gi.isInputAvail = false;
        rePushed = false;
        cancelPushed = false;
        startTime = -1;
        sfx.Play(play_sound.SFX_BUZZER_02);
        isYes = false;
        isBlank = false;

        print("ShowDlgChoice");
        Input.ResetInputAxes();
    }

    /// <summary>
    /// Same as the plain variant, but with Yes/No button art.
    /// </summary>
    public void ShowDlgChoiceYesNo(string txt)
    {
        if (fadeDir != 1) { fadeDir = 1; fadeTime = Time.time; }
        showTitle = null;
        showTxt = txt;
        isShow = true;
        gi.isInputAvail = false;
        rePushed = false;
        cancelPushed = false;
        startTime = -1;
        sfx.Play(play_sound.SFX_BUZZER_02);
        isYes = true;
        isBlank = false;

        print("ShowDlgChoice");
        Input.ResetInputAxes();
    }

    /// <summary>
    /// Same as the plain variant, but with blank buttons labelled Overwrite and Continue; the left
    /// one still yields 1.
    /// </summary>
    public void ShowDlgChoiceBlank(string txt)
    {
        if (fadeDir != 1) { fadeDir = 1; fadeTime = Time.time; }
        showTitle = null;
        showTxt = txt;
        isShow = true;
        gi.isInputAvail = false;
        rePushed = false;
        cancelPushed = false;
        startTime = -1;
        sfx.Play(play_sound.SFX_BUZZER_02);
        isYes = false;
        isBlank = true;

        print("ShowDlgChoice");
        Input.ResetInputAxes();
    }

    /// <summary>
    /// Returns early when hidden or already fading out, so repeated calls do not restart the
    /// fade-out timer. Input is given back at the start of the fade, not at its end.
    /// </summary>
    public void HideDlgChoice()
    {
        if (!(isShow) || fadeDir == 2)
            return;

        gi.isInputAvail = true;
        fadeDir = 2;
        fadeTime = Time.time;
    }

    /// <summary>
    /// Clicks count only while the dialog is fully faded in, no button has been pressed yet, and
    /// gi.isDlgHold is false.
    /// </summary>
    public void Update()
    {
        if (!(isShow)) return;
        if (fadeDir != 0) return;

        if (rePushed || cancelPushed) return;

        if (gi.isDlgHold) return;

        Vector2 pos = gi.GetMousePos();

        if (Input.GetMouseButtonDown(0))
        {
            if (rcRe.Contains(pos))
            {
                rePushed = true;
                // Callers read the result from gi.dlgChoiceNum: 1 for the left button, 0 for the
                // right.
                gi.dlgChoiceNum = 1;
                startTime = Time.time;
                sfx.Play(play_sound.SFX_BUTTON_02);
                Input.ResetInputAxes();
            }
            else if (rcCancel.Contains(pos))
            {
                cancelPushed = true;
                gi.dlgChoiceNum = 0;
                startTime = Time.time;
                sfx.Play(play_sound.SFX_BUTTON_02);
                Input.ResetInputAxes();
            }
        }
           
    }

    /// <summary>
    /// Draws in order: the dim overlay, the fade alpha, the panel, the title and message, the press
    /// burst and the buttons. It also advances the fade and burst state machines, so it must be
    /// called every GUI pass while the dialog is shown.
    /// </summary>
    public void DrawGUI()
    {
        if (!(isShow))
            return;

        Color col;

        // The dim overlay is drawn at a fixed half alpha before the fade alpha is applied, so it
        // does not fade in; it is skipped entirely during a fade-out.
        if (fadeDir != 2)
        {
            col = UnityEngine.GUI.color;
            col.a = 0.5f;
            UnityEngine.GUI.color = col;
            UnityEngine.GUI.DrawTexture(new Rect(0, 0, gi.width, gi.height), black);
            col = UnityEngine.GUI.color;
            col.a = 1;
            UnityEngine.GUI.color = col;
        }

        if (fadeDir == 1)
        {
            // Lerp clamps t to 0..1, so a fade lasts 0.2 s; after 0.1 s alpha is 0.5, and at 0.2 s
            // it reaches exactly 1, which ends the fade-in.
            float alpha = UnityEngine.Mathf.Lerp(0, 1f, (Time.time - fadeTime) * 5);
            col = UnityEngine.GUI.color;
            col.a = alpha;
            UnityEngine.GUI.color = col;
            if (UnityEngine.GUI.color.a == 1) fadeDir = 0;
        }
        else if (fadeDir == 2)
        {
            float alpha = UnityEngine.Mathf.Lerp(1f, 0, (Time.time - fadeTime) * 5);
            col = UnityEngine.GUI.color;
            col.a = alpha;
            UnityEngine.GUI.color = col;
            // Reaching zero alpha is the only place where isShow is cleared, which stops both
            // drawing and click handling.
            if (UnityEngine.GUI.color.a == 0) { fadeDir = 0; isShow = false; }
        }

        UnityEngine.GUI.DrawTexture(rcBack, back);

        if (!string.IsNullOrEmpty(showTitle))
        {            
            UnityEngine.GUI.Label(rcMsg, showTitle, stTitle);
            // The title is drawn a second time one pixel to the right, which thickens the strokes.
            UnityEngine.GUI.Label(new Rect(rcMsg.x+1, rcMsg.y, rcMsg.width, rcMsg.height), showTitle, stTitle);            
        }

        Vector2 size;
        size = stLabel.CalcSize(new GUIContent(showTxt));

        // The width is measured as a single unwrapped line; if it is over three times the message
        // width (for example 3 x 384 = 1152 px), the text switches to the smaller stLabelSF font.
        if (size.x > rcMsg.width * 3)
            UnityEngine.GUI.Label(rcMsg, showTxt, stLabelSF);
        else
            UnityEngine.GUI.Label(rcMsg, showTxt, stLabel);

        // The burst grows from 1x to 2x and fades out over 0.125 s (t multiplied by 8, clamped by
        // Lerp).
        if (startTime > 0)
        {
            float scale;
            scale = UnityEngine.Mathf.Lerp(1f, 2f, (Time.time - startTime) * 8);
            float fadeOut;
            fadeOut = UnityEngine.Mathf.Lerp(1f, 0, (Time.time - startTime) * 8);
            col = UnityEngine.GUI.color;
            col.a = fadeOut;
            UnityEngine.GUI.color = col;

            Rect rc;
            rc = (rePushed) ? rcRe : rcCancel;

            // The grown rectangle stays centred on the button: at scale 1.5, a 100px-wide button
            // draws 150px wide, shifted left by 25px.
            UnityEngine.GUI.DrawTexture(new Rect(rc.x - (rc.width * scale - rc.width) / 2,
                                    rc.y - (rc.height * scale - rc.height) / 2,
                                    rc.width * scale,
                                    rc.height * scale), btEff);

            col = UnityEngine.GUI.color;
            col.a = 1f;
            UnityEngine.GUI.color = col;

            // The clamped Lerp returns exactly 2 once 0.125 s has passed, so this check fires.
            // startTime is then reset so the burst stops and the hide call runs only once.
            if (scale == 2)
            {
                HideDlgChoice();
                startTime = -1;
            }
        }

        // The pressed texture stays on the chosen button through the burst and the fade-out,
        // because rePushed and cancelPushed are only cleared by the next Show call.
        if (!isBlank)
        {
            if (rePushed)
                UnityEngine.GUI.DrawTexture(rcRe, (isYes) ? btYesA : btReA);
            else
                UnityEngine.GUI.DrawTexture(rcRe, (isYes) ? btYes : btRe);

            if (cancelPushed)
                UnityEngine.GUI.DrawTexture(rcCancel, (isYes) ? btNoA : btCancelA);
            else
                UnityEngine.GUI.DrawTexture(rcCancel, (isYes) ? btNo : btCancel);
        }
        else
        {
            // Blank mode uses the same button rectangles but writes its labels over them in
            // stLabelSF.
            if (rePushed)
            {
                UnityEngine.GUI.DrawTexture(rcRe, btBlankA);
                UnityEngine.GUI.Label(rcRe, "Overwrite", stLabelSF);
            }
            else
            {
                UnityEngine.GUI.DrawTexture(rcRe, btBlank);
                UnityEngine.GUI.Label(rcRe, "Overwrite", stLabelSF);
            }

            if (cancelPushed)
            {
                UnityEngine.GUI.DrawTexture(rcCancel, btBlankA);
                UnityEngine.GUI.Label(rcCancel, "Continue", stLabelSF);
            }
            else
            {
                UnityEngine.GUI.DrawTexture(rcCancel, btBlank);
                UnityEngine.GUI.Label(rcCancel, "Continue", stLabelSF);
            }

        }

        // GUI.color is shared global state, so alpha is restored to 1 to keep later GUI drawing
        // from inheriting the fade.
        col = UnityEngine.GUI.color;
        col.a = 1;
        UnityEngine.GUI.color = col;
    }

    public void Main()
    {
    }
}
