/*
 * Runs the play events of each pitch in the game controller: swing input, hit and miss callbacks,
 * the automatic pitch, debug forced hits, particle effects, called-direction events and the
 * scoring of each pitch result. Control goes from OnSwing, which locks out further swings and asks
 * the character to hit. Callbacks such as OnHit, OnHomerunDir, OnBoomHomerun and OnOutParkHomerun
 * then set per-pitch flags. OnResult reads those flags to score the outcome, moves the state on
 * and clears them for the next pitch. Combo, crash, called-combo and out counters change on both
 * gameState and verifyGameState, so VerifyCheater can compare the two copies.
 */
using UnityEngine;
using System.Collections;
using System;

public partial class game_controller : MonoBehaviour {

    /// <summary>
    /// noSwing is a one-swing latch: it is set here and, in this file, released only by
    /// OnSwingMiss. A press while it is set, or when no object tagged Ball exists, only clears the
    /// swing button.
    /// </summary>
    public void OnSwing() {
        if (noSwing) {
            ClearSwingButton();
            return;
        }

        GameObject ballObj = GameObject.FindWithTag("Ball") as GameObject;

        if (!ballObj) {
            ClearSwingButton();
            return;
        }

        gi.AddConsoleMsg("OnSwing : HoldJogButton");

        // The latch is set before the messages go out, so a second press that arrives before the
        // swing resolves is ignored.
        noSwing = true;

        SendMessage("HoldJogButton");
        // The found ball object is passed to the character's RandomHit, so the hit uses the ball
        // that is in play right now.
        charObj.SendMessage("RandomHit", ballObj);
    }

    public void OnHit() {
        // Records whether strike-zone auto-targeting was on at the moment of contact; OnResult
        // reads this through IsAutoTargetHit and clears it with SetAutoTargetHit(false) at its
        // end.
        SetAutoTargetHit(scStrikezone.isAutoTarget);

        GameObject stadiumObj = GameObject.FindWithTag("Stadium") as GameObject;
        stadiumObj.SendMessage("FadeMaterialOrigin");

        SendMessage("HideStrikeZone");
        SendMessage("CountSkillButton");
    }

    /// <summary>
    /// Waits 0.3 seconds before releasing the swing latch. The jog hold and swing button are
    /// cleared only when no web input component is set.
    /// </summary>
    public IEnumerator OnSwingMiss() {
        yield return new WaitForSeconds(0.3f);

        if (!scWebInput) {
            scJogABS.ClearJogHold();
            ClearSwingButton();
        }

        noSwing = false;
    }

    public void SetMagicBallAttack(bool sel) {
        magicBallAttack = sel;
    }

    /// <summary>
    /// Moves the pitcher to z 2300 and 250 units higher, waits half a second, then starts a
    /// parabola flight from its original x and y at z 0. Example: a pitcher at (10, 100, 500) jumps
    /// to (10, 350, 2300), and the flight is reset to start at (10, 100, 0).
    /// </summary>
    public IEnumerator AutoPitch() {
        Vector3 pos = pitcherObj.transform.position;
        Vector3 ctrlPos = pos;

        pos.z = 0;
        ctrlPos.z = 2300;
        ctrlPos.y += 250;

        pitcherObj.transform.position = ctrlPos;

        yield return new WaitForSeconds(0.5f);

        // The flying flag is raised before the flight begins, so code that reads it sees the ball
        // as in the air from the first frame of the throw.
        gi.isBallFlying = true;
        doParabola dp = pitcherObj.GetComponent("doParabola") as doParabola;
        dp.ResetPosition(pos);
        dp.BeginFly(1.0f, ballObj);
    }

    public void ForcedHit() {
        // editStr is expected as "x,y,z"; any other field count returns without a hit.
        UnityScript.Lang.Array param = StringParser(editStr, ",");
        if (param.length != 3) return;

        string xStr = param[0] as string;
        string yStr = param[1] as string;
        string zStr = param[2] as string;

        Vector3 vec = new Vector3(UnityScript.Lang.UnityBuiltins.parseFloat(xStr), UnityScript.Lang.UnityBuiltins.parseFloat(yStr), UnityScript.Lang.UnityBuiltins.parseFloat(zStr));
        // Forces z to zero or below. Example: "100,200,300" becomes (100, 200, -300), while
        // "1,2,-5" stays as it is.
        vec.z = (vec.z <= 0) ?  vec.z : (vec.z * -1) ;
        charObj.SendMessage("ForcedHit", vec);

    }

