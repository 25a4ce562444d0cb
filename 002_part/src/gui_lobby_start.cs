/*
 * Shows a quick-match button below a parent rectangle and, once it is pressed, a loading animation
 * with a cancel button. Update handles clicks: a press starts a one-eighth-second burst and sends
 * OnClickedQuickMatch with true for start or false for cancel. The switch between start and
 * waiting modes happens only in DrawGUI, when the burst finishes. LoadRes must run before either
 * method.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class gui_lobby_start : MonoBehaviour
{
    private game_info gi;

    private float sc;

    private play_sound sfx;

    private bool isShow;

    private bool isFlip;

    private bool isWaiting;

    private bool isPushed;

    private float startTime;

    /// <summary>
    /// −1 means no burst is running; Update ignores clicks while it is positive.
    /// </summary>
    private float effStartTime = -1;

    private float loadingTime;

    private Texture2D[] btStart = new Texture2D[3];

    private Texture2D[] btCancel = new Texture2D[3];

    private Texture2D[] loading = new Texture2D[8];

    private Rect rcStart;

    private Rect rcLoading;

    private Rect rcTxt;

    private Rect rcCancel;

    private GUIStyle stTxt = new GUIStyle();

    public virtual void LoadRes(Rect parentRc, AssetBundle ab)
    {
        gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
        font_list fl = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
        sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
        sc = gi.GetScale();
        btStart[0] = (Texture2D)ab.Load("Btn_QuickStart_no", typeof(Texture2D));
        btStart[1] = (Texture2D)ab.Load("Btn_QuickStart_pr", typeof(Texture2D));
        btStart[2] = (Texture2D)ab.Load("Btn_QuickStart_eff", typeof(Texture2D));
        btCancel[0] = (Texture2D)ab.Load("Btn_Cancel_no", typeof(Texture2D));
        btCancel[1] = (Texture2D)ab.Load("Btn_Cancel_pr", typeof(Texture2D));
        btCancel[2] = (Texture2D)ab.Load("Btn_Effect02", typeof(Texture2D));
        Texture2D loadTex = (Texture2D)Resources.Load("gui/loading_icon", typeof(Texture2D));
        // The loading icon is a horizontal strip cut into eight equal frames: a 256-px strip gives
        // 32-px frames read at x = 0, 32, …, 224.
        int w = loadTex.width / loading.Length;
        int h = loadTex.height;
        for (int i = 0; i < loading.Length; i = checked(i + 1))
        {
            Color[] cs = loadTex.GetPixels(checked(i * w), 0, w, h);
            loading[i] = new Texture2D(w, h);
            loading[i].SetPixels(cs);
            loading[i].Apply();
        }

        stTxt.normal.textColor = new Color(0.6f, 0.6f, 0.6f);
        // Start is centered under parentRc, 2% of screen height below it. Cancel is right-aligned
        // with an inset of 12% of screen height, and the loading icon uses the same inset on the
        // left, as a square as tall as Cancel.
        rcStart = new Rect(parentRc.x + parentRc.width * 0.5f - (float)btStart[0].width * sc * 0.5f, parentRc.y + parentRc.height + (float)gi.height * 0.02f, (float)btStart[0].width * sc, (float)btStart[0].height * sc);
        rcCancel = new Rect(parentRc.x + parentRc.width - (float)btCancel[0].width * sc - (float)gi.height * 0.12f, parentRc.y + parentRc.height + (float)gi.height * 0.03f, (float)btCancel[0].width * sc, (float)btCancel[0].height * sc);
        rcLoading = new Rect(parentRc.x + (float)gi.height * 0.12f, rcStart.y, rcCancel.height, rcCancel.height);

    }

    public virtual void ShowLobbyStart()
    {
        isShow = true;
        isPushed = false;
        isWaiting = false;
        isFlip = false;
    }

    public virtual void HideLobbyStart()
    {
        isShow = false;
    }

    public virtual void IsShowLobbyStart(bool boo)
    {
        isShow = boo;
    }

    public virtual void Update()
    {
        // Dropping clicks during the burst keeps a second click from firing before the mode flips.
        if (!isShow || effStartTime > 0 || !gi.isInputAvail)
            return;
        if (!Input.GetMouseButtonDown(0))
            return;
        Vector2 m = gi.GetMousePos();
        if (isWaiting)
        {
            if (rcCancel.Contains(m))
            {
                isPushed = true;
                effStartTime = Time.time;
                sfx.Play(play_sound.SFX_BUZZER_02);
                gameObject.SendMessage("OnClickedQuickMatch", false);
            }
        }
        else if (rcStart.Contains(m))
        {
            isPushed = true;
            effStartTime = Time.time;
            loadingTime = Time.time;
            sfx.Play(play_sound.SFX_BUTTON_03);
            gameObject.SendMessage("OnClickedQuickMatch", true);
        }
    }

    public virtual void DrawGUI()
    {
        // The Unity object test skips drawing until LoadRes has loaded the texture.
        if (!isShow || btStart == null || !btStart[0])
            return;
        if (isWaiting)
        {
            // Eight frames per second: 1.3 s after the press gives 10.4, which wraps to 2.4, so
            // frame 2.
            float dt = Mathf.Repeat((Time.time - loadingTime) * 8, 8);
            GUI.DrawTexture(rcLoading, loading[checked((int)dt)]);

            if (!isPushed)
                GUI.DrawTexture(rcCancel, btCancel[0]);
            else
                GUI.DrawTexture(rcCancel, btCancel[1]);
        }
        else if (!isPushed)
            if (isFlip)
            {

                // PingPong(t, 0.5) rises to 0.5 and falls back over one second; the button shows
                // only above 0.2, for 0.6 s of each second.
                if (!(Mathf.PingPong(Time.time, 0.5f) <= 0.2f))
                    GUI.DrawTexture(rcStart, btStart[0]);
            }
            else
                GUI.DrawTexture(rcStart, btStart[0]);
        else
            GUI.DrawTexture(rcStart, btStart[1]);

        if (!(effStartTime <= 0))
        {
            // Grows from 1x to 2x and fades over 1/8 s, centered on the button: at size 1.5 a
            // 100-px button is drawn 150 px wide and 25 px further left.
            float size = Mathf.Lerp(1f, 2f, (Time.time - effStartTime) * 8);
            float alpha = Mathf.Lerp(1f, 0, (Time.time - effStartTime) * 8);
            Rect refRc = ((!isWaiting) ? rcStart : rcCancel);
            Texture2D refImg = ((!isWaiting) ? btStart[2] : btCancel[2]);
            float prev = GUI.color.a;
            Color val = GUI.color;
            val.a = alpha;
            GUI.color = val;
            GUI.DrawTexture(new Rect(refRc.x - (refRc.width * size - refRc.width) / 2, refRc.y - (refRc.height * size - refRc.height) / 2, refRc.width * size, refRc.height * size), refImg);
            val = GUI.color;
            val.a = prev;
            GUI.color = val;
            // Lerp clamps, so size reaches exactly 2; the press then clears and the mode flips
            // between start and waiting.
            if (size == 2f)
            {
                effStartTime = -1;
                isPushed = false;
                if (isWaiting)
                    isWaiting = false;
                else
                    isWaiting = true;
            }
        }
    }

    public virtual void Main()
    {
    }
}
