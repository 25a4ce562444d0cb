/*
 * Builds and loads the game's character data on the game_info component. A coroutine fills a flat
 * honor icon array from an asset bundle, indexed by honor id times three plus grade. Switch tables
 * map item codes to pitch names, stage names and per-character asset names. Hard-coded setup
 * builds five origin characters, each with stats, descriptions and six pitches, then copies them
 * into slots; SetupUserInfo creates a random user and calls that setup. LoadSlots and LoadChar
 * then instantiate each valid slot's model from the ol cache or from an asset bundle via abm,
 * parking it at y -50000, the same height HideCurCharObj and HideOppCharObj use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UnityScript.Lang;

public partial class game_info : MonoBehaviour
{
    /// <summary>
    /// Coroutine with no timeout: it keeps retrying the honor bundle until abm returns it. Only
    /// after that does it allocate and fill honorIcons, and it sets isHonorLoaded as the very last
    /// step. Callers that wait on that flag therefore never see a half-filled array.
    /// </summary>
    public virtual IEnumerator LoadHonorIcons(){
        string path = GetAssetBundlePath() + "honor.ab" ;
        AssetBundle honorAB = null ;
        Debug.Log("LoadHonorIcons path=" + path) ;
        // Each pass starts abm.LoadAsset and waits for it, then asks abm for the bundle. On a
        // falsy result it waits one second and tries again, so a bundle that never loads keeps
        // this coroutine running forever with isHonorLoaded false.
        while(true){
            yield return abm.StartCoroutine_Auto(abm.LoadAsset(path));
            honorAB = abm.GetAssetObj(path);
            if(honorAB){
                break;
            }
            yield return new WaitForSeconds(1) ;
        }
        // Three grades per honor, stored at id*3 + (grade-1). For example, an honor id of 2 would
        // put its grade 3 icon at 2*3+2 = 8. The array holds HONOR_MAX*3 entries, so each HONOR_
        // constant used below must be under HONOR_MAX, and entries for ids not listed here stay
        // null.
        honorIcons = new Texture2D[HONOR_MAX * 3];
        honorIcons[HONOR_UNBEATEN *3 + 0] = (Texture2D) honorAB.Load("Icon_Honor_Unbeaten_01",typeof(Texture2D));
        honorIcons[HONOR_UNBEATEN *3 + 1] = (Texture2D) honorAB.Load("Icon_Honor_Unbeaten_02",typeof(Texture2D));
        honorIcons[HONOR_UNBEATEN *3 + 2] = (Texture2D) honorAB.Load("Icon_Honor_Unbeaten_03",typeof(Texture2D));
        honorIcons[HONOR_MR_PERFECT *3 + 0] = (Texture2D) honorAB.Load("Icon_Honor_MrPerfect_01",typeof(Texture2D));
        honorIcons[HONOR_MR_PERFECT *3 + 1] = (Texture2D) honorAB.Load("Icon_Honor_MrPerfect_02",typeof(Texture2D));
        honorIcons[HONOR_MR_PERFECT *3 + 2] = (Texture2D) honorAB.Load("Icon_Honor_MrPerfect_03",typeof(Texture2D));
        honorIcons[HONOR_DRUM *3 + 0] = (Texture2D) honorAB.Load("Icon_Honor_Drum_01",typeof(Texture2D));
        honorIcons[HONOR_DRUM *3 + 1] = (Texture2D) honorAB.Load("Icon_Honor_Drum_02",typeof(Texture2D));
        honorIcons[HONOR_DRUM *3 + 2] = (Texture2D) honorAB.Load("Icon_Honor_Drum_03",typeof(Texture2D));
        honorIcons[HONOR_KILLER *3 + 0] = (Texture2D) honorAB.Load("Icon_Honor_Kill_01",typeof(Texture2D));
        honorIcons[HONOR_KILLER *3 + 1] = (Texture2D) honorAB.Load("Icon_Honor_Kill_02",typeof(Texture2D));
        honorIcons[HONOR_KILLER *3 + 2] = (Texture2D) honorAB.Load("Icon_Honor_Kill_03",typeof(Texture2D));
        honorIcons[HONOR_DAVID_GOLIATH *3 + 0] = (Texture2D) honorAB.Load("Icon_Honor_DavidGoalath_01",typeof(Texture2D));
        honorIcons[HONOR_DAVID_GOLIATH *3 + 1] = (Texture2D) honorAB.Load("Icon_Honor_DavidGoalath_02",typeof(Texture2D));
        honorIcons[HONOR_DAVID_GOLIATH *3 + 2] = (Texture2D) honorAB.Load("Icon_Honor_DavidGoalath_03",typeof(Texture2D));
        honorIcons[HONOR_ARMED *3 + 0] = (Texture2D) honorAB.Load("Icon_Honor_Armed_01",typeof(Texture2D));
        honorIcons[HONOR_ARMED *3 + 1] = (Texture2D) honorAB.Load("Icon_Honor_Armed_02",typeof(Texture2D));
        honorIcons[HONOR_ARMED *3 + 2] = (Texture2D) honorAB.Load("Icon_Honor_Armed_03",typeof(Texture2D));
        honorIcons[HONOR_DIA *3 + 0] = (Texture2D) honorAB.Load("Icon_Honor_dia_01",typeof(Texture2D));
        honorIcons[HONOR_DIA *3 + 1] = (Texture2D) honorAB.Load("Icon_Honor_dia_02",typeof(Texture2D));
        honorIcons[HONOR_DIA *3 + 2] = (Texture2D) honorAB.Load("Icon_Honor_dia_03",typeof(Texture2D));
        // Set only after all assignments above, so a true flag means honorIcons is fully built.
        isHonorLoaded = true ;
    }

    /// <summary>
    /// Takes width and height from entry 0 and multiplies both by GetScale, so every honor icon is
    /// treated as that size. It needs LoadHonorIcons to have finished, because honorIcons is only
    /// assigned there.
    /// </summary>
    public virtual Vector2 GetHonorSize(){
        return new Vector2(honorIcons[0].width * GetScale(),honorIcons[0].height * GetScale()) ;
    }

    /// <summary>
    /// grade is 1-based (1 to 3), hence the -1. For example, id 4 with grade 2 reads index 4*3+1 =
    /// 13. A grade of 0 or above 3 reads a neighbouring honor's slot or goes past the array end.
    /// </summary>
    public virtual Texture2D GetHonorIcon(int id,int grade){
        return honorIcons[id * 3 + (grade-1)];
    }

    /// <summary>
    /// Codes 301 to 309 name the basic pitches and 401 to 407 their "II" variants; these are the
    /// same names DUMMY_SetPitching switches on. Any other code returns an empty string, not null.
    /// DUMMY_SetMagicBall gives the codes 401 to 408 to magic balls instead, so the meaning of a
    /// code depends on which table the caller uses.
    /// </summary>
    public virtual string ConvItemCodeToPitchName(ushort itemCode){
        switch(itemCode){
        case 301:
            return "Change Up" ;
        case 302:
            return "Curve" ;
        case 303:
            return "Four Seam" ;
        case 304:
            return "Two Seam" ;
        case 305:
            return "Fork" ;
        case 306:
            return "Knuckle" ;
        case 307:
            return "Screw" ;
        case 308:
            return "Sinker" ;
        case 309:
            return "Slider" ;
        case 401:
            return "Slider II" ;
        case 402:
            return "Curve II" ;
        case 403:
            return "Sinker II" ;
        case 404:
            return "Two Seam II" ;
        case 405:
            return "Fork II" ;
        case 406:
            return "Knuckle II" ;
        case 407:
            return "Screw II" ;
        default:
            break ;
        }
        return string.Empty ;
    }
    /// <summary>
    /// Replaces ci.pitchings with six new entries whose lv values are 0, 5, 15, 30, 40 and 50 for
    /// indexes 0 to 5. The name switch then assigns a pitch to each index. A charName not listed
    /// leaves all six with only lv set.
    /// </summary>
    public virtual void DUMMY_SetupPitchings(CharInfo ci){
        ci.pitchings = new Pitching[6];
        for(int i =0; i < ci.pitchings.Length;++i){
            ci.pitchings[i] = new Pitching();
            switch(i){
            case 0:
                ci.pitchings[i].lv = 0 ;
                break ;
            case 1:
                ci.pitchings[i].lv = 5 ;
                break ;
            case 2:
                ci.pitchings[i].lv = 15 ;
                break ;
            case 3:
                ci.pitchings[i].lv = 30;
                break ;
            case 4:
                ci.pitchings[i].lv = 40 ;
                break ;
            case 5:
                ci.pitchings[i].lv = 50 ;
                break ;
            }
        }
        // Willis and Yang receive identical pitch lists; each other character has its own order.
        switch(ci.charName){
        case "Anderson":
            DUMMY_SetPitching(ci.pitchings[0],"Four Seam");
            DUMMY_SetPitching(ci.pitchings[1],"Sinker");
            DUMMY_SetPitching(ci.pitchings[2],"Change Up");
            DUMMY_SetPitching(ci.pitchings[3],"Knuckle");
            DUMMY_SetPitching(ci.pitchings[4],"Sinker II");
            DUMMY_SetPitching(ci.pitchings[5],"Knuckle II");
            break ;
        case "Johnson":
            DUMMY_SetPitching(ci.pitchings[0],"Two Seam");
            DUMMY_SetPitching(ci.pitchings[1],"Sinker");
            DUMMY_SetPitching(ci.pitchings[2],"Change Up");
            DUMMY_SetPitching(ci.pitchings[3],"Fork");
            DUMMY_SetPitching(ci.pitchings[4],"Two Seam II");
            DUMMY_SetPitching(ci.pitchings[5],"Fork II");
            break ;
        case "Alvarez":
            DUMMY_SetPitching(ci.pitchings[0],"Two Seam");
            DUMMY_SetPitching(ci.pitchings[1],"Curve");
            DUMMY_SetPitching(ci.pitchings[2],"Knuckle");
            DUMMY_SetPitching(ci.pitchings[3],"Screw");
            DUMMY_SetPitching(ci.pitchings[4],"Knuckle II");
            DUMMY_SetPitching(ci.pitchings[5],"Two Seam II");
            break ;
        case "Willis":
            DUMMY_SetPitching(ci.pitchings[0],"Four Seam");
            DUMMY_SetPitching(ci.pitchings[1],"Change Up");
            DUMMY_SetPitching(ci.pitchings[2],"Fork");
            DUMMY_SetPitching(ci.pitchings[3],"Sinker");
            DUMMY_SetPitching(ci.pitchings[4],"Fork II");
            DUMMY_SetPitching(ci.pitchings[5],"Sinker II");
            break ;
        case "Yang":
            DUMMY_SetPitching(ci.pitchings[0],"Four Seam");
            DUMMY_SetPitching(ci.pitchings[1],"Change Up");
            DUMMY_SetPitching(ci.pitchings[2],"Fork");
            DUMMY_SetPitching(ci.pitchings[3],"Sinker");
            DUMMY_SetPitching(ci.pitchings[4],"Fork II");
            DUMMY_SetPitching(ci.pitchings[5],"Sinker II");
            break ;
        }
    }
    /// <summary>
    /// Sets pi.name before the switch, so the given name is kept even when it matches no case. The
    /// itemCode values are the same ones ConvItemCodeToPitchName turns back into these names, so
    /// name to code to name round-trips for the sixteen listed pitches.
    /// </summary>
    public virtual void DUMMY_SetPitching(Pitching pi,string n){
        pi.name = n ;
        switch(n){
        case "Change Up":
            pi.itemCode = 301 ;
            pi.idx = PITCH_CHANGE_UP ;
            pi.speed = 1.45f ;
            pi.speedRandom = 0.08f ;
            break ;
        case "Curve":
            pi.itemCode = 302 ;
            pi.idx = PITCH_CURVE ;
            pi.speed = 1.3f ;
            pi.speedRandom = 0.08f ;
            break ;
        case "Four Seam":
            pi.itemCode = 303 ;
            pi.idx = PITCH_FOUR_SEAM ;
            pi.speed = 1.2f ;
            pi.speedRandom = 0.08f ;
            break ;
        case "Two Seam":
            pi.itemCode = 304 ;
            pi.idx = PITCH_TWO_SEAM ;
            pi.speed = 1.25f ;
            pi.speedRandom = 0.08f ;
            break ;
        case "Fork":
            pi.itemCode = 305 ;
            pi.idx = PITCH_FORK ;
            pi.speed = 1.45f ;
            pi.speedRandom = 0.05f ;
            break ;
        case "Knuckle":
            pi.itemCode = 306 ;
            pi.idx = PITCH_KNUCKLE ;
            pi.speed = 1.65f ;
            pi.speedRandom = 0.08f ;
            break ;
        case "Screw":
            pi.itemCode = 307 ;
            pi.idx = PITCH_SCREW ;
            pi.speed = 1.55f ;
            pi.speedRandom = 0.05f ;
            break ;
        case "Sinker":
            pi.itemCode = 308 ;
            pi.idx = PITCH_SINKER ;
            pi.speed = 1.55f ;
            pi.speedRandom = 0.05f ;
            break ;
        case "Slider":
            pi.itemCode = 309 ;
            pi.idx = PITCH_SLIDER ;
            pi.speed = 1.35f ;
            pi.speedRandom = 0.08f ;
            break ;
        case "Slider II":
            pi.itemCode = 401 ;
            pi.idx = PITCH_SLIDER_II ;
            pi.speed = 1.25f ;
            pi.speedRandom = 0.18f ;
            break ;
        case "Curve II":
            pi.itemCode = 402 ;
            pi.idx = PITCH_CURVE_II ;
            pi.speed = 1.18f;
            pi.speedRandom = 0.2f ;
            break ;
        case "Sinker II":
            pi.itemCode = 403 ;
            pi.idx = PITCH_SINKER_II ;
            pi.speed = 1.4f ;
            pi.speedRandom = 0.2f ;
            break ;
        case "Two Seam II":
            pi.itemCode = 404 ;
            pi.idx = PITCH_TWO_SEAM_II ;
            pi.speed = 1.13f ;
            pi.speedRandom = 0.2f ;
            break ;
        case "Fork II":
            pi.itemCode = 405 ;
            pi.idx = PITCH_FORK_II ;
            pi.speed = 1.30f ;
            pi.speedRandom = 0.2f ;
            break ;
        case "Knuckle II":
            pi.itemCode = 406 ;
            pi.idx = PITCH_KNUCKLE_II ;
            pi.speed = 1.53f ;
            pi.speedRandom = 0.2f ;
            break ;
        case "Screw II":
            pi.itemCode = 407 ;
            pi.idx = PITCH_SCREW_II ;
            pi.speed = 1.4f ;
            pi.speedRandom = 0.2f ;
            break ;
        // Unknown names, including empty and magic-ball names, get Four Seam data (code 303), but
        // pi.name still holds the unknown name from above.
        default:
            pi.itemCode = 303 ;
            pi.idx = PITCH_FOUR_SEAM ;
            pi.speed = 1.2f ;
            pi.speedRandom = 0.08f ;
            break ;
        }
    }
    /// <summary>
    /// Names of the magic balls the stories ask for: those DUMMY_SetMagicBall sets up, and "Rising" (story 2-7).
    /// </summary>
    public List<string> originBalls = new List<string>{ "VV Fast", "Hurricane", "Snake", "Ghost", "Golden Hawk", "Wild & Fast", "Tornado", "Skipping Stone", "Rising" };
    /// <summary>
    /// The origin ball of that name, or null when originBalls has none.
    /// </summary>
    public virtual string GetPitchingInfo(string n){
        return originBalls.Contains(n) ? n : null ;
    }
    /// <summary>
    /// Each case sets the ball's position in originBalls as idx (0 to 7) and 401 plus that position
    /// as itemCode. Only Ghost sets cutSceneName, and only Wild &amp; Fast sets a non-zero nwh.
    /// "Rising" and any other name match no case, so only pi.name changes and the remaining fields
    /// keep the values the new Pitching had.
    /// </summary>
    public virtual void DUMMY_SetMagicBall(Pitching pi,string n){
        pi.name = n ;
        switch(n){
        case "VV Fast":
            pi.itemCode = 401 ;
            pi.idx = 0 ;
            pi.speed = 0.5f ;
            pi.speedRandom = 0.05f ;
            pi.degree = 3 ;
            pi.wh = new Vector2(15,15) ;
            pi.nwh = new Vector2(0,0) ;
            pi.particleName = "magicball_vvf" ;
            pi.preludeSceneName = "PreludeMagicBallA" ;
            break ;
        case "Hurricane":
            pi.itemCode = 402 ;
            pi.idx = 1 ;
            pi.speed = 1.2f ;
            pi.speedRandom = 0.1f ;
            pi.degree = 3 ;
            pi.wh = new Vector2(35,35) ;
            pi.nwh = new Vector2(0,0) ;
            pi.particleName = "magicball_hurricane" ;
            pi.preludeSceneName = "PreludeMagicBallA" ;
            break ;
        case "Snake":
            pi.itemCode = 403 ;
            pi.idx = 2 ;
            pi.speed = 1.4f ;
            pi.speedRandom = 0.2f ;
            pi.degree = 5 ;
            pi.wh = new Vector2(25,25) ;
            pi.nwh = new Vector2(0,0) ;
            pi.particleName = "magicball_snake" ;
            pi.preludeSceneName = "PreludeMagicBallB" ;
            break ;
        case "Ghost":
            pi.itemCode = 404 ;
            pi.idx = 3 ;
            pi.speed = 0.9f ;
            pi.speedRandom = 0.5f ;
            pi.degree = 3 ;
            pi.wh = new Vector2(20,20) ;
            pi.nwh = new Vector2(0,0) ;
            pi.particleName = "magicball_ghost" ;
            pi.cutSceneName = "MagicBallGhost" ;
            pi.preludeSceneName = "PreludeMagicBallB" ;
            break ;
        case "Golden Hawk":
            pi.itemCode = 405 ;
            pi.idx = 4 ;
            pi.speed = 2.0f ;
            pi.speedRandom = 0.2f ;
            pi.degree = 3 ;
            pi.wh = new Vector2(10,10) ;
            pi.nwh = new Vector2(0,0) ;
            pi.particleName = "magicball_hawk" ;
            pi.preludeSceneName = "PreludeMagicBallA" ;
            break ;
        case "Wild & Fast":
            pi.itemCode = 406 ;
            pi.idx = 5 ;
            pi.speed = 0.5f ;
            pi.speedRandom = 0.05f ;
            pi.degree = 3 ;
            pi.wh = new Vector2(15,15) ;
            pi.nwh = new Vector2(15,15) ;
            pi.particleName = "magicball_hurricane" ;
            pi.preludeSceneName = "PreludeMagicBallB" ;
            break ;
        case "Tornado":
            pi.itemCode = 407 ;
            pi.idx = 6 ;
            pi.speed = 0.9f ;
            pi.speedRandom = 0.1f ;
            pi.degree = 3 ;
            pi.wh = new Vector2(35,35) ;
            pi.nwh = new Vector2(0,0) ;
            pi.particleName = "magicball_hawk" ;
            pi.preludeSceneName = "PreludeMagicBallB" ;
            break ;
        case "Skipping Stone":
            pi.itemCode = 408 ;
            pi.idx = 7 ;
            pi.speed = 1.4f ;
            pi.speedRandom = 0.2f ;
            pi.degree = 5 ;
            pi.wh = new Vector2(35,35) ;
            pi.nwh = new Vector2(0,0) ;
            pi.particleName = "magicball_snake" ;
            pi.preludeSceneName = "PreludeMagicBallA" ;
            break ;
        }
    }
    /// <summary>
    /// Clears magicBalls first, so a character with an empty magic list ends with null rather than
    /// a stale array. ci.magic is read by index and cast to InvenItemInfo, so every element must be
    /// one.
    /// </summary>
    public virtual void SetupMagicBall(CharInfo ci){
        ci.magicBalls = null ;
        if(ci.magic.length < 1){
            return ;
        }
        ci.magicBalls = new Pitching[ci.magic.length];
        for(int i =0;i < ci.magic.length;++i){
            ci.magicBalls[i] = new Pitching() ;
            InvenItemInfo iii = (InvenItemInfo)ci.magic[i];
            // Item codes 401 to 408 are the balls DUMMY_SetMagicBall sets up, in originBalls' order;
            // any other code gives an empty name, which sets up nothing but the name.
            int ball = iii.itemCode - 401 ;
            // For example, item code 405 gives ball 4, which is "Golden Hawk" in originBalls; code
            // 409 gives 8 and falls to the empty name.
            DUMMY_SetMagicBall(ci.magicBalls[i],(ball >= 0 && ball < 8) ? originBalls[ball] : string.Empty) ;
        }
    }

    /// <summary>
    /// Linear scan of curUser.missions, where every element must cast to MissionInfo. Both code and
    /// grade must match one entry, so having done grade 2 of a mission does not make grade 1 count
    /// as done. An empty list gives false.
    /// </summary>
    public virtual bool IsDoneMission(byte missionCode,byte grade){
        MissionInfo mi ;
        foreach(object o in curUser.missions ){
            mi = (MissionInfo)o ;
            if(mi.missionCode == missionCode && mi.grade == grade){
                return true;
            }
        }
        return false ;
    }
    /// <summary>
    /// Codes 1 to 5 map to the same number; every other code gives 0.
    /// </summary>
    public virtual ushort CTCode2GoodsCode(byte CTCode){
        switch(CTCode){
        case 1:
            return 1 ;
        case 2:
            return 2 ;
        case 3:
            return 3 ;
        case 4:
            return 4 ;
        case 5:
            return 5 ;
        default:
            break ;
        }
        return 0;
    }
    /// <summary>
    /// A slot counts as occupied only when its CharInfo exists and has a non-empty charName; null
    /// or empty-named slots are skipped by LoadSlots and ReleaseSlots.
    /// </summary>
    public virtual bool IsValidSlot(CharInfo ci ){
        if(ci != null && !string.IsNullOrEmpty(ci.charName) && ci.charName.Length >0){
            return true;
        }
        return false ;
    }
    /// <summary>
    /// Comparing with result, which is true, is the same as testing IsValidSlot directly. The loop
    /// returns true at the first occupied slot and false when no slot is occupied or slots is
    /// empty.
    /// </summary>
    public virtual bool IsExistCharOnSlots(){
        bool result = true;
        for(int i =0;i < slots.Length;++i)
            if(IsValidSlot(slots[i]) == result )
                return true;
        return false ;
    }
    /// <summary>
    /// Adds the selected slot's own contact to the user's bonus; for example, 30 + 5 = 35.
    /// selectedSlot must index a non-null slot, and the same holds for the power and HP sums below.
    /// </summary>
    public virtual int GetCurContactSum(){
        return slots[selectedSlot].GetContact() + curUser.GetPlusCon() ;
    }

    public virtual int GetCurPowerSum(){
        return slots[selectedSlot].GetPower() + curUser.GetPlusPow() ;
    }

    public virtual int GetCurHPSum() {
        return slots[selectedSlot].GetHP() + curUser.GetPlusHP() ;
    }

    /// <summary>
    /// Only 204 and 205 give stage_d; every other code, listed or not, gives stage_a.
    /// </summary>
    public virtual string ItemCode2StageName(ushort itemCode ){
        switch(itemCode){
        case 201:
            return "stage_a" ;
        case 202:
            return "stage_a" ;
        case 203:
            return "stage_a" ;
        case 204:
            return "stage_d" ;
        case 205:
            return "stage_d" ;
        case 206:
            return "stage_a" ;
        case 207:
            return "stage_a" ;
        default:
            break ;
        }
        return "stage_a" ;
    }
    /// <summary>
    /// Not an exact inverse of ItemCode2StageName: stage_a gives 201, stage_d gives 204, and any
    /// other name gives 202. For example, 203 becomes stage_a and then 201.
    /// </summary>
    public virtual ushort StageName2ItemCode(string n ){
        switch(n){
        case "stage_a":
            return 201 ;
        case "stage_d":
            return 204 ;
        default:
            break ;
        }
        return 202 ;
    }

    /// <summary>
    /// Builds five characters at lv 1 in the order Anderson, Johnson, Alvarez, Yang, Willis. index
    /// advances after each one, so originCharIdx and slotIdx run 0 to 4 in that order. This matches
    /// the e1 to e5 names in GetCharFileName.
    /// </summary>
    public virtual void DUMMY_SetupOriginChars(){
        originChars = new CharInfo[5];
        for(int i =0; i< originChars.Length;++i){
            originChars[i] = new CharInfo();
            originChars[i].lv = 1;
        }
        int index = 0 ;
        originChars[index].charName = "Anderson" ;
        // Korean and English are picked by language; any other lang falls through to the Japanese
        // text, and the same holds for the descriptions below.
        originChars[index].desc = (lang==LANG_KR)? "메이저리그 MVP 출신. 듀얼볼 정복을 야심만만하게 공표한 천재이자 괴짜 스포츠맨." : ((lang==LANG_EN)? "Anderson is a former MVP of the big leagues, and an eccentric athlete. He is a self-proclaimed master of the longball, and some have called him a prodigy." : "メジャーリーグMVP獲得。野心満々でデュアルボール征服を公表した天才であり、少々変わり者のスポーツマン。");
        originChars[index].originCharIdx = (byte)index;
        originChars[index].slotIdx = (byte)index;
        originChars[index].SetHP(20);
        originChars[index].SetPower(20);
        originChars[index].SetContact(20);
        originChars[index].pitchStyle = 0 ;
        originChars[index].pitchReleaseTime = 0.7f ;
        DUMMY_SetupPitchings(originChars[index]);
        index++;
        originChars[index].charName = "Johnson" ;
        originChars[index].desc = (IsLangKr())? "스포츠 명문가 출신으로 엘리트 코스를 밟아 프로에 입문. TOP 10을 놓친적이 없는 강타자." : ((IsLangEn())? "Johnson comes from a family of elite athletes and turned professional at a young age. This big-time slugger is always near the top of the home run list." : "スポーツ名門の家系に生まれ、エリートコースを踏みそのままプロに入門。TOP10から外れたことがない強打者。");
        originChars[index].originCharIdx = (byte)index;    //original index
        originChars[index].slotIdx = (byte)index;
        originChars[index].SetHP(20);
        originChars[index].SetPower(35);
        originChars[index].SetContact(5);
        originChars[index].pitchStyle=0;
        originChars[index].pitchReleaseTime = 0.85f;
        DUMMY_SetupPitchings(originChars[index]);
        index++;
        originChars[index].charName = "Alvarez" ;
        originChars[index].desc = (IsLangKr())? "NO.1 듀얼볼 랭커이자 거대 기업가. 듀얼볼의 인기를 자신의 사업에 이용하고 있다. 스페셜볼 확률이 150%이다." : ((IsLangEn())? "Alvarez is ranked number one on the home run list. He is a great all-around athlete, though smashing home runs is his favorite pastime. He has a 150% chance for a x3/x3 bonus." : "NO.1デュアルボールランカーで巨大企業の経営者。デュアルボールの人気を自らの事業に利用している。スペシャルボールの確率が150％。");
        originChars[index].originCharIdx = (byte)index;   //original index
        originChars[index].slotIdx = (byte)index;
        originChars[index].SetHP(20);
        originChars[index].SetPower(15);
        originChars[index].SetContact(30);
        originChars[index].pitchStyle=1;
        originChars[index].pitchReleaseTime = 0.7f;
        DUMMY_SetupPitchings(originChars[index]);
        index++;
        originChars[index].charName = "Yang" ;
        originChars[index].desc = (IsLangKr())? "양신! 프로야구 최다 홈런, 최다 안타, 최다 타점, 최다 득점 보유자. 장외홈런시 +2000점 보너스." : ((IsLangEn())? "The Mighty Yang! He has the highest score for homeruns, hits, and runs. Receives +2,000 bonus for out-of-the-park homerun." : "神様！プロ野球史上最多ホームラン、最多安打、最多打点、最多得点記録の持ち主。場外ホームランを打つと＋2000ボーナス。");
        originChars[index].originCharIdx = (byte)index;   //original index
        originChars[index].slotIdx = (byte)index;
        originChars[index].SetHP(15);
        originChars[index].SetPower(30);
        originChars[index].SetContact(30);
        originChars[index].pitchStyle = 0 ;
        originChars[index].pitchReleaseTime = 0.7f ;
        DUMMY_SetupPitchings(originChars[index]);
        index++;
        originChars[index].charName = "Willis" ;
        originChars[index].desc = (IsLangKr())? "정교함과 힘을 고르게 갖춘 전설적인 메이저리거. 장외홈런시 +2000점 보너스." : ((IsLangEn())? "A legendary major leaguer who has both accuracy and power. Has powerful uniform and equipment than other players." : "精度とパワーを持ち合わせる伝説のメジャーリーガー。場外ホームランを打つと＋3000ボーナス。");
        originChars[index].originCharIdx = (byte)index;   //original index
        originChars[index].slotIdx = (byte)index;
        originChars[index].SetHP(15);
        originChars[index].SetPower(30);
        originChars[index].SetContact(30);
        originChars[index].pitchStyle = 0 ;
        originChars[index].pitchReleaseTime = 0.7f ;
        DUMMY_SetupPitchings(originChars[index]);
        // Replaces slots with one entry per origin character. Each origin character's six effect
        // values are set to 0 before the clone is taken, so the slots are created after that
        // reset.
        slots = new CharInfo[originChars.Length];
        for(int i=0;i<originChars.Length;++i){
            originChars[i].SetHPEff(0);
            originChars[i].SetHPHomeEff(0);
            originChars[i].SetPowerEff(0);
            originChars[i].SetPowerHomeEff(0);
            originChars[i].SetContactEff(0);
            originChars[i].SetContactHomeEff(0);
            slots[i] = originChars[i].Clone();
        }
    }
    /// <summary>
    /// Rebuilds slots from originChars like the end of DUMMY_SetupOriginChars, but without zeroing
    /// the effect values first.
    /// </summary>
    public virtual void CreateSlotsFromOrigin(){
        slots = new CharInfo[originChars.Length];
        for(int i=0;i<originChars.Length;++i)
            slots[i] = originChars[i].Clone();
    }

    /// <summary>
    /// Replaces curUser with a random user that has empty email, password and name. Random.Range
    /// with ints excludes the maximum, so nation is a valid index into nationFlagIcons, randCall 0
    /// to 4 covers all five titles, and gold is 0 to 999999. It then rebuilds originChars and
    /// slots.
    /// </summary>
    public virtual void SetupUserInfo(){
        curUser = new UserInfo();
        curUser.email = string.Empty;
        curUser.passwd = string.Empty ;
        curUser.name = string.Empty ;
        curUser.nation = UnityEngine.Random.Range(0,nationFlagIcons.Length);
        int randCall = UnityEngine.Random.Range(0,5);
        if(randCall == 0)
            curUser.callTitle = "Homerun GOD" ;
        else if(randCall == 1)
            curUser.callTitle = "Slugger" ;
        else if(randCall == 2)
            curUser.callTitle = "Special One" ;
        else if(randCall == 3)
            curUser.callTitle = "Rookie" ;
        else if(randCall == 4)
            curUser.callTitle = "Homeless" ;
        curUser.SetGold(UnityEngine.Random.Range(0,1000000));
        DUMMY_SetupOriginChars();
    }
    /// <summary>
    /// Asset file base names follow origin order plus one: Yang is e4 and Willis e5. An unknown
    /// charName gives null, which LoadChar uses to build bundle paths.
    /// </summary>
    public virtual string GetCharFileName(CharInfo ci){
        switch(ci.charName){
        case "Anderson":
            return "e1";
        case "Johnson":
            return "e2" ;
        case "Alvarez":
            return "e3" ;
        case "Willis":
            return "e5" ;
        case "Yang":
            return "e4";
        }
        return null ;
    }
    /// <summary>
    /// Same mapping as GetCharFileName; LoadChar uses this one for the ol cache key, the prefab
    /// name inside the bundle, and the instance name.
    /// </summary>
    public virtual string GetCharObjectName(CharInfo ci){
        switch(ci.charName){
        case "Anderson":
            return "e1" ;
        case "Johnson":
            return "e2" ;
        case "Alvarez":
            return "e3" ;
        case "Willis":
            return "e5" ;
        case "Yang":
            return "e4" ;
        }
        return null ;
    }
    /// <summary>
    /// Same names as GetCharObjectName with a "_p" suffix, and null for unknown characters.
    /// </summary>
    public virtual string GetCharPitcherName(CharInfo ci){
        switch(ci.charName){
        case "Anderson":
            return "e1_p" ;
        case "Johnson":
            return "e2_p" ;
        case "Alvarez":
            return "e3_p" ;
        case "Willis":
            return "e5_p" ;
        case "Yang":
            return "e4_p" ;
        }
        return null ;
    }
    /// <summary>
    /// Loads slots one at a time, skipping invalid ones. For each, the full model loads first and
    /// then the pitcher model. Because LoadChar calls Release on an existing ci.obj before loading,
    /// the second call releases the first call's object, and ci.obj ends as the pitcher model.
    /// </summary>
    public virtual IEnumerator LoadSlots(){
        for(int i=0;i < slots.Length;++i){
            if(!IsValidSlot(slots[i]))
                continue ;
            yield return StartCoroutine_Auto(LoadChar(slots[i],true)) ;
            yield return StartCoroutine_Auto(LoadChar(slots[i],false)) ;
        }
    }
    /// <summary>
    /// Calls Release only on valid slots that hold an object. It yields nothing, so it finishes on
    /// its first step.
    /// </summary>
    public virtual IEnumerator ReleaseSlots(){
        for(int i=0;i < slots.Length;++i){
            if(!IsValidSlot(slots[i]) || !slots[i].obj)
                continue ;
            slots[i].Release();
        }
        yield break;
    }
    public virtual IEnumerator LoadChar(CharInfo ci,bool isHigh){
        if(ci != null && ci.obj){
            ci.Release();
        }
        if(isHigh)
            ci.obj = ol.GetCharObj(GetCharObjectName(ci));
        else
            ci.obj = ol.GetPitcherObj(GetCharObjectName(ci));

        // Cleared before the branch so that, when the object came from ol, ci.ab stays null and
        // the costume extraction below receives null.
        ci.ab = null ;	

        if(!ci.obj){
            string path ;
            if(isHigh)
                path = GetAssetBundlePath()+GetCharFileName(ci)+".ab" ;
            else
                path = GetAssetBundlePath()+GetCharFileName(ci)+"_p.ab" ;
            // Waits for abm to finish loading the bundle, then fetches it and loads the prefab
            // named by GetCharObjectName from it.
            yield return abm.StartCoroutine_Auto(abm.LoadAsset(path));
            ci.ab = abm.GetAssetObj(path);
            ci.obj = (GameObject)ci.ab.Load(GetCharObjectName(ci),typeof(GameObject));
            Debug.Log("ci.ab path=" + path + ", ci.ab=" + ci.ab + ", ci.obj=" + ci.obj);
            // If the prefab is missing, the bundle is unloaded and the coroutine ends with ci.obj
            // falsy. Callers can check ci.obj to see whether loading worked.
            if(!ci.obj ){
                abm.UnloadAsset(ci.ab);
                yield break ;
            }
        }
        // ci.obj now refers to a new instance instead of the prefab or cached object. It spawns at
        // y -50000, the same hidden height HideCurCharObj uses.
        ci.obj = (GameObject)(Instantiate(ci.obj,new Vector3(0,-50000,0),Quaternion.identity));
        ci.obj.name = GetCharFileName(ci);
        // Costume extraction runs on the new instance, then the default costume is equipped; both
        // come before the scale change below.
        ci.costume.Extract(ci.obj,ci.ab);
        EquipDefaultCostume(ci);
        // Johnson's model is mirrored on x with scale -1. Every other character gets x scale 1,
        // and y and z keep the instance's values.
        if(ci.charName == "Johnson"){
            ci.obj.transform.localScale = new Vector3(-1,ci.obj.transform.localScale.y,ci.obj.transform.localScale.z);
        }else{
            ci.obj.transform.localScale = new Vector3(1,ci.obj.transform.localScale.y,ci.obj.transform.localScale.z);
        }

    }
    /// <summary>
    /// Shorthand that loads only the full (isHigh) model.
    /// </summary>
    public virtual IEnumerator LoadChar(CharInfo ci){
        yield return StartCoroutine_Auto(LoadChar(ci,true));
    }
    /// <summary>
    /// The compiled body LoadCurCharGenerator (game_info.LoadCoroutines.cs): curChar becomes a loaded clone of
    /// the selected slot, as the callers expect when they release curChar or copy a slot into it.
    /// </summary>
    public virtual IEnumerator LoadCurChar(){
        return new LoadCurCharGenerator(this).GetEnumerator();
    }
    /// <summary>
    /// Reparents the current character under this component's transform and drops it to y -50000,
    /// keeping x and z. Does nothing when curChar or its object is missing.
    /// </summary>
    public virtual void HideCurCharObj(){
        if(curChar != null && curChar.obj){
            curChar.obj.transform.parent = transform;
            curChar.obj.transform.position = new Vector3(curChar.obj.transform.position.x,-50000,curChar.obj.transform.position.z);
        }
    }
    /// <summary>
    /// Same hiding as HideCurCharObj, applied to pitcherInfo's object.
    /// </summary>
    public virtual void HideOppCharObj(){
        if(pitcherInfo != null && pitcherInfo.obj){
            pitcherInfo.obj.transform.parent = transform ;
            pitcherInfo.obj.transform.position = new Vector3(pitcherInfo.obj.transform.position.x,-50000,pitcherInfo.obj.transform.position.z);
        }
    }
}