    /// <summary>
    /// Splits src at any character of divider and keeps empty fields. "a,,b" gives ["a", "", "b"],
    /// "a," gives ["a", ""], and an empty src gives an empty array, because the final field is
    /// added only when src has at least one character.
    /// </summary>
    public UnityScript.Lang.Array StringParser(String src, String divider) {
        UnityScript.Lang.Array stringList = new UnityScript.Lang.Array();
        int count = 0;
        int index = 0;

        while (true) {
            int foundPos = src.IndexOfAny(divider.ToCharArray(), index);

            if (foundPos >= 0) {
                string buffer = src.Substring(index, (foundPos - index));
                stringList.Add(buffer);
                count++;
                // The next search starts one past the separator, so each separator is consumed
                // exactly once.
                index = (foundPos + 1);
            } else {
                if (src.Length >= 1) {
                    string buffer = src.Substring(index, (src.Length - index));
                    stringList.Add(buffer);
                }
                break;
            }
        }

        return stringList;
    }

    public void SetDebugMsg(String msg) {
        debugMsg = msg;
    }

    /// <summary>
    /// The hit_movement component is cached only for a non-null object; passing null leaves bhm
    /// holding its previous value.
    /// </summary>
    public void SetBallObj(GameObject obj) {
        ballObj = obj;
        if (ballObj) bhm = ballObj.GetComponent("hit_movement") as hit_movement;
    }

    public void SetBallPos(BallPosParam bpp) {
    }

    /// <summary>
    /// Each effect coroutine uses the same pattern: put the effect at the ball, emit for a fixed
    /// time, then stop and park it at y -50000 to take it out of view. The durations are 0.4 s
    /// here, 0.5 s for the out-of-park homerun, 0.6 s for the crash, and 0.4 s for the foul and the
    /// hit.
    /// </summary>
    public IEnumerator ShowHomerunEffect() {
        effHomerun.transform.position = ballObj.transform.position;
        gi.ParticleEmitterOn(effHomerunEmit);

        yield return new WaitForSeconds(0.4f);

        gi.ParticleEmitterOff(effHomerunEmit);

        Vector3 vec = effHomerun.transform.position;
        vec.y = -50000;

        effHomerun.transform.position = vec;
    }

    public IEnumerator ShowOutHomerunEffect() {
        effOutHomerun.transform.position = ballObj.transform.position;
        gi.ParticleEmitterOn(effOutHomerunEmit);

        yield return new WaitForSeconds(0.5f);

        gi.ParticleEmitterOff(effOutHomerunEmit);

        Vector3 vec = effOutHomerun.transform.position;
        vec.y = -50000;

        effOutHomerun.transform.position = vec;
    }

    public IEnumerator ShowCrashEffect() {
        effCrash.transform.position = ballObj.transform.position;

        // The crash effect sits 100 units further along z than the ball.
        float z = effCrash.transform.position.z + 100;
        Vector3 vec = effCrash.transform.position;
        vec.z = z;

        effCrash.transform.position = vec;
        gi.ParticleEmitterOn(effCrashEmit);

        yield return new WaitForSeconds(0.6f);

        gi.ParticleEmitterOff(effCrashEmit);

        vec = effCrash.transform.position;
        vec.y = -50000;

        effCrash.transform.position = vec;
    }

    public IEnumerator ShowFoulEffect() {
        // The foul effect plays only when the ball is at negative z and at least 6000 units from
        // the origin. Example: a ball at (0, 0, -5000) is 5000 away, so nothing plays.
        if (ballObj.transform.position.z >= 0) yield break;
        if (Vector3.Distance(ballObj.transform.position, new Vector3(0, 0, 0)) < 6000) yield break;

        effFoul.transform.position = ballObj.transform.position;
        gi.ParticleEmitterOn(effFoulEmit);

        yield return new WaitForSeconds(0.4f);

        gi.ParticleEmitterOff(effFoulEmit);

        Vector3 vec = effFoul.transform.position;
        vec.y = -50000;

        effFoul.transform.position = vec;
    }

