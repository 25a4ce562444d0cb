/*
 * A modal choice popup with an OK button, a cancel button and a rival-delete button. LoadRes must
 * run first, because it looks up game_info and the sound player and lays out every rect.
 * ShowDlgChoiceRivalDel starts a fade-in and blocks input through game_info. Update accepts one
 * click once the fade-in ends and writes the choice to gi.dlgChoiceNum: 1 for OK, 0 for cancel, 2
 * for rival delete. DrawGUI plays a short press effect and then calls HideDlgChoice, which fades
 * the popup out and clears isShow when the fade ends.
 */
using UnityEngine;

public class dialog_choice_rival_del : MonoBehaviour
{
    private Texture2D back = null;
    private Texture2D black = null;
    private Texture2D btEff = null;
    private Texture2D btRe = null; private Texture2D btReA = null;
    private Texture2D btCancel = null; private Texture2D btCancelA = null;
    private Texture2D btRivalDel = null; private Texture2D btRivalDelA = null;

    private play_sound sfx = null;

    private float sc;
    private byte idx = 0;
    private bool isShow = false;
    private string showTxt = string.Empty;

    private Rect rcBack, rcMsg, rcReActive, rcReNormal, rcCancel, rcRivalDel;

    private GUIStyle stBt = null, stLabel = null;

    private game_info gi = null;

    private bool rePushed = false, cancelPushed = false, rivaldelPushed = false;
    private float startTime = -1f;

    private bool isActive = false;

    private int fadeDir = 0;
    private float fadeTime = 0;

