/*
 * Shows a modal Yes/No prompt and records the answer in gi.dlgChoiceNum: 1 for Yes, 0 for No. It
 * follows the same cycle as dialog_choice: LoadRes first, then a Show call that disables
 * gi.isInputAvail and fades in, then clicks in Update once the fade-in ends, then a burst in
 * DrawGUI, then the hide call and a fade-out that clears isShow. The differences are a larger
 * panel, fixed Yes/No textures held in btRe and btCancel, and a single message font.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class dialog_guest_choice : MonoBehaviour
{
    // Textures
    private Texture2D back;
    private Texture2D black;
    private Texture2D btEff;

    private Texture2D btRe;
    private Texture2D btReA;
    private Texture2D btCancel;
    private Texture2D btCancelA;    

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
    private bool rePushed;
    private bool cancelPushed;
    private float startTime;
    /// <summary>
    /// 0 is steady, 1 is fading in and 2 is fading out; fadeTime marks when the current fade began.
    /// </summary>
    private int fadeDir;
    private float fadeTime;

    /// <summary>
    /// Must run before the other methods, since they rely on gi, sfx, the textures and the
    /// rectangles set here; the button rectangles use the loaded textures' sizes.
    /// </summary>
    public void LoadRes()
    {
        back = (Texture2D)Resources.Load("gui/Popup_Bg", typeof(Texture2D));
        black = (Texture2D)Resources.Load("gui/black", typeof(Texture2D));

        btEff = (Texture2D)Resources.Load("gui/Btn_Effect02", typeof(Texture2D));        
        btRe = (Texture2D)Resources.Load("gui/Btn_Yes_no", typeof(Texture2D));
        btReA = (Texture2D)Resources.Load("gui/Btn_Yes_pr", typeof(Texture2D));
        btCancel = (Texture2D)Resources.Load("gui/Btn_No_no", typeof(Texture2D));
        btCancelA = (Texture2D)Resources.Load("gui/Btn_No_pr", typeof(Texture2D));
 
        // sound
        sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));

        // game_info
        gi = (game_info)gameObject.GetComponent(typeof(game_info));

        // font_list
        font_list fl = (font_list)gameObject.GetComponent(typeof(font_list));

        // scale factor
        sc = gi.GetResourcesScale();

        // The panel covers 60% of the screen in each direction: on 960x640 that is x=192, y=128,
        // 576x384. The buttons sit lower than in dialog_choice, at 62% of the screen height.
        rcBack = new Rect(gi.width * 0.2f, gi.height * 0.2f, gi.width * 0.60f, gi.height * 0.60f);
        rcMsg = new Rect(rcBack.x + rcBack.width * 0.1f, rcBack.y, rcBack.width * 0.8f, rcBack.height * 0.75f);
        rcRe = new Rect(rcBack.x + rcBack.width * 0.33f - btRe.width * sc * 0.5f, gi.height * 0.62f, btRe.width * sc, btRe.height * sc);
        rcCancel = new Rect(rcBack.x + rcBack.width * 0.66f - btCancel.width * sc * 0.5f, gi.height * 0.62f, btCancel.width * sc, btCancel.height * sc);
        stLabel = new GUIStyle();
        stLabel.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
        stLabel.alignment = TextAnchor.MiddleCenter;
        stLabel.wordWrap = true;

        // For languages other than English and Korean, no font is assigned, so stLabel keeps
        // GUIStyle's default font.
        if (gi.IsLangEn())
            stLabel.font = (gi.height > 320) ? (gi.height > 480) ? fl.font24 : fl.font16 : fl.font10;
        else if (gi.IsLangKr())
            stLabel.font = (gi.height > 320 ? fl.han19 : fl.han12);

        stTitle = new GUIStyle();
        stTitle.normal.textColor = new Color(0.6f, 0.1f, 0.1f);
        stTitle.alignment = TextAnchor.UpperCenter;
        stTitle.wordWrap = true;
        stTitle.font = (gi.height > 320) ? (gi.height > 480) ? fl.font24 : fl.font16 : fl.font12;
    }

    public void ShowDlgGuestChoice(string txt)
    {
        // A call during a fade-in keeps its timing; a call during a fade-out restarts the fade-in
        // from transparent.
        if (fadeDir != 1) { fadeDir = 1; fadeTime = Time.time; }
        showTitle = null;
        showTxt = txt;
        isShow = true;
        gi.isInputAvail = false;
        rePushed = false;
        cancelPushed = false;
        startTime = -1;
        sfx.Play(play_sound.SFX_BUZZER_02);

        print("ShowDlgChoice");
        Input.ResetInputAxes();
    }

    public void ShowDlgGuestChoice(string title, string txt)
    {
        if (fadeDir != 1) { fadeDir = 1; fadeTime = Time.time; }
        // The newline prefixes separate the top-anchored title from the centred message, since
        // both share rcMsg.
        showTitle = RuntimeServices.op_Addition("\n\n", title);
        showTxt = RuntimeServices.op_Addition("\n", txt);
        isShow = true;
        gi.isInputAvail = false;
        rePushed = false;
        cancelPushed = false;
        startTime = -1;
        sfx.Play(play_sound.SFX_BUZZER_02);

        print("ShowDlgChoice");
        Input.ResetInputAxes();
    }

    /// <summary>
    /// Ignored when hidden or already fading out, so the fade-out timer is not reset; input is
    /// re-enabled as the fade-out begins.
    /// </summary>
    public void HideDlgGuestChoice()
    {
        if (!(isShow) || fadeDir == 2)
            return;

        gi.isInputAvail = true;
        fadeDir = 2;
        fadeTime = Time.time;
    }

    /// <summary>
    /// Accepts a click only when fully faded in, with no button pressed yet and gi.isDlgHold false.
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
                // The caller reads gi.dlgChoiceNum: 1 for Yes, 0 for No.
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
    /// Must be called every GUI pass while shown, because it also advances the fade and burst
    /// states that Update waits on.
    /// </summary>
    public void DrawGUI()
    {
        if (!(isShow))
            return;

        Color col;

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
            // Lerp clamps its t, so the fade takes 0.2 s; alpha then reaches exactly 1 or 0, which
            // ends the fade-in, or ends the fade-out and clears isShow.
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
            if (UnityEngine.GUI.color.a == 0) { fadeDir = 0; isShow = false; }
        }

        UnityEngine.GUI.DrawTexture(rcBack, back);

        if (!string.IsNullOrEmpty(showTitle))
        {            
            UnityEngine.GUI.Label(rcMsg, showTitle, stTitle);
            UnityEngine.GUI.Label(new Rect(rcMsg.x+1, rcMsg.y, rcMsg.width, rcMsg.height), showTitle, stTitle);            
        }

        // Unlike dialog_choice, long text has no smaller fallback font; it always wraps in
        // stLabel.
        UnityEngine.GUI.Label(rcMsg, showTxt, stLabel);

        if (startTime > 0)
        {
            float scale;
            // The burst doubles the pressed button's size around its centre and fades it out over
            // 0.125 s. Once scale reaches exactly 2, the dialog hides and startTime is reset so
            // this runs once.
            scale = UnityEngine.Mathf.Lerp(1f, 2f, (Time.time - startTime) * 8);
            float fadeOut;
            fadeOut = UnityEngine.Mathf.Lerp(1f, 0, (Time.time - startTime) * 8);
            col = UnityEngine.GUI.color;
            col.a = fadeOut;
            UnityEngine.GUI.color = col;

            Rect rc;
            rc = (rePushed) ? rcRe : rcCancel;

            UnityEngine.GUI.DrawTexture(new Rect(rc.x - (rc.width * scale - rc.width) / 2,
                                    rc.y - (rc.height * scale - rc.height) / 2,
                                    rc.width * scale,
                                    rc.height * scale), btEff);

            col = UnityEngine.GUI.color;
            col.a = 1f;
            UnityEngine.GUI.color = col;

            if (scale == 2)
            {
		HideDlgGuestChoice();
		startTime = -1;
            }
        }

        // The pressed texture stays visible through the fade-out until the next Show call clears
        // the flags.
        if (rePushed)
            UnityEngine.GUI.DrawTexture(rcRe, btReA);
        else
            UnityEngine.GUI.DrawTexture(rcRe, btRe);


        if (cancelPushed)
            UnityEngine.GUI.DrawTexture(rcCancel, btCancelA);
        else
            UnityEngine.GUI.DrawTexture(rcCancel, btCancel);
    }

    public void Main()
    {
    }
}