    public IEnumerator ShowHitEffect() {
        effHit.transform.position = ballObj.transform.position;
        gi.ParticleEmitterOn(effHitEmit);

        yield return new WaitForSeconds(0.4f);

        gi.ParticleEmitterOff(effHitEmit);

        Vector3 vec = effHit.transform.position;
        vec.y = -50000;

        effHit.transform.position = vec;
    }

    public IEnumerator ProcCalledMotion() {
        // In a match against another user that is not closing, the network side is told the called
        // direction before the local motion plays.
        if (gi.gameMode == game_info.GAMEMODE_VS_USER && !isClosing) {
            netObj.SendMessage("SendVSCalled", calledDir);
        }

        charObj.SendMessage("PlayCalledMotion", calledDir);

        // The called sound plays one second after the motion starts.
        yield return new WaitForSeconds(1.0f);

        sfx.Play(play_sound.SFX_CALLED);
    }

    public void ClearCalledEvent() {
        // Resets the call to DIR_NONE and clears the flip display; OnResult skips the called bonus
        // while the call is DIR_NONE.
        calledDir = DIR_NONE;
        scCyclingController.ClearFlipCycling();
    }

    public void GoCalledEvent() {
        // Random.Range with integer bounds excludes the upper bound, so this picks 0, 1 or 2.
        calledDir = UnityEngine.Random.Range(0, 3);
    }

    public void OnCalledMotionComplete() {
        scCyclingController.ClearFlipCycling();
        // Once the called motion finishes, the next pitch is started by message.
        SendMessage("ThrowPitch");
    }

    // One pitch of the match (ThrowPitchRoutine), thrown from STATE_WAIT and after a called motion.
    public IEnumerator ThrowPitch() {
        // Each call builds a new ThrowPitchRoutine bound to this controller.
        return new ThrowPitchRoutine(this).GetEnumerator();
    }

    public void OnBoomHomerun(float pow) {
        // OnResult uses the stored crash power for the boom bonus; the flag stays set until the
        // end of OnResult.
        crashPower = pow;
        isBoomHomerun = true;
    }

    public void OnOutParkHomerun() {
        // Raises the crowd to level 3 and sets the flag that OnResult reads for the outside bonus
        // and the choice of effect.
        gi.curStage.SendMessage("Crowdedness", 3);
        sfx.Play(play_sound.SFX_SPEC_EXPECT);
        isOutsideHomerun = true;
    }

    /// <summary>
    /// Stores the homerun direction for the called-direction check in OnResult. Any value other
    /// than DIR_LEFT or DIR_CENTER counts as right. Each side's cycling flag stays set here, and
    /// OnResult pays the cycling bonus once all three are set.
    /// </summary>
    public void OnHomerunDir(int dir) {
        homerunDir = dir;

        if (calledDir != DIR_NONE) scCyclingController.ClearFlipCycling();

        if (dir == DIR_LEFT) {
            gameState.homerunLeft++;
            cyclingLeft = true;
            scCyclingController.ShowCyclingLeft(true);
        } else if (dir == DIR_CENTER) {
            gameState.homerunCenter++;
            cyclingCenter = true;
            scCyclingController.ShowCyclingCenter(true);
        } else {
            gameState.homerunRight++;
            cyclingRight = true;
            scCyclingController.ShowCyclingRight(true);
        }
    }

    /// <summary>
    /// Maps a total homerun score to a tier from 0 to 3: below 7000 gives 0, 7000 to 10999 gives 1,
    /// 11000 to 14999 gives 2, and 15000 or more gives 3.
    /// </summary>
    public int HomerunWeightByScore(int scoreSum) {
        if (scoreSum < 7000)
        {
            return 0;
        }
        else if (scoreSum < 11000)
        {
            return 1;
        }
        else if (scoreSum < 15000)
        {
            return 2;
        }
        return 3;
    }

    public bool VerifyCheater() {
        // Returns true as soon as any of the six counters differs between the live state and its
        // mirror.
        if (gameState.GetScore() != verifyGameState.GetScore() ||
            gameState.GetWaitScore() != verifyGameState.GetWaitScore() ||
            gameState.GetOuts() != verifyGameState.GetOuts() ||
            gameState.GetCombo() != verifyGameState.GetCombo() ||
            gameState.GetCrash() != verifyGameState.GetCrash() ||
            gameState.GetCalledCombo() != verifyGameState.GetCalledCombo())
            return true;
        else
            return false;
    }

