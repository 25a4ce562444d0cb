/*
 * Runs a row of five shop category buttons that slide in from the right edge, react to a tap with
 * an expanding flash, and then hand the chosen category to the shop controller. LoadRes looks up
 * the scene's sound, game-info and controller components, loads textures and computes each
 * button's resting rectangle. ShowShopSideMoveMenu resets the slide state, and DrawGUI animates
 * and draws the buttons on each GUI pass. UpdateSub turns a mouse-down into a pending choice, and
 * DrawGUI finishes that choice once the flash ends by setting shop_controller.ACTIVE_STATE and
 * messaging the controller. LoadRes must run first, because the other methods read gi and the
 * rectangles it sets.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class shop_side_move_menu : MonoBehaviour
{
    /// <summary>
    /// Button identifiers shared by activeBt and effectBt; ACTIVE_NONE (-1) means no button is held
    /// and no flash is running.
    /// </summary>
    public static int ACTIVE_NONE = -1;
    public static int ACTIVE_COSTUME = 1;
    public static int ACTIVE_ITEM = 2;
    public static int ACTIVE_STADIUM = 3;
    public static int ACTIVE_SPECIAL = 4;
    public static int ACTIVE_DELETE = 5;
    /// <summary>
    /// Set by LoadRes; supplies screen size, scale, mouse position and the input-available flag.
    /// </summary>
    private game_info gi;
    private play_sound sfx;
    private shop_controller con;
    private Texture2D bg;
    private Texture2D[] btCharacter;
    private Texture2D[] btCostume;
    private Texture2D[] btItem;
    private Texture2D[] btStadium;
    private Texture2D[] btSpecial;
    private Texture2D effImg;
    /// <summary>
    /// Resting rectangles in screen pixels, computed once in LoadRes. Hit tests and the tap flash
    /// use these rather than the current slide positions.
    /// </summary>
    private Rect rcBG;
    private Rect rcCharacter;
    private Rect rcCostume;
    private Rect rcItem;
    private Rect rcStadium;
    private Rect rcSpecial;
    private float scaleH;
    private float scaleW;
    /// <summary>
    /// Start times of the two slide-in chains: startTime_0 drives character, item and special (and
    /// also the slide-out), and startTime_1 drives costume and stadium.
    /// </summary>
    private float startTime_0;
    private float startTime_1;
    private bool isShow;
    private bool isKeyBlock;
    /// <summary>
    /// Slide flags: 0, 2 and 4 move character, item and special in turn; 1 and 3 move costume and
    /// stadium; 5 is the slide-out.
    /// </summary>
    private bool isSlide_0;
    private bool isSlide_1;
    private bool isSlide_2;
    private bool isSlide_3;
    private bool isSlide_4;
    private bool isSlide_5;
    /// <summary>
    /// Current left x of each button before the ad offset, in the same index order as the slide
    /// flags; slideX_5 holds the slide-out offset.
    /// </summary>
    private int slideX_0;
    private int slideX_1;
    private int slideX_2;
    private int slideX_3;
    private int slideX_4;
    private int slideX_5;
    /// <summary>
    /// Has no initializer, so it is 0, which keeps it distinct from ACTIVE_NONE and the values 1 to
    /// 5.
    /// </summary>
    public static int ACTIVE_CHARACTER;
    /// <summary>
    /// activeBt tracks the button under a held press, and effectBt tracks whose flash is playing;
    /// effectBt outlives the mouse release.
    /// </summary>
    private int activeBt;
    private int effectBt;
    private float effectStartTime;
    
    public shop_side_move_menu()
    {
        // Starts with nothing pressed, so no flash runs before the first tap.
        activeBt = ACTIVE_NONE;
        effectBt = ACTIVE_NONE;
    }
    
    public virtual void  LoadRes( AssetBundle ab)
    {
        // GameObject.Find looks up the sound and game-info objects by name, and the controller
        // must sit on this same GameObject.
        sfx = ((play_sound) GameObject.Find("SFX").GetComponent(typeof(play_sound)) );
        gi = ((game_info) GameObject.Find("GameInfo").GetComponent(typeof(game_info)) );
        con = ((shop_controller) GetComponent(typeof(shop_controller)) );
        
        effImg = (Texture2D) Resources.Load("gui/button_effect", typeof(Texture2D));
        
        // Each array has three slots, but only slots 0 and 2 are loaded from the bundle.
        btCharacter = new Texture2D[3];
        btCharacter[0] = (Texture2D) ab.Load("Shop_Btn_Character_no", typeof(Texture2D));
        btCharacter[2] = (Texture2D) ab.Load("Shop_Btn_Character_pr", typeof(Texture2D));
        
        btCostume = new Texture2D[3];
        btCostume[0] = (Texture2D) ab.Load("Shop_Btn_Costume_no", typeof(Texture2D));
        btCostume[2] = (Texture2D) ab.Load("Shop_Btn_Costume_pr", typeof(Texture2D));
        
        btItem = new Texture2D[3];
        btItem[0] = (Texture2D) ab.Load("Shop_Btn_Item_no", typeof(Texture2D));
        btItem[2] = (Texture2D) ab.Load("Shop_Btn_Item_pr", typeof(Texture2D));
        
        btStadium = new Texture2D[3];
        btStadium[0] = (Texture2D) ab.Load("Shop_Btn_Stadium_no", typeof(Texture2D));
        btStadium[2] = (Texture2D) ab.Load("Shop_Btn_Stadium_pr", typeof(Texture2D));
        
        btSpecial = new Texture2D[3];
        btSpecial[0] = (Texture2D) ab.Load("Shop_Btn_SpecialPitch_no", typeof(Texture2D));
        btSpecial[2] = (Texture2D) ab.Load("Shop_Btn_SpecialPitch_pr", typeof(Texture2D));
        
        // Height scale comes straight from game_info, and width scale starts equal to it.
        scaleH = gi.GetScale();
        scaleW = scaleH;
        // Width is narrowed by 6% on letterboxed or squarer screens; for example 768/1024 = 0.75 ≥
        // 0.666 triggers it.
        if ((gi.IsLetterBox() || UnityBuiltins.parseFloat(gi.height) / gi.width >= 0.666f))
        {
            scaleW *= 0.94f;
        }
        
        Debug.Log(RuntimeServices.op_Addition("IsLetterBox = ", gi.IsLetterBox()));
        
        // Each x steps left from the right edge by multiples of the special button's width minus a
        // ninth of it, and all five buttons use that same step. For example, with width 180 the
        // step is 180 - 20 = 160, so at scaleW 1 character sits at gi.width - 814.4 and special at
        // gi.width - 174.4. All five share y at 17% of screen height.
        rcCharacter = new Rect(gi.width - ((btSpecial[0].width - btSpecial[0].width / 9)) * scaleW * 5.09f, gi.height * 0.17f, btCharacter[0].width * scaleW, btCharacter[0].height * scaleH);
        rcCostume = new Rect(gi.width - ((btSpecial[0].width - btSpecial[0].width / 9)) * scaleW * 4.09f, gi.height * 0.17f, btCostume[0].width * scaleW, btCostume[0].height * scaleH);
        rcItem = new Rect(gi.width - ((btSpecial[0].width - btSpecial[0].width / 9)) * scaleW * 3.09f, gi.height * 0.17f, btItem[0].width * scaleW, btItem[0].height * scaleH);
        rcStadium = new Rect(gi.width - ((btSpecial[0].width - btSpecial[0].width / 9)) * scaleW * 2.09f, gi.height * 0.17f, btStadium[0].width * scaleW, btStadium[0].height * scaleH);
        rcSpecial = new Rect(gi.width - ((btSpecial[0].width - btSpecial[0].width / 9)) * scaleW * 1.09f, gi.height * 0.17f, btSpecial[0].width * scaleW, btSpecial[0].height * scaleH);
    }
    
    public virtual void  UnloadResources()
    {
        // Clearing isShow makes both UpdateSub and DrawGUI return immediately.
        isShow = false;
    }
    
    public virtual void  ShowShopSideMoveMenu()
    {
        // Only the first chain starts here; DrawGUI starts the costume/stadium chain once
        // character is halfway in.
        startTime_0 = Time.time;
        isSlide_0 = true;
        isSlide_1 = false;
        isSlide_5 = false;
        // Every button starts just off the right edge at x = gi.width, and the slide-out offset
        // starts at zero.
        slideX_0 = gi.width;
        slideX_1 = gi.width;
        slideX_2 = gi.width;
        slideX_3 = gi.width;
        slideX_4 = gi.width;
        slideX_5 = 0;
        // isShow stays true after the slide-out finishes, so DrawGUI keeps drawing the buttons at
        // their off-screen positions until UnloadResources.
        isShow = true;
        activeBt = ACTIVE_NONE;
        effectBt = ACTIVE_NONE;
        effectStartTime = 0;
    }
    
    public virtual void  HideShopSideMoveMenu()
    {
        // Resets the shared timer for the slide-out, but DrawGUI only reaches the slide-out branch
        // once flags 0, 2 and 4 are all clear.
        startTime_0 = Time.time;
        isSlide_5 = true;
    }
    
    public virtual void  OnFadeOutComplete( string fn)
    {
    }
    
    public virtual void  UpdateSub()
    {
        // Taps are ignored while character is still sliding in, while isKeyBlock is set, or while
        // game_info reports input unavailable. Later slide stages do not block input.
        if (!isShow || isSlide_0 || isKeyBlock || !gi.isInputAvail)
        {
            return;
        }
        
        Vector3 touch = (Vector3) gi.GetMousePos();
        // The hit tests run in order from character to special, so where rectangles overlap the
        // earlier button wins. Every hit records the button, starts its flash timer and plays the
        // same click sound.
        if (Input.GetMouseButtonDown(0))
        {
            if (rcCharacter.Contains(touch))
            {
                activeBt = ACTIVE_CHARACTER;
                effectBt = ACTIVE_CHARACTER;
                effectStartTime = Time.time;
                sfx.Play(play_sound.SFX_BUTTON_03);
            }
            else
            {
                if (rcCostume.Contains(touch))
                {
                    activeBt = ACTIVE_COSTUME;
                    effectBt = ACTIVE_COSTUME;
                    effectStartTime = Time.time;
                    sfx.Play(play_sound.SFX_BUTTON_03);
                }
                else
                {
                    if (rcItem.Contains(touch))
                    {
                        activeBt = ACTIVE_ITEM;
                        effectBt = ACTIVE_ITEM;
                        effectStartTime = Time.time;
                        sfx.Play(play_sound.SFX_BUTTON_03);
                    }
                    else
                    {
                        if (rcStadium.Contains(touch))
                        {
                            activeBt = ACTIVE_STADIUM;
                            effectBt = ACTIVE_STADIUM;
                            effectStartTime = Time.time;
                            sfx.Play(play_sound.SFX_BUTTON_03);
                        }
                        else
                        {
                            if (rcSpecial.Contains(touch))
                            {
                                activeBt = ACTIVE_SPECIAL;
                                effectBt = ACTIVE_SPECIAL;
                                effectStartTime = Time.time;
                                sfx.Play(play_sound.SFX_BUTTON_03);
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // Releasing clears only activeBt. effectBt is left set, so a started flash still
            // completes and still switches the shop state.
            if (Input.GetMouseButtonUp(0))
            {
                activeBt = ACTIVE_NONE;
            }
        }
    }
    
    /// <summary>
    /// ad is a horizontal offset added to the drawn button positions only. The flash is drawn at
    /// the resting rectangles without it.
    /// </summary>
    public virtual void  DrawGUI( float ad)
    {
        if (!isShow)
        {
            return;
        }
        
        if (isSlide_0)
        {
            // Mathf.Lerp clamps t to 0..1, so with the factor 3 each slide-in stage lands on its
            // target after about a third of a second.
            slideX_0 = (int) Mathf.Lerp(gi.width, rcCharacter.x, (Time.time - startTime_0) * 3);
            // Starts the costume/stadium chain once character is halfway in. For example, with
            // width 1000 and rcCharacter.x 400 the threshold is 700.
            if (slideX_0 < gi.width - (gi.width - rcCharacter.x) / 2 && !isSlide_1)
            {
                isSlide_1 = true;
                startTime_1 = Time.time;
            }
            // A stage ends only when the int-truncated position equals parseInt of the target, and
            // it then hands its timer to the next stage in its chain.
            if (slideX_0 == UnityBuiltins.parseInt(rcCharacter.x))
            {
                isSlide_0 = false;
                isSlide_2 = true;
                startTime_0 = Time.time;
            }
        }
        else if (isSlide_2)
        {
            slideX_2 = (int) Mathf.Lerp(gi.width, rcItem.x, (Time.time - startTime_0) * 3);
            if (slideX_2 == UnityBuiltins.parseInt(rcItem.x))
            {
                isSlide_2 = false;
                isSlide_4 = true;
                startTime_0 = Time.time;
            }
        }
        else if (isSlide_4)
        {
            slideX_4 = (int) Mathf.Lerp(gi.width, rcSpecial.x, (Time.time - startTime_0) * 3);
            if (slideX_4 == UnityBuiltins.parseInt(rcSpecial.x))
            {
                isSlide_4 = false;
            }
        }
        else if (isSlide_5)
        {
            // The offset grows from 0 to gi.width over one second and is subtracted again every
            // frame, so the buttons speed up as they leave.
            slideX_5 = (int) Mathf.Lerp(0, gi.width, (Time.time - startTime_0) * 1);
            slideX_0 -= slideX_5;
            // Each button starts moving only after the previous one has passed the left edge (x <
            // 0), which gives a cascading exit.
            if (slideX_0 < 0)
            {
                slideX_1 -= slideX_5;
            }
            if (slideX_1 < 0)
            {
                slideX_2 -= slideX_5;
            }
            if (slideX_2 < 0)
            {
                slideX_3 -= slideX_5;
            }
            if (slideX_3 < 0)
            {
                slideX_4 -= slideX_5;
            }
            // The slide-out stops only after the offset has reached the full width and special is
            // off-screen.
            if (slideX_5 == UnityBuiltins.parseInt(gi.width) && slideX_4 < 0)
            {
                isSlide_5 = false;
            }
        }
        else
        {
            // Reached when no first-chain or slide-out stage is active; it just keeps those flags
            // cleared.
            isSlide_0 = false;
            isSlide_2 = false;
            isSlide_4 = false;
        }
        
        // The second chain runs independently of the if/else chain above, so costume and stadium
        // can move during the other stages.
        if (isSlide_1)
        {
            slideX_1 = (int) Mathf.Lerp(gi.width, rcCostume.x, (Time.time - startTime_1) * 3);
            if (slideX_1 == UnityBuiltins.parseInt(rcCostume.x))
            {
                isSlide_1 = false;
                isSlide_3 = true;
                startTime_1 = Time.time;
            }
        }
        else
        {
            if (isSlide_3)
            {
                slideX_3 = (int) Mathf.Lerp(gi.width, rcStadium.x, (Time.time - startTime_1) * 3);
                if (slideX_3 == UnityBuiltins.parseInt(rcStadium.x))
                {
                    isSlide_3 = false;
                }
            }
            else
            {
                isSlide_1 = false;
                isSlide_3 = false;
            }
        }
        
        // Each button is drawn at its slide position plus ad, with its resting y and size, always
        // using the texture in slot 0.
        float x = slideX_0;
        int pressedCharacter = ((activeBt != ACTIVE_CHARACTER) ? 0 : 1);
        
        GUI.DrawTexture(new Rect(ad + x, rcCharacter.y, rcCharacter.width, rcCharacter.height), btCharacter[0]);
        
        x = slideX_1;
        int pressedCostume = ((activeBt != ACTIVE_COSTUME) ? 0 : 1);
        
        GUI.DrawTexture(new Rect(ad + x, rcCostume.y, rcCostume.width, rcCostume.height), btCostume[0]);
        
        x = slideX_2;
        int pressedItem = ((activeBt != ACTIVE_ITEM) ? 0 : 1);
        
        GUI.DrawTexture(new Rect(ad + x, rcItem.y, rcItem.width, rcItem.height), btItem[0]);
        
        x = slideX_3;
        int pressedStadium = ((activeBt != ACTIVE_STADIUM) ? 0 : 1);
        
        GUI.DrawTexture(new Rect(ad + x, rcStadium.y, rcStadium.width, rcStadium.height), btStadium[0]);
        
        x = slideX_4;
        int pressedSpecial = ((activeBt != ACTIVE_SPECIAL) ? 0 : 1);
        
        GUI.DrawTexture(new Rect(ad + x, rcSpecial.y, rcSpecial.width, rcSpecial.height), btSpecial[0]);
        
        Color color;
        
        // Only one flash runs at a time, selected by effectBt.
        if (effectBt == ACTIVE_CHARACTER)
        {
            // Over 1/8 second the flash grows from 1x to 2x and fades from opaque to clear.
            float scale = Mathf.Lerp(1, 2, (Time.time - effectStartTime) * 8);
            float alpha = Mathf.Lerp(1, 0, (Time.time - effectStartTime) * 8);
            
            color = GUI.color;
            color.a = alpha;
            GUI.color = color;
            
            // Centers the grown flash on the button. For example, with width 100 at scale 1.5 the
            // rectangle is 150 wide and starts 25 pixels further left.
            GUI.DrawTexture(new Rect(rcCharacter.x - (rcCharacter.width * scale - rcCharacter.width) / 2, rcCharacter.y - (rcCharacter.height * scale - rcCharacter.height) / 2, rcCharacter.width * scale, rcCharacter.height * scale), effImg);
            
            // Alpha is reset to 1 so that later GUI drawing is not faded.
            color = GUI.color;
            color.a = 1;
            GUI.color = color;
            
            // Exactly 2.0 is reached because Lerp clamps. The flash then clears the selection,
            // records the chosen shop screen in shop_controller's static state and messages the
            // controller component by method name.
            if (scale == 2.0f)
            {
                effectStartTime = -1;
                activeBt = ACTIVE_NONE;
                effectBt = ACTIVE_NONE;
                shop_controller.ACTIVE_STATE = shop_controller.ACTIVE_SHOP_CHARACTER;
                con.SendMessage("OnShopIsSlideOut_main");
            }
        }
        else
        {
            if (effectBt == ACTIVE_COSTUME)
            {
                // Costume flash, using the same timing, centering and hand-off as the character
                // flash.
                float scale = Mathf.Lerp(1, 2, (Time.time - effectStartTime) * 8);
                float alpha = Mathf.Lerp(1, 0, (Time.time - effectStartTime) * 8);
                
                color = GUI.color;
                color.a = alpha;
                GUI.color = color;
                
                GUI.DrawTexture(new Rect(rcCostume.x - (rcCostume.width * scale - rcCostume.width) / 2, rcCostume.y - (rcCostume.height * scale - rcCostume.height) / 2, rcCostume.width * scale, rcCostume.height * scale), effImg);
                
                color = GUI.color;
                color.a = 1;
                GUI.color = color;
                
                if (scale == 2.0f)
                {
                    effectStartTime = -1;
                    activeBt = ACTIVE_NONE;
                    effectBt = ACTIVE_NONE;
                    shop_controller.ACTIVE_STATE = shop_controller.ACTIVE_SHOP_COSTUME;
                    con.SendMessage("OnShopIsSlideOut_main");
                }
            }
            else
            {
                if (effectBt == ACTIVE_ITEM)
                {
                    // Item flash, identical in timing to the others and ending in the item shop
                    // state.
                    float scale = Mathf.Lerp(1, 2, (Time.time - effectStartTime) * 8);
                    float alpha = Mathf.Lerp(1, 0, (Time.time - effectStartTime) * 8);
                    
                    color = GUI.color;
                    color.a = alpha;
                    GUI.color = color;
                    
                    GUI.DrawTexture(new Rect(rcItem.x - (rcItem.width * scale - rcItem.width) / 2, rcItem.y - (rcItem.height * scale - rcItem.height) / 2, rcItem.width * scale, rcItem.height * scale), effImg);
                    
                    color = GUI.color;
                    color.a = 1;
                    GUI.color = color;
                    
                    if (scale == 2.0f)
                    {
                        effectStartTime = -1;
                        activeBt = ACTIVE_NONE;
                        effectBt = ACTIVE_NONE;
                        shop_controller.ACTIVE_STATE = shop_controller.ACTIVE_SHOP_ITEM;
                        con.SendMessage("OnShopIsSlideOut_main");
                    }
                }
                else
                {
                    if (effectBt == ACTIVE_STADIUM)
                    {
                        // Stadium flash, with the same sequence ending in the stadium shop state.
                        float scale = Mathf.Lerp(1, 2, (Time.time - effectStartTime) * 8);
                        float alpha = Mathf.Lerp(1, 0, (Time.time - effectStartTime) * 8);
                        
                        color = GUI.color;
                        color.a = alpha;
                        GUI.color = color;
                        
                        GUI.DrawTexture(new Rect(rcStadium.x - (rcStadium.width * scale - rcStadium.width) / 2, rcStadium.y - (rcStadium.height * scale - rcStadium.height) / 2, rcStadium.width * scale, rcStadium.height * scale), effImg);
                        
                        color = GUI.color;
                        color.a = 1;
                        GUI.color = color;
                        
                        if (scale == 2.0f)
                        {
                            effectStartTime = -1;
                            activeBt = ACTIVE_NONE;
                            effectBt = ACTIVE_NONE;
                            shop_controller.ACTIVE_STATE = shop_controller.ACTIVE_SHOP_STADIUM;
                            con.SendMessage("OnShopIsSlideOut_main");
                        }
                    }
                    else
                    {
                        if (effectBt == ACTIVE_SPECIAL)
                        {
                            // Special flash, with the same sequence ending in the special-pitch
                            // shop state.
                            float scale = Mathf.Lerp(1, 2, (Time.time - effectStartTime) * 8);
                            float alpha = Mathf.Lerp(1, 0, (Time.time - effectStartTime) * 8);
                            
                            color = GUI.color;
                            color.a = alpha;
                            GUI.color = color;
                            
                            GUI.DrawTexture(new Rect(rcSpecial.x - (rcSpecial.width * scale - rcSpecial.width) / 2, rcSpecial.y - (rcSpecial.height * scale - rcSpecial.height) / 2, rcSpecial.width * scale, rcSpecial.height * scale), effImg);
                            
                            color = GUI.color;
                            color.a = 1;
                            GUI.color = color;
                            
                            if (scale == 2.0f)
                            {
                                effectStartTime = -1;
                                activeBt = ACTIVE_NONE;
                                effectBt = ACTIVE_NONE;
                                shop_controller.ACTIVE_STATE = shop_controller.ACTIVE_SHOP_SPECIALPITCH;
                                con.SendMessage("OnShopIsSlideOut_main");
                            }
                        }
                    }
                }
            }
        }
    }
    
    public void  Main()
    {
    }
}
