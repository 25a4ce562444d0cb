/*
 * A waiting popup with a countdown and one cancel button. ShowDlgRequestMatchup blocks input,
 * flags gi.isRequestWaitDlg and sets gi.dlgChoiceNum to 1 by default. Update counts down and
 * rewrites the text when the whole second changes. When time runs out it sets forcedCancel and
 * hides at once. Pressing cancel sets dlgChoiceNum to 0 and starts a 0.125 s effect, after which
 * DrawGUI hides the popup. There is no fade.
 */
using UnityEngine;

public class dialog_request_matchup : MonoBehaviour
{
    private Texture2D back = null;
    private Texture2D black = null;
    private Texture2D btEff = null;
    private Texture2D btCancel = null, btCancelA = null;

    private game_info gi = null;
    private play_sound sfx = null;

    private float sc;
    private byte idx = 0;
    private bool isShow = false;
    private string showTxt = string.Empty, originTxt = string.Empty;

    private Rect rcBack, rcMsg, rcCancel;

    private GUIStyle stLabel = null;

    private bool cancelPushed = false;
    private float startTime = -1f;

    private float remainTime;
    private int remainTimeInt;

    /// <summary>
    /// Set to true when the countdown expires; nothing in this class sets it back to false.
    /// </summary>
    public bool forcedCancel;

    public virtual void LoadRes()
    {
        back = (Texture2D)Resources.Load("gui/Popup_Bg", typeof(Texture2D));
        black = (Texture2D)Resources.Load("gui/black", typeof(Texture2D));
        btEff = (Texture2D)Resources.Load("gui/Btn_Effect02", typeof(Texture2D));
        btCancel = (Texture2D)Resources.Load("gui/Btn_Cancel_no", typeof(Texture2D));
        btCancelA = (Texture2D)Resources.Load("gui/Btn_Cancel_pr", typeof(Texture2D));

        sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));

        gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));

        font_list fi = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));

        sc = gi.GetResourcesScale();


        rcBack = new Rect(gi.width * 0.25f, gi.height * 0.25f, gi.width * 0.5f, gi.height * 0.5f);
        rcMsg = new Rect(rcBack.x, rcBack.y, rcBack.width, rcBack.height * 0.8f);
        // The cancel button is centred in the backdrop at full scale, at 56% of the screen height.
        rcCancel = new Rect(rcBack.x + (rcBack.width * 0.5f) - (btCancel.width * sc * 0.5f),
                       gi.height * 0.56f, btCancel.width * sc, btCancel.height * sc);

        stLabel = new GUIStyle();
        stLabel.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
        stLabel.alignment = TextAnchor.MiddleCenter;

        int lang = gi.Language();

        // For a language other than these three, the label keeps the style's default font.
        if (lang == game_info.LANG_KR)
            stLabel.font = (gi.height > 320 ? fi.han19 : fi.han12);
        else if (lang == game_info.LANG_EN)
            stLabel.font = gi.height > 320 ? (gi.height > 480 ? fi.font24 : fi.font16) : fi.font12;
        else if (lang == game_info.LANG_JP)
            stLabel.font = (gi.height > 320 ? fi.japan19 : fi.japan12);
    }

    //============
    //public method
    //============
    public virtual void ShowDlgRequestMatchup(string txt, float remainTimeSec)
    {
        gi.isInputAvail = false;
        // Stays 1 unless cancel is pressed. A timeout hides the popup without changing it.
        gi.dlgChoiceNum = 1;
        gi.isRequestWaitDlg = true;

        showTxt = string.Empty; originTxt = txt;
        // The text stays empty until the truncated remaining time differs from 0. With 30 s, the
        // first frame gives 29 and shows the count at once. With less than 1 s, the text stays
        // empty until the timeout.
        remainTime = remainTimeSec; remainTimeInt = 0;

        isShow = true;

        cancelPushed = false;
        startTime = -1f;

        sfx.Play(play_sound.SFX_BUZZER_02);
    }

    public virtual void HideDlgRequestMatchup()
    {
        isShow = false;
        gi.isInputAvail = true;
        gi.isRequestWaitDlg = false;
    }

    //============
    //life cycle
    //============
    public virtual void Update()
    {
        // After a cancel press the countdown also stops, so a timeout can't fire while the press
        // effect plays.
        if (!isShow || cancelPushed) return;

        Vector2 mousePos = gi.GetMousePos();

        if (Input.GetMouseButtonDown(0))
        {
            if (rcCancel.Contains(mousePos))
            {
                cancelPushed = true;
                gi.dlgChoiceNum = 0;

                startTime = Time.time;
                sfx.Play(play_sound.SFX_BUZZER_02);
            }
        }

        //remaintime
        if (remainTime > 0)
        {
            remainTime -= Time.deltaTime;
            // The text is rebuilt only when the whole-second value changes, not on every frame.
            if (remainTimeInt != ((int)remainTime))
            {
                remainTimeInt = ((int)remainTime);
                showTxt = originTxt + "\n\n" + gi.GetText(gi.TXT_REMAIN_TIME) + " : " + remainTimeInt;
            }
        }
        else
        {
            // The timeout branch runs once, because HideDlgRequestMatchup clears isShow and the
            // early return then stops Update.
            forcedCancel = true;
            sfx.Play(play_sound.SFX_BUZZER_02);
            HideDlgRequestMatchup();
        }
    }

    public virtual void DrawGUI()
    {
        if (isShow == false) return;

        // The full-screen dark overlay is drawn at half alpha, and alpha is restored to 1 before
        // the backdrop is drawn.
        float alpha = 0.5f;
        Color c = GUI.color, preC = c;
        c.a = alpha;
        GUI.color = c;
        GUI.DrawTexture(new Rect(0, 0, gi.width, gi.height), black);
        c.a = alpha = 1;
        GUI.color = c;

        GUI.DrawTexture(rcBack, back);

        GUI.Label(rcMsg, showTxt, stLabel);

        float ratio, ratioAlpha;
        Rect rc;

        if (startTime > 0)
        {
            // The same timing as the choice popup: the effect grows to 2x and fades over 0.125 s,
            // and Lerp's clamp lets the ratio reach exactly 2.
            ratio = Mathf.Lerp(1f, 2f, (Time.time - startTime) * 8);
            ratioAlpha = Mathf.Lerp(1f, 0f, (Time.time - startTime) * 8);

            c = GUI.color;
            c.a = ratioAlpha;
            GUI.color = c;

            //cancel
            rc = rcCancel;

            GUI.DrawTexture(new Rect(rc.x - ((rc.width * ratio) - rc.width) / 2,
                                     rc.y - ((rc.height * ratio) - rc.height) / 2, rc.width * ratio, rc.height * ratio), btEff);

            c = GUI.color;
            c.a = 1;
            GUI.color = c;

            // Clearing startTime after hiding makes sure the hide runs only once.
            if (ratio == 2)
            {
                HideDlgRequestMatchup();
                startTime = -1f;
            }
        }

        //cancel
        if (cancelPushed) GUI.DrawTexture(rcCancel, btCancelA);
        else GUI.DrawTexture(rcCancel, btCancel);
    }

    public virtual void Main()
    {
    }		
}
