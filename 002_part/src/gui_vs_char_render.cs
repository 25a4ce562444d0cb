/*
 * Shows the two 3D characters of a versus screen through their own camera, with loading and ready
 * markers drawn over each side. LoadRes must run first, because the other methods use the
 * game_info and textures it sets. FadeInVSChar must come before FadeOutVSChar, which disables the
 * camera that the fade-in looks up. While shown, FixedUpdate keeps placing slot 0 (gi.curChar) and
 * slot 1 (gi.pitcherInfo) at fixed far-off spots and refreshes which slots still lack an object.
 * DrawGUI draws the markers from that state and from SetReady.
 */
using System;

[System.Serializable]
public class gui_vs_char_render : UnityEngine.MonoBehaviour
{
    private UnityEngine.Camera charCamera;
    /// <summary>
    /// Both spots lie 50000 units out on z, 240 apart on x; the yaw angles 330 and 30 mirror each
    /// other, turning each character 30 degrees the opposite way.
    /// </summary>
    public static UnityEngine.Vector3 YOU_POS = new UnityEngine.Vector3(120, 0, 50000);
    public static UnityEngine.Vector3 OPPONENT_POS = new UnityEngine.Vector3(-120, 0, 50000);
    public static float YOU_ANGLE = 330;
    public static float OPPONENT_ANGLE = 30;
    private UnityEngine.Texture2D ready;
    private UnityEngine.Texture2D loading;
    private bool isShow = false;
    /// <summary>
    /// Display state read by DrawGUI: 0 hidden, 1 fading in, 2 fading out, 3 showing markers.
    /// </summary>
    private int state = 0;
    private float startTime;
    /// <summary>
    /// Fade value that the lerps in DrawGUI feed back into themselves.
    /// </summary>
    private float per = 0;
    private float sc;
    private game_info gi;
    /// <summary>
    /// Index 0 is the player's character and index 1 the opponent; the constructor sizes these
    /// arrays to 2, so only those indices are valid.
    /// </summary>
    private bool[] isLoading;
    private bool[] isReady;

    public gui_vs_char_render()
    {
        isLoading = new bool[2];
        isReady = new bool[2];
    }

    public virtual void LoadRes(UnityEngine.AssetBundle ab)
    {
        gi = ((game_info)UnityEngine.GameObject.Find("GameInfo").GetComponent(typeof(game_info)));
        sc = gi.GetScale();
        ready = ((UnityEngine.Texture2D)ab.Load("vs_ready", typeof(UnityEngine.Texture2D)));
        loading = ((UnityEngine.Texture2D)ab.Load("vs_loading", typeof(UnityEngine.Texture2D)));
    }

    public virtual void FadeInVSChar()
    {
        isShow = true;
        state = 1;
        // The fade starts at 0.2 rather than 0.
        per = 0.2f;
        startTime = UnityEngine.Time.time;
        // The camera is looked up by path on each fade-in.
        charCamera = UnityEngine.GameObject.Find("VS/VSCharCamera").camera;
        charCamera.enabled = true;
        // Places characters already present right away instead of waiting for the next fixed step.
        UpdateCharObj();
    }

    public virtual void FadeOutVSChar()
    {
        state = 0;
        isShow = false;
        charCamera.enabled = false;
    }

    public virtual void FixedUpdate()
    {
        if (!isShow) return;
        UpdateCharObj();
        CheckLoading();
    }

    public virtual void UpdateCharObj()
    {
        // A character is moved only when it is more than 1 unit from its spot. Once moved, the
        // distance is 0, so this runs once for each new or displaced object rather than every
        // step.
        if (gi.curChar.obj && UnityEngine.Vector3.Distance(gi.curChar.obj.transform.position, YOU_POS) > 1)
        {
            gi.curChar.obj.transform.position = YOU_POS;
            float val = YOU_ANGLE;
            UnityEngine.Vector3 val1 = gi.curChar.obj.transform.eulerAngles;
            {
                val1.y = val;
                gi.curChar.obj.transform.eulerAngles = val1;
            }
            gi.curChar.costume.PitcherGloveOff();
            // Restarts the idle motion on both characters, not just the one moved.
            PlayCharIdleMotion();
        }
        if (gi.pitcherInfo.obj && UnityEngine.Vector3.Distance(gi.pitcherInfo.obj.transform.position, OPPONENT_POS) > 1)
        {
            gi.pitcherInfo.obj.transform.position = OPPONENT_POS;
            float val2 = OPPONENT_ANGLE;
            UnityEngine.Vector3 val3 = gi.pitcherInfo.obj.transform.eulerAngles;
            {
                val3.y = val2;
                gi.pitcherInfo.obj.transform.eulerAngles = val3;
            }
            gi.pitcherInfo.costume.PitcherGloveOff();
            PlayCharIdleMotion();
        }
    }

    public virtual void CheckLoading()
    {
        // A slot counts as loading while its character object does not exist; UpdateCharObj places
        // the object once it appears.
        if (!gi.curChar.obj) isLoading[0] = true;
        else isLoading[0] = false;
        if (!gi.pitcherInfo.obj) isLoading[1] = true;
        else isLoading[1] = false;
    }

