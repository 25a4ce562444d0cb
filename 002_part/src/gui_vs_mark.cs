/*
 * Animates the VS mark texture at 40% of the screen height through a state machine held in state.
 * State 1 slides the mark from the right edge to 30% of the width, 2 moves it on to the centre, 4
 * holds it centred, and 3 slides it back out to the right edge. State 5 fades it in at the centre,
 * 6 fades it out, and 0 is idle. LoadRes must run first. The public methods only set state and
 * startTime; DrawGUI performs every move and fade and hides the mark when state 3 or 6 finishes.
 * VSMarkSlideIn is a coroutine that ends when state reaches 4.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class gui_vs_mark : MonoBehaviour
{
    private game_info gi;
    private Texture2D vs;
    private bool isShow;
    private int state;
    private float startTime;
    /// <summary>
    /// Current left x of the mark in whole pixels; state 4 draws the mark at this position.
    /// </summary>
    private int moveX;
    private float sc;

    public virtual void LoadRes(AssetBundle ab)
    {
        this.vs = (Texture2D) ab.Load("Mark_Vs", typeof(Texture2D));
        this.gi = (game_info) GameObject.Find("GameInfo").GetComponent(typeof(game_info));
        this.sc = this.gi.GetScale();
    }

    public virtual IEnumerator VSMarkSlideIn()
    {
        this.isShow = true;
        this.state = 1;
        this.moveX = this.gi.width;
        this.startTime = Time.time;
        // The coroutine ends only when DrawGUI reaches state 4, either from state 2 or from state
        // 5.
        while (this.state != 4)
        {
            yield return null;
        }
    }

    public virtual void VSMarkSlideOut()
    {
        // The slide-out always starts from the centred position, not from the current moveX.
        this.state = 3;
        this.startTime = Time.time;
    }

    public virtual void VSMarkFadeIn()
    {
        this.isShow = true;
        this.startTime = Time.time;
        this.state = 5;
    }

    public virtual void VSMarkFadeOut()
    {
        this.state = 6;
        this.startTime = Time.time;
    }

    public virtual void DrawGUI(Vector2 ap)
    {
        if (this.isShow)
        {
            // Every state draws the mark with its top at 40% of the screen height.
            float num = this.gi.height * 0.4f;
            if (this.state != 0)
            {
                if (this.state == 1)
                {
                    int b = UnityScript.Lang.UnityBuiltins.parseInt(this.gi.width * 0.3f);
                    // Lerp starts from the current moveX each frame, so the move eases in. t
                    // clamps at 1 after 0.5 s, which makes moveX equal b and switches to state 2.
                    this.moveX = (int) Mathf.Lerp((float) this.moveX, (float) b, (Time.time - this.startTime) * 2f);
                    if (this.moveX == b)
                    {
                        this.state = 2;
                        this.startTime = Time.time;
                    }
                    GUI.DrawTexture(new Rect(this.moveX + ap.x, num + ap.y, this.vs.width * this.sc, this.vs.height * this.sc), this.vs);
                }
                else
                {
                    int num3;
                    int num4;
                    float num5;
                    float num6;
                    float num7;
                    float num8;
                    int num12;
                    if (this.state == 2)
                    {
                        num3 = UnityScript.Lang.UnityBuiltins.parseInt(this.gi.width * 0.3f);
                        // The centred x is half the screen width minus half the scaled texture
                        // width. The second leg takes 0.2 s, and the int result must equal this
                        // value before the state switches to 4.
                        num4 = UnityScript.Lang.UnityBuiltins.parseInt((this.gi.width * 0.5f) - ((this.vs.width * this.sc) * 0.5f));
                        this.moveX = (int) Mathf.Lerp((float) num3, (float) num4, (Time.time - this.startTime) * 5f);
                        if (this.moveX == num4)
                        {
                            this.state = 4;
                        }
                        GUI.DrawTexture(new Rect(this.moveX + ap.x, num + ap.y, this.vs.width * this.sc, this.vs.height * this.sc), this.vs);
                    }
                    else if (this.state == 3)
                    {
                        num12 = UnityScript.Lang.UnityBuiltins.parseInt((this.gi.width * 0.5f) - ((this.vs.width * this.sc) * 0.5f));
                        // The slide-out takes 0.2 s. At the right edge the mark is hidden and
                        // state returns to 0.
                        this.moveX = (int) Mathf.Lerp((float) num12, (float) this.gi.width, (Time.time - this.startTime) * 5f);
                        if (this.moveX == this.gi.width)
                        {
                            this.state = 0;
                            this.isShow = false;
                        }
                        GUI.DrawTexture(new Rect(this.moveX + ap.x, num + ap.y, this.vs.width * this.sc, this.vs.height * this.sc), this.vs);
                    }
                    else if (this.state == 4)
                    {
                        GUI.DrawTexture(new Rect(this.moveX + ap.x, num + ap.y, this.vs.width * this.sc, this.vs.height * this.sc), this.vs);
                    }
                    else if (this.state == 5)
                    {
                        // The fade-in lasts 0.5 s, and the alpha is set back to 1 after drawing so
                        // other GUI is unaffected.
                        num5 = Mathf.Lerp((float) 0, 1f, (Time.time - this.startTime) * 2f);
                        Color color2 = GUI.color;
                        float num13 = color2.a = num5;
                        GUI.color = color2;
                        num12 = UnityScript.Lang.UnityBuiltins.parseInt((this.gi.width * 0.5f) - ((this.vs.width * this.sc) * 0.5f));
                        GUI.DrawTexture(new Rect(num12 + ap.x, num + ap.y, this.vs.width * this.sc, this.vs.height * this.sc), this.vs);
                        num6 = 1f;
                        Color color3 = GUI.color;
                        float num15 = color3.a = num6;
                        GUI.color = color3;
                        if (num5 >= 1f)
                        {
                            this.state = 4;
                            // moveX is set to the centre so that state 4 keeps drawing the mark in
                            // the same place.
                            this.moveX = num12;
                        }
                    }
                    else if (this.state == 6)
                    {
                        // The fade-out lasts a quarter of a second, after which the mark is hidden
                        // and state returns to 0.
                        num7 = Mathf.Lerp(1f, (float) 0, (Time.time - this.startTime) * 4f);
                        Color color5 = GUI.color;
                        float num14 = color5.a = num7;
                        GUI.color = color5;
                        num12 = UnityScript.Lang.UnityBuiltins.parseInt((this.gi.width * 0.5f) - ((this.vs.width * this.sc) * 0.5f));
                        GUI.DrawTexture(new Rect(num12 + ap.x, num + ap.y, this.vs.width * this.sc, this.vs.height * this.sc), this.vs);
                        num8 = 1f;
                        Color color6 = GUI.color;
                        float num18 = color6.a = num8;
                        GUI.color = color6;
                        if (num7 <= 0f)
                        {
                            this.state = 0;
                            this.isShow = false;
                        }
                    }
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