    /// <summary>
    /// r is one of "homerun", "hit", "foul" or "strike"; any other string skips scoring but still
    /// goes through the state handling below.
    /// </summary>
    public IEnumerator OnResult(String r) {
        VSHitResultInfo vhri = null;
        bool isCalledHomerun = false;
        bool isOnlyDist = false;

        // Outside story mode, a mismatch in the state mirror or in the network check shows a
        // notice, waits until input is available, then quits the application.
        if (!storyObj) {
            if (VerifyCheater() || scNet.VerifyCheatParam()) {
                if (gi.isOnline) scNet.LogToServer("캐릭터 능력치 치트 유저.");
                gi.dlgNotify.ShowDlgNotify(gi.GetText(gi.TXT_NOTIFY_CHEAT));
                while (!gi.isInputAvail) yield return null;
                Application.Quit();
            }
        }

        // A versus match that has already been ended ignores late results.
        if (gi.IsVS() && state == STATE_NONE) yield break;

        // vhri is built only in a match against another user that is not closing; its being
        // non-null is what later sends the result over the network.
        if (gi.gameMode == game_info.GAMEMODE_VS_USER && !isClosing) {
            vhri = new VSHitResultInfo();
            vhri.specialBallIdx = -1;
            vhri.totalScore = 0;
        }

        GameObject stadiumObj = GameObject.FindWithTag("Stadium") as GameObject;
        stadiumObj.SendMessage("FadeMaterialOrigin");

        // In story scenes, isOnlyDist makes every result score just its raw distance.
        if (storyObj) {
            if (scStory.GetCurScene() == "SCENE_01_05_06") isCalledHomerun = false;
            if (scStory.GetCurScene() == "SCENE_02_05_02") isOnlyDist = true;
            isAutoTarget = isAutoTargetHit;
        }

        switch (r) {
            case "homerun":
                // A distance-only homerun adds prevDist once and always shows result tier 2, with
                // no bonus.
                if (isOnlyDist) {
                    gameState.homeruns++;
                    AddScore((int)gameState.prevDist);
                    sfx.Play(play_sound.SFX_HOMERUN_02);

                    if (isBoomHomerun) SendMessage("ShowCrashEffect");
                    else if (isOutsideHomerun) SendMessage("ShowOutHomerunEffect");
                    else SendMessage("ShowHomerunEffect");

                    scResultText.SendMessage("ShowResultHomerunText", 2);
                    scArcadeHud.SendMessage("PoppingHomerun");
                    SetHomerunSwingType(hitSwingType);
                    lastHitResult = HR_HOMERUN;
                    angryCount = 0;
                } else {
                    int comboScore = 0;
                    int boomScore = 0;
                    int calledScore = 0;
                    int cyclingScore = 0;
                    int specialScore = 0;
                    int magicScore = 0;
                    int homerunIdx = 0;
                    // Base homerun score is 12 per distance unit. Example: prevDist 400 gives
                    // 4800.
                    float score = gameState.prevDist * 12;

                    gameState.SetCombo((ushort)(gameState.GetCombo() + 1));
                    verifyGameState.SetCombo((ushort)(verifyGameState.GetCombo() + 1));

                    // The combo bonus needs the previous result to be a homerun too. After a
                    // strike, the first homerun takes combo to 1 with no bonus; the second takes
                    // it to 2 and adds 2000.
                    if (lastHitResult == HR_HOMERUN) {
                        gameState.maxCombo = (gameState.GetCombo() <= gameState.maxCombo) ? gameState.maxCombo : gameState.GetCombo();
                        comboScore = gameState.GetCombo() * 1000;
                        scRewardText.ShowBonusCombo(comboScore, gameState.GetCombo());
                        homerunIdx++;
                    }

                    if (isBoomHomerun) {
                        // The boom bonus is the larger of 3000 and 6% of the crash power's size
                        // above 200000. Example: 300000 gives 6000, and 250000 or less gives the
                        // 3000 floor.
                        boomScore = (int)Mathf.Max(3000, (Mathf.Abs(crashPower) - 200000) * 0.06f);
                        gameState.SetCrash((ushort)(gameState.GetCrash() + 1));
                        verifyGameState.SetCrash((ushort)(verifyGameState.GetCrash() + 1));
                        scRewardText.ShowBonusBoom(boomScore);
                        homerunIdx++;
                        if (vhri != null) vhri.crashed = true;
                    }

                    if (isOutsideHomerun) {
                        if (gi.curChar.charName == "Willis") score += 2000;
                        if (gi.curChar.charName == "Yang") score += 2000;
                        // The stadium list is bounds-checked before it is indexed; the extra 10000
                        // applies only on stage_c with entry 203 selected.
                        if (gi.defaultStageName == "stage_c" && gi.curChar.selectedStadium >= 0 && gi.curChar.stadium.length > gi.curChar.selectedStadium &&
                            Boo.Lang.Runtime.RuntimeServices.EqualityOperator(gi.curChar.stadium[gi.curChar.selectedStadium], 203))
                            score += 10000;
                        gameState.outsideCount++;
                    }

                    // A matching call pays 3000, plus any stage or costume extras, plus 5000 times
                    // the new called combo. Example with no extras: the first match pays 3000 +
                    // 5000 = 8000 and a second match in a row pays 3000 + 10000 = 13000.
                    // GoCalledEvent then picks the next direction, and a miss cancels the call.
                    if (calledDir != DIR_NONE) {
                        if (calledDir == homerunDir) {
                            calledScore = 3000;
                            if (gi.defaultStageName == "stage_b" && gi.curChar.selectedStadium >= 0 && gi.curChar.stadium.length > gi.curChar.selectedStadium &&
                                Boo.Lang.Runtime.RuntimeServices.EqualityOperator(gi.curChar.stadium[gi.curChar.selectedStadium], 205))
                                calledScore += 5000;
                            if (specialCostumeEff == game_info.SPECIAL_COSTUME_CYCLING_CALLED_5000) calledScore += 5000;

                            gameState.SetCalledCombo((ushort)(gameState.GetCalledCombo() + 1));
                            verifyGameState.SetCalledCombo((ushort)(verifyGameState.GetCalledCombo() + 1));
                            calledScore += 5000 * gameState.GetCalledCombo();
                            gameState.calledCount++;
                            scRewardText.ShowBonusCalled(calledScore);
                            GoCalledEvent();
                            homerunIdx++;
                            if (vhri != null) vhri.called = true;

                            // The streak count grows only when the previous homerun was also a
                            // matching call, and gameState keeps the longest streak seen.
                            if (isCalledContinued) {
                                calledContinuedCnt++;
                                if (gameState.calledContinued < calledContinuedCnt) gameState.calledContinued = (ushort)calledContinuedCnt;
                            }
                            isCalledContinued = true;
                            isCalledHomerun = true;
                        } else {
                            ClearCalledEvent();
                            isCalledContinued = false;
                        }
                    }

                    // Cycling pays 5000 plus extras once left, center and right have all been hit.
                    if (cyclingLeft && cyclingCenter && cyclingRight) {
                        cyclingScore = 5000;
                        if (gi.defaultStageName == "stage_e" && gi.curChar.selectedStadium >= 0 && gi.curChar.stadium.length > gi.curChar.selectedStadium &&
                            Boo.Lang.Runtime.RuntimeServices.EqualityOperator(gi.curChar.stadium[gi.curChar.selectedStadium], 206))
                            cyclingScore += 3000;
                        if (specialCostumeEff == game_info.SPECIAL_COSTUME_CYCLING_5000 || specialCostumeEff == game_info.SPECIAL_COSTUME_CYCLING_CALLED_5000) cyclingScore += 5000;

                        gameState.cyclingCount++;
                        scRewardText.ShowBonusCycling(cyclingScore);
                        scCyclingController.FlipCyclingAll();
                        GoCalledEvent();
                        homerunIdx++;
                    }

                    // Multiplier balls add the subtotal without special or magic points: X2 adds
                    // it once, X3 twice and X4 three times. Example: score 4800 with combo 2000
                    // makes a subtotal of 6800, so X3 adds 13600.
                    if (curSpeicalBallIdx != gui_specialball_text.SPECIAL_NONE) {
                        if (curSpeicalBallIdx == gui_specialball_text.SPECIAL_PLUS500) specialScore = 500;
                        else if (curSpeicalBallIdx == gui_specialball_text.SPECIAL_PLUS1000) specialScore = 1000;
                        else if (curSpeicalBallIdx == gui_specialball_text.SPECIAL_X2) specialScore = (int)(score + boomScore + calledScore + comboScore + cyclingScore);
                        else if (curSpeicalBallIdx == gui_specialball_text.SPECIAL_X3) specialScore = (int)((score + boomScore + calledScore + comboScore + cyclingScore) * 2);
                        else if (curSpeicalBallIdx == gui_specialball_text.SPECIAL_X4) specialScore = (int)((score + boomScore + calledScore + comboScore + cyclingScore) * 3);

                        if (specialScore > 0) {
                            scRewardText.ShowBonusSpecialBall(specialScore);
                            homerunIdx++;
                        }
                        if (vhri != null) vhri.specialBallIdx = curSpeicalBallIdx;
                    }

                    if (isMagicBall) {
                        // The magic ball adds the same subtotal once more, so it does not stack on
                        // the special-ball points.
                        magicScore = (int)(score + boomScore + calledScore + comboScore + cyclingScore);
                        scRewardText.ShowBonusMagicBall(magicScore);
                        homerunIdx++;
                        if (vhri != null) vhri.magicBall = true;
                    }

                    gameState.homeruns++;
                    // Example continued: 4800 + 2000 + 13600 = 20400, which is tier 3.
                    float scoreSum = (comboScore + boomScore + calledScore + cyclingScore + specialScore + magicScore) + score;

                    // In this story scene only called homeruns count, so any other homerun scores
                    // 0 and its reward texts are cleared.
                    if (scStory && scStory.GetCurScene() == "SCENE_03_03_03" && !isCalledHomerun) {
                        scoreSum = 0;
                        scRewardText.ClearAll();
                    }

                    AddScore((int)scoreSum);

                    if (vhri != null) {
                        vhri.result = 2;
                        vhri.totalScore = (uint)scoreSum;
                        vhri.outside = isOutsideHomerun;
                    }

                    // The tier sent to the sound and the result text comes from the final total
                    // through HomerunWeightByScore.
                    homerunIdx = HomerunWeightByScore((int)scoreSum);

                    // Each tier picks one of two homerun sounds at random; tiers 1 and 2 share the
                    // same pair.
                    switch (homerunIdx) {
                        case 0:
                            if (UnityEngine.Random.Range(0, 2) == 0) sfx.Play(play_sound.SFX_HOMERUN_01);
                            else sfx.Play(play_sound.SFX_HOMERUN_02);
                            break;
                        case 1:
                            if (UnityEngine.Random.Range(0, 2) == 0) sfx.Play(play_sound.SFX_HOMERUN_03);
                            else sfx.Play(play_sound.SFX_HOMERUN_04);
                            break;
                        case 2:
                            if (UnityEngine.Random.Range(0, 2) == 0) sfx.Play(play_sound.SFX_HOMERUN_03);
                            else sfx.Play(play_sound.SFX_HOMERUN_04);
                            break;
                        case 3:
                            if (UnityEngine.Random.Range(0, 2) == 0) sfx.Play(play_sound.SFX_HOMERUN_05);
                            else sfx.Play(play_sound.SFX_HOMERUN_06);
                            break;
                    }

                    if (isBoomHomerun) SendMessage("ShowCrashEffect");
                    else if (isOutsideHomerun) SendMessage("ShowOutHomerunEffect");
                    else SendMessage("ShowHomerunEffect");

                    scResultText.SendMessage("ShowResultHomerunText", homerunIdx);
                    scArcadeHud.SendMessage("PoppingHomerun");
                    gi.curStage.SendMessage("Crowdedness", 3);
                    SetHomerunSwingType(hitSwingType);

                    // Homeruns hit while auto-target was on at contact are counted separately.
                    if (IsAutoTargetHit()) countAutoTargetHomerun++;

                    lastHitResult = HR_HOMERUN;
                    angryCount = 0;
                }
                break;

            case "hit":
                if (isOnlyDist) {
                    gameState.hits++;
                    AddScore((int)gameState.prevDist);
                    SendMessage("ShowHitEffect");
                    scResultText.SendMessage("ShowResultText", 1);
                    lastHitResult = HR_HIT;
                    angryCount = 0;
                    sfx.Play(play_sound.SFX_SPEC_WOO_02);
                } else {
                    // A hit ends both combos and cancels any call.
                    gameState.hits++;
                    gameState.SetCombo(0);
                    gameState.SetCalledCombo(0);
                    verifyGameState.SetCombo(0);
                    verifyGameState.SetCalledCombo(0);
                    ClearCalledEvent();
                    calledDir = DIR_NONE;

                    if (!scStory || scStory.GetCurScene() != "SCENE_03_03_03") {
                        // A hit scores 5 per distance unit plus fixed bonuses from the character
                        // and the costume; in the named story scene it adds nothing.
                        AddScore((int)(gameState.prevDist * 5));
                        if (gi.curChar.charName == "Sunny") AddScore(1000);
                        if (specialCostumeEff == game_info.SPECIAL_COSTUME_HIT_3000 || specialCostumeEff == game_info.SPECIAL_COSTUME_HIT_FOUL_3000) AddScore(3000);
                    }

                    SendMessage("ShowHitEffect");
                    scResultText.SendMessage("ShowResultText", 1);
                    gi.curStage.SendMessage("Crowdedness", 2);
                    lastHitResult = HR_HIT;
                    angryCount = 0;
                    sfx.Play(play_sound.SFX_SPEC_WOO_02);

                    if (vhri != null) {
                        vhri.result = 1;
                        // The reported total covers only the distance part, not the fixed bonuses.
                        vhri.totalScore = (uint)(gameState.prevDist * 5);
                    }
                }
                break;

            case "foul":
                if (isOnlyDist) {
                    gameState.fouls++;
                    gameState.SetOuts((ushort)(gameState.GetOuts() + 1));
                    verifyGameState.SetOuts((ushort)(verifyGameState.GetOuts() + 1));
                    AddScore((int)gameState.prevDist);
                    SendMessage("ShowFoulEffect");
                    scResultText.SendMessage("ShowResultText", 2);
                    lastHitResult = HR_FOUL;
                    angryCount++;
                    sfx.Play(play_sound.SFX_SPEC_WOO_01);
                } else {
                    // The costume bonus is paid before the combos are reset.
                    if (specialCostumeEff == game_info.SPECIAL_COSTUME_HIT_FOUL_3000) AddScore(3000);

                    gameState.SetCombo(0);
                    gameState.SetCalledCombo(0);
                    verifyGameState.SetCombo(0);
                    verifyGameState.SetCalledCombo(0);
                    ClearCalledEvent();

                    gameState.fouls++;
                    // A foul counts as an out and raises angryCount, the same as a strike.
                    gameState.SetOuts((ushort)(gameState.GetOuts() + 1));
                    verifyGameState.SetOuts((ushort)(verifyGameState.GetOuts() + 1));
                    SendMessage("ShowFoulEffect");
                    scResultText.SendMessage("ShowResultText", 2);
                    lastHitResult = HR_FOUL;
                    angryCount++;
                    sfx.Play(play_sound.SFX_SPEC_WOO_01);

                    if (vhri != null) vhri.result = 0;
                }
                break;

            case "strike":
                gameState.SetCombo(0);
                gameState.SetCalledCombo(0);
                verifyGameState.SetCombo(0);
                verifyGameState.SetCalledCombo(0);
                ClearCalledEvent();

                scResultText.SendMessage("ShowResultText", 3);
                gameState.SetOuts((ushort)(gameState.GetOuts() + 1));
                verifyGameState.SetOuts((ushort)(verifyGameState.GetOuts() + 1));
                lastHitResult = HR_STRIKE;
                angryCount++;
                sfx.Play(play_sound.SFX_SPEC_WOO_01);
                // Only a strike re-counts the skill buttons here; OnHit does the same after
                // contact.
                SendMessage("CountSkillButton");

                if (vhri != null) vhri.result = 3;
                break;
        }

        // The versus result carries the ball's distance, the combo and the three cycling flags.
        if (vhri != null) {
            vhri.distance = scBallFT.ft;
            vhri.combo = gameState.GetCombo();
            vhri.cycleLeft = cyclingLeft;
            vhri.cycleCenter = cyclingCenter;
            vhri.cycleRight = cyclingRight;
            netObj.SendMessage("SendVSHitResult", vhri);
        } else if (gi.IsVS() && gi.pipAI && gameState.GetCombo() != 0 && gameState.GetCombo() % 3 == 0) {
            scPIP.gameObject.SendMessage("SetMagicBallAttackAI");
        }

        int mode = gi.gameMode;
        // In single and daily modes outside story, the fifth out ends the game. Modes other than
        // these and the two versus modes return here, without the wait or the per-pitch reset.
        if (mode == game_info.GAMEMODE_SINGLE || mode == game_info.GAMEMODE_DAILY) {
            if (!storyObj && gameState.GetOuts() >= 5) {
                state = STATE_NONE;
                scArcadeHud.SendMessage("ShowHUDSlideOut");
                SendMessage("HideStrikeZone");
                if (scTrip) scTrip.HideGoalTip();

                if (gi.isOnline) {
                    // Skills used = base count + user bonus − remaining count. Example: 3 + 1 − 2
                    // = 2 used. Only positive results are stored.
                    int autoCnt = gi.curChar.GetSkPredict() + gi.curUser.plusSkPre - GetAutoCount();
                    int powerCnt = gi.curChar.GetSkPower() + gi.curUser.plusSkPow - GetPowerCount();
                    int contactCnt = gi.curChar.GetSkContact() + gi.curUser.plusSkCon - GetContactCount();

                    if (powerCnt > 0) gameState.usedSkPow = (uint)powerCnt;
                    if (contactCnt > 0) gameState.usedSkCon = (uint)contactCnt;
                    if (autoCnt > 0) gameState.usedSkAuto = (uint)autoCnt;
                }

                yield return new WaitForSeconds(0.5f);

                scSceneManager.SendMessage("EndingDraw");
                scResult.SendMessage("ShowResult", gameState);
                yield break;
            }
        } else if (mode != game_info.GAMEMODE_VS_USER && mode != game_info.GAMEMODE_VS_COM) {
            yield break;
        }

        // The result state holds for one second; if the character is gone, the state was set to
        // none, or play has stopped, the reset below does not run.
        state = STATE_RESULT;

        yield return new WaitForSeconds(1.0f);

        if (!charObj || state == STATE_NONE || !isPlaying) yield break;

        // Three fouls or strikes without a hit or homerun in between play the angry motion and
        // reset the count.
        if (angryCount >= 3) {
            charObj.SendMessage("PlayAngryMotion");
            angryCount = 0;
        } else {
            charObj.SendMessage("ResetMotion");
        }

        pitcherObj.SendMessage("ResetMotion");
        gi.curStage.SendMessage("Crowdedness", 0);

        // After the return to waiting and the story check, the per-pitch flags and swing types are
        // cleared, so the next pitch starts with no leftover bonus flags.
        state = STATE_WAIT;

        if (storyObj) VerifyResultForStory(r, isCalledHomerun);

        isBoomHomerun = false;
        isOutsideHomerun = false;
        curSpeicalBallIdx = gui_specialball_text.SPECIAL_NONE;
        SetHitSwingType(SWING_UNKNOWN);
        SetHomerunSwingType(SWING_UNKNOWN);
        SetAutoTargetHit(false);
    }

