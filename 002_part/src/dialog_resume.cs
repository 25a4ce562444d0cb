/*
 * Shows a modal message box with two visible buttons, pauses the game while it is open, and
 * reports the pressed button through the shared game_info. LoadRes must run first: it loads the
 * textures, finds the SFX and GameInfo objects and lays out the panel, and the other methods rely
 * on those fields. A ShowDlgResume call opens the box and sets Time.timeScale to 0. Update then
 * hit-tests one mouse press, stores the choice in gi.dlgChoiceNum and restores the time scale.
 * DrawGUI, called from a GUI pass, plays the press effect, then calls HideDlgResume, and its
 * fade-out finally clears isShow.
 */
using UnityEngine;

[System.Serializable]

public class dialog_resume : MonoBehaviour
{
    Texture2D back;
    Texture2D black;
    Texture2D btEff;
    Texture2D btWear;
    Texture2D btWearA;
    Texture2D btBuy;
    Texture2D btBuyA;
    Texture2D btCancel;
    Texture2D btCancelA;
    Texture2D btYes;
    Texture2D btYesA;
    Texture2D btNo;
    Texture2D btNoA;
    /// <summary>
    /// Scale from gi.GetResourcesScale, applied to button texture sizes; DrawGUI declares a local
    /// of the same name for the press effect, which hides this field there.
    /// </summary>
    float sc;
    byte idx = 0;
    bool isShow = false;
    string showTitle;
    string showTxt;
    Rect rcBack;
    Rect rcMsg;
    Rect rcWear;
    Rect rcBuy;
    Rect rcCancel;
    GUIStyle stBt;
    game_info gi;
    play_sound sfx;
    GUIStyle stLabel;
    GUIStyle stTitle;
    /// <summary>
    /// Once any of the three pushed flags is set, Update takes no more presses until the next Show
    /// call clears them.
    /// </summary>
    bool wearPushed = false;
    bool buyPushed = false;
    bool cancelPushed = false;
    /// <summary>
    /// Time of the button press; DrawGUI animates the press effect only while this is above zero,
    /// and -1 means none is running.
    /// </summary>
    float startTime = 0f;
    /// <summary>
    /// 0 is steady, 1 is fading in and 2 is fading out; Update ignores input unless it is 0.
    /// </summary>
    int fadeDir = 0;
    float fadeTime = 0f;
    /// <summary>
    /// When true, the two buttons use the Yes/No textures instead of OK/Cancel.
    /// </summary>
    bool isYes;