    public virtual void SetReady(int slot, bool ready)
    {
        // The slot must be 0 or 1; any other index throws.
        isReady[slot] = ready;
    }

    public virtual bool IsYouReady()
    {
        return isReady[0];
    }

    public virtual void PlayCharWinLoseMotion(int winSlot)
    {
        // Any winSlot other than 0 counts as an opponent win. Neither object is checked, so both
        // must exist.
        if (winSlot == 0)
        {
            gi.curChar.obj.animation.Play("win");
            gi.pitcherInfo.obj.animation.Play("lose");
        }
        else
        {
            gi.curChar.obj.animation.Play("lose");
            gi.pitcherInfo.obj.animation.Play("win");
        }
    }

    public virtual void PlayCharIdleMotion()
    {
        if (gi.curChar.obj) gi.curChar.obj.animation.Play("main01");
        if (gi.pitcherInfo.obj) gi.pitcherInfo.obj.animation.Play("main01");
    }

    public virtual void DrawGUI(UnityEngine.Vector2 ap)
    {
        if (!isShow) return;
        switch (state)
        {
            case 0:
                return;
            case 1:
                {
                    // Because per is fed back and the factor grows with time, per speeds up toward
                    // 1. Once 0.7 times the elapsed time reaches 1, about 1.43 s after the fade-in
                    // starts, Lerp returns exactly 1 and the markers state begins.
                    per = UnityEngine.Mathf.Lerp(per, 1.0f, (UnityEngine.Time.time - startTime) * 0.7f);
                    if (per >= 1) state = 3;
                    float val = per;
                    UnityEngine.Color col = UnityEngine.GUI.color;
                    {
                        col.a = val;
                        UnityEngine.GUI.color = col;
                    }
                    float val1 = 1.0f;
                    UnityEngine.Color col1 = UnityEngine.GUI.color;
                    {
                        col1.a = val1;
                        UnityEngine.GUI.color = col1;
                    }
                    break;
                }
            case 2:
                {
                    // Uses the same feedback toward 0 at twice the elapsed time; the panel hides
                    // once per reaches 0.1, at the latest 0.5 s after startTime.
                    per = UnityEngine.Mathf.Lerp(per, 0, (UnityEngine.Time.time - startTime) * 2);
                    if (per <= 0.1f)
                    {
                        state = 0;
                        isShow = false;
                    }
                    float val2 = per;
                    UnityEngine.Color col2 = UnityEngine.GUI.color;
                    {
                        col2.a = val2;
                        UnityEngine.GUI.color = col2;
                    }
                    float val3 = 1.0f;
                    UnityEngine.Color col3 = UnityEngine.GUI.color;
                    {
                        col3.a = val3;
                        UnityEngine.GUI.color = col3;
                    }
                    break;
                }
            case 3:
                {
                    // Loading markers are drawn at half opacity, centered vertically at a quarter
                    // (slot 0) and three quarters (slot 1) of the screen width and sized by sc.
                    // Opacity is put back to 1 after each marker.
                    if (isLoading[0])
                    {
                        float val4 = 0.5f;
                        UnityEngine.Color col4 = UnityEngine.GUI.color;
                        {
                            col4.a = val4;
                            UnityEngine.GUI.color = col4;
                        }
                        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(gi.width * 0.25f - loading.width * sc * 0.5f,
                                                    gi.height * 0.5f - loading.height * sc * 0.5f,
                                                    loading.width * sc, loading.height * sc), loading);
                        int val5 = 1;
                        UnityEngine.Color col5 = UnityEngine.GUI.color;
                        {
                            col5.a = val5;
                            UnityEngine.GUI.color = col5;
                        }
                    }
                    if (isLoading[1])
                    {
                        float val6 = 0.5f;
                        UnityEngine.Color col6 = UnityEngine.GUI.color;
                        {
                            col6.a = val6;
                            UnityEngine.GUI.color = col6;
                        }
                        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(gi.width * 0.75f - loading.width * sc * 0.5f,
                                                    gi.height * 0.5f - loading.height * sc * 0.5f,
                                                    loading.width * sc, loading.height * sc), loading);
                        int val7 = 1;
                        UnityEngine.Color col7 = UnityEngine.GUI.color;
                        {
                            col7.a = val7;
                            UnityEngine.GUI.color = col7;
                        }
                    }
                    // Ready markers use the same centers at full opacity, so a slot that is both
                    // loading and ready shows both textures stacked.
                    if (isReady[0])
                    {
                        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(gi.width * 0.25f - ready.width * sc * 0.5f,
                                                    gi.height * 0.5f - ready.height * sc * 0.5f,
                                                    ready.width * sc, ready.height * sc), ready);
                    }
                    if (isReady[1])
                    {
                        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(gi.width * 0.75f - ready.width * sc * 0.5f,
                                                    gi.height * 0.5f - ready.height * sc * 0.5f,
                                                    ready.width * sc, ready.height * sc), ready);
                    }
                    break;
                }
        }
    }
}