    /// <summary>
    /// Web input takes priority; otherwise the auto count goes to the gyro or the jog component,
    /// while power and contact go to the hit button.
    /// </summary>
    public void SetAutoCount(int n) {
        if (scWebInput) scWebInput.SetAutoCount(n);
        else if (gi.isGyro) scGyroABS.SetAutoCount(n);
        else scJogABS.SetAutoCount(n);
    }

    public void SetPowerCount(int n) {
        if (scWebInput) scWebInput.SetPowerCount(n);
        else scHitButton.SetPowerCount(n);
    }

    public void SetContactCount(int n) {
        if (scWebInput) scWebInput.SetContactCount(n);
        else scHitButton.SetContactCount(n);
    }

    /// <summary>
    /// Reads follow the same priority as the setters, so they query the same component that was
    /// written.
    /// </summary>
    public int GetAutoCount() {
        if (scWebInput) return scWebInput.GetAutoCount();
        if (gi.isGyro) return scGyroABS.GetAutoCount();
        return scJogABS.GetAutoCount();
    }

    public int GetPowerCount() {
        if (scWebInput) return scWebInput.GetPowerCount();
        return scHitButton.GetPowerCount();
    }

    public int GetContactCount() {
        if (scWebInput) return scWebInput.GetContactCount();
        return scHitButton.GetContactCount();
    }

}
