/*
 * Plays a timed versus splash drawn with immediate-mode GUI. The background fades in, two
 * character panels slide in from opposite screen edges, and a stamp shrinks from ten times its
 * size down to normal. The screen then shakes with a crash sound, and the splash waits until
 * hidden before fading out. Start fetches the scene's game_info and play_sound, and LoadVS must
 * run once before anything is drawn; ShowVS and HideVS only set the step and its start time. OnGUI
 * advances the fade and slide steps from elapsed time, FixedUpdate shrinks the stamp, and ShakeBg
 * moves the shared shakeOffset that the later draws add.
 */
using System;

[System.Serializable]
public class gui_vs : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Three character portraits, picked by leftIdx and rightIdx; an index outside 0..2 throws when
    /// drawn.
    /// </summary>
    private UnityEngine.Texture2D[] vsChars;
    private UnityEngine.Texture2D vsBack;
    private UnityEngine.Texture2D vsStamp;
    private UnityEngine.Texture2D vsLeft;
    private UnityEngine.Texture2D vsLeftOutline;
    private UnityEngine.Texture2D vsRight;
    private UnityEngine.Texture2D vsRightOutline;
    /// <summary>
    /// Values of the step field; OnGUI compares them with &gt;= when drawing the stamp, so their
    /// numeric order matters and the stamp, wait and fade-out steps all show the stamp.
    /// </summary>
    static public int STEP_FADEIN_BG = 1;
    static public int STEP_SLIDE_CHARS = 2;
    static public int STEP_STAMP_VS = 3;
    static public int STEP_WAIT = 4;
    static public int STEP_FADEOUT_BG = 5;
    static public int STEP_NONE = 0;
    private game_info gi;
    private play_sound sfx;
    /// <summary>
    /// Resource scale from game_info that multiplies every texture size into screen units.
    /// </summary>
    private float wt;
    private int leftIdx;
    private int rightIdx;
    private float startTime;
    /// <summary>
    /// Each side keeps its resting rect, its off-screen start rect, and the current rect that the
    /// slide moves from start to rest.
    /// </summary>
    private UnityEngine.Rect leftRc;
    private UnityEngine.Rect leftBeginRc;
    private UnityEngine.Rect leftCurRc;
    private UnityEngine.Rect rightRc;
    private UnityEngine.Rect rightBeginRc;
    private UnityEngine.Rect rightCurRc;
    /// <summary>
    /// Only y is ever set, so the x terms in the outline rects add zero.
    /// </summary>
    private UnityEngine.Vector2 outlineThick;
    /// <summary>
    /// Stamp size multiplier; ShowVS resets it to 10 and FixedUpdate shrinks it to 1.
    /// </summary>
    private float defScale = 10f;
    private bool isLoaded = false;
    private int step = 0;
    /// <summary>
    /// Pixel offset added to the background, panels and stamp while ShakeBg runs, and zero
    /// otherwise.
    /// </summary>
    private float shakeOffset = 0;

    public virtual void Start()
    {
        gi = ((game_info)UnityEngine.GameObject.Find("GameInfo").GetComponent(typeof(game_info)));
        sfx = ((play_sound)UnityEngine.GameObject.Find("SFX").GetComponent(typeof(play_sound)));
        wt = gi.GetResourcesScale();
    }

    public virtual void LoadVS(UnityEngine.AssetBundle ab)
    {
        vsBack = ((UnityEngine.Texture2D)ab.Load("vs_bg", typeof(UnityEngine.Texture2D)));
        vsStamp = ((UnityEngine.Texture2D)ab.Load("vs", typeof(UnityEngine.Texture2D)));
        vsLeft = ((UnityEngine.Texture2D)ab.Load("vs_left", typeof(UnityEngine.Texture2D)));
        vsLeftOutline = ((UnityEngine.Texture2D)ab.Load("vs_left_outline", typeof(UnityEngine.Texture2D)));
        vsRight = ((UnityEngine.Texture2D)ab.Load("vs_right", typeof(UnityEngine.Texture2D)));
        vsRightOutline = ((UnityEngine.Texture2D)ab.Load("vs_right_outline", typeof(UnityEngine.Texture2D)));
        vsChars = (new UnityEngine.Texture2D[3]);
        for (int i = 0; i < vsChars.Length; ++i)
        {
            // The names run "vs_0", "vs_1", "vs_2".
            vsChars[i] = ((UnityEngine.Texture2D)ab.Load((Boo.Lang.Runtime.RuntimeServices.op_Addition("vs_", i)), typeof(UnityEngine.Texture2D)));
        }
        // The left panel rests flush with the left edge at 10% of screen height; its start rect
        // sits one full scaled width further left, fully off screen.
        leftRc = (new UnityEngine.Rect(0, gi.height * 0.1f, vsLeft.width * wt, vsLeft.height * wt));
        leftBeginRc = (new UnityEngine.Rect((0 - vsLeft.width) * wt, leftRc.y, leftRc.width, leftRc.height));
        // The right panel rests flush with the right edge at 60% of screen height and starts at x
        // = gi.width, just past the right edge.
        rightRc = (new UnityEngine.Rect(gi.width - (vsRight.width * wt), gi.height * 0.6f, vsRight.width * wt, vsRight.height * wt));
        rightBeginRc = (new UnityEngine.Rect(gi.width, rightRc.y, rightRc.width, rightRc.height));
        // Extra height of the outline textures over the panels, scaled. The outline rects grow by
        // this and move up by half of it, which centers the outline vertically: a 200 panel with a
        // 210 outline at wt 1 gives 10, drawn 5 above and 5 below.
        outlineThick = (new UnityEngine.Vector2(0, (vsLeftOutline.height - vsLeft.height) * wt));
        isLoaded = true;
    }

    public virtual void SetVSLeft(int idx)
    {
        leftIdx = idx;
    }

    public virtual void SetVSRight(int idx)
    {
        rightIdx = idx;
    }

    public virtual void ShowVS()
    {
        // Resetting the current rects and stamp scale lets the splash replay from the start.
        step = STEP_FADEIN_BG;
        startTime = UnityEngine.Time.time;
        leftCurRc = leftBeginRc;
        rightCurRc = rightBeginRc;
        defScale = 10;
    }

    public virtual void HideVS()
    {
        // The fresh start time gives OnGUI's fade-out its 0.25 seconds from now.
        step = STEP_FADEOUT_BG;
        startTime = UnityEngine.Time.time;
    }

    public virtual void FixedUpdate()
    {
        if (!isLoaded) return;
        if (step == STEP_STAMP_VS)
        {
            // Shrinks by 0.61 per fixed step: 10 falls to 1.46 after 14 steps and to 0.85 on the
            // 15th, which is clamped to 1, so the stamp lands after 15 fixed steps whatever the
            // frame rate.
            if (defScale > 1) defScale -= 0.61f;
            if (defScale < 1)
            {
                defScale = 1;
                step = STEP_WAIT;
                // Runs the shake and crash sound once, at the moment the stamp lands.
                SendMessage("ShakeBg");
            }
        }
    }

    public virtual System.Collections.IEnumerator ShakeBg()
    {
        // After the crash sound and a 0.05 s pause, everything jolts 10 pixels up-left, then 8
        // down-right, then back to rest.
        sfx.Play(play_sound.SFX_CRASH_03);
        yield return new UnityEngine.WaitForSeconds(0.05f);
        shakeOffset = -10;
        yield return new UnityEngine.WaitForSeconds(0.01f);
        shakeOffset = 8;
        yield return new UnityEngine.WaitForSeconds(0.01f);
        shakeOffset = 0;
    }

    public virtual void OnGUI()
    {
        // Nothing is drawn before LoadVS, or once the fade-out has ended.
        if (!isLoaded) return;
        if (step == STEP_NONE) return;
        gi.SetGUIMatrix();
        if (step == STEP_FADEIN_BG)
        {
            // Alpha grows at 1.5 per second, so the fade-in takes about 0.67 s; when it passes 1
            // the slide starts with a fresh clock.
            float per = (UnityEngine.Time.time - startTime) * 1.5f;
            if (per > 1)
            {
                per = 1;
                step = STEP_SLIDE_CHARS;
                startTime = UnityEngine.Time.time;
            }
            float val = per;
            UnityEngine.Color col = UnityEngine.GUI.color;
            {
                col.a = val;
                UnityEngine.GUI.color = col;
            }
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, gi.width, gi.height), vsBack);
            // Restores full opacity so the panels drawn after the background are not faded.
            int val1 = 1;
            UnityEngine.Color col1 = UnityEngine.GUI.color;
            {
                col1.a = val1;
                UnityEngine.GUI.color = col1;
            }
        }
        else if (step == STEP_FADEOUT_BG)
        {
            // Alpha drops at 4 per second, so the fade-out ends after 0.25 s. The alpha is left
            // set here, so the panels and stamp drawn below fade along with the background.
            float per = 1.0f - (UnityEngine.Time.time - startTime) * 4;
            if (per < 0) step = STEP_NONE;
            else
            {
                float val = per;
                UnityEngine.Color col = UnityEngine.GUI.color;
                {
                    col.a = val;
                    UnityEngine.GUI.color = col;
                }
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, gi.width, gi.height), vsBack);
            }
        }
        else
        {
            // The slide, stamp and wait steps draw the background at full opacity, shifted by the
            // shake.
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(shakeOffset, shakeOffset, gi.width, gi.height), vsBack);
        }
        if (step == STEP_SLIDE_CHARS)
        {
            // Mathf.Lerp clamps its factor to 1, so after 0.2 s x lands exactly on leftRc.x and
            // the equality test passes; the left side alone decides when the slide ends.
            leftCurRc.x = UnityEngine.Mathf.Lerp(leftCurRc.x, leftRc.x, (UnityEngine.Time.time - startTime) * 5);
            if (leftCurRc.x == leftRc.x)
            {
                step = STEP_STAMP_VS;
                startTime = UnityEngine.Time.time;
                // Snapping both rects to rest finishes the right panel even if its own lerp has
                // not arrived.
                leftCurRc = leftRc;
                rightCurRc = rightRc;
            }
            UnityEngine.GUI.DrawTexture(leftCurRc, vsLeft);
            UnityEngine.GUI.DrawTexture(leftCurRc, vsChars[leftIdx]);
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(leftCurRc.x, leftCurRc.y - outlineThick.y / 2,
                                        leftCurRc.width + outlineThick.x, leftCurRc.height + outlineThick.y),
                                        vsLeftOutline);
            // This lerp shares the left side's clock. On the frame the step changes, startTime has
            // just been reset, so it does not move; rightCurRc already equals rightRc by then.
            rightCurRc.x = UnityEngine.Mathf.Lerp(rightCurRc.x, rightRc.x, (UnityEngine.Time.time - startTime) * 5);
            UnityEngine.GUI.DrawTexture(rightCurRc, vsRight);
            // A negative width starting at the rect's right edge draws the portrait mirrored
            // horizontally.
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(rightCurRc.x + rightCurRc.width, rightCurRc.y,
                                        -rightCurRc.width, rightCurRc.height), vsChars[rightIdx]);
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(rightCurRc.x - outlineThick.x, rightCurRc.y - outlineThick.y / 2,
                                        rightCurRc.width + outlineThick.x, rightCurRc.height + outlineThick.y),
                                        vsRightOutline);
        }
        else
        {
            // This branch covers every step except the slide. During the fade-in, the current
            // rects still hold the off-screen start positions, so the panels are out of view.
            UnityEngine.Rect shakeLeftRc = leftCurRc;
            shakeLeftRc.x += shakeOffset;
            shakeLeftRc.y += shakeOffset;
            UnityEngine.GUI.DrawTexture(shakeLeftRc, vsLeft);
            UnityEngine.GUI.DrawTexture(shakeLeftRc, vsChars[leftIdx]);
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(shakeLeftRc.x, shakeLeftRc.y - outlineThick.y / 2,
                                        shakeLeftRc.width + outlineThick.x, shakeLeftRc.height + outlineThick.y),
                                        vsLeftOutline);
            UnityEngine.Rect shakeRightRc = rightCurRc;
            shakeRightRc.x += shakeOffset;
            shakeRightRc.y += shakeOffset;
            UnityEngine.GUI.DrawTexture(shakeRightRc, vsRight);
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(shakeRightRc.x + rightCurRc.width, shakeRightRc.y,
                                        -shakeRightRc.width, shakeRightRc.height), vsChars[rightIdx]);
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(shakeRightRc.x - outlineThick.x, shakeRightRc.y - outlineThick.y / 2,
                                        shakeRightRc.width + outlineThick.x, shakeRightRc.height + outlineThick.y),
                                        vsRightOutline);
        }

        if (step >= STEP_STAMP_VS)
        {
            // Centers the stamp on screen at defScale times its scaled size, so it shrinks toward
            // the same center point.
            UnityEngine.Rect stampRc = (new UnityEngine.Rect(
                gi.width * 0.5f - vsStamp.width * wt * defScale * 0.5f + shakeOffset,
                gi.height * 0.5f - vsStamp.height * wt * defScale * 0.5f + shakeOffset,
                vsStamp.width * defScale * wt,
                vsStamp.height * defScale * wt));
            UnityEngine.GUI.DrawTexture(stampRc, vsStamp);
        }
    }
}