    public virtual void LoadRes()
    {
        back = (Texture2D)Resources.Load("gui/Popup_Bg", typeof(Texture2D));
        black = (Texture2D)Resources.Load("gui/black", typeof(Texture2D));

        btEff = (Texture2D)Resources.Load("gui/Btn_Effect02", typeof(Texture2D));
        btRe = (Texture2D)Resources.Load("gui/Btn_Ok_no", typeof(Texture2D));
        btReA = (Texture2D)Resources.Load("gui/Btn_Ok_pr", typeof(Texture2D));
        btCancel = (Texture2D)Resources.Load("gui/Btn_Cancel_no", typeof(Texture2D));
        btCancelA = (Texture2D)Resources.Load("gui/Btn_Cancel_pr", typeof(Texture2D));
        btRivalDel = (Texture2D)Resources.Load("gui/Btn_Delete_rival_no", typeof(Texture2D));
        btRivalDelA = (Texture2D)Resources.Load("gui/Btn_Delete_rival_pr", typeof(Texture2D));

        sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));

        gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));

        font_list fl = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));

        sc = gi.GetResourcesScale();

        // The backdrop is centred and covers half the screen width and 40% of its height; on a
        // 960-wide screen it starts at x 240 and is 480 wide.
        rcBack = new Rect(gi.width * 0.25f, gi.height * 0.3f, gi.width * 0.5f, gi.height * 0.4f);
        rcMsg = new Rect(rcBack.x + (rcBack.width * 0.1f), rcBack.y, rcBack.width * 0.8f, rcBack.height * 0.75f);
        // Centred at a quarter of the backdrop width, with the button scaled to 80% width; with
        // the 960 example the centre is 240 + 120 = 360.
        rcReActive = new Rect(rcBack.x + (rcBack.width * 0.25f) - (btRe.width * sc * 0.5f * 0.8f),
                               gi.height * 0.53f, btRe.width * sc * 0.8f, btRe.height * sc);
        // Shares the centre position with rcCancel. Only one of the two is drawn or hit-tested at
        // a time, depending on isActive.
        rcReNormal = new Rect(rcBack.x + (rcBack.width * 0.5f) - (btRe.width * sc * 0.5f * 0.8f),
                               gi.height * 0.53f, btRe.width * sc * 0.8f, btRe.height * sc);
        rcCancel = new Rect(rcBack.x + (rcBack.width * 0.5f) - (btCancel.width * sc * 0.5f * 0.8f),
                                gi.height * 0.53f, btCancel.width * sc * 0.8f, btCancel.height * sc);
        // Sized from the cancel texture rather than the rival-delete texture, and centred at 80%
        // of the backdrop width.
        rcRivalDel = new Rect(rcBack.x + (rcBack.width * 0.8f) - (btCancel.width * sc * 0.5f * 0.8f),
                                gi.height * 0.53f, btCancel.width * sc * 0.8f, btCancel.height * sc);

        stLabel = new GUIStyle();
        stLabel.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
        stLabel.alignment = TextAnchor.MiddleCenter;
	// Heights above 480 get the 24 font, heights from 321 to 480 the 16 font, and lower heights
	// the 12 font.
	if(gi.IsLangEn()) stLabel.font =  gi.height > 320 ? (gi.height > 480 ? fl.font24 : fl.font16) :fl.font12;
	else if(gi.IsLangKr()) stLabel.font=  gi.height > 320 ? fl.han19 : fl.han12;
	else stLabel.font = gi.height > 320 ? fl.japan19 :  fl.japan12;
        stLabel.wordWrap = true;
	}
    //============
    //public method
    //============
    public virtual void ShowDlgChoiceRivalDel(string txt)
    {
        // A call made while already fading in keeps the running fade timer instead of restarting
        // it.
        if (fadeDir != 1)
        {
            fadeDir = 1;
            fadeTime = Time.time;
        }

        showTxt = txt; isShow = true;
        gi.isInputAvail = false;
        rePushed = false; cancelPushed = false; rivaldelPushed = false;
        startTime = -1f;

        sfx.Play(play_sound.SFX_BUZZER_02);
        print("ShowDlgChoice");
        // Clears the current input so the press that opened the popup isn't also read as a button
        // click.
        Input.ResetInputAxes();
    }

    public virtual void SetActive(bool boo)
    {
        isActive = boo;
    }

    public virtual void HideDlgChoice()
    {
        // Does nothing when the popup is hidden or already fading out. Input is restored at once,
        // before the fade-out finishes.
        if (isShow == false) return;

        if (fadeDir == 2) return;
        gi.isInputAvail = true;
        fadeDir = 2;
        fadeTime = Time.time;
    }

    //============
    //life cycle
    //============
	public virtual void Update () {
        if (isShow == false) return;

        // Clicks are ignored during either fade; fadeDir drops back to 0 only after the fade-in
        // reaches full alpha.
        if (fadeDir != 0) return;

        // Only one choice is taken per showing.
        if (rePushed || cancelPushed || rivaldelPushed) return;

        Vector2 mousePos = gi.GetMousePos();

        if (Input.GetMouseButtonDown(0))
        {
            // When isActive is set, OK sits at the left position beside cancel; otherwise it sits
            // in the centre, where cancel would be.
            if (isActive == false ? rcReNormal.Contains(mousePos) : rcReActive.Contains(mousePos))
            {
                rePushed = true;
                gi.dlgChoiceNum = 1;
                
                startTime = Time.time;
                sfx.Play(play_sound.SFX_BUTTON_02);
                Input.ResetInputAxes();
            }
            else if (rcCancel.Contains(mousePos) && isActive)
            {
                cancelPushed = true;
                gi.dlgChoiceNum = 0;
                
                startTime = Time.time;
                sfx.Play(play_sound.SFX_BUTTON_02);
                Input.ResetInputAxes();
            }
            else if (rcRivalDel.Contains(mousePos))
            {
                rivaldelPushed = true;
                gi.dlgChoiceNum = 2;
                
                startTime = Time.time;
                sfx.Play(play_sound.SFX_BUTTON_02);
                Input.ResetInputAxes();
            }
       }
    }

    public virtual void DrawGUI()
    {
        if (isShow == false) return;

        // The half-alpha dark overlay is skipped during the fade-out, so it vanishes at once when
        // hiding starts.
        if (fadeDir != 2)
        {
            Color c = GUI.color;
            c.a = 0.5f;
            GUI.color = c;
            GUI.DrawTexture(new Rect(0, 0, gi.width, gi.height), black);
            c = GUI.color;
            c.a = 1;
            GUI.color = c;
        }

        if (fadeDir == 1)
        {
            // Lerp clamps its factor to [0,1], so the fade takes 0.2 s; alpha reaches exactly 1 at
            // that point and ends the fade.
            float a = Mathf.Lerp(0f, 1f, (Time.time - fadeTime) * 5);
            Color c = GUI.color;
            c.a = a;
            GUI.color = c;

            if (GUI.color.a == 1)
            {
                fadeDir = 0;
            }
        }
        else if (fadeDir == 2)
        {
            // The fade-out also lasts 0.2 s; at alpha 0 the popup stops drawing and stops reading
            // input.
            float a = Mathf.Lerp(1f, 0f, (Time.time - fadeTime) * 5);
            Color c = GUI.color;
            c.a = a;
            GUI.color = c;

            if (GUI.color.a == 0)
            {
                fadeDir = 0;
                isShow = false;
            }
        }

        GUI.DrawTexture(rcBack, back);

        GUI.Label(rcMsg, showTxt, stLabel);

        float ratio, alpha;
        Rect rc;


        // A positive startTime marks a pressed button. Its effect grows from 1x to 2x and fades
        // out over 0.125 s. For example, at 0.0625 s the ratio is 1.5 and alpha is 0.5.
        if (startTime > 0)
        {
            ratio = Mathf.Lerp(1f, 2f, (Time.time - startTime) * 8);
            alpha = Mathf.Lerp(1f, 0f, (Time.time - startTime) * 8);

            Color c = GUI.color;
            c.a = alpha;
            GUI.color = c;

            rc = rcReActive;

            if (rePushed) 
            {
                if(isActive == false) rc = rcReNormal;
                else rc = rcReActive;
            }
            else if (cancelPushed) rc = rcCancel;
            else if (rivaldelPushed) rc = rcRivalDel;

            // Keeps the enlarged effect centred on the button: with ratio 1.5 the rect moves left
            // by a quarter of the button width.
            GUI.DrawTexture(new Rect(rc.x - ((rc.width * ratio) - rc.width) / 2,
                                     rc.y - ((rc.height * ratio) - rc.height) / 2, rc.width * ratio, rc.height * ratio), btEff);

            c = GUI.color;
            c.a = 1;
            GUI.color = c;
 
            // The clamped Lerp reaches exactly 2. Resetting startTime makes sure the hide runs
            // only once.
            if (ratio == 2)
            {
                HideDlgChoice();
                startTime = -1f;
            }
        }

        //btns
        if (isActive)
        {
            if (rePushed) GUI.DrawTexture(rcReActive, btReA);
            else GUI.DrawTexture(rcReActive, btRe);

            if (cancelPushed) GUI.DrawTexture(rcCancel, btCancelA);
            else GUI.DrawTexture(rcCancel, btCancel);
        }
        else
        {
            if (rePushed) GUI.DrawTexture(rcReNormal, btReA);
            else GUI.DrawTexture(rcReNormal, btRe);
        }

        if (rivaldelPushed) GUI.DrawTexture(rcRivalDel, btRivalDelA);
        else GUI.DrawTexture(rcRivalDel, btRivalDel);

	    // The fade alpha is still applied while the buttons are drawn; it is reset here so later
	    // GUI drawing is not faded.
	    Color rc2 = GUI.color;
        rc2.a = 1;
        GUI.color = rc2;
	  }
	
	public virtual void	Main () {
		
	}
}
