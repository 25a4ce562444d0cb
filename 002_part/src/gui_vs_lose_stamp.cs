/*
 * Shows the lose stamp texture centred on a given point, with a fade-in, a hold and a fade-out.
 * LoadRes must run first, and until it has, DrawGUI draws nothing. ShowLoseStamp is a coroutine
 * that starts the fade-in and finishes once DrawGUI has moved step to STEP_WAIT. HideLoseStamp
 * starts the fade-out, after which DrawGUI returns step to STEP_NONE.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class gui_vs_lose_stamp : MonoBehaviour
{
    private Texture2D vsStamp;
    /// <summary>
    /// Values for step: DrawGUI moves FADEIN to WAIT and FADEOUT to NONE, and the Show and Hide
    /// methods set the other transitions.
    /// </summary>
    public static int STEP_FADEIN = 1;
    public static int STEP_FADEOUT = 3;
    public static int STEP_NONE = 0;
    public static int STEP_WAIT = 2;
    private game_info gi;
    private float wt;
    private int step;
    private float startTime;
    private bool isLoaded;
    private int posX;
    private int posY;

    public virtual void LoadRes(AssetBundle ab)
    {
        this.vsStamp = (Texture2D) ab.Load("Result_Lose", typeof(Texture2D));
        this.gi = (game_info) GameObject.Find("GameInfo").GetComponent(typeof(game_info));
        // wt scales the stamp's drawn size.
        this.wt = this.gi.GetScale();
        this.isLoaded = true;
    }

    public virtual IEnumerator ShowLoseStamp(int x, int y)
    {
        this.step = STEP_FADEIN;
        this.startTime = Time.time;
        this.posX = x;
        this.posY = y;
        // The coroutine finishes only when step equals STEP_WAIT.
        while (this.step != STEP_WAIT)
        {
            yield return null;
        }
    }

    public virtual void HideLoseStamp()
    {
        this.step = STEP_FADEOUT;
        this.startTime = Time.time;
    }

    public virtual void FixedUpdate()
    {
    }

    public virtual void DrawGUI(Vector2 ap)
    {
        if (this.isLoaded && (this.step != STEP_NONE))
        {
            float a;
            if (this.step == STEP_FADEIN)
            {
                // The fade-in lasts 0.5 s, and the alpha is clamped to 1 on the frame it ends.
                a = (Time.time - this.startTime) * 2f;
                if (a >= 1f)
                {
                    this.step = STEP_WAIT;
                    a = 1f;
                }
                Color colorIn = GUI.color;
                colorIn.a = a;
                GUI.color = colorIn;
            }
            else if (this.step == STEP_FADEOUT)
            {
                // The fade-out lasts 2.5 s, and step returns to STEP_NONE once the alpha drops
                // below 0.
                a = 1f - ((Time.time - this.startTime) * 0.4f);
                if (a < 0f)
                {
                    this.step = STEP_NONE;
                }
                Color colorOut = GUI.color;
                colorOut.a = a;
                GUI.color = colorOut;
            }
            // The scaled texture is centred on (posX, posY) and shifted by the ap offset.
            Rect position = new Rect(((this.posX - ((this.vsStamp.width * this.wt) * 0.5f)) + ap.x), ((this.posY - ((this.vsStamp.height * this.wt) * 0.5f)) + ap.y), ((float) this.vsStamp.width) * this.wt, ((float) this.vsStamp.height) * this.wt);
            GUI.DrawTexture(position, this.vsStamp);
            // Restores full alpha so that later GUI drawing is not faded.
            float num8 = 1f;
            Color color2 = GUI.color;
            float num9 = color2.a = num8;
            GUI.color = color2;
        }
    }

    public virtual void Main()
    {
    }
}