    public virtual void LoadRes()
    {
        back = (Texture2D)Resources.Load("gui/Popup_Bg", typeof(Texture2D));
        black = (Texture2D)Resources.Load("gui/black", typeof(Texture2D));
        btEff = (Texture2D)Resources.Load("gui/Btn_Effect02", typeof(Texture2D));
        btWear = (Texture2D)Resources.Load("gui/Btn_Ok_no", typeof(Texture2D));
        btWearA = (Texture2D)Resources.Load("gui/Btn_Ok_pr", typeof(Texture2D));
        btBuy = (Texture2D)Resources.Load("gui/Btn_Ok_no", typeof(Texture2D));
        btBuyA = (Texture2D)Resources.Load("gui/Btn_Ok_pr", typeof(Texture2D));
        btCancel = (Texture2D)Resources.Load("gui/Btn_Cancel_no", typeof(Texture2D));
        btCancelA = (Texture2D)Resources.Load("gui/Btn_Cancel_pr", typeof(Texture2D));
        btYes = (Texture2D)Resources.Load("gui/Btn_Yes_no", typeof(Texture2D));
        btYesA = (Texture2D)Resources.Load("gui/Btn_Yes_pr", typeof(Texture2D));
        btNo = (Texture2D)Resources.Load("gui/Btn_No_no", typeof(Texture2D));
        btNoA = (Texture2D)Resources.Load("gui/Btn_No_pr", typeof(Texture2D));

        sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
        gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
        font_list fl = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));

        sc = gi.GetResourcesScale();
        // The panel covers the middle 65% of the width and half the height: on an 800x480 screen
        // it is x 140, y 120, 520 wide and 240 tall, and rcMsg keeps its top 192 pixels for text.
        rcBack = new Rect(gi.width * 0.175f, gi.height * 0.25f, gi.width * 0.65f, gi.height * 0.5f);
        rcMsg = new Rect(rcBack.x, rcBack.y, rcBack.width, rcBack.height * 0.8f);

        stLabel = new GUIStyle();
        stLabel.normal.textColor = new Color(0.90f, 0.90f, 0.90f);
        stLabel.alignment = TextAnchor.MiddleCenter;

        int lang = gi.Language();
        // The font tier follows screen height: above 480 uses the 24 set, above 320 the middle
        // set, otherwise the smallest, so a height of exactly 480 picks han19, font16 or japan19.
        // Any other language leaves the font unset.
        if (lang == game_info.LANG_KR)
            stLabel.font = gi.height > 320 ? gi.height > 480 ? fl.han24 : fl.han19 : fl.han12;
        else if (lang == game_info.LANG_EN)
            stLabel.font = gi.height > 320 ? gi.height > 480 ? fl.font24 : fl.font16 : fl.font10;
        else if (lang == game_info.LANG_JP)
            stLabel.font = gi.height > 320 ? gi.height > 480 ? fl.japan24 : fl.japan19 : fl.japan12;


        stTitle = new GUIStyle();
        stTitle.normal.textColor = new Color(0.60f, 0.10f, 0.10f);
        stTitle.alignment = TextAnchor.UpperCenter;
        stTitle.font = gi.height > 320 ? fl.font24 : fl.font16;

        isYes = false;
    }

    public virtual void ShowDlgResume(string txt)
    {
        // A call while the box is open is ignored, so the first message stays until the box is
        // hidden.
        if (isShow)
            return;

        showTitle = null;
        showTxt = txt;
        isShow = true;
        gi.isInputAvail = false;
        wearPushed = false;
        buyPushed = false;
        cancelPushed = false;
        startTime = -1;
        isYes = false;

        // The wear button sits off-screen at -1000,-1000, so it is neither seen nor reached by
        // on-screen touches.
        rcWear = new Rect(-1000, -1000, 10, 10);
        // Buttons are centred at one third and two thirds of the panel width, 56% down the screen;
        // in the 800x480 example, the centres fall at x 311.6 and 483.2.
        rcBuy = new Rect(rcBack.x + rcBack.width * 0.33f - btBuy.width * sc * 0.5f
                        , gi.height * 0.56f
                        , btBuy.width * sc, btBuy.height * sc);
        rcCancel = new Rect(rcBack.x + rcBack.width * 0.66f - btCancel.width * sc * 0.5f
                        , gi.height * 0.56f
                        , btCancel.width * sc, btCancel.height * sc);

        // Pausing stops Time.time from advancing, so Update sets the scale back to 1 on a press;
        // without that, the press effect and fade-out, both timed with Time.time, would not
        // progress.
        Time.timeScale = 0;
        print("ShowDlgResume : " + txt);
        // Makes input already in progress read as released this frame, so the press that opened
        // the box is not taken as a choice.
        Input.ResetInputAxes();
    }

    public virtual void ShowDlgResume(string title, string txt)
    {
        if (isShow)
            return;

        // The leading newlines push the title down inside rcMsg, and the newline before the text
        // keeps it below the title, since both are drawn over the same rectangle.
        showTitle = "\n\n" + title;
        showTxt = "\n" + txt;
        isShow = true;
        gi.isInputAvail = false;
        wearPushed = false;
        buyPushed = false;
        cancelPushed = false;
        startTime = -1;
        isYes = false;

        rcWear = new Rect(-1000, -1000, 10, 10);
        rcBuy = new Rect(rcBack.x + rcBack.width * 0.33f - btBuy.width * sc * 0.5f
                        , gi.height * 0.56f
                        , btBuy.width * sc, btBuy.height * sc);
        rcCancel = new Rect(rcBack.x + rcBack.width * 0.66f - btCancel.width * sc * 0.5f
                        , gi.height * 0.56f
                        , btCancel.width * sc, btCancel.height * sc);

        Time.timeScale = 0;
        print("ShowDlgResume : " + txt);
        Input.ResetInputAxes();
    }
    /// <summary>
    /// Differs from the two-string overload only in isYes, which swaps the button textures; the
    /// choice numbers stay the same.
    /// </summary>
    public virtual void ShowDlgResumeYesNo(string title, string txt)
    {
        if (isShow)
            return;

        showTitle = "\n\n" + title;
        showTxt = "\n" + txt;
        isShow = true;
        gi.isInputAvail = false;
        wearPushed = false;
        buyPushed = false;
        cancelPushed = false;
        startTime = -1;
        isYes = true;

        rcWear = new Rect(-1000, -1000, 10, 10);
        rcBuy = new Rect(rcBack.x + rcBack.width * 0.33f - btBuy.width * sc * 0.5f
                        , gi.height * 0.56f
                        , btBuy.width * sc, btBuy.height * sc);
        rcCancel = new Rect(rcBack.x + rcBack.width * 0.66f - btCancel.width * sc * 0.5f
                        , gi.height * 0.56f
                        , btCancel.width * sc, btCancel.height * sc);

        Time.timeScale = 0;
        print("ShowDlgResume : " + txt);
        Input.ResetInputAxes();
    }

    public virtual void HideDlgResume()
    {
        // Calls while hidden or already fading out are ignored, so repeated calls do not restart
        // the fade.
        if (!isShow || fadeDir == 2) return;
        gi.isInputAvail = true;
        fadeDir = 2;
        fadeTime = Time.time;
    }

    public virtual bool IsShow()
    {
        return isShow;
    }

    public virtual void Update()
    {
        // Input is read only once the box is steady and no button has been taken; gi.isDlgHold can
        // block it from outside.
        if (!isShow || fadeDir != 0) return;
        if (wearPushed || buyPushed || cancelPushed || gi.isDlgHold) return;

        Vector2 touchPos = gi.GetMousePos();

        if (Input.GetMouseButtonDown(0))
        {
            if (rcWear.Contains(touchPos))
            {
                wearPushed = true;
                // Choice numbers: 2 for wear, 1 for the OK/Yes button, 0 for Cancel/No.
                gi.dlgChoiceNum = 2;
                startTime = Time.time;
                Time.timeScale = 1;
                sfx.Play(play_sound.SFX_BUTTON_02);
                Input.ResetInputAxes();
            }
            else if (rcBuy.Contains(touchPos))
            {
                buyPushed = true;
                gi.dlgChoiceNum = 1;
                startTime = Time.time;
                Time.timeScale = 1;
                sfx.Play(play_sound.SFX_BUTTON_02);
                Input.ResetInputAxes();
            }
            else if (rcCancel.Contains(touchPos))
            {
                cancelPushed = true;
                gi.dlgChoiceNum = 0;
                startTime = Time.time;
                Time.timeScale = 1;
                sfx.Play(play_sound.SFX_BUZZER_02);
                Input.ResetInputAxes();
            }
        }
    }

    public virtual void DrawGUI()
    {
        if (!isShow) return;

        if (fadeDir != 2)
        {
            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.5f);
            GUI.DrawTexture(new Rect(0, 0, gi.width, gi.height), black);
            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);
        }

        if (fadeDir == 1)
        {
            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, Mathf.Lerp(0f, 1f, (Time.time - fadeTime) * 5));
            if (GUI.color.a == 1f)
                fadeDir = 0;
        }
        else if (fadeDir == 2)
        {
            // Alpha falls from 1 to 0 over 0.2 seconds, because (Time.time - fadeTime) * 5 reaches
            // 1 then. Mathf.Lerp clamps, so alpha lands exactly on 0 and the exact comparison ends
            // the fade.
            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, Mathf.Lerp(1f, 0f, (Time.time - fadeTime) * 5));
            if (GUI.color.a == 0)
            {
                fadeDir = 0;
                isShow = false;
            }
        }

        GUI.DrawTexture(rcBack, back);
        if (!System.String.IsNullOrEmpty(showTitle))
        {
            GUI.Label(rcMsg, showTitle, stTitle);
            
            GUI.Label(new Rect(rcMsg.x
                            , rcMsg.y
                            , rcMsg.width
                            , rcMsg.height
                            ), showTitle, stTitle);
        }
        GUI.Label(rcMsg, showTxt, stLabel);

        if (startTime > 0)
        {
            // The effect grows from 1 to 2 times the button size and fades out over 0.125 seconds;
            // 0.0625 seconds after the press it is 1.5 times as large at alpha 0.5.
            float sc = Mathf.Lerp(1f, 2f, (Time.time - startTime) * 8);
            float alpha = Mathf.Lerp(1f, 0f, (Time.time - startTime) * 8);
            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
            Rect rt = wearPushed ? rcWear : (buyPushed ? rcBuy : rcCancel);
            // The offsets keep the enlarged effect centred on the button: a 100-wide button at
            // scale 1.5 is drawn 150 wide and shifted 25 to the left.
            GUI.DrawTexture(new Rect(rt.x - (rt.width * sc - rt.width) / 2, rt.y - (rt.height * sc - rt.height) / 2, rt.width * sc, rt.height * sc), btEff);
            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);

            // Lerp clamps at 2, so this is reached once 0.125 seconds have passed; startTime is
            // reset so the hide is not triggered again.
            if (sc == 2)
            {
                HideDlgResume();
                startTime = -1;
            }
        }

        if (wearPushed)
            GUI.DrawTexture(rcWear, btWearA);
        else
            GUI.DrawTexture(rcWear, btWear);

        if (buyPushed)
            GUI.DrawTexture(rcBuy, !isYes ? btBuyA : btYesA);
        else
            GUI.DrawTexture(rcBuy, !isYes ? btBuy : btYes);

        if (cancelPushed)
            GUI.DrawTexture(rcCancel, !isYes ? btCancelA : btNoA);
        else
            GUI.DrawTexture(rcCancel, !isYes ? btCancel : btNo);

        {
            // Alpha is set back to 1 so GUI drawn after this call is not left faded.
            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);
        }
    }
    
    public virtual void Main()
    {
    }
}
