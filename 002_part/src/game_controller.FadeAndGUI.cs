public partial class game_controller : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Runs when an arcade or daily session ends. It stops play and asks every component on this
    /// GameObject to start a fade-out. The tag passed to StartFadeOut comes back later to
    /// OnFadeOutComplete, which chooses the teardown.
    /// </summary>
    public virtual void OnArcadeGameOver()
    {
        // Setting state to STATE_NONE makes OnGUI skip the in-play widgets (strike zone, input
        // controls, pitch info) during the fade.
        this.isPlaying = false;
        this.state = game_controller.STATE_NONE;
        // Any mode other than daily uses the arcade tag, so its teardown ends in the "single"
        // level; daily sessions end in the "rival" level instead.
        if (this.gi.gameMode != game_info.GAMEMODE_DAILY)
        {
            this.SendMessage("StartFadeOut", "OnArcadeGameOver");
        }
        else
        {
            this.SendMessage("StartFadeOut", "OnDailyGameOver");
        }
    }
    
    /// <summary>
    /// Receives the same "StartFadeOut" message that other components get through SendMessage. Here
    /// it only records closing for the "Story" tag, and any other tag is ignored by this method.
    /// </summary>
    public virtual void StartFadeOut(string fn)
    {
        if (fn == "Story")
        {
            this.isClosing = true;
        }
    }
    
    /// <summary>
    /// Runs the teardown for the tag the fade was started with. Each known tag releases objects and
    /// then calls Application.LoadLevel. Most branches return at once, so the scene change is the
    /// last step. An unknown tag does nothing. "UpperLevel" calls this method again with another
    /// tag, so one exit request can run the full teardown of a different branch.
    /// </summary>
    public virtual void OnFadeOutComplete(string fn)
    {
        // Leaving character select: game state and stage, opponent and current character are
        // released before the scene, so nothing still points into the scene while it is torn down.
        if (fn == "ExitCharSelect")
        {
            this.ResetGameState();
            this.gi.HideCurStage();
            this.gi.ReleaseOpponent();
            this.gi.curChar.Release();
            this.ReleaseScene();
            // When a story object exists it is told to destroy itself first. Every path through
            // this branch loads "main", so the story check only decides whether that message is
            // sent.
            if (this.storyObj)
            {
                this.storyObj.SendMessage("DestroyStoryObj");
                UnityEngine.Application.LoadLevel("main");
            }
            else
            {
                if (this.gi.gameMode != game_info.GAMEMODE_SINGLE)
                {
                    UnityEngine.Application.LoadLevel("main");
                }
                else
                {
                    UnityEngine.Application.LoadLevel("main");
                }
            }
            return;
        }
        else
        {
            // Arcade game over: resets state, hides both character objects and the stage, frees
            // the batter and pitcher, and returns to the "single" level.
            if (fn == "OnArcadeGameOver")
            {
                this.ResetGameState();
                this.gi.HideCurCharObj();
                this.gi.HideOppCharObj();
                this.gi.HideCurStage();
                ((char_controller)this.charObj.GetComponent(typeof(char_controller))).ReleaseRes();
                // ReleaseRes runs on each controller before its GameObject is passed to Destroy,
                // while the component can still be reached through GetComponent.
                UnityEngine.Object.Destroy(this.charObj);
                ((pitcher_controller)this.pitcherObj.GetComponent(typeof(pitcher_controller))).ReleaseRes();
                UnityEngine.Object.Destroy(this.pitcherObj);
                // The music is stopped and the camera is switched to clear with a solid colour
                // before the level load, so the skybox is no longer drawn under the GUI during the
                // switch.
                this.bgm.audio.Stop();
                this.camera.clearFlags = UnityEngine.CameraClearFlags.SolidColor;
                // The implicit bool test on a Unity object is false for null or destroyed objects.
                // Setting the field to null after unloading makes LoadGameBundle and Begin load
                // the bundles again next time.
                if (this.abGame)
                {
                    this.abm.UnloadAsset(this.abGame);
                    this.abGame = null;
                }
                if (this.abTrip)
                {
                    this.abm.UnloadAsset(this.abTrip);
                    this.abTrip = null;
                }
                UnityEngine.Application.LoadLevel("single");
                return;
            }
            else
            {
                // Same teardown as arcade game over, including ResetGameState, but it ends in the
                // "rival" level.
                if (fn == "OnDailyGameOver")
                {
                    this.ResetGameState();
                    this.gi.HideCurCharObj();
                    this.gi.HideOppCharObj();
                    this.gi.HideCurStage();
                    ((char_controller)this.charObj.GetComponent(typeof(char_controller))).ReleaseRes();
                    UnityEngine.Object.Destroy(this.charObj);
                    ((pitcher_controller)this.pitcherObj.GetComponent(typeof(pitcher_controller))).ReleaseRes();
                    UnityEngine.Object.Destroy(this.pitcherObj);
                    this.bgm.audio.Stop();
                    this.camera.clearFlags = UnityEngine.CameraClearFlags.SolidColor;
                    if (this.abGame)
                    {
                        this.abm.UnloadAsset(this.abGame);
                        this.abGame = null;
                    }
                    if (this.abTrip)
                    {
                        this.abm.UnloadAsset(this.abTrip);
                        this.abTrip = null;
                    }
                    UnityEngine.Application.LoadLevel("rival");
                    return;
                }
                else
                {
                    // Versus game over skips ResetGameState and also releases the PIP view. LIP is
                    // released only when present, because Begin adds it only for versus play
                    // without PIP.
                    if (fn == "OnVSGameOver")
                    {
                        this.gi.HideCurCharObj();
                        this.gi.HideOppCharObj();
                        this.gi.HideCurStage();
                        ((char_controller)this.charObj.GetComponent(typeof(char_controller))).ReleaseRes();
                        UnityEngine.Object.Destroy(this.charObj);
                        ((pitcher_controller)this.pitcherObj.GetComponent(typeof(pitcher_controller))).ReleaseRes();
                        UnityEngine.Object.Destroy(this.pitcherObj);
                        this.bgm.audio.Stop();
                        this.camera.clearFlags = UnityEngine.CameraClearFlags.SolidColor;
                        if (this.abGame)
                        {
                            this.abm.UnloadAsset(this.abGame);
                            this.abGame = null;
                        }
                        if (this.abTrip)
                        {
                            this.abm.UnloadAsset(this.abTrip);
                            this.abTrip = null;
                        }
                        this.scPIP.ReleasePIP();
                        if (this.scLIP)
                        {
                            this.scLIP.ReleaseLIP();
                        }
                        UnityEngine.Application.LoadLevel("single");
                        return;
                    }
                    else
                    {
                        // Story exit releases the scene and, when a story object exists, tells it
                        // to destroy itself, then goes to "main".
                        if (fn == "story_exit")
                        {
                            this.ReleaseScene();
                            this.camera.clearFlags = UnityEngine.CameraClearFlags.SolidColor;
                            this.bgm.audio.Stop();
                            if (this.storyObj)
                            {
                                this.storyObj.SendMessage("DestroyStoryObj");
                            }
                            UnityEngine.Application.LoadLevel("main");
                            return;
                        }
                        else
                        {
                            // Same as story_exit except that no message is sent to the story
                            // object; only the "Story" tag also sets isClosing in StartFadeOut.
                            if (fn == "Story")
                            {
                                this.ReleaseScene();
                                this.camera.clearFlags = UnityEngine.CameraClearFlags.SolidColor;
                                this.bgm.audio.Stop();
                                UnityEngine.Application.LoadLevel("main");
                            }
                            else
                            {
                                // Generic "go up a level": picks a destination from the story
                                // object and the game mode, then either loads a level here or runs
                                // another tag's branch in full.
                                if (fn == "UpperLevel")
                                {
                                    this.camera.clearFlags = UnityEngine.CameraClearFlags.SolidColor;
                                    this.bgm.audio.Stop();
                                    if (this.storyObj)
                                    {
                                        this.OnFadeOutComplete("story_exit");
                                    }
                                    else
                                    {
                                        // Example: in GAMEMODE_SINGLE with the arcade controller
                                        // visible, this resolves to ExitCharSelect and loads
                                        // "main". If the controller is hidden, it runs
                                        // OnArcadeGameOver and loads "single".
                                        int nowGameMode = this.gi.gameMode;
                                        if (nowGameMode == game_info.GAMEMODE_VS_USER)
                                        {
                                            this.ReleaseScene();
                                            UnityEngine.Application.LoadLevel("lobby");
                                        }
                                        else
                                        {
                                            if (nowGameMode == game_info.GAMEMODE_SINGLE)
                                            {
                                                // The arcade controller being shown marks the
                                                // character-select screen. The unity-object test
                                                // guards against the controller never having been
                                                // added by Begin.
                                                if (this.scArcadeController && this.scArcadeController.IsShow())
                                                {
                                                    this.OnFadeOutComplete("ExitCharSelect");
                                                }
                                                else
                                                {
                                                    this.OnFadeOutComplete("OnArcadeGameOver");
                                                }
                                            }
                                            else
                                            {
                                                if (nowGameMode == game_info.GAMEMODE_DAILY)
                                                {
                                                    if (this.scArcadeController && this.scArcadeController.IsShow())
                                                    {
                                                        this.OnFadeOutComplete("ExitCharSelect");
                                                    }
                                                    else
                                                    {
                                                        this.OnFadeOutComplete("OnDailyGameOver");
                                                    }
                                                }
                                                else
                                                {
                                                    // Any mode not handled above just releases the scene
                                                    // and returns to "main".
                                                    this.ReleaseScene();
                                                    UnityEngine.Application.LoadLevel("main");
                                                }
                                            }
                                        }
                                    }
                                    return;
                                }
                                else
                                {
                                    // Plain return to the main menu with music stopped and the
                                    // scene released.
                                    if (fn == "Main")
                                    {
                                        this.camera.clearFlags = UnityEngine.CameraClearFlags.SolidColor;
                                        this.bgm.audio.Stop();
                                        this.ReleaseScene();
                                        UnityEngine.Application.LoadLevel("main");
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Accepts the fade-in completion message so SendMessage finds a receiver here; it takes no
    /// action.
    /// </summary>
    public virtual void OnFadeInComplete(string fn)
    {
    }
    
    /// <summary>
    /// Coroutine that tilts the transform about its local x axis and back. Rotations are -offset,
    /// +2·offset, -offset with 0.03 s pauses, so the net turn is zero. For example, offset 3 gives
    /// -3, +6, -3.
    /// </summary>
    public virtual System.Collections.IEnumerator ShakeCamera(float offset)
    {
        this.transform.Rotate(UnityEngine.Vector3.right * -offset);
        yield return new UnityEngine.WaitForSeconds(0.03f);
        this.transform.Rotate(UnityEngine.Vector3.right * (offset * 2));
        yield return new UnityEngine.WaitForSeconds(0.03f);
        this.transform.Rotate(UnityEngine.Vector3.right * -offset);
    }
    
    /// <summary>
    /// Immediate-mode GUI pass. Later DrawGUI calls paint over earlier ones, so the call order
    /// below sets the stacking order of every overlay.
    /// </summary>
    public virtual void OnGUI()
    {
        // While the scene is not shown, only the fader draws, so fades still run between screens.
        if (!this.isShow)
        {
            if (this.scFader)
            {
                this.scFader.DrawGUI();
            }
        }
        else
        {
            // The GUI matrix is set before any widget draws, so every call below shares the same
            // scaling.
            this.gi.SetGUIMatrix();
            // Versus play draws either the PIP or the LIP view, following gi.isPIP. These match
            // the component Begin adds.
            if (this.gi.IsVS())
            {
                if (this.gi.isPIP)
                {
                    this.scPIP.DrawGUI();
                }
                else
                {
                    this.scLIP.DrawGUI();
                }
            }
            // In-play widgets draw only while a game state is active. OnArcadeGameOver clears the
            // state, which hides them during the fade.
            if (this.state != game_controller.STATE_NONE)
            {
                this.scEventScene.DrawGUI();
                this.scSceneManager.DrawGUI();
                this.scStrikezone.DrawGUI();
                // Web input replaces the hit button and both aiming controls, so only one input
                // scheme is drawn.
                if (this.scWebInput)
                {
                    this.scWebInput.DrawGUI();
                }
                else
                {
                    this.scHitButton.DrawGUI();
                    this.scJogABS.DrawGUI();
                    this.scGyroABS.DrawGUI();
                }
                this.scPitchInfo.DrawGUI();
                this.scBallFT.DrawGUI();
            }
            this.scResultText.DrawGUI();
            this.scRewardText.DrawGUI();
            this.scSpecialballText.DrawGUI();
            this.scBottomText.DrawGUI();
            if (this.scTrip)
            {
                this.scTrip.DrawGUI();
            }
            this.scArcadeHud.DrawGUI();
            this.scVSTop.DrawGUI();
            this.scResult.DrawGUI();
            this.scReadyGo.DrawGUI();
            // The fader is drawn after the HUD and result panels so a fade covers them. The mode
            // controllers, wait icon, story, reload cover and debug widgets are drawn after it and
            // stay above the fade.
            this.scFader.DrawGUI();
            // Versus mode draws the versus user controller when one exists. Otherwise single and
            // daily modes draw the arcade controller, if one was added.
            if (this.gi.IsVS() && this.scVsUserController)
            {
                this.scVsUserController.DrawGUI();
            }
            else
            {
                if (this.gi.gameMode == game_info.GAMEMODE_SINGLE || this.gi.gameMode == game_info.GAMEMODE_DAILY)
                {
                    if (this.scArcadeController)
                    {
                        this.scArcadeController.DrawGUI();
                    }
                }
            }
            // PingPong(time, 0.5) rises from 0 to 0.5 and back each second. Above 0.2 holds from
            // 0.2 s to 0.8 s of every cycle, so the wait icon blinks and is visible 60% of the
            // time.
            if (this.isShowWaitOpponent && UnityEngine.Mathf.PingPong(UnityEngine.Time.time, 0.5f) > 0.2f)
            {
                // The rect centres the scaled icon on screen: x = width/2 − imgWait.width·scale/2.
                // With width 1280, a 200-pixel icon and scale 1, x is 540.
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.gi.width * 0.5f - this.imgWait.width * this.scale * 0.5f, this.gi.height * 0.5f - this.imgWait.height * this.scale * 0.5f, this.imgWait.width * this.scale, this.imgWait.height * this.scale), this.imgWait);
            }
            if (this.scStory)
            {
                this.scStory.DrawGUI();
            }
            // While reloading, the black texture fills the whole GUI area and covers everything
            // drawn before it.
            if (this.isReloading)
            {
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, (float)this.gi.width, (float)this.gi.height), this.black);
            }
            // The frame-rate readout draws only in development builds.
            if (UnityEngine.Debug.isDebugBuild)
            {
                this.scDrawFPS.DrawGUI();
            }
            this.gi.DrawGUI();
        }
    }
    
    /// <summary>
    /// Generator that yields Unity Coroutine objects while loading the game UI bundles, hit effects
    /// and per-widget resources. The work is split into states because each bundle load must finish
    /// before its assets are read.
    /// </summary>
    [System.Serializable]
    internal sealed class LoadResourcesGenerator : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
    {
        
        internal game_controller self;
        
        public LoadResourcesGenerator(game_controller self_)
        {
            this.self = self_;
        }
        
        /// <summary>
        /// Each enumeration gets a new enumerator that starts at state 0, so the whole loading
        /// sequence runs again.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
        {
            return new LoadResourcesEnumerator(this.self);
        }
        
        /// <summary>
        /// State machine: 0 runs Begin, 2 resumes after the tip bundle loads, 3 after the game
        /// bundle loads, 4 after story preloading, and 1 means finished. Yield stores the next
        /// state and the coroutine Unity waits on before it calls MoveNext again.
        /// </summary>
        [System.Serializable]
        internal sealed class LoadResourcesEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
        {
            
            /// <summary>
            /// Set just before each bundle load and read again when the matching case resumes, to
            /// fetch the loaded bundle through abm.GetAssetObj.
            /// </summary>
            internal string bundlePath;
            
            /// <summary>
            /// True when the hit effects already existed on entry to SetupGame. It stops the
            /// opening screens and story preload from running again on later reloads.
            /// </summary>
            internal bool alreadyLoaded;
            
            internal string effectDir;
            
            internal UnityEngine.GameObject prefab;
            
            internal int mode;
            
            /// <summary>
            /// The raised and lowered values are kept as fields because they are computed on
            /// opposite sides of the state-4 yield.
            /// </summary>
            internal float raisedY;
            
            internal UnityEngine.Vector3 raisedPosition;
            
            internal float loweredY;
            
            internal UnityEngine.Vector3 loweredPosition;
            
            internal game_controller self;
            
            public LoadResourcesEnumerator(game_controller self_)
            {
                this.self = self_;
            }
            
            /// <summary>
            /// Dispatches on the stored state. Any state not listed, including the initial 0,
            /// starts from Begin.
            /// </summary>
            public override bool MoveNext()
            {
                switch (this._state)
                {
                    // Finished: further calls report no more items.
                    case 1:
                        return false;
                    // Tip bundle is loaded: store it, set up the trip widget, then move on to the
                    // game bundle, which may yield again with state 3.
                    case 2:
                        this.self.abTrip = this.self.abm.GetAssetObj(this.bundlePath);
                        this.SetupTrip();
                        return this.LoadGameBundle();
                    // Game bundle is loaded: store it and hand every widget its assets.
                    case 3:
                        this.self.abGame = this.self.abm.GetAssetObj(this.bundlePath);
                        return this.SetupGame();
                    // Story preloading has finished: move the transform back and start the story,
                    // then end.
                    case 4:
                        this.EndStoryPreload();
                        return this.Finish();
                }
                // First step: decide which mode controllers to add and whether the tip bundle is
                // needed.
                return this.Begin();
            }
            
            private bool Begin()
            {
                // Shows the loading icon. SetupGame hides it again once resources are in place, so
                // every path from here reaches that call unless a load is stuck.
                this.self.gi.thisObj.SendMessage("ShowLoadingIcon");
                // PIP controller is looked up by hierarchy path on each run and later used by
                // OnGUI and the versus teardown.
                this.self.scPIP = ((pip_controller)(UnityEngine.GameObject.Find("PIP/PIPCamera").GetComponent(typeof(pip_controller))));
                // With a story object, only the LIP view may be added, and only for versus play
                // without PIP. No mode controller is added on this path.
                if (this.self.storyObj)
                {
                    if (this.self.gi.IsVS() && !this.self.gi.isPIP && !this.self.scLIP)
                    {
                        this.self.scLIP = ((lip_controller)(this.self.gameObject.AddComponent(typeof(lip_controller))));
                    }
                }
                else
                {
                    // Versus without a story: the versus user controller is added once and reused.
                    // LIP is added only when PIP is off and none exists yet.
                    if (this.self.gi.IsVS() && !this.self.scVsUserController)
                    {
                        this.self.scVsUserController = ((vs_user_controller)(this.self.gameObject.AddComponent(typeof(vs_user_controller))));
                        if (!this.self.gi.isPIP && !this.self.scLIP)
                        {
                            this.self.scLIP = ((lip_controller)(this.self.gameObject.AddComponent(typeof(lip_controller))));
                        }
                    }
                    else
                    {
                        // Single and daily modes share the arcade controller, added at most once.
                        if (this.self.gi.gameMode == game_info.GAMEMODE_SINGLE || this.self.gi.gameMode == game_info.GAMEMODE_DAILY)
                        {
                            if (!this.self.scArcadeController)
                            {
                                this.self.scArcadeController = ((arcade_controller)(this.self.gameObject.AddComponent(typeof(arcade_controller))));
                            }
                            // In the arcade phase the tip bundle is needed. If it is already held,
                            // the trip widget is set up at once with no wait.
                            if (this.self.gi.IsArcadePhase())
                            {
                                if (!this.self.abTrip)
                                {
                                    // Bundle file name joined onto the platform bundle path
                                    // through Boo's string addition.
                                    this.bundlePath = Boo.Lang.Runtime.RuntimeServices.op_Addition(this.self.gi.GetAssetBundlePath(), "ui_tip.ab");
                                    // Starts the load on the asset-bundle manager and suspends
                                    // until it finishes. The run then resumes in case 2.
                                    return this.Yield(2, this.self.abm.StartCoroutine_Auto(this.self.abm.LoadAsset(this.bundlePath)));
                                }
                                this.SetupTrip();
                            }
                        }
                    }
                }
                return this.LoadGameBundle();
            }
            
            /// <summary>
            /// Adds the trip component once and then has it load resources from abTrip on every
            /// call, so a reused component still gets the current bundle.
            /// </summary>
            private void SetupTrip()
            {
                if (!this.self.scTrip)
                {
                    this.self.scTrip = ((story_goal_trip)(this.self.gameObject.AddComponent(typeof(story_goal_trip))));
                }
                this.self.scTrip.LoadRes(this.self.abTrip);
            }
            
            /// <summary>
            /// Reuses a held game bundle. Otherwise it loads ui_game.ab and resumes in case 3.
            /// </summary>
            private bool LoadGameBundle()
            {
                if (this.self.abGame)
                {
                    return this.SetupGame();
                }
                this.bundlePath = Boo.Lang.Runtime.RuntimeServices.op_Addition(this.self.gi.GetAssetBundlePath(), "ui_game.ab");
                return this.Yield(3, this.self.abm.StartCoroutine_Auto(this.self.abm.LoadAsset(this.bundlePath)));
            }
            
            /// <summary>
            /// Runs with abGame set, because it is reached only from LoadGameBundle with a held
            /// bundle or from case 3 after the load.
            /// </summary>
            private bool SetupGame()
            {
                // Effects are created only while effHomerun is missing. Their presence is what
                // marks a later run as a reload.
                this.alreadyLoaded = true;
                if (!this.self.effHomerun)
                {
                    this.alreadyLoaded = false;
                    // Effects come from the high or low quality folder by screen height: 1080 →
                    // effect_hi/, 640 → effect_lo/, and exactly 720 → effect_hi/.
                    this.effectDir = (this.self.gi.height >= 720 ? "effect_hi/" : "effect_lo/");
                    this.prefab = ((UnityEngine.GameObject)(UnityEngine.Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.effectDir, "judge_homerun"), typeof(UnityEngine.GameObject))));
                    // Each judgement effect is instantiated once at the same fixed position. Its
                    // ParticleEmitters are collected and switched off, so the effect stays idle
                    // until play turns it on.
                    this.self.effHomerun = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.prefab, new UnityEngine.Vector3(0, -50000, 0), UnityEngine.Quaternion.identity)));
                    this.self.effHomerunEmit = ((UnityEngine.Component[])(this.self.effHomerun.GetComponentsInChildren(typeof(UnityEngine.ParticleEmitter))));
                    this.self.gi.ParticleEmitterOff(this.self.effHomerunEmit);
                    this.prefab = ((UnityEngine.GameObject)(UnityEngine.Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.effectDir, "judge_out_homerun"), typeof(UnityEngine.GameObject))));
                    this.self.effOutHomerun = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.prefab, new UnityEngine.Vector3(0, -50000, 0), UnityEngine.Quaternion.identity)));
                    this.self.effOutHomerunEmit = ((UnityEngine.Component[])(this.self.effOutHomerun.GetComponentsInChildren(typeof(UnityEngine.ParticleEmitter))));
                    this.self.gi.ParticleEmitterOff(this.self.effOutHomerunEmit);
                    this.prefab = ((UnityEngine.GameObject)(UnityEngine.Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.effectDir, "judge_crash"), typeof(UnityEngine.GameObject))));
                    this.self.effCrash = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.prefab, new UnityEngine.Vector3(0, -50000, 0), UnityEngine.Quaternion.identity)));
                    this.self.effCrashEmit = ((UnityEngine.Component[])(this.self.effCrash.GetComponentsInChildren(typeof(UnityEngine.ParticleEmitter))));
                    this.self.gi.ParticleEmitterOff(this.self.effCrashEmit);
                    this.prefab = ((UnityEngine.GameObject)(UnityEngine.Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.effectDir, "judge_foul"), typeof(UnityEngine.GameObject))));
                    this.self.effFoul = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.prefab, new UnityEngine.Vector3(0, -50000, 0), UnityEngine.Quaternion.identity)));
                    this.self.effFoulEmit = ((UnityEngine.Component[])(this.self.effFoul.GetComponentsInChildren(typeof(UnityEngine.ParticleEmitter))));
                    this.self.gi.ParticleEmitterOff(this.self.effFoulEmit);
                    this.prefab = ((UnityEngine.GameObject)(UnityEngine.Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.effectDir, "judge_hit"), typeof(UnityEngine.GameObject))));
                    this.self.effHit = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.prefab, new UnityEngine.Vector3(0, -50000, 0), UnityEngine.Quaternion.identity)));
                    this.self.effHitEmit = ((UnityEngine.Component[])(this.self.effHit.GetComponentsInChildren(typeof(UnityEngine.ParticleEmitter))));
                    this.self.gi.ParticleEmitterOff(this.self.effHitEmit);
                    // Solid black texture used by OnGUI to cover the screen while reloading. It is
                    // loaded with the effects on the first pass.
                    this.self.black = ((UnityEngine.Texture2D)(UnityEngine.Resources.Load("gui/black", typeof(UnityEngine.Texture2D))));
                }
                // All game widgets take their textures from the same game bundle, so these calls
                // must come before the bundle is unloaded below.
                this.self.imgWait = ((UnityEngine.Texture2D)(this.self.abGame.Load("wait", typeof(UnityEngine.Texture2D))));
                this.self.scEventScene.LoadRes(this.self.abGame);
                this.self.scStrikezone.LoadRes(this.self.abGame);
                this.self.scPitchInfo.LoadRes(this.self.abGame);
                this.self.scReadyGo.LoadRes(this.self.abGame);
                this.self.scResult.LoadRes(this.self.abGame);
                this.self.scResultText.LoadRes(this.self.abGame);
                this.self.scRewardText.LoadRes(this.self.abGame);
                this.self.scSpecialballText.LoadRes(this.self.abGame);
                this.self.scBallFT.LoadRes(this.self.abGame);
                // Only the active input scheme gets resources: web input, which also receives the
                // strike zone, or the hit button plus either gyro or jog aiming.
                if (this.self.scWebInput)
                {
                    this.self.scWebInput.LoadRes(this.self.abGame, this.self.scStrikezone);
                }
                else
                {
                    this.self.scHitButton.LoadRes(this.self.abGame);
                    if (this.self.gi.isGyro)
                    {
                        this.self.scGyroABS.LoadRes(this.self.abGame);
                    }
                    else
                    {
                        this.self.scJogABS.LoadRes(this.self.abGame);
                    }
                }
                // The game mode is read once into a field and then used to choose which HUD to
                // load.
                this.mode = this.self.gi.gameMode;
                if (this.mode == game_info.GAMEMODE_SINGLE || this.mode == game_info.GAMEMODE_DAILY)
                {
                    this.self.scArcadeHud.LoadRes(this.self.abGame);
                    // The arcade opening screen is sent only on a first load outside story play,
                    // so a reload keeps the current screen.
                    if (!this.self.storyObj && !this.alreadyLoaded)
                    {
                        ((arcade_controller)this.self.scArcadeController).SendMessage("ArcadeGUIOpenning", true);
                    }
                }
                else
                {
                    if (this.mode == game_info.GAMEMODE_VS_USER || this.mode == game_info.GAMEMODE_VS_COM)
                    {
                        this.self.scVSTop.LoadRes(this.self.abGame);
                        if (!this.self.storyObj && !this.alreadyLoaded)
                        {
                            // If the level loaded before is this same level, the versus result for
                            // gi.vsWinSlot is shown. Otherwise the versus opening screen is shown.
                            if (this.self.backupLastLevelName == UnityEngine.Application.loadedLevelName)
                            {
                                ((vs_user_controller)this.self.scVsUserController).SendMessage("VSResultShow", this.self.gi.vsWinSlot);
                            }
                            else
                            {
                                ((vs_user_controller)this.self.scVsUserController).SendMessage("VSGUIOpenning");
                            }
                        }
                    }
                }
                // Unless assets are kept, and always in online-user versus, both bundle fields are
                // cleared after unloading. The next run then loads the bundles again and the
                // teardown branches skip their unload.
                if (!this.self.gi.IsKeepAsset() || this.self.gi.gameMode == game_info.GAMEMODE_VS_USER)
                {
                    this.self.abm.UnloadAsset(this.self.abGame, false);
                    this.self.abGame = null;
                    this.self.abm.UnloadAsset(this.self.abTrip, false);
                    this.self.abTrip = null;
                }
                // Frees assets no longer referenced by anything, including leftovers from earlier
                // scenes.
                UnityEngine.Resources.UnloadUnusedAssets();
                this.self.gi.thisObj.SendMessage("HideLoadingIcon");
                // On a first story load, the transform is raised by 1000000 and the camera clears
                // to a solid colour while PreLoading runs. The run resumes at state 4.
                if (this.self.storyObj && !this.alreadyLoaded)
                {
                    this.raisedY = this.self.transform.position.y + 1000000;
                    this.raisedPosition = this.self.transform.position;
                    this.raisedPosition.y = this.raisedY;
                    this.self.transform.position = this.raisedPosition;
                    this.self.camera.clearFlags = UnityEngine.CameraClearFlags.SolidColor;
                    return this.Yield(4, this.self.StartCoroutine_Auto(this.self.PreLoading()));
                }
                return this.Finish();
            }
            
            /// <summary>
            /// Undoes the raise with the same offset. For example, y = 5 goes to 1000005 and back
            /// to 5. The skybox clear is restored before the story beginning is shown.
            /// </summary>
            private void EndStoryPreload()
            {
                this.loweredY = this.self.transform.position.y - 1000000;
                this.loweredPosition = this.self.transform.position;
                this.loweredPosition.y = this.loweredY;
                this.self.transform.position = this.loweredPosition;
                this.self.camera.clearFlags = UnityEngine.CameraClearFlags.Skybox;
                this.self.scStory.ShowStoryBeginning();
            }
            
            /// <summary>
            /// isLoaded is set only here, at the very end. PauseEnumerator.WaitForLoaded polls it
            /// before it triggers a pause reload.
            /// </summary>
            private bool Finish()
            {
                this.self.isLoaded = true;
                this.YieldDefault(1);
                return false;
            }
        }
    }
    
    /// <summary>
    /// Generator for pausing (pause true) and resuming (pause false). Its behaviour depends on
    /// online versus play, kept assets and the reload setting.
    /// </summary>
    [System.Serializable]
    internal sealed class PauseGenerator : Boo.Lang.GenericGenerator<System.Object>
    {
        
        internal bool pause;
        
        internal game_controller self;
        
        public PauseGenerator(bool pause, game_controller self_)
        {
            this.pause = pause;
            this.self = self_;
        }
        
        public override System.Collections.Generic.IEnumerator<System.Object> GetEnumerator()
        {
            return new PauseEnumerator(this.pause, this.self);
        }
        
        [System.Serializable]
        internal sealed class PauseEnumerator : Boo.Lang.GenericGeneratorEnumerator<System.Object>, System.Collections.IEnumerator
        {
            
            internal bool pause;
            
            internal game_controller self;
            
            public PauseEnumerator(bool pause, game_controller self_)
            {
                this.pause = pause;
                this.self = self_;
            }
            
            /// <summary>
            /// States: 2 polls for the resume dialog answer, 3 polls for loading to finish, 1 is
            /// finished, and anything else starts at Begin.
            /// </summary>
            public override bool MoveNext()
            {
                switch (this._state)
                {
                    case 1:
                        return false;
                    case 2:
                        return this.WaitForChoice();
                    case 3:
                        return this.WaitForLoaded();
                }
                return this.Begin();
            }
            
            private bool Begin()
            {
                // Pausing has an effect only in online user-versus play, where it leaves the match
                // room. In any other mode, pausing goes straight to Finish.
                if (this.pause)
                {
                    if (this.self.gi.isOnline && this.self.gi.gameMode == game_info.GAMEMODE_VS_USER)
                    {
                        this.self.isClosing = true;
                        // The exit filter is set before the exit request is sent, for the exit
                        // that this client starts itself.
                        this.self.scNet.SetUserExitFilter(NetAdaptor.USER_EXIT_FILETER_IGNORE);
                        this.self.scNet.StartCoroutine_Auto(this.self.scNet.SendExitMatchUpRoom());
                        // When input is blocked, an open choice dialog is hidden so it does not
                        // linger after leaving.
                        if (!this.self.gi.isInputAvail)
                        {
                            this.self.gi.thisObj.SendMessage("HideDlgChoice");
                        }
                    }
                }
                else
                {
                    // Resuming an online versus match is not possible here: the player is notified
                    // and sent up a level through OnExitUpperLevel.
                    if (this.self.gi.isOnline && this.self.gi.gameMode == game_info.GAMEMODE_VS_USER)
                    {
                        this.self.gi.thisObj.SendMessage("ShowDlgNotifyLarge", this.self.gi.GetText(this.self.gi.TXT_RESUME_GAME));
                        this.self.StartCoroutine_Auto(this.self.OnExitUpperLevel());
                    }
                    else
                    {
                        // With assets kept, a yes/no dialog asks whether to continue. The first
                        // check for an answer happens in this same call.
                        if (this.self.gi.IsKeepAsset())
                        {
                            this.self.gi.dlgResume.ShowDlgResumeYesNo("PAUSE", this.self.gi.GetText(this.self.gi.TXT_ASK_CONTINUE_PLAY));
                            return this.WaitForChoice();
                        }
                        else
                        {
                            // Pause-reload mode waits until LoadResources has finished, then asks
                            // this object to reload.
                            if (this.self.gi.IsPauseReload())
                            {
                                return this.WaitForLoaded();
                            }
                            else
                            {
                                // Otherwise the current character is released and the player is
                                // notified and sent up a level.
                                this.self.gi.curChar.Release();
                                this.self.gi.thisObj.SendMessage("ShowDlgNotifyLarge", this.self.gi.GetText(this.self.gi.TXT_RESUME_GAME));
                                this.self.StartCoroutine_Auto(this.self.OnExitUpperLevel());
                            }
                        }
                    }
                }
                // Reached by every path that needs no waiting.
                return this.Finish();
            }
            
            /// <summary>
            /// Yields a null value, which waits one frame, while input is unavailable, then checks
            /// again from state 2.
            /// </summary>
            private bool WaitForChoice()
            {
                if (!this.self.gi.isInputAvail)
                {
                    return this.YieldDefault(2);
                }
                // Choice 0 releases the scene and loads "single". Any other choice just ends the
                // generator and play continues.
                if (this.self.gi.dlgChoiceNum == 0)
                {
                    this.self.ReleaseScene();
                    UnityEngine.Application.LoadLevel("single");
                }
                return this.Finish();
            }
            
            /// <summary>
            /// Polls once per frame until isLoaded is true, so the reload message is never sent
            /// while resources are still loading.
            /// </summary>
            private bool WaitForLoaded()
            {
                if (!this.self.isLoaded)
                {
                    return this.YieldDefault(3);
                }
                // Delivered through SendMessage to every component on this GameObject that has a
                // ReloadForPause method.
                this.self.SendMessage("ReloadForPause");
                return this.Finish();
            }
            
            /// <summary>
            /// Stores state 1 so later MoveNext calls return false, and ends this step.
            /// </summary>
            private bool Finish()
            {
                this.YieldDefault(1);
                return false;
            }
        }
    }
    
    [System.Serializable]
    internal sealed partial class ReloadForPauseGenerator : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
    {
        
        internal game_controller self;
        
        public ReloadForPauseGenerator(game_controller self_)
        {
            this.self = self_;
        }
        
        /// <summary>
        /// Each enumeration creates a new enumerator bound to the same controller, so each one
        /// starts from the beginning.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
        {
            return new ReloadForPauseEnumerator(this.self);
        }
        
        [System.Serializable]
        internal sealed partial class ReloadForPauseEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
        {
            
            /// <summary>
            /// These fields keep working values in the enumerator object, so they persist across
            /// its yields. Each component array comes with an index and a count field.
            /// </summary>
            internal bool isInputAvailBackup;
            
            internal float timeScaleBackup;
            
            internal obj_list ol;
            
            internal UnityEngine.GameObject hitterObj;
            
            internal string path;
            
            internal UnityEngine.AssetBundle tempAB;
            
            internal UnityEngine.Component[] comps;
            
            internal UnityEngine.Component ddj;
            
            internal UnityEngine.Renderer r;
            
            internal UnityEngine.Texture mt;
            
            internal UnityEngine.Texture newT;
            
            internal UnityEngine.GameObject pitcherObj;
            
            internal UnityEngine.Component ddo;
            
            internal UnityEngine.GameObject stageObj;
            
            internal UnityEngine.Component ddq;
            
            internal int hitterIndex;
            
            internal UnityEngine.Component[] hitterList;
            
            internal int hitterCount;
            
            internal int pitcherIndex;
            
            internal UnityEngine.Component[] pitcherList;
            
            internal int pitcherCount;
            
            internal int stageIndex;
            
            internal UnityEngine.Component[] stageList;
            
            internal int stageCount;
            
            internal game_controller self;
            
            public ReloadForPauseEnumerator(game_controller self_)
            {
                this.self = self_;
            }
        }
    }
}
