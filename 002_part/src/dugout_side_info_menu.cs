/*
 * Drives the dugout's right-hand character info panel with Unity's immediate-mode GUI. LoadRes
 * must run first: it finds the shared SFX, BGM and GameInfo objects, loads textures and fonts, and
 * lays out screen rects. ShowDugoutSideInfoMenu and HideDugoutSideInfoMenu then start horizontal
 * slide animations. DrawGUI runs each GUI frame, advances the slides, draws the current
 * character's name, level, stat gauges, skill points, pitch slots and buttons, and plays the
 * button flash. UpdateSub hit-tests mouse clicks against the resting rects and either forwards
 * them as SendMessage calls or spends points in a stat popup; the two share activeBt, effectBt,
 * effectStartTime, selected and the slide flags.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityScript.Lang;

[System.Serializable]
public class dugout_side_info_menu : MonoBehaviour
{
    /// <summary>
    /// Button identifiers stored in activeBt and effectBt. ACTIVE_PLUS has no initializer and so is
    /// 0, and ACTIVE_NONE (-1) means no button is held or flashing.
    /// </summary>
    public static int ACTIVE_NONE = -1;
    public static int ACTIVE_PLUS;
    public static int ACTIVE_DEL = 1;
    public static int ACTIVE_POPBACK = 2;
    /// <summary>
    /// Popup stat buttons; UpdateSub maps each one to a single raw stat increment on the selected
    /// character.
    /// </summary>
    public static int ACTIVE_POPPLUSPOWER = 3;
    public static int ACTIVE_POPPLUSCONTACT = 4;
    public static int ACTIVE_POPPLUSHP = 5;

    private game_info gi;
    private play_sound sfx;
    private play_bgm bgm;
    private dugout_controller con;

    // UI 스타일들
    private GUIStyle numSt, nameSt, nameSSt, nameLSt, levelSt;

    // Array들 등..
    private Texture2D bg, black;
    /// <summary>
    /// For the plus, delete and popup back buttons, slot 0 is the normal texture, slot 1 the
    /// pressed one and slot 2 the one drawn by the flash effect.
    /// </summary>
    private Texture2D[] btBallIconBG, btBallIcon, btBallIconSp, btPlusButton, btGauge, btDelButton, btPopBackButton, btPopPlus;
    private Texture2D btPopup;
    /// <summary>
    /// Computed once in LoadRes for the panel at rest. DrawGUI adds the slide offset when drawing,
    /// while UpdateSub hit-tests the unshifted rects.
    /// </summary>
    private Rect rcBG, rcAlvarez, rcBallIconBG, rcBallIconSpBG, rcBallIcon, rcBallIconSp, rcPlusButton, rcGaugeBG, rcDelButton, rcPop, rcGaugeBGTail, rcPopBackButton, rcPopPlusPower, rcPopPlusContact, rcPopPlusHp;
    private float scaleH, scaleW;

    // 슬라이드 플래그들..
    private float startTime;
    /// <summary>
    /// isSlideInX and isSlideOutX make UpdateSub ignore input until the slide ends; isShow gates
    /// both drawing and input.
    /// </summary>
    private bool isShow, isKeyBlock, isSlideInX, isSlideOutX, isSlideInY, isSlideOutY;
    /// <summary>
    /// Animated offsets in pixels: slideX is the panel's current left edge and slideY the popup's
    /// vertical offset.
    /// </summary>
    private int slideX, slideY;

    /// <summary>
    /// Starts at -1, which UpdateSub would treat as the popup branch. isShow stays false, though,
    /// until ShowDugoutSideInfoMenu resets it to ACTIVE_POP_INFO_NONE (0).
    /// </summary>
    private int ACTIVE_POP_INFO = -1;
    private int ACTIVE_POP_INFO_NONE;
    private int ACTIVE_POP_INFO_PLUS = 1;
    private int ACTIVE_POP_INFO_DEL = 2;

    /// <summary>
    /// activeBt selects a pressed texture while the mouse is held. effectBt selects which button's
    /// expanding flash DrawGUI is playing.
    /// </summary>
    private int activeBt = dugout_side_info_menu.ACTIVE_NONE;
    private int effectBt = dugout_side_info_menu.ACTIVE_NONE;
    private float effectStartTime;
    /// <summary>
    /// Points spendable in the stat popup, copied from curChar.skillPts by
    /// UpdateProfileFromCurChar.
    /// </summary>
    private int plusPoint;
    /// <summary>
    /// Index into gi.originChars, refreshed from gi.selectedSlot on every DrawGUI call, so
    /// UpdateSub uses the value from the last drawn frame.
    /// </summary>
    private int selected;
    /// <summary>
    /// Gauge bar widths in pixels, recomputed every DrawGUI call: the base stat here and the bonus
    /// part, drawn after it, in the Eff fields.
    /// </summary>
    private float power;
    private float contact;
    private float hp;
    private float powerEff;
    private float contactEff;
    private float hpEff;
    /// <summary>
    /// Stat value that fills a whole gauge; LoadRes sets it to 120.
    /// </summary>
    private int maxAbility;

    /// <summary>
    /// Must run once before ShowDugoutSideInfoMenu, UpdateSub or DrawGUI. It resolves the SFX, BGM
    /// and GameInfo objects and the dugout_controller on this object, and loads textures from the
    /// given bundle and from Resources. It then derives every rect from texture sizes times the
    /// GameInfo scale. Several rects are built from earlier ones, so the order of the rect
    /// assignments matters.
    /// </summary>
    public virtual void LoadRes(AssetBundle ab)
    {
        this.sfx = ((play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound)));
        this.bgm = ((play_bgm)GameObject.Find("BGM").GetComponent(typeof(play_bgm)));
        this.gi = ((game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info)));
        var _font_list = ((font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list)));
        this.con = ((dugout_controller)GetComponent(typeof(dugout_controller)));
        // scaleW copies scaleH, so every element scales uniformly by the GameInfo scale.
        this.scaleH = this.gi.GetScale();
        this.scaleW = this.scaleH;
        this.maxAbility = 120;

        this.bg = ((Texture2D)ab.Load("Dogout_Info_Bg", typeof(Texture2D)));
        this.black = ((Texture2D)Resources.Load("gui/black", typeof(Texture2D)));
        this.btBallIconBG = new Texture2D[2];
        this.btBallIconBG[0] = ((Texture2D)ab.Load("Sub_Picth_Slot02", typeof(Texture2D)));
        this.btBallIconBG[1] = ((Texture2D)ab.Load("Sub_Picth_Slot01", typeof(Texture2D)));
        // Sized to PITCH_MAX and filled per pitch constant, so DrawGUI can index it directly with
        // a pitch's idx; the _II variants reuse the base icons.
        this.btBallIcon = new Texture2D[this.gi.PITCH_MAX];

        this.btBallIcon[this.gi.PITCH_CHANGE_UP] = ((Texture2D)ab.Load("Icon_Pitch_Ball_Changeup", typeof(Texture2D)));
        this.btBallIcon[this.gi.PITCH_CURVE] = ((Texture2D)ab.Load("Icon_Pitch_Ball_Curve", typeof(Texture2D)));
        this.btBallIcon[this.gi.PITCH_FORK] = ((Texture2D)ab.Load("Icon_Pitch_Ball_Fork", typeof(Texture2D)));
        this.btBallIcon[this.gi.PITCH_TWO_SEAM] = ((Texture2D)ab.Load("Icon_Pitch_Ball_TwoSeam", typeof(Texture2D)));
        this.btBallIcon[this.gi.PITCH_FOUR_SEAM] = ((Texture2D)ab.Load("Icon_Pitch_Ball_FourSeam", typeof(Texture2D)));
        this.btBallIcon[this.gi.PITCH_KNUCKLE] = ((Texture2D)ab.Load("Icon_Pitch_Ball_Knuckle", typeof(Texture2D)));
        this.btBallIcon[this.gi.PITCH_SCREW] = ((Texture2D)ab.Load("Icon_Pitch_Ball_Screw", typeof(Texture2D)));
        this.btBallIcon[this.gi.PITCH_SINKER] = ((Texture2D)ab.Load("Icon_Pitch_Ball_Sinker", typeof(Texture2D)));
        this.btBallIcon[this.gi.PITCH_SLIDER] = ((Texture2D)ab.Load("Icon_Pitch_Ball_Slider", typeof(Texture2D)));
        //优化加入的球种
        this.btBallIcon[this.gi.PITCH_SLIDER_II] = ((Texture2D)ab.Load("Icon_Pitch_Ball_Slider", typeof(Texture2D)));
        this.btBallIcon[this.gi.PITCH_CURVE_II] = ((Texture2D)ab.Load("Icon_Pitch_Ball_Curve", typeof(Texture2D)));
        this.btBallIcon[this.gi.PITCH_SINKER_II] = ((Texture2D)ab.Load("Icon_Pitch_Ball_Sinker", typeof(Texture2D)));
        this.btBallIcon[this.gi.PITCH_TWO_SEAM_II] = ((Texture2D)ab.Load("Icon_Pitch_Ball_TwoSeam", typeof(Texture2D)));
        this.btBallIcon[this.gi.PITCH_FORK_II] = ((Texture2D)ab.Load("Icon_Pitch_Ball_Fork", typeof(Texture2D)));
        this.btBallIcon[this.gi.PITCH_KNUCKLE_II] = ((Texture2D)ab.Load("Icon_Pitch_Ball_Knuckle", typeof(Texture2D)));
        this.btBallIcon[this.gi.PITCH_SCREW_II] = ((Texture2D)ab.Load("Icon_Pitch_Ball_Screw", typeof(Texture2D)));

        this.btPlusButton = new Texture2D[3];
        this.btPlusButton[0] = ((Texture2D)ab.Load("Dogout_Btn_Status_no", typeof(Texture2D)));
        this.btPlusButton[1] = ((Texture2D)ab.Load("Dogout_Btn_Status_pr", typeof(Texture2D)));
        this.btPlusButton[2] = ((Texture2D)ab.Load("Dogout_Btn_Status_eff", typeof(Texture2D)));

        this.btDelButton = new Texture2D[3];
        this.btDelButton[0] = ((Texture2D)ab.Load("Btn_Dogout_Delete_no", typeof(Texture2D)));
        this.btDelButton[1] = ((Texture2D)ab.Load("Btn_Dogout_Delete_pr", typeof(Texture2D)));
        this.btDelButton[2] = ((Texture2D)ab.Load("Btn_Dogout_Delete_eff", typeof(Texture2D)));

        // Slot 0 is the gauge background and is used only for sizing. Slots 1 to 3 are the red,
        // yellow and green bars for power, contact and HP, and slots 4 to 6 are their matching
        // tails.
        this.btGauge = new Texture2D[7];
        this.btGauge[0] = ((Texture2D)ab.Load("Dogout_Info_Bg_back", typeof(Texture2D)));
        this.btGauge[1] = ((Texture2D)ab.Load("gauge_red", typeof(Texture2D)));
        this.btGauge[2] = ((Texture2D)ab.Load("gauge_yellow", typeof(Texture2D)));
        this.btGauge[3] = ((Texture2D)ab.Load("gauge_green", typeof(Texture2D)));
        this.btGauge[4] = ((Texture2D)ab.Load("gauge_red_tail", typeof(Texture2D)));
        this.btGauge[5] = ((Texture2D)ab.Load("gauge_yellow_tail", typeof(Texture2D)));
        this.btGauge[6] = ((Texture2D)ab.Load("gauge_green_tail", typeof(Texture2D)));

        this.btPopup = ((Texture2D)ab.Load("Dogout_statup_Bg", typeof(Texture2D)));

        this.btPopBackButton = new Texture2D[3];
        this.btPopBackButton[0] = ((Texture2D)Resources.Load("gui/Btn_Ok_no", typeof(Texture2D)));
        this.btPopBackButton[1] = ((Texture2D)Resources.Load("gui/Btn_Ok_pr", typeof(Texture2D)));
        this.btPopBackButton[2] = ((Texture2D)Resources.Load("gui/Btn_Ok_pr", typeof(Texture2D)));

        // The panel sits against the right edge with a gap of 2% of its own width, its top at 57%
        // of screen height. For example, a 960-pixel screen, a 300-pixel background and scale 1
        // give x = 960 - 306 = 654.
        this.rcBG = new Rect(((float)this.gi.width) - ((float)this.bg.width) * this.scaleW * (float)1.02, ((float)this.gi.height) * (float)0.57, ((float)this.bg.width) * this.scaleW, ((float)this.bg.height) * this.scaleH);
        // Strip from the left screen edge to the panel's left edge, drawn as the dimmed backdrop
        // behind the character's name.
        this.rcAlvarez = new Rect((float)0, ((float)this.gi.height) * (float)0.55, this.rcBG.x, ((float)this.gi.height) * (float)0.12);
        this.rcPlusButton = new Rect(this.rcBG.x + this.rcBG.width * (float)0.66, this.rcBG.y + this.rcBG.height * (float)0.2, ((float)this.btPlusButton[0].width) * this.scaleW, ((float)this.btPlusButton[0].height) * this.scaleH);
        // Only its width and height are used elsewhere; the width is the full-scale length that
        // maxAbility points map onto.
        this.rcGaugeBG = new Rect(this.rcBG.x + this.rcBG.width * (float)0.03, this.rcBG.y + ((float)this.btGauge[0].height) * this.scaleH * (float)2, ((float)this.btGauge[0].width) * this.scaleW, ((float)this.btGauge[0].height) * this.scaleH);
        this.rcGaugeBGTail = new Rect((float)0, (float)0, ((float)this.btGauge[4].width) * this.scaleW, ((float)this.btGauge[4].height) * this.scaleH);
        this.rcBallIconBG = new Rect((float)0, (float)0, ((float)this.btBallIconBG[0].width) * this.scaleH, ((float)this.btBallIconBG[0].height) * this.scaleH);
        this.rcBallIconSpBG = new Rect((float)0, (float)0, ((float)this.btBallIconBG[1].width) * this.scaleH, ((float)this.btBallIconBG[1].height) * this.scaleH);
        // Icon size is taken from slot 0 of btBallIcon, so that slot must hold a loaded texture.
        this.rcBallIcon = new Rect((float)0, (float)0, ((float)this.btBallIcon[0].width) * this.scaleH, ((float)this.btBallIcon[0].height) * this.scaleH);
        this.rcDelButton = new Rect(this.rcBG.x + this.rcBG.width * (float)0.82, this.rcBG.y + this.rcBG.height * (float)0.56, ((float)this.btDelButton[0].width) * this.scaleH, ((float)this.btDelButton[0].height) * this.scaleH);
        // The popup is anchored directly above the panel, its bottom edge meeting the panel's top.
        this.rcPop = new Rect(this.rcBG.x, this.rcBG.y - ((float)this.btPopup.height) * this.scaleH, ((float)this.btPopup.width) * this.scaleW, ((float)this.btPopup.height) * this.scaleH);
        this.rcPopBackButton = new Rect(this.rcPop.x + this.rcPop.width * (float)0.7, this.rcPop.y + this.rcPop.height * (float)0.12, ((float)this.btPopBackButton[0].width) * this.scaleH, ((float)this.btPopBackButton[0].height) * this.scaleH);

        this.numSt = new GUIStyle();
        this.numSt.alignment = TextAnchor.LowerCenter;
        this.numSt.normal.textColor = new Color((float)1, (float)1, (float)1);
        // Screens taller than 320 pixels get the larger font; nameLSt below uses a 480-pixel
        // threshold instead.
        if (this.gi.height > 320)
        {
            this.numSt.font = _font_list.font24;
        }
        else
        {
            this.numSt.font = _font_list.font16;
        }
        this.nameSt = new GUIStyle();
        this.nameSt.alignment = TextAnchor.LowerCenter;
        this.nameSt.normal.textColor = new Color((float)1, (float)1, (float)1);
        if (this.gi.height > 320)
        {
            this.nameSt.font = _font_list.font16;
        }
        else
        {
            this.nameSt.font = _font_list.font10;
        }
        this.nameSSt = new GUIStyle();
        this.nameSSt.alignment = TextAnchor.MiddleCenter;
        this.nameSSt.normal.textColor = new Color((float)1, (float)1, (float)1);
        if (this.gi.height > 320)
        {
            this.nameSSt.font = _font_list.font12;
        }
        else
        {
            this.nameSSt.font = _font_list.font10;
        }
        this.nameLSt = new GUIStyle();
        this.nameLSt.alignment = TextAnchor.LowerLeft;
        this.nameLSt.normal.textColor = new Color((float)0.8, (float)0.66, (float)0.275);
        if (this.gi.height > 480)
        {
            this.nameLSt.font = _font_list.font30;
        }
        else
        {
            this.nameLSt.font = _font_list.font16;
        }

        this.levelSt = new GUIStyle();
        this.levelSt.alignment = TextAnchor.MiddleCenter;
        this.levelSt.normal.textColor = new Color((float)1, (float)0.1, (float)0.1);
        if (this.gi.height > 320)
        {
            this.levelSt.font = _font_list.font16;
        }
        else
        {
            this.levelSt.font = _font_list.font10;
        }
    }

    /// <summary>
    /// Starts the slide-in from the right screen edge and resets popup and effect state. The panel
    /// ignores clicks until DrawGUI finishes the slide.
    /// </summary>
    public virtual void ShowDugoutSideInfoMenu()
    {
        this.startTime = Time.time;
        this.isSlideInX = true;
        this.isSlideOutX = false;
        this.isSlideInY = false;
        this.isSlideOutY = false;
        this.isShow = true;
        this.ACTIVE_POP_INFO = this.ACTIVE_POP_INFO_NONE;
        this.effectStartTime = 0;

        this.slideX = this.gi.width;
        this.slideY = 0;

        // Refreshes plusPoint so the popup starts from the character's current unspent points.
        this.UpdateProfileFromCurChar();
    }

    public virtual void UpdateProfileFromCurChar()
    {
        plusPoint = this.gi.curChar.skillPts;
    }

    /// <summary>
    /// Coroutine started with a name that is passed on to StartFadeOut. It plays the click sound,
    /// waits 0.2 seconds, and hides all five dugout menus through SendMessage. After another 0.2
    /// seconds it zooms the field of view to 80 and starts the fade-out.
    /// </summary>
    public virtual IEnumerator ClickedDugoutSideInfoMenu(string fn)
    {
        this.sfx.Play(play_sound.SFX_BUTTON_02);
        yield return new WaitForSeconds(0.2f);
        SendMessage("HideDugoutTopMenu");
        SendMessage("HideDugoutBottomMenu");
        SendMessage("HideDugoutSideInfoMenu");
        SendMessage("HideDugoutSideCharMenu");
        SendMessage("HideDugoutSideMoveMenu");
        yield return new WaitForSeconds(0.2f);
        SendMessage("ZoomFov", 80f);
        SendMessage("StartFadeOut", fn);
    }

    /// <summary>
    /// Starts the slide-out from the resting x. isSlideInX is not cleared here and DrawGUI tests it
    /// first, so a hide issued during the slide-in only takes effect after the slide-in ends.
    /// isShow turns false when the slide-out reaches gi.width.
    /// </summary>
    public virtual void HideDugoutSideInfoMenu()
    {
        this.startTime = Time.time;
        this.isSlideOutX = true;
        this.slideX = ((int)this.rcBG.x);
        this.slideY = 0;
    }

    /// <summary>
    /// Lets other components check whether the stat popup is open.
    /// </summary>
    public virtual int ActiveState()
    {
        return this.ACTIVE_POP_INFO;
    }

    public virtual void UpdateSub()
    {
        // Input is ignored while the panel is hidden, during horizontal slides, while isKeyBlock
        // is set, or while GameInfo reports input unavailable. Because the hit rects are
        // unshifted, blocking during slides also keeps clicks aligned with the drawn panel.
        if (!this.isShow || this.isSlideInX || this.isSlideOutX || this.isKeyBlock || !this.gi.isInputAvail)
        {
            return;
        }

        // Rect.Contains uses only the x and y of this vector.
        Vector3 _v = (Vector3)this.gi.GetMousePos();

        if (Input.GetMouseButtonDown(0))
        {
            // Main panel buttons are live only while no popup is open; otherwise only the popup's
            // buttons respond.
            if (this.ACTIVE_POP_INFO == this.ACTIVE_POP_INFO_NONE)
            {
                if (this.rcPlusButton.Contains(_v))
                {
                    // The press is accepted only while the current character has unspent skill
                    // points. With none, the click does nothing, not even a sound.
                    if (this.gi.curChar.skillPts > 0)
                    {
                        this.activeBt = ACTIVE_PLUS;
                        this.effectBt = ACTIVE_PLUS;
                        this.effectStartTime = Time.time;
                        SendMessage("OnClickedDlgSkill");
                        sfx.Play(play_sound.SFX_BUTTON_02);
                    }
                }
                else if (this.rcDelButton.Contains(_v))
                {
                    // No deletion is sent here. DrawGUI sends OnDeleteChar once this button's
                    // flash finishes, about an eighth of a second later.
                    this.activeBt = ACTIVE_DEL;
                    this.effectBt = ACTIVE_DEL;
                    this.effectStartTime = Time.time;
                    sfx.Play(play_sound.SFX_BUTTON_02);
                }
                else if (new Rect(rcBG.x + rcBG.width * (float)0.1, rcBG.y + rcBG.height * (float)0.6, rcBallIconBG.width * (float)1.1 * 6, rcBallIconBG.height).Contains(_v))
                {
                    sfx.Play(play_sound.SFX_BUTTON_02);
                    SendMessage("ShowDlgPitchInfo", gi.curChar);
                }
            }
            else
            {
                if (this.rcPopBackButton.Contains(_v))
                {
                    this.activeBt = ACTIVE_POPBACK;
                    this.effectBt = ACTIVE_POPBACK;
                    this.effectStartTime = Time.time;
                    // Back starts the popup's vertical slide-out toward slideY 0; startTime is
                    // shared with the horizontal slide.
                    this.isSlideOutY = true;
                    this.startTime = Time.time;
                    sfx.Play(play_sound.SFX_BUTTON_02);
                }
                else if (this.rcPopPlusPower.Contains(_v))
                {
                    this.activeBt = ACTIVE_POPPLUSPOWER;
                    this.effectBt = ACTIVE_POPPLUSPOWER;
                    this.effectStartTime = Time.time;
                    // Each click spends one point from plusPoint and raises the selected original
                    // character's raw power by one; with no points left only the press and sound
                    // happen. skillPts is not changed here. The sum is cast to byte, so 255 + 1
                    // becomes 0 under C#'s default unchecked arithmetic.
                    if (this.plusPoint > 0)
                    {
                        this.plusPoint--;
                        this.gi.originChars[this.selected].SetPower(((byte)(((int)this.gi.originChars[this.selected].GetRawPower()) + 1)));
                    }
                    sfx.Play(play_sound.SFX_BUTTON_02);
                }
                else if (this.rcPopPlusContact.Contains(_v))
                {
                    this.activeBt = ACTIVE_POPPLUSCONTACT;
                    this.effectBt = ACTIVE_POPPLUSCONTACT;
                    this.effectStartTime = Time.time;
                    // Same rule as power, applied to contact.
                    if (this.plusPoint > 0)
                    {
                        this.plusPoint--;
                        this.gi.originChars[this.selected].SetContact(((byte)(((int)this.gi.originChars[this.selected].GetRawContact()) + 1)));
                    }
                    sfx.Play(play_sound.SFX_BUTTON_02);
                }
                else if (this.rcPopPlusHp.Contains(_v))
                {
                    this.activeBt = ACTIVE_POPPLUSHP;
                    this.effectBt = ACTIVE_POPPLUSHP;
                    this.effectStartTime = Time.time;
                    // Same rule as power, applied to HP.
                    if (this.plusPoint > 0)
                    {
                        this.plusPoint--;
                        this.gi.originChars[this.selected].SetHP(((byte)(((int)this.gi.originChars[this.selected].GetRawHP()) + 1)));
                    }
                    sfx.Play(play_sound.SFX_BUTTON_02);
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // Releasing the mouse clears the pressed texture but leaves effectBt, so a flash
            // already started runs to its end.
            this.activeBt = ACTIVE_NONE;
        }
    }

    /// <summary>
    /// Draws the name in a rect as wide as its own measured text, then a level line such as Lv.5
    /// (120/300) placed 16% of the panel height lower.
    /// </summary>
    public virtual void DrawCharInfo(float xx, float yy)
    {
        Vector2 _s = nameLSt.CalcSize(new GUIContent(this.gi.curChar.charName));
        GUI.Label(new Rect(xx + ((float)this.gi.width) * (float)0.03, yy, _s.x, ((float)this.gi.height) * (float)0.05), this.gi.curChar.charName, this.nameLSt);

        // nameSt is shared with the point labels in DrawGUI, so its alignment is switched to left
        // for this line and restored to LowerCenter afterward.
        this.nameSt.alignment = TextAnchor.LowerLeft;
        GUI.Label(new Rect(xx + ((float)this.gi.width) * (float)0.03, yy + rcBG.height * (float)0.16, rcBG.width * (float)0.5, ((float)this.gi.height) * (float)0.05), "Lv." + this.gi.curChar.lv + " (" + this.gi.curChar.exp + "/" + this.gi.curChar.expMax + ")", this.nameSt);
        this.nameSt.alignment = TextAnchor.LowerCenter;
    }

    /// <summary>
    /// Called each GUI frame, with ad added to the x of the panel elements. It advances the slides,
    /// then draws gauges, the name backdrop, the panel background, the points label, the plus
    /// button, pitch slots, the delete button and any flash, in that order, so later items cover
    /// earlier ones.
    /// </summary>
    public virtual void DrawGUI(float ad)
    {
        if (!this.isShow)
        {
            return;
        }
        int _i;

        if (this.isSlideInX)
        {
            // Lerp starts from the current slideX each frame, so the panel eases in. The factor
            // reaches 1 half a second after startTime, where Lerp returns rcBG.x itself and the
            // slide ends.
            this.slideX = ((int)Mathf.Lerp((float)this.slideX, this.rcBG.x, (Time.time - this.startTime) * 2));
            if (this.slideX == UnityBuiltins.parseInt(this.rcBG.x))
            {
                this.isSlideInX = false;
            }
        }
        else if (this.isSlideOutX)
        {
            // The slide-out eases toward the screen's right edge and ends within a third of a
            // second. Reaching gi.width also hides the panel, which stops both drawing and input.
            this.slideX = ((int)Mathf.Lerp((float)this.slideX, (float)this.gi.width, (Time.time - this.startTime) * 3));
            if (this.slideX == UnityBuiltins.parseInt(this.gi.width))
            {
                this.isSlideOutX = false;
                this.isShow = false;
            }
        }
        else
        {
            // Pins the panel to its resting x whenever no horizontal slide is running.
            this.slideX = ((int)this.rcBG.x);
        }

        if (this.isSlideInY)
        {
            _i = ((int)this.rcPop.height);
            // The popup offset eases toward 70 pixels and arrives within a fifth of a second.
            this.slideY = ((int)Mathf.Lerp((float)this.slideY, (float)70, (Time.time - this.startTime) * 5));
            if (this.slideY == UnityBuiltins.parseInt(70))
            {
                this.isSlideInY = false;
            }
        }
        else if (this.isSlideOutY)
        {
            // Eases back toward 0 at the same rate, after which the vertical slide flag is
            // cleared.
            this.slideY = ((int)Mathf.Lerp((float)this.slideY, (float)0, (Time.time - this.startTime) * 5));
            if (this.slideY == UnityBuiltins.parseInt(0))
            {
                this.isSlideOutY = false;
            }
        }

        _i = this.slideY;

        this.selected = this.gi.selectedSlot;

        // 확장 스텟값~
        int _xpow = this.gi.curChar.GetRawPowerEff() + this.gi.curUser.GetPlusPow();
        int _xcon = this.gi.curChar.GetRawContactEff() + this.gi.curUser.GetPlusCon();
        int _xhp = this.gi.curChar.GetRawHPEff() + this.gi.curUser.GetPlusHP();

        // One point spans rcGaugeBG.width / 120 pixels. For a 240-pixel gauge, a raw power of 60
        // gives a 120-pixel bar, and a bonus of 12 adds 24 pixels.
        this.power = rcGaugeBG.width / maxAbility * ((float)this.gi.curChar.GetRawPower());
        this.contact = rcGaugeBG.width / maxAbility * ((float)this.gi.curChar.GetRawContact());
        this.hp = rcGaugeBG.width / maxAbility * ((float)this.gi.curChar.GetRawHP());

        this.powerEff = rcGaugeBG.width / maxAbility * ((float)_xpow);
        this.contactEff = rcGaugeBG.width / maxAbility * ((float)_xcon);
        this.hpEff = rcGaugeBG.width / maxAbility * ((float)_xhp);

        _i = this.slideX;

        // Gauges
        Color _clr;
        // Gauges are drawn before the panel background, which is later drawn over them at the same
        // slideX. Each bar is the base stat at full opacity, the bonus at 0.7 alpha, a translucent
        // tail at the end of the bonus, and an opaque tail at the end of the base.
        GUI.DrawTexture(new Rect(ad + _i + rcBG.width * (float)0.222, rcBG.y + rcBG.height * (float)0.12, power, rcGaugeBG.height), this.btGauge[1]);
        _clr = GUI.color;
        // Only the alpha of GUI.color changes, and it is reset to 1 rather than to its earlier
        // value.
        _clr.a = (float)0.7;
        GUI.color = _clr;
        GUI.DrawTexture(new Rect(ad + _i + rcBG.width * (float)0.222 + power, rcBG.y + rcBG.height * (float)0.12, powerEff, rcGaugeBG.height), this.btGauge[1]);
        GUI.DrawTexture(new Rect(ad + _i + rcBG.width * (float)0.222 + (power + powerEff), rcBG.y + rcBG.height * (float)0.12, rcGaugeBGTail.width, rcGaugeBGTail.height), this.btGauge[4]);
        _clr = GUI.color;
        _clr.a = 1;
        GUI.color = _clr;
        GUI.DrawTexture(new Rect(ad + _i + rcBG.width * (float)0.222 + power, rcBG.y + rcBG.height * (float)0.12, rcGaugeBGTail.width, rcGaugeBGTail.height), this.btGauge[4]);
        GUI.DrawTexture(new Rect(ad + _i + rcBG.width * (float)0.222, rcBG.y + rcBG.height * (float)0.304, contact, rcGaugeBG.height), this.btGauge[2]);
        _clr = GUI.color;
        _clr.a = (float)0.7;
        GUI.color = _clr;
        GUI.DrawTexture(new Rect(ad + _i + rcBG.width * (float)0.222 + contact, rcBG.y + rcBG.height * (float)0.304, contactEff, rcGaugeBG.height), this.btGauge[2]);
        GUI.DrawTexture(new Rect(ad + _i + rcBG.width * (float)0.222 + contact + contactEff, rcBG.y + rcBG.height * (float)0.304, rcGaugeBGTail.width, rcGaugeBGTail.height), this.btGauge[5]);
        _clr = GUI.color;
        _clr.a = 1;
        GUI.color = _clr;
        GUI.DrawTexture(new Rect(ad + _i + rcBG.width * (float)0.222 + contact, rcBG.y + rcBG.height * (float)0.304, rcGaugeBGTail.width, rcGaugeBGTail.height), this.btGauge[5]);
        GUI.DrawTexture(new Rect(ad + _i + rcBG.width * (float)0.222, rcBG.y + rcBG.height * (float)0.47, hp, rcGaugeBG.height), this.btGauge[3]);
        _clr = GUI.color;
        _clr.a = (float)0.7;
        GUI.color = _clr;
        GUI.DrawTexture(new Rect(ad + _i + rcBG.width * (float)0.222 + hp, rcBG.y + rcBG.height * (float)0.47, hpEff, rcGaugeBG.height), this.btGauge[3]);
        GUI.DrawTexture(new Rect(ad + _i + rcBG.width * (float)0.222 + hp + hpEff, rcBG.y + rcBG.height * (float)0.47, rcGaugeBGTail.width, rcGaugeBGTail.height), this.btGauge[6]);
        _clr = GUI.color;
        _clr.a = 1;
        GUI.color = _clr;
        GUI.DrawTexture(new Rect(ad + _i + rcBG.width * (float)0.222 + hp, rcBG.y + rcBG.height * (float)0.47, rcGaugeBGTail.width, rcGaugeBGTail.height), this.btGauge[6]);

        // The value label starts just past the tail at the end of base plus bonus.
        float _abx = ad + _i + rcBG.width * (float)0.222 + (power + powerEff) + rcGaugeBGTail.width;
        string _strAb = null;
        int _ablen = default(int);
        // powerEff is in pixels, so the raw+bonus text appears only when the bonus is at least one
        // pixel wide. The label sits after the bar in the stat colour while the bar fills at most
        // 70% of the gauge; otherwise it moves back 30% of the gauge width, over the bar, in
        // white. For a 240-pixel gauge the switch happens past 168 pixels.
        if (powerEff >= 1)
        {
            _strAb = this.gi.curChar.GetRawPower() + "+" + _xpow;
            // Pads the measured text width by 10%, truncated to whole pixels.
            _ablen = ((int)(nameSSt.CalcSize(new GUIContent(_strAb)).x * 1.1));
            if (power + powerEff <= rcGaugeBG.width * (float)0.7)
            {
                nameSSt.normal.textColor = new Color((float)0.86, (float)0.16, (float)0.02);
                GUI.Label(new Rect(_abx, rcBG.y + rcBG.height * (float)0.13, _ablen, rcGaugeBG.height), _strAb, this.nameSSt);
            }
            else
            {
                nameSSt.normal.textColor = new Color((float)1, (float)1, (float)1);
                GUI.Label(new Rect(_abx - rcGaugeBG.width * (float)0.3, rcBG.y + rcBG.height * (float)0.13, _ablen, rcGaugeBG.height), _strAb, this.nameSSt);
            }
        }
        else
        {
            // Without a visible bonus only the raw value is shown. It stays outside the bar up to
            // 85% of the gauge; beyond that it is pulled back by twice its own width into the bar,
            // in white.
            _strAb = this.gi.curChar.GetRawPower() + string.Empty;
            _ablen = ((int)(nameSSt.CalcSize(new GUIContent(_strAb)).x * 1.1));
            if (power <= rcGaugeBG.width * (float)0.85)
            {
                nameSSt.normal.textColor = new Color((float)0.86, (float)0.16, (float)0.02);
                GUI.Label(new Rect(_abx, rcBG.y + rcBG.height * (float)0.13, _ablen, rcGaugeBG.height), _strAb, this.nameSSt);
            }
            else
            {
                nameSSt.normal.textColor = new Color((float)1, (float)1, (float)1);
                GUI.Label(new Rect(_abx - (_ablen * 2), rcBG.y + rcBG.height * (float)0.13, _ablen, rcGaugeBG.height), _strAb, this.nameSSt);
            }
        }
        _abx = ad + _i + rcBG.width * (float)0.222 + (contact + contactEff) + rcGaugeBGTail.width;

        // Contact and HP labels follow the same placement rules as power, each with its own colour
        // and row.
        if (contactEff >= 1)
        {
            _strAb = this.gi.curChar.GetRawContact() + "+" + _xcon;
            _ablen = ((int)(nameSSt.CalcSize(new GUIContent(_strAb)).x * 1.1));
            if (contact + contactEff <= rcGaugeBG.width * (float)0.7)
            {
                nameSSt.normal.textColor = new Color((float)0.83, (float)0.43, (float)0.02);
                GUI.Label(new Rect(_abx, rcBG.y + rcBG.height * (float)0.3, _ablen, rcGaugeBG.height), _strAb, this.nameSSt);
            }
            else
            {
                nameSSt.normal.textColor = new Color((float)1, (float)1, (float)1);
                GUI.Label(new Rect(_abx - rcGaugeBG.width * (float)0.3, rcBG.y + rcBG.height * (float)0.3, _ablen, rcGaugeBG.height), _strAb, this.nameSSt);
            }
        }
        else
        {
            _strAb = this.gi.curChar.GetRawContact() + string.Empty;
            _ablen = ((int)(nameSSt.CalcSize(new GUIContent(_strAb)).x * 1.1));
            if (contact <= rcGaugeBG.width * (float)0.85)
            {
                nameSSt.normal.textColor = new Color((float)0.83, (float)0.43, (float)0.02);
                GUI.Label(new Rect(_abx, rcBG.y + rcBG.height * (float)0.3, _ablen, rcGaugeBG.height), _strAb, this.nameSSt);
            }
            else
            {
                nameSSt.normal.textColor = new Color((float)1, (float)1, (float)1);
                GUI.Label(new Rect(_abx - (_ablen * 2), rcBG.y + rcBG.height * (float)0.3, _ablen, rcGaugeBG.height), _strAb, this.nameSSt);
            }
        }
        _abx = ad + _i + rcBG.width * (float)0.222 + (hp + hpEff) + rcGaugeBGTail.width;

        if (hpEff >= 1)
        {
            _strAb = this.gi.curChar.GetRawHP() + "+" + _xhp;
            _ablen = ((int)(nameSSt.CalcSize(new GUIContent(_strAb)).x * 1.1));
            if (hp + hpEff <= rcGaugeBG.width * (float)0.7)
            {
                nameSSt.normal.textColor = new Color((float)0.32, (float)0.65, (float)0.05);
                GUI.Label(new Rect(_abx, rcBG.y + rcBG.height * (float)0.48, _ablen, rcGaugeBG.height), _strAb, this.nameSSt);
            }
            else
            {
                nameSSt.normal.textColor = new Color((float)1, (float)1, (float)1);
                GUI.Label(new Rect(_abx - rcGaugeBG.width * (float)0.3, rcBG.y + rcBG.height * (float)0.48, _ablen, rcGaugeBG.height), _strAb, this.nameSSt);
            }
        }
        else
        {
            _strAb = this.gi.curChar.GetRawHP() + string.Empty;
            _ablen = ((int)(nameSSt.CalcSize(new GUIContent(_strAb)).x * 1.1));
            if (hp <= rcGaugeBG.width * (float)0.85)
            {
                nameSSt.normal.textColor = new Color((float)0.32, (float)0.65, (float)0.05);
                GUI.Label(new Rect(_abx, rcBG.y + rcBG.height * (float)0.48, _ablen, rcGaugeBG.height), _strAb, this.nameSSt);
            }
            else
            {
                nameSSt.normal.textColor = new Color((float)1, (float)1, (float)1);
                GUI.Label(new Rect(_abx - (_ablen * 2), rcBG.y + rcBG.height * (float)0.48, _ablen, rcGaugeBG.height), _strAb, this.nameSSt);
            }
        }
        // Restores white, since nameSSt's colour is changed per label above and the style persists
        // between frames.
        nameSSt.normal.textColor = new Color((float)1, (float)1, (float)1);

        _i = ((int)(this.slideX - this.rcBG.x));

        _clr = GUI.color;
        _clr.a = (float)0.3;
        GUI.color = _clr;
        // The name backdrop and name text use fixed positions that follow neither slideX nor ad.
        GUI.DrawTexture(this.rcAlvarez, this.black);
        _clr = GUI.color;
        _clr.a = 1;
        GUI.color = _clr;
        DrawCharInfo(0, rcAlvarez.y + rcAlvarez.height * (float)0.1);

        GUI.DrawTexture(new Rect(ad + slideX, rcBG.y, rcBG.width, rcBG.height), bg);

        // The points caption and count follow the plus button's resting x shifted by the slide
        // offset, one button width to its right.
        _i = ((int)(this.slideX - this.rcBG.x + this.rcPlusButton.x));
        GUI.Label(new Rect(ad + _i + rcPlusButton.width * (float)1.0, rcPlusButton.y + rcPlusButton.height * (float)0.0, gi.width * (float)0.1, gi.height * (float)0.05), "point", this.nameSt);
        GUI.Label(new Rect(ad + _i + rcPlusButton.width * (float)1.0, rcPlusButton.y + rcPlusButton.height * (float)0.4, gi.width * (float)0.1, gi.height * (float)0.05), (string.Empty + this.gi.curChar.skillPts), this.numSt);
        _i = ((int)(this.slideX - rcBG.x + rcPlusButton.x));

        // Pressed texture while the plus button is held or until its flash finishes.
        int _ii = ((this.activeBt != ACTIVE_PLUS) ? 0 : 1);
        GUI.DrawTexture(new Rect(ad + _i, rcPlusButton.y, rcPlusButton.width, rcPlusButton.height), btPlusButton[_ii]);
        _i = this.slideX;
        // Six slots are always drawn; slots past the end of the character's pitchings array, or
        // holding null, stay empty.
        for (int _j = 0; _j < 6; _j++)
        {
            GUI.DrawTexture(new Rect(ad + _i + rcBG.width * (float)0.1 + rcBallIconBG.width * (float)1.1 * _j, rcBG.y + rcBG.height * (float)0.6, rcBallIconBG.width, rcBallIconBG.height), btBallIconBG[0]);
            if (_j < this.gi.curChar.pitchings.Length && this.gi.curChar.pitchings[_j] != null)
            {
                // Pitches above the character's level are drawn at 0.3 alpha, with their required
                // level in red over the icon.
                if (this.gi.curChar.pitchings[_j].lv > this.gi.curChar.lv)
                {
                    _clr = GUI.color;
                    _clr.a = (float)0.3;
                    GUI.color = _clr;
                }
                Rect _rcBall = new Rect(ad + _i + rcBG.width * (float)0.108 + rcBallIconBG.width * (float)1.1 * _j, rcBG.y + rcBG.height * (float)0.63, rcBallIcon.width, rcBallIcon.height);
                // The pitch's idx selects the icon directly, matching how LoadRes filled
                // btBallIcon.
                GUI.DrawTexture(_rcBall, this.btBallIcon[this.gi.curChar.pitchings[_j].idx]);
                if (this.gi.curChar.pitchings[_j].lv > this.gi.curChar.lv)
                {
                    _clr = GUI.color;
                    _clr.a = 1;
                    GUI.color = _clr;

                    GUI.Label(_rcBall, "Lv." + gi.curChar.pitchings[_j].lv, levelSt);
                }
            }
        }

        _i = ((int)(this.slideX - this.rcBG.x + this.rcDelButton.x));

        _ii = ((this.activeBt != ACTIVE_DEL) ? 0 : 1);
        GUI.DrawTexture(new Rect(ad + _i, rcDelButton.y, rcDelButton.width, rcDelButton.height), btDelButton[_ii]);

        // Over one eighth of a second the effect texture grows from 1 to 2 times the button size
        // around its centre while fading out. At 0.0625 seconds the scale is 1.5, the alpha 0.5,
        // and the rect extends a quarter of the width past each side. Lerp clamps its factor, so
        // _mul becomes exactly 2 once the time is up, which ends the effect and clears both button
        // states.
        if (this.effectBt == ACTIVE_PLUS)
        {
            float _mul = Mathf.Lerp((float)1, (float)2, (Time.time - this.effectStartTime) * 8);
            float _alpha = Mathf.Lerp((float)1, (float)0, (Time.time - this.effectStartTime) * 8);
            _clr = GUI.color;
            _clr.a = _alpha;
            GUI.color = _clr;
            // Drawn at the button's resting rect, without the slide offset or ad.
            GUI.DrawTexture(new Rect(this.rcPlusButton.x - ((rcPlusButton.width * _mul - rcPlusButton.width) / (float)2), this.rcPlusButton.y - ((rcPlusButton.height * _mul - rcPlusButton.height) / (float)2), this.rcPlusButton.width * _mul, this.rcPlusButton.height * _mul), this.btPlusButton[2]);
            _clr = GUI.color;
            _clr.a = 1;
            GUI.color = _clr;
            if (_mul == 2)
            {
                this.effectStartTime = -1;
                this.activeBt = ACTIVE_NONE;
                this.effectBt = ACTIVE_NONE;
            }
        }
        else if (this.effectBt == ACTIVE_DEL)
        {
            // Same flash as the plus button; its end is also what triggers the character deletion.
            float _mul = Mathf.Lerp((float)1, (float)2, (Time.time - this.effectStartTime) * 8);
            float _alpha = Mathf.Lerp((float)1, (float)0, (Time.time - this.effectStartTime) * 8);
            _clr = GUI.color;
            _clr.a = _alpha;
            GUI.color = _clr;
            GUI.DrawTexture(new Rect(this.rcDelButton.x - ((rcDelButton.width * _mul - rcDelButton.width) / (float)2), this.rcDelButton.y - ((rcDelButton.height * _mul - rcDelButton.height) / (float)2), this.rcDelButton.width * _mul, this.rcDelButton.height * _mul), this.btDelButton[2]);
            _clr = GUI.color;
            _clr.a = 1;
            GUI.color = _clr;
            if (_mul == 2)
            {
                this.effectStartTime = -1;
                this.activeBt = ACTIVE_NONE;
                this.effectBt = ACTIVE_NONE;

                // Sent only after the flash completes, so deletion waits for the animation and
                // needs DrawGUI to keep being called.
                this.SendMessage("OnDeleteChar");
            }
        }
    }
}
