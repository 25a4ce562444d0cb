/*
 * Shows a mission-tip dialog over a story scene: a dimmed panel with a goal description, a tip
 * image below it and a blinking prompt, fading in and out. LoadRes must run first. It finds the
 * shared game_info and font_list components, builds the text styles from the screen height, loads
 * up to 29 tip images and lays out three stacked rectangles from their size. ShowDlgTip stores the
 * scene key, starts a fade-in and blocks game input through gi.isInputAvail, and DrawGUI then
 * picks the tip image and localized goal text for that key on each GUI pass. Once the fade-in is
 * done, a mouse press seen by Update calls HideDlgTip, which restores input and fades out, after
 * which IsShow reports false.
 */
using System;

[Serializable]
public class story_dlg_tip : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Tip images indexed by the two-digit number in their asset name, story_tip_00 to
    /// story_tip_28; DrawGUI picks one per scene key, and the indices do not follow scene order.
    /// </summary>
    private UnityEngine.Texture2D[] tips;
    /// <summary>
    /// Backdrop texture drawn over rcDesc behind the goal text.
    /// </summary>
    private UnityEngine.Texture2D black;
    /// <summary>
    /// Reward icons: indices 0 to 2 are the three ball grades drawn in rows, and index 3 is the
    /// diamond icon used when the episode's diamond flag is set.
    /// </summary>
    private UnityEngine.Texture2D[] ball;
    /// <summary>
    /// Area for the tip image, placed directly under rcDesc.
    /// </summary>
    private UnityEngine.Rect rcTip;
    /// <summary>
    /// Top area of the panel, holding the backdrop and goal text; it is 0.8 times the tip image
    /// height.
    /// </summary>
    private UnityEngine.Rect rcDesc;
    /// <summary>
    /// Strip near the bottom of rcTip where the blinking prompt is drawn.
    /// </summary>
    private UnityEngine.Rect rcBt;
    /// <summary>
    /// Text styles: stL for plain goals, stM for the goal line above reward rows, stS for reward
    /// rows, stDia for the diamond row and stBt for the prompt.
    /// </summary>
    private UnityEngine.GUIStyle stL;
    private UnityEngine.GUIStyle stM;
    private UnityEngine.GUIStyle stS;
    private UnityEngine.GUIStyle stDia;
    private UnityEngine.GUIStyle stBt;
    /// <summary>
    /// Set at the end of LoadRes; Update and DrawGUI do nothing until it is true.
    /// </summary>
    private bool isLoaded;
    /// <summary>
    /// True from ShowDlgTip until a fade-out reaches zero alpha in DrawGUI.
    /// </summary>
    private bool isShow;
    /// <summary>
    /// Time.time when the current fade began; the fade progress is measured from it.
    /// </summary>
    private float startTime;
    /// <summary>
    /// Fade state: 1 fading in, 2 fading out, 0 steady. Clicks are accepted only in state 0.
    /// </summary>
    private int fadeDir;
    /// <summary>
    /// Scale factor from game_info applied to the tip image size before layout.
    /// </summary>
    private float sc;
    private game_info gi;
    /// <summary>
    /// Scene key passed to ShowDlgTip; DrawGUI compares it against fixed keys to choose content.
    /// </summary>
    private string scene;
    public story_dlg_tip()
    {
    }

    /// <summary>
    /// Loads textures and builds layout. The tip bundle is optional and only supplies the backdrop
    /// and icons, while ab supplies the tip images. Styles and the game_info reference are set up
    /// only on the first call, since they are guarded by gi being unset.
    /// </summary>
    public virtual void LoadRes(UnityEngine.AssetBundle ab, UnityEngine.AssetBundle tip)
    {
        if (tip)
        {
            black = (UnityEngine.Texture2D)tip.Load("black_80per", typeof(UnityEngine.Texture2D)) as UnityEngine.Texture2D;
            ball = new UnityEngine.Texture2D[4];
            ball[0] = (UnityEngine.Texture2D)tip.Load("Sub_Story_Icon_Ball01", typeof(UnityEngine.Texture2D)) as UnityEngine.Texture2D;
            ball[1] = (UnityEngine.Texture2D)tip.Load("Sub_Story_Icon_Ball02", typeof(UnityEngine.Texture2D)) as UnityEngine.Texture2D;
            ball[2] = (UnityEngine.Texture2D)tip.Load("Sub_Story_Icon_Ball03", typeof(UnityEngine.Texture2D)) as UnityEngine.Texture2D;
            ball[3] = (UnityEngine.Texture2D)tip.Load("Sub_Story_Icon_dia01", typeof(UnityEngine.Texture2D)) as UnityEngine.Texture2D;
        }

        // Both components are read from the object named "GameInfo". Every font choice below
        // depends on gi.height, so the styles follow the screen size seen on the first call.
        if (!gi)
        {
            gi = (game_info)(UnityEngine.GameObject.Find("GameInfo").GetComponent(typeof(game_info)) as game_info);
            font_list _font_list = (font_list)(UnityEngine.GameObject.Find("GameInfo").GetComponent(typeof(font_list)) as font_list);
            sc = gi.GetScale();
            stS = new UnityEngine.GUIStyle();
            stS.alignment = UnityEngine.TextAnchor.MiddleLeft;
            stS.normal.textColor = new UnityEngine.Color(0.8f, 0.8f, 0.8f);
            stS.wordWrap = true;
            // Three font sizes by screen height: 320 or less uses han9, 720 or more uses han19,
            // and anything else uses han12. For example, a height of 480 gets han12.
            stS.font = ((gi.height <= 320) ? _font_list.han9 : ((gi.height >= 720) ? _font_list.han19 : _font_list.han12));
            stDia = new UnityEngine.GUIStyle();
            stDia.alignment = UnityEngine.TextAnchor.MiddleCenter;
            stDia.normal.textColor = new UnityEngine.Color(0.8f, 0.8f, 0.8f);
            stDia.wordWrap = true;
            // The diamond row has only two sizes, with the threshold at 640 instead of 320.
            stDia.font = ((gi.height >= 640) ? _font_list.han19 : _font_list.han12);
            stBt = new UnityEngine.GUIStyle();
            stBt.alignment = UnityEngine.TextAnchor.MiddleCenter;
            stBt.normal.textColor = new UnityEngine.Color(0.6f, 0.6f, 0.6f);
            stBt.wordWrap = true;
            stBt.font = ((gi.height <= 320) ? _font_list.han9 : _font_list.han12);
            stM = new UnityEngine.GUIStyle();
            stM.alignment = UnityEngine.TextAnchor.MiddleCenter;
            stM.normal.textColor = new UnityEngine.Color(0.8f, 0.8f, 0.8f);
            stM.wordWrap = true;
            stM.font = ((gi.height <= 320) ? _font_list.han9 : _font_list.han19);
            stL = new UnityEngine.GUIStyle();
            stL.alignment = UnityEngine.TextAnchor.MiddleCenter;
            stL.normal.textColor = new UnityEngine.Color(0.8f, 0.8f, 0.8f);
            stL.wordWrap = true;
            stL.font = ((gi.height <= 320) ? _font_list.han12 : _font_list.han24);
        }

        // The array is rebuilt on every call, so a second LoadRes replaces all tip images.
        if (tips != null && UnityScript.Lang.Extensions.get_length((Array)tips) != 0)
            tips = null;

        // 29 slots match the names story_tip_00 to story_tip_28 built below.
        tips = new UnityEngine.Texture2D[29];

        float f = 0f;
        float f2 = 0f;
        int i = 0;
        while (i < UnityScript.Lang.Extensions.get_length((Array)tips))
        {
            // The "00" format zero-pads the index, so i = 5 gives "story_tip_05".
            string str = string.Format("story_tip_{0:00}", i);
            tips[i] = (UnityEngine.Texture2D)(ab.Load(str, typeof(UnityEngine.Texture2D)) as UnityEngine.Texture2D);

            // A missing asset leaves the slot null and skips the size update. f and f2 therefore
            // end up as the scaled size of the last image that loaded, and stay 0 if none did.
            if (tips[i])
            {
                UnityEngine.Debug.Log("Loaded tip img : " + tips[i]);
                f = ((UnityEngine.Texture)tips[i]).width * sc;
                f2 = ((UnityEngine.Texture)tips[i]).height * sc;
            }

            i++;
        }

        if (ab)
        {
            // The panel is centered horizontally, and vertically as one block of height 1.8·f2
            // (rcDesc 0.8·f2 plus rcTip f2). Example: width 1280, height 720 and a 500×300 image
            // at scale 1 give rcDesc (390, 90, 500, 240).
            rcDesc = new UnityEngine.Rect((gi.width - f) * 0.5f, gi.height * 0.5f - f2 * 1.8f * 0.5f, f, f2 * 0.8f);
            // Stacked right under rcDesc. With the example above, rcTip is (390, 330, 500, 300).
            rcTip = new UnityEngine.Rect(rcDesc.x, rcDesc.y + rcDesc.height, rcDesc.width, f2);
            // The prompt starts at 88% down the tip area and is 13% of its height. In the example
            // that gives y = 594 and h = 39.
            rcBt = new UnityEngine.Rect(rcTip.x, rcTip.y + rcTip.height * 0.88f, rcTip.width, rcTip.height * 0.13f);
        }

        isLoaded = true;
    }

    /// <summary>
    /// Starts the fade-in from the current time. gi is assigned in LoadRes, so LoadRes has to run
    /// before this method.
    /// </summary>
    public virtual void ShowDlgTip(string s)
    {
        isShow = true;
        startTime = UnityEngine.Time.time;
        fadeDir = 1;
        scene = s;
        // Game input stays off while the dialog is up and is turned back on in HideDlgTip.
        gi.isInputAvail = false;
    }

    /// <summary>
    /// Input is restored right away, while the panel keeps drawing until the fade-out finishes in
    /// DrawGUI.
    /// </summary>
    public virtual void HideDlgTip()
    {
        fadeDir = 2;
        startTime = UnityEngine.Time.time;
        gi.isInputAvail = true;
    }

    public virtual bool IsShow()
    {
        return isShow;
    }

    public virtual void Update()
    {
        // Clicks are ignored during either fade (fadeDir 1 or 2) and while gi.isDlgHold is set, so
        // the dialog can only be dismissed once it is fully visible.
        if (isLoaded && isShow && fadeDir == 0 && gi.isDlgHold == false)
        {
            if (UnityEngine.Input.GetMouseButtonDown(0))
                HideDlgTip();
        }
    }

    /// <summary>
    /// Single goal text filling the whole description area with the large style.
    /// </summary>
    public virtual void DrawDesc(string msg)
    {
        UnityEngine.GUI.Label(rcDesc, msg, stL);
    }

    /// <summary>
    /// Goal line plus reward tiers. msg takes the top 40% of rcDesc. Then either one diamond row
    /// with dia, or three icon rows with gold, sil and wht at 40%, 60% and 80% of the area height.
    /// </summary>
    public virtual void DrawDescWithBall(string msg, string dia, string gold, string sil, string wht)
    {
        UnityEngine.GUI.Label(new UnityEngine.Rect(rcDesc.x, rcDesc.y, rcDesc.width, (rcDesc.height * 0.4f)), msg, stM);

        // The diamond flag is looked up per selected episode; when it is set, the three tier texts
        // are not drawn.
        if (gi.isDiamond[gi.selectedEpisode])
        {
            UnityEngine.GUI.Label(new UnityEngine.Rect(rcDesc.x, rcDesc.y + (rcDesc.height * 0.4f), rcDesc.width, (rcDesc.height * 0.6f)), new UnityEngine.GUIContent(dia, (UnityEngine.Texture)ball[3]), stDia);
        }
        else
        {
            // Horizontal shift applied to the icons and tier labels; it stays 0 unless the
            // small-screen check below triggers.
            int num = 0;

            // Only non-Korean text on screens 320 high or less is measured, since longer strings
            // with the small font may overflow there.
            if (!gi.IsLangKr() && gi.height <= 320)
            {
                // If any of the three tier strings is at least 60% of the panel width, the rows
                // move left by 15% of the width. Example: width 300 gives a threshold of 180 and a
                // shift of −45.
                if (stS.CalcSize(new UnityEngine.GUIContent(gold)).x >= rcDesc.width * 0.6f ||
                    stS.CalcSize(new UnityEngine.GUIContent(sil)).x >= rcDesc.width * 0.6f ||
                    !(stS.CalcSize(new UnityEngine.GUIContent(wht)).x < rcDesc.width * 0.6f))
                    num = (int)(-rcDesc.width * 0.15f);
            }
            else
            {
                num = 0;
            }

            // Icons are squares with sides of 5% of the panel width, at 25% across. ball[2] pairs
            // with the gold row, ball[1] with sil and ball[0] with wht.
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(rcDesc.x + (rcDesc.width * 0.25f) + num, rcDesc.y + (rcDesc.height * 0.4f), rcDesc.width * 0.05f, rcDesc.width * 0.05f), (UnityEngine.Texture)ball[2]);
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(rcDesc.x + (rcDesc.width * 0.25f) + num, rcDesc.y + (rcDesc.height * 0.6f), rcDesc.width * 0.05f, rcDesc.width * 0.05f), (UnityEngine.Texture)ball[1]);
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(rcDesc.x + (rcDesc.width * 0.25f) + num, rcDesc.y + (rcDesc.height * 0.8f), rcDesc.width * 0.05f, rcDesc.width * 0.05f), (UnityEngine.Texture)ball[0]);
            // Tier labels start at 35% across and span 70% of the panel width, with the same row
            // heights as the icons.
            UnityEngine.GUI.Label(new UnityEngine.Rect(rcDesc.x + (rcDesc.width * 0.35f) + num, rcDesc.y + (rcDesc.height * 0.4f), rcDesc.width * 0.7f, rcDesc.width * 0.05f), gold, stS);
            UnityEngine.GUI.Label(new UnityEngine.Rect(rcDesc.x + (rcDesc.width * 0.35f) + num, rcDesc.y + (rcDesc.height * 0.6f), rcDesc.width * 0.7f, rcDesc.width * 0.05f), sil, stS);
            UnityEngine.GUI.Label(new UnityEngine.Rect(rcDesc.x + (rcDesc.width * 0.35f) + num, rcDesc.y + (rcDesc.height * 0.8f), rcDesc.width * 0.7f, rcDesc.width * 0.05f), wht, stS);
        }
    }

    /// <summary>
    /// Draws the whole dialog with UnityEngine.GUI calls, which only work while Unity is processing
    /// a GUI event. It sets the alpha of GUI.color for the fade and sets it back to 1 at the end.
    /// </summary>
    public virtual void DrawGUI()
    {
        // Nothing is drawn before LoadRes or after a fade-out has cleared isShow.
        if (!isLoaded || !isShow)
            return;

        string text = scene;
        float num;

        if (fadeDir == 1)
        {
            // Lerp clamps its factor to 0..1, so a ×3 rate reaches full alpha after 1/3 s. The
            // alpha is then exactly 1, which makes the equality check below succeed.
            num = UnityEngine.Mathf.Lerp(0.0f, 1.0f, (UnityEngine.Time.time - startTime) * 3.0f);
            UnityEngine.Color color = UnityEngine.GUI.color;
            color.a = num;
            UnityEngine.GUI.color = color;

            // Reaching full alpha switches to the steady state, which lets Update accept a click.
            if (UnityEngine.GUI.color.a == 1f)
                fadeDir = 0;
        }
        else if (fadeDir == 2)
        {
            // The fade-out runs at ×4, so the panel reaches zero alpha 0.25 s after HideDlgTip.
            num = UnityEngine.Mathf.Lerp(1.0f, 0.0f, (UnityEngine.Time.time - startTime) * 4.0f);
            UnityEngine.Color color3 = UnityEngine.GUI.color;
            color3.a = num;
            UnityEngine.GUI.color = color3;

            // At zero alpha the dialog closes, and from the next call DrawGUI returns early and
            // IsShow is false.
            if (UnityEngine.GUI.color.a == 0f)
            {
                fadeDir = 0;
                isShow = false;
            }
        }

        // The backdrop is drawn under the goal text for every scene key, including keys with no
        // matching branch below.
        UnityEngine.GUI.DrawTexture(rcDesc, (UnityEngine.Texture)black);

        // Each branch draws one tip image and goal text chosen by IsLangKr, then IsLangEn, with a
        // third text otherwise. An unmatched key shows only the backdrop and the prompt.
        if (text == "SCENE_01_01_02")
        {
            UnityEngine.GUI.DrawTexture(rcTip, (UnityEngine.Texture)tips[21]);
            DrawDesc(!gi.IsLangKr() ? (!gi.IsLangEn() ? "10投中、3本以上ヒットかホームラン" : "More than 3 hits or homeruns out of 10 pitches") : "10개의 투구 중 3개 이상의 히트나 홈런");
        }
        else if (text == "SCENE_01_01_03")
        {
            UnityEngine.GUI.DrawTexture(rcTip, (UnityEngine.Texture)tips[1]);

            if (gi.IsLangKr())
                DrawDescWithBall("10개의 투구 중 최소 3개 이상의 홈런", "홈런 9개 이상", "홈런 7개 이상", "홈런 5개 이상", "홈런 3개 이상");
            else if (gi.IsLangEn())
                DrawDescWithBall("Hit at least 3 homeruns out of 10 pitches", "More than 9 homeruns", "More than 7 homeruns", "More than 5 homeruns", "More than 3 homeruns");
            else
                DrawDescWithBall("10投中、最低3本以上のホームラン", "ホームラン9本以上", "ホームラン7本以上", "ホームラン5本以上", "ホームラン3本以上");
        }
        else if (text == "SCENE_01_02_01")
        {
            UnityEngine.GUI.DrawTexture(rcTip, (UnityEngine.Texture)tips[2]);
            DrawDesc(!gi.IsLangKr() ? (!gi.IsLangEn() ? "9投中、3連続ホームランコンボ達成" : "Achieve 3 consecutive homeruns out of 9 pitches") : "9개의 투구 중 3연속 홈런 콤보 달성하기");
        }
        else if (text == "SCENE_01_02_02")
        {
            UnityEngine.GUI.DrawTexture(rcTip, (UnityEngine.Texture)tips[28]);

            if (gi.IsLangKr())
                DrawDescWithBall("9개의 투구 중 최소 1개 이상의 크래쉬 홈런", "크래쉬 홈런 5개 이상", "크래쉬 홈런 3개 이상", "크래쉬 홈런 2개 이상", "크래쉬 홈런 1개 이상");
            else if (gi.IsLangEn())
                DrawDescWithBall("Hit at least 1 crash homerun out of 9 pitches", "More than 5 crash homeruns", "More than 3 crash homeruns", "More than 2 crash homeruns", "More than 1 crash homerun");
            else
                DrawDescWithBall("9投中、最低1本以上のクラッシュホームラン", "クラッシュホームラン5本以上", "クラッシュホームラン3本以上", "クラッシュホームラン２本以上", "クラッシュホームラン１本以上");
        }
        else if (text == "SCENE_01_03_01")
        {
            UnityEngine.GUI.DrawTexture(rcTip, (UnityEngine.Texture)tips[3]);

            if (gi.IsLangKr())
                DrawDescWithBall("9개의 투구 중 최소 3개 이상의 홈런", "홈런 9개 이상", "홈런 7개 이상", "홈런 5개 이상", "홈런 3개 이상");
            else if (gi.IsLangEn())
                DrawDescWithBall("Hit at least 1 homerun out of 9 pitches", "More than 9 homeruns", "More than 7 homeruns", "More than 5 homeruns", "More than 3 homerun");
            else
                DrawDescWithBall("9投中、最低3本以上のホームラン", "ホームラン9本以上", "ホームラン7本以上", "ホームラン5本以上", "ホームラン3本以上");
        }
        else if (text == "SCENE_01_04_02")
        {
            UnityEngine.GUI.DrawTexture(rcTip, (UnityEngine.Texture)tips[6]);

            if (gi.IsLangKr())
                DrawDescWithBall("블랙에게 최대한 많은 데미지 주기", "블랙의 HP 30% 이하", "블랙의 HP 50% 이하", "블랙의 HP 70% 이하", "블랙의 HP 80% 이하");
            else if (gi.IsLangEn())
                DrawDescWithBall("Inflict maximum damage to Alvarez", "Alvarez's HP - less than 30%", "Alvarez's HP - less than 50%", "Alvarez's HP - less than 70%", "Alvarez's HP - less than 80%");
            else
                DrawDescWithBall("ブラックにできるだけ多くのダメージを与える", "ブラックのHP30％以下", "ブラックのHP50％以下", "ブラックのHP70％以下", "ブラックのHP80％以下");
        }
        else if (text == "SCENE_01_05_02")
        {
            UnityEngine.GUI.DrawTexture(rcTip, (UnityEngine.Texture)tips[8]);
            DrawDesc(!gi.IsLangKr() ? (!gi.IsLangEn() ? "3投中、パワーアップスウィングで\n1本以上のホームランを打つ" : "Hit more than 1 homerun out of 3 pitches with a power-up swing.") : "3개의 투구 중 파워업 스윙으로\n1개 이상의 홈런 치기");
        }
        else if (text == "SCENE_01_05_03")
        {
            UnityEngine.GUI.DrawTexture(rcTip, (UnityEngine.Texture)tips[9]);
            DrawDesc(!gi.IsLangKr() ? (!gi.IsLangEn() ? "3投中、パワーアップスウィングで\n1本以上のホームランを打つ" : "Hit more than 1 homerun out of 3 pitches with a contact-up swing.") : "3개의 투구 중 컨택트업 스윙으로\n1개 이상의 홈런 치기");
        }
        else if (text == "SCENE_01_05_04")
        {
            UnityEngine.GUI.DrawTexture(rcTip, (UnityEngine.Texture)tips[10]);
            DrawDesc(!gi.IsLangKr() ? (!gi.IsLangEn() ? "3投中、オートターゲットをつけて\n2本のホームランを打つ" : "Hit 2 homeruns out of 3 pitches with auto target turned on.") : "3개의 투구 중 오토타겟을 켜고\n3구 중에 2개의 홈런 치기");
        }
        else if (text == "SCENE_01_05_05")
        {
            UnityEngine.GUI.DrawTexture(rcTip, (UnityEngine.Texture)tips[12]);
            DrawDesc(!gi.IsLangKr() ? (!gi.IsLangEn() ? "10投中、サイクリング達成" : "Achieve cycling homeruns out of 10 pitches") : "10개의 투구 중 싸이클링 홈런 달성하기");
        }
        else if (text == "SCENE_01_05_06")
        {
            UnityEngine.GUI.DrawTexture(rcTip, (UnityEngine.Texture)tips[13]);

            if (gi.IsLangKr())
                DrawDescWithBall("써니가 지정한 방향으로 예고홈런 치기", "예고홈런 5회 연속 성공", "예고홈런 3회 연속 성공", "예고홈런 2회 연속 성공", "예고홈런 1회 연속 성공");
            else if (gi.IsLangEn())
                DrawDescWithBall("Hit called homerun to the direction set by Sunny", "Hit 5 called homeruns in a row", "Hit 3 called homeruns in a row", "Hit 2 called homeruns in a row", "Hit 1 called homerun in a row");
            else
                DrawDescWithBall("サニーが指定した方向に予告ホームランを打つ", "予告ホームラン5回連続成功", "予告ホームラン3回連続成功", "予告ホームラン2回連続成功", "予告ホームラン1回連続成功");
        }
        else if (text == "SCENE_01_06_06")
        {
            UnityEngine.GUI.DrawTexture(rcTip, (UnityEngine.Texture)tips[15]);

            if (gi.IsLangKr())
                DrawDescWithBall("엑슬의 투구 9개 중 최소 3개 이상의 홈런", "홈런 9개 이상", "홈런 7개 이상", "홈런 5개 이상", "홈런 3개 이상");
            else if (gi.IsLangEn())
                DrawDescWithBall("Hit at least 3 homeruns out of 9 pitches thrown by Anderson", "More than 9 homeruns", "More than 7 homeruns", "More than 5 homeruns", "More than 3 homeruns");
            else
                DrawDescWithBall("エクスルの投球9投中、最低3本以上のホームラン", "ホームラン9本以上", "ホームラン7本以上", "ホームラン5本以上", "ホームラン３本以上");
        }
        else if (text == "SCENE_02_02_02")
        {
            UnityEngine.GUI.DrawTexture(rcTip, (UnityEngine.Texture)tips[7]);

            if (gi.IsLangKr())
                DrawDescWithBall("트웰브로 에이스를 쓰러트려라!", "트웰브 남은 HP 70% 이상", "트웰브 남은 HP 50% 이상", "트웰브 남은 HP 30% 이상", "트웰브 남은 HP 30% 미만");
            else if (gi.IsLangEn())
                DrawDescWithBall("Defeat Twelve with Ace!", "Twelve's remaining HP - more than 70%", "Twelve's remaining HP - more than 50%", "Twelve's remaining HP - more than 30%", "Twelve's remaining HP - less than 30%");
            else
                DrawDescWithBall("トウェルブでエースを倒せ！", "トウェルブの残りHP70％以上", "トウェルブの残りHP50％以上", "トウェルブの残りHP30％以上", "トウェルブの残りHP30％未満");
        }
        else if (text == "SCENE_02_03_02")
        {
            UnityEngine.GUI.DrawTexture(rcTip, (UnityEngine.Texture)tips[4]);

            if (gi.IsLangKr())
                DrawDescWithBall("10개의 공 중에 5개 이상을 히트나 파울로 처리하기", "히트나 파울 10개 이상", "히트나 파울 9개 이상", "히트나 파울 7개 이상", "히트나 파울 5개 이상");
            else if (gi.IsLangEn())
                DrawDescWithBall("Make more than 5 hits or commit more than 5 fouls out of 10 pitches", "More than 10 hits or fouls", "More than 9 hits or fouls", "More than 7 hits or fouls", "More than 5 hits or fouls");
            else
                DrawDescWithBall("10投中、5本以上をヒットかファウルにする", "ヒットやファウル10本以上", "ヒットやファウル9本以上", "ヒットやファウル7本以上", "ヒットやファウル5本以上");
        }
        else if (text == "SCENE_02_04_02")
        {
            UnityEngine.GUI.DrawTexture(rcTip, (UnityEngine.Texture)tips[17]);

            if (gi.IsLangKr())
                DrawDescWithBall("윈디로 HP 절반 상태인 블랙을 쓰러트려라!", "남은 HP 60% 이상으로 승리", "남은 HP 40% 이상으로 승리", "남은 HP 20% 이상으로 승리", "남은 HP 20% 미만으로 승리");
            else if (gi.IsLangEn())
                DrawDescWithBall("Defeat Alvarez with 50% HP with Windy", "Defeat Alvarez with more than 60% HP remaining", "Defeat Alvarez with more than 40% HP remaining", "Defeat Alvarez with more than 20% HP remaining", "Defeat Alvarez with less than 20% HP remaining");
            else
                DrawDescWithBall("ウィンディーでHP半分のブラックを倒せ！", "残りHP60 ％以上で勝利", "残りHP40 ％以上で勝利", "残りHP20 ％以上で勝利", "残りHP20 ％未満で勝利");
        }
        else if (text == "SCENE_02_05_02")
        {
            UnityEngine.GUI.DrawTexture(rcTip, (UnityEngine.Texture)tips[5]);

            if (gi.IsLangKr())
                DrawDescWithBall("10개의 공을 히트하여 날아간 비거리\n합산 점수 4,500ft 넘기기", "합산 비거리 6,000ft 이상", "합산 비거리 5,500ft 이상", "합산 비거리 5,000ft 이상", "합산 비거리 4,500ft 이상");
            else if (gi.IsLangEn())
                DrawDescWithBall("Distance of 10 balls hit \n Reaching total distance of more than 4,500 ft.", "Total distance - more than 6,500 ft.", "Total distance - more than 5,500 ft.", "Total distance - more than 5,000 ft.", "Total distance - more than 4,500 ft.");
            else
                DrawDescWithBall("10球をヒットで飛ばし、飛距離の\n合計点数が4,500ftを越える", "合計飛距離6,500ft以上", "合計飛距離5,500ft以上", "合計飛距離5,000ft以上", "合計飛距離4,500ft以上");
        }
        else if (text == "SCENE_02_06_02")
        {
            UnityEngine.GUI.DrawTexture(rcTip, (UnityEngine.Texture)tips[11]);

            if (gi.IsLangKr())
                DrawDescWithBall("써니와 빅터를 연속으로 쓰러트려라!", "남은 HP 50% 이상으로 승리", "남은 HP 30% 이상으로 승리", "남은 HP 15% 이상으로 승리", "남은 HP 15% 미만으로 승리");
            else if (gi.IsLangEn())
                DrawDescWithBall("Defeat Sunny and Johnson consecutively!", "Defeat them with more than 50% HP remaining", "Defeat them with more than 30% HP remaining", "Defeat them with more than 15% HP remaining", "Defeat them with less than 15% HP remaining");
            else
                DrawDescWithBall("サニーとビクターを連続で倒せ！", "残りHP50%以上で勝利", "残りHP30%以上で勝利", "残りHP15%以上で勝利", "残りHP15%未満で勝利");
        }
        else if (text == "SCENE_02_07_03")
        {
            UnityEngine.GUI.DrawTexture(rcTip, (UnityEngine.Texture)tips[0]);

            if (gi.IsLangKr())
                DrawDescWithBall("엑슬로 HP 1/3 상태인 오메가를 쓰러트려라!", "남은 HP 40% 이상으로 승리", "남은 HP 30% 이상으로 승리", "남은 HP 15% 이상으로 승리", "남은 HP 15% 미만으로 승리");
            else if (gi.IsLangEn())
                DrawDescWithBall("Defeat Omega with 1/3 HP with Anderson", "Defeat Omega with more than 50% HP remaining", "Defeat Omega with more than 30% HP remaining", "Defeat Omega with more than 15% HP remaining", "Defeat Omega with less than 15% HP remaining");
            else
                DrawDescWithBall("エクスルでHP1/3のオメガを倒せ！", "残りHP50%以上で勝利", "残りHP30%以上で勝利", "残りHP15%以上で勝利", "残りHP30%未満で勝利");
        }
        else if (text == "SCENE_03_01_03")
        {
            UnityEngine.GUI.DrawTexture(rcTip, (UnityEngine.Texture)tips[22]);

            if (gi.IsLangKr())
                DrawDescWithBall("셀리아나를 쓰러트려라!", "3구 이내로 승리", "4구 이내로 승리", "5구 이내로 승리", "대결에서 승리");
            else if (gi.IsLangEn())
                DrawDescWithBall("Defeat Seliana!", "Gain victory within 3 pitches", "Gain victory within 4 pitches", "Gain victory within 5 pitches", "Win the showdown");
            else
                DrawDescWithBall("セリアナを倒せ！", "3球以内で勝利", "4球以内で勝利", "5球以内で勝利", "対決して勝利");
        }
        else if (text == "SCENE_03_02_03")
        {
            UnityEngine.GUI.DrawTexture(rcTip, (UnityEngine.Texture)tips[20]);

            if (gi.IsLangKr())
                DrawDescWithBall("루나를 쓰러트려라!", "남은 HP 50% 이상으로 승리", "남은 HP 30% 이상으로 승리", "남은 HP 15% 이상으로 승리", "남은 HP 15% 미만으로 승리");
            else if (gi.IsLangEn())
                DrawDescWithBall("Defeat Luna", "Defeat Luna with more than 50% HP remaining", "Defeat Luna with more than 30% HP remaining", "Defeat Luna with more than 15% HP remaining", "Defeat Luna with less than 15% HP remaining");
            else
                DrawDescWithBall("ルナを倒せ！", "残りHP50%以上で勝利", "残りHP30%以上で勝利", "残りHP15%以上で勝利", "残りHP15未満で勝利");
        }
        else if (text == "SCENE_03_03_03")
        {
            UnityEngine.GUI.DrawTexture(rcTip, (UnityEngine.Texture)tips[23]);

            if (gi.IsLangKr())
                DrawDescWithBall("예고홈런으로 윈디를 쓰러트려라!", "남은 HP 50% 이상으로 승리", "남은 HP 30% 이상으로 승리", "남은 HP 15% 이상으로 승리", "남은 HP 15% 미만으로 승리");
            else if (gi.IsLangEn())
                DrawDescWithBall("Defeat Windy with called homeruns", "Defeat Windy with more than 50% HP remaining", "Defeat Windy with more than 30% HP remaining", "Defeat Windy with more than 15% HP remaining", "Defeat Windy with less than 15% HP remaining");
            else
                DrawDescWithBall("予告ホームランでウィンディーを倒せ！", "残りHP50%以上で勝利", "残りHP30%以上で勝利", "残りHP15%以上で勝利", "残りHP15%未満で勝利");
        }
        else if (text == "SCENE_03_04_03")
        {
            UnityEngine.GUI.DrawTexture(rcTip, (UnityEngine.Texture)tips[24]);

            if (gi.IsLangKr())
                DrawDescWithBall("써니를 쓰러트려라!", "남은 HP 50% 이상으로 승리", "남은 HP 40% 이상으로 승리", "남은 HP 20% 이상으로 승리", "남은 HP 20% 미만으로 승리");
            else if (gi.IsLangEn())
                DrawDescWithBall("Defeat Sunny", "Defeat Sunny with more than 50% HP remaining", "Defeat Sunny with more than 40% HP remaining", "Defeat Sunny with more than 20% HP remaining", "Defeat Sunny with less than 20% HP remaining");
            else
                DrawDescWithBall("サニーを倒せ！", "残りHP50%以上で勝利", "残りHP40%以上で勝利", "残りHP20%以上で勝利", "残りHP20%未満で勝利");
        }
        else if (text == "SCENE_03_05_03")
        {
            UnityEngine.GUI.DrawTexture(rcTip, (UnityEngine.Texture)tips[25]);

            if (gi.IsLangKr())
                DrawDescWithBall("장외홈런을 1개 이상 치기\n둘 중 하나라도 HP가 소진되면 게임 종료", "장외홈런 4개 이상", "장외홈런 3개 이상", "장외홈런 2개", "장외홈런 1개");
            else if (gi.IsLangEn())
                DrawDescWithBall("Hit more than 1 out-of-the-park homerun \n The game will end if either character's HP runs out", "More than 4 out-of-the-park homeruns", "More than 3 out-of-the-park homeruns", "More than 2 out-of-the-park homeruns", "1 out-of-the-park homerun");
            else
                DrawDescWithBall("場外ホームランを1本以上打つ\n2人の内、先にHPがなくなったらゲーム終了", "場外ホームラン4本以上", "場外ホームラン3本以上", "場外ホームラン2本以上", "場外ホームラン1本");
        }
        else if (text == "SCENE_03_06_03")
        {
            UnityEngine.GUI.DrawTexture(rcTip, (UnityEngine.Texture)tips[26]);

            if (gi.IsLangKr())
                DrawDescWithBall("빅터를 쓰러트려라!", "남은 HP 40% 이상으로 승리", "남은 HP 30% 이상으로 승리", "남은 HP 15% 이상으로 승리", "남은 HP 15% 미만으로 승리");
            else if (gi.IsLangEn())
                DrawDescWithBall("Defeat Johnson", "Defeat Johnson with more than 50% HP remaining", "Defeat Johnson with more than 30% HP remaining", "Defeat Johnson with more than 15% HP remaining", "Defeat Johnson with less than 15% HP remaining");
            else
                DrawDescWithBall("ビクターを倒せ！", "残りHP50%以上で勝利", "残りHP30%以上で勝利", "残りHP15%以上で勝利", "残りHP15%未満で勝利");
        }
        else if (text == "SCENE_03_07_03")
        {
            UnityEngine.GUI.DrawTexture(rcTip, (UnityEngine.Texture)tips[27]);

            if (gi.IsLangKr())
                DrawDescWithBall("오메가를 쓰러트려라!", "남은 HP 50% 이상으로 승리", "남은 HP 30% 이상으로 승리", "남은 HP 15% 이상으로 승리", "남은 HP 15% 미만으로 승리");
            else if (gi.IsLangEn())
                DrawDescWithBall("Defeat Omega", "Defeat Omega with more than 50% HP remaining", "Defeat Omega with more than 30% HP remaining", "Defeat Omega with more than 15% HP remaining", "Defeat Omega with less than 15% HP remaining");
            else
                DrawDescWithBall("オメガを倒せ！", "残りHP50%以上で勝利", "残りHP30%以上で勝利", "残りHP15%以上で勝利", "残りHP15%未満で勝利");
        }

        // PingPong with length 0.6 moves between 0 and 0.6 over a 1.2 s cycle. The prompt shows
        // while the value is above 0.2, which is 0.8 s of each cycle.
        if (UnityEngine.Mathf.PingPong(UnityEngine.Time.time, 0.6f) > 0.2f)
            UnityEngine.GUI.Label(rcBt, "TOUCH THE SCREEN", stBt);

        // Alpha goes back to 1 so that GUI drawing after this call is not faded by the dialog's
        // alpha.
        num = 1f;
        UnityEngine.Color color5 = UnityEngine.GUI.color;
        color5.a = num;
        UnityEngine.GUI.color = color5;
    }

    public virtual void Main()
    {
    }
}
