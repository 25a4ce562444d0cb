public partial class game_controller : UnityEngine.MonoBehaviour {
    internal sealed partial class ReloadForPauseGenerator {
        internal sealed partial class ReloadForPauseEnumerator {
            /// <summary>
            /// MoveNext resumes at the step stored in _state. State 0 is a fresh start and 2 polls
            /// for an earlier reload. States 3 to 5 apply textures after a bundle load, 6 to 9
            /// continue after a sub-coroutine, and 10 polls the resume dialog. Each step either
            /// yields (returns true) or finishes (returns false).
            /// </summary>
            public override bool MoveNext() {
                switch (_state) {
                    case 0: {
                        // A request that arrives while one reload runs and another request already
                        // waits is dropped at once. At most one request can wait behind the
                        // running reload.
                        if (self.isReloading && self.isWaitReload) {
                            return false;
                        }
                        // Setting isWaitReload makes the running reload's later load steps skip
                        // their work and end without the resume dialog. When that reload clears
                        // isReloading, this request starts a full reload of its own.
                        if (self.isReloading) {
                            self.isWaitReload = true;
                            return WaitForRunningReload();
                        }
                        return StartReload();
                    }
                    case 2: {
                        return WaitForRunningReload();
                    }
                    case 3: {
                        ApplyCharTextures();
                        return ReloadPitcher();
                    }
                    case 4: {
                        ApplyPitcherTextures();
                        return ReloadStage();
                    }
                    case 5: {
                        ApplyStageTextures();
                        return ReloadMiniView();
                    }
                    // The two mini view reloads, PIP and LIP, both continue at the same step.
                    case 6:
                    case 7: {
                        return RestoreStory();
                    }
                    case 8: {
                        return ReloadGameResources();
                    }
                    case 9: {
                        return ResumeGame();
                    }
                    case 10: {
                        return WaitForResumeChoice();
                    }
                    default: {
                        return false;
                    }
                }
            }

            /// <summary>
            /// Polls once per frame (state 2) until the running reload clears isReloading in
            /// ResumeGame. isWaitReload is then cleared before StartReload so that this request's
            /// own steps are not skipped.
            /// </summary>
            private bool WaitForRunningReload() {
                if (self.isReloading) {
                    return YieldDefault(2);
                }
                self.isWaitReload = false;
                return StartReload();
            }

            /// <summary>
            /// The input flag and time scale are saved here and restored in ResumeGame. They must
            /// be read before timeScale is set to 0 below, or the resumed game would stay frozen.
            /// </summary>
            private bool StartReload() {
                UnityEngine.Debug.Log("ReloadForPause========================== ");
                self.gi.isDlgHold = true;
                isInputAvailBackup = self.gi.isInputAvail;
                timeScaleBackup = UnityEngine.Time.timeScale;
                // ol is looked up again on every reload from the "GameInfo" object. The hitter and
                // pitcher skip checks ask it for an object by name.
                ol = (obj_list)UnityEngine.GameObject.Find("GameInfo").GetComponent(typeof(obj_list));
                self.gi.thisObj.SendMessage("ShowDlgLoading", self.gi.GetText(self.gi.TXT_LOADING_WAIT));
                // A timeScale of 0 halts scaled time for the whole game until ResumeGame writes
                // timeScaleBackup back.
                UnityEngine.Time.timeScale = 0f;
                self.isReloading = true;
                hitterObj = ol.GetCharObj(self.gi.GetCharObjectName(self.gi.curChar));
                // Hitter textures are reloaded only when no request is waiting, ol has no object
                // under the hitter's name, the slot is valid and the model exists. Otherwise the
                // chain goes straight on to the pitcher.
                if (self.isWaitReload || (bool)hitterObj || !self.gi.IsValidSlot(self.gi.curChar) || !(bool)self.gi.curChar.obj) {
                    return ReloadPitcher();
                }
                path = self.gi.GetAssetBundlePath() + self.gi.GetCharFileName(self.gi.curChar) + ".ab";
                // Yielding with state 3 makes the next MoveNext run ApplyCharTextures after the
                // bundle coroutine ends. path stays in a field so the apply step can fetch the
                // same bundle.
                return Yield(3, self.abm.StartCoroutine_Auto(self.abm.LoadAsset(path)));
            }

            /// <summary>
            /// For each enabled renderer under the hitter model, the main texture is replaced with
            /// the bundle texture of the same name. Disabled renderers and materials with no main
            /// texture are left alone. In Unity, reading r.material gives the renderer its own
            /// material instance.
            /// </summary>
            private void ApplyCharTextures() {
                tempAB = self.abm.GetAssetObj(path);
                comps = self.gi.curChar.obj.GetComponentsInChildren(typeof(UnityEngine.Renderer));
                hitterIndex = 0;
                hitterList = comps;
                hitterCount = hitterList.Length;
                while (hitterIndex < hitterCount) {
                    r = (UnityEngine.Renderer)hitterList[hitterIndex];
                    if (r.enabled) {
                        mt = r.material.GetTexture("_MainTex");
                        if ((bool)mt) {
                            newT = (UnityEngine.Texture)tempAB.Load(mt.name, typeof(UnityEngine.Texture));
                            r.material.SetTexture("_MainTex", newT);
                        }
                    }
                    hitterIndex++;
                }
                self.abm.UnloadAsset(tempAB, false);
            }

            /// <summary>
            /// Applies the same skip rules as the hitter step, this time to pitcherInfo and ol's
            /// pitcher lookup.
            /// </summary>
            private bool ReloadPitcher() {
                pitcherObj = ol.GetPitcherObj(self.gi.GetCharObjectName(self.gi.pitcherInfo));
                if (self.isWaitReload || (bool)pitcherObj || !self.gi.IsValidSlot(self.gi.pitcherInfo) || !(bool)self.gi.pitcherInfo.obj) {
                    return ReloadStage();
                }
                // Three story scene checks pick fixed bundle names. The fourth scene and
                // versus-user mode use the pitcher's plain file name, and every other case adds a
                // "_p" suffix. Example: in arcade mode outside these scenes, the path ends in
                // GetCharFileName(pitcherInfo) + "_p.ab".
                if ((bool)self.scStory && self.scStory.GetCurScene() == "SCENE_02_02_01") {
                    path = self.gi.GetAssetBundlePath() + "csa.ab";
                } else if ((bool)self.scStory && (self.scStory.GetCurScene() == "SCENE_03_01_01" || self.scStory.GetCurScene() == "SCENE_03_01_03")) {
                    path = self.gi.GetAssetBundlePath() + "csb.ab";
                } else if ((bool)self.scStory && (self.scStory.GetCurScene() == "SCENE_03_02_01" || self.scStory.GetCurScene() == "SCENE_03_02_03")) {
                    path = self.gi.GetAssetBundlePath() + "csb.ab";
                } else if ((bool)self.scStory && self.scStory.GetCurScene() == "SCENE_01_06_01") {
                    path = self.gi.GetAssetBundlePath() + self.gi.GetCharFileName(self.gi.pitcherInfo) + ".ab";
                } else if (self.gi.gameMode == game_info.GAMEMODE_VS_USER) {
                    path = self.gi.GetAssetBundlePath() + self.gi.GetCharFileName(self.gi.pitcherInfo) + ".ab";
                } else {
                    path = self.gi.GetAssetBundlePath() + self.gi.GetCharFileName(self.gi.pitcherInfo) + "_p.ab";
                }
                return Yield(4, self.abm.StartCoroutine_Auto(self.abm.LoadAsset(path)));
            }

            /// <summary>
            /// Performs the same texture swap as ApplyCharTextures over the renderers under
            /// pitcherInfo.obj, using its own index and list fields.
            /// </summary>
            private void ApplyPitcherTextures() {
                tempAB = self.abm.GetAssetObj(path);
                comps = self.gi.pitcherInfo.obj.GetComponentsInChildren(typeof(UnityEngine.Renderer));
                pitcherIndex = 0;
                pitcherList = comps;
                pitcherCount = pitcherList.Length;
                while (pitcherIndex < pitcherCount) {
                    r = (UnityEngine.Renderer)pitcherList[pitcherIndex];
                    if (r.enabled) {
                        mt = r.material.GetTexture("_MainTex");
                        if ((bool)mt) {
                            newT = (UnityEngine.Texture)tempAB.Load(mt.name, typeof(UnityEngine.Texture));
                            r.material.SetTexture("_MainTex", newT);
                        }
                    }
                    pitcherIndex++;
                }
                self.abm.UnloadAsset(tempAB, false);
            }

            /// <summary>
            /// Skipped when a request is waiting, ol already holds an object under
            /// defaultStageName, or there is no current stage. The bundle name is the stage name
            /// plus ".ab".
            /// </summary>
            private bool ReloadStage() {
                stageObj = ol.GetStageObj(self.gi.defaultStageName);
                if (self.isWaitReload || (bool)stageObj || !(bool)self.gi.curStage) {
                    return ReloadMiniView();
                }
                path = self.gi.GetAssetBundlePath() + self.gi.defaultStageName + ".ab";
                return Yield(5, self.abm.StartCoroutine_Auto(self.abm.LoadAsset(path)));
            }

            /// <summary>
            /// Besides swapping stage textures, this loads the material "skybox_" + stage name from
            /// the same bundle and instantiates it. The instance goes into curStageSky and becomes
            /// the scene skybox before the bundle is released.
            /// </summary>
            private void ApplyStageTextures() {
                tempAB = self.abm.GetAssetObj(path);
                comps = self.gi.curStage.GetComponentsInChildren(typeof(UnityEngine.Renderer));
                stageIndex = 0;
                stageList = comps;
                stageCount = stageList.Length;
                while (stageIndex < stageCount) {
                    r = (UnityEngine.Renderer)stageList[stageIndex];
                    if (r.enabled) {
                        mt = r.material.GetTexture("_MainTex");
                        if ((bool)mt) {
                            newT = (UnityEngine.Texture)tempAB.Load(mt.name, typeof(UnityEngine.Texture));
                            r.material.SetTexture("_MainTex", newT);
                        }
                    }
                    stageIndex++;
                }
                self.gi.curStageSky = (UnityEngine.Material)UnityEngine.Object.Instantiate((UnityEngine.Material)tempAB.Load("skybox_" + self.gi.defaultStageName, typeof(UnityEngine.Material)));
                UnityEngine.RenderSettings.skybox = self.gi.curStageSky;
                self.abm.UnloadAsset(tempAB, false);
            }

            /// <summary>
            /// Only versus games reload the mini view, and isPIP picks which controller does it.
            /// States 6 and 7 both continue with RestoreStory.
            /// </summary>
            private bool ReloadMiniView() {
                if (self.isWaitReload || !self.gi.IsVS()) {
                    return RestoreStory();
                }
                if (self.gi.isPIP) {
                    return Yield(6, self.scPIP.StartCoroutine_Auto(self.scPIP.ReloadPIPForPause()));
                }
                return Yield(7, self.scLIP.StartCoroutine_Auto(self.scLIP.LoadRes()));
            }

            /// <summary>
            /// The loading dialog is hidden and the input flag restored here, before the story and
            /// game resources reload. ResumeGame restores the flag again at the end.
            /// </summary>
            private bool RestoreStory() {
                self.gi.thisObj.SendMessage("HideDlgLoading");
                self.gi.isInputAvail = isInputAvailBackup;
                UnityEngine.Debug.Log("isWaitReload ==============" + self.isWaitReload + ", scStory = " + self.scStory);
                // A superseded reload skips both the story reload and the LoadResources reload and
                // goes straight to ResumeGame.
                if (!self.isWaitReload && (bool)self.scStory) {
                    return Yield(8, self.scStory.StartCoroutine_Auto(self.scStory.ReloadRes()));
                }
                return ReloadGameResources();
            }

            private bool ReloadGameResources() {
                if (!self.isWaitReload) {
                    return Yield(9, self.StartCoroutine_Auto(self.LoadResources()));
                }
                return ResumeGame();
            }

            /// <summary>
            /// Undoes what StartReload changed, then decides whether to ask the player to continue.
            /// If the reload was superseded, the game is not playing, or input was unavailable
            /// before the pause, the coroutine ends with no dialog.
            /// </summary>
            private bool ResumeGame() {
                self.gi.isInputAvail = isInputAvailBackup;
                UnityEngine.Time.timeScale = timeScaleBackup;
                self.isReloading = false;
                self.gi.isDlgHold = false;
                if (self.isWaitReload || !self.isPlaying || !isInputAvailBackup) {
                    return Finish();
                }
                self.gi.dlgResume.ShowDlgResumeYesNo("PAUSE", self.gi.GetText(self.gi.TXT_ASK_CONTINUE_PLAY));
                return WaitForResumeChoice();
            }

            /// <summary>
            /// Polls each frame (state 10) while isInputAvail is false, then reads dlgChoiceNum.
            /// Choice 0 sets isClosing and starts OnExitUpperLevel; any other choice just ends the
            /// coroutine.
            /// </summary>
            private bool WaitForResumeChoice() {
                if (!self.gi.isInputAvail) {
                    return YieldDefault(10);
                }
                if (self.gi.dlgChoiceNum == 0) {
                    self.isClosing = true;
                    self.StartCoroutine_Auto(self.OnExitUpperLevel());
                }
                return Finish();
            }

            /// <summary>
            /// YieldDefault(1) parks _state at 1, which the switch sends to its default branch. Any
            /// later MoveNext therefore also returns false.
            /// </summary>
            private bool Finish() {
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Each GetEnumerator call builds a new enumerator for the same owner. Every started coroutine
    /// therefore begins at state 0 with its own step state.
    /// </summary>
    [System.Serializable]
    internal sealed class LoadStageGenerator : Boo.Lang.GenericGenerator<object> {
        internal game_controller owner;
        public LoadStageGenerator(game_controller self_) {
            owner = self_;
        }
        public override System.Collections.Generic.IEnumerator<object> GetEnumerator() {
            return new game_controller.LoadStageGenerator.LoadStageEnumerator(owner);
        }
        [System.Serializable]
        internal sealed class LoadStageEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator {
            internal game_controller owner;
            public LoadStageEnumerator(game_controller self_) {
                owner = self_;
            }
            /// <summary>
            /// gi.LoadStage is started without yielding on it; instead the enumerator polls each
            /// frame (state 2) until gi.curStage is set. If curStage is already set from before,
            /// setup runs in the first frame.
            /// </summary>
            public override bool MoveNext() {
                switch (_state) {
                    case 0: {
                        owner.gi.StartCoroutine_Auto(owner.gi.LoadStage(owner.gi.defaultStageName));
                        return WaitForStage();
                    }
                    case 2: {
                        return WaitForStage();
                    }
                    default: {
                        return false;
                    }
                }
            }

            private bool WaitForStage() {
                if (!(bool)owner.gi.curStage) {
                    return YieldDefault(2);
                }
                // SetupCyclingObj is handed the stage object, so this step must wait until
                // curStage exists.
                owner.scCyclingController.SetupCyclingObj(owner.gi.curStage);
                owner.SetSkyMap();
                YieldDefault(1);
                return false;
            }
        }
    }

    [System.Serializable]
    internal sealed class LoadHitterGenerator : Boo.Lang.GenericGenerator<UnityEngine.Coroutine> {
        internal game_controller owner;
        public LoadHitterGenerator(game_controller self_) {
            owner = self_;
        }
        public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator() {
            return new game_controller.LoadHitterGenerator.LoadHitterEnumerator(owner);
        }
        [System.Serializable]
        internal sealed class LoadHitterEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator {
            /// <summary>
            /// Scratch references for SetupHitter. shadowRenderer is reused for both shadow objects
            /// in turn.
            /// </summary>
            internal UnityEngine.MeshRenderer shadowRenderer;
            internal UnityEngine.GameObject hitterObj;
            internal UnityEngine.GameObject effectObj;
            internal game_controller owner;
            public LoadHitterEnumerator(game_controller self_) {
                owner = self_;
            }
            /// <summary>
            /// A hitter whose slot is valid and whose model exists is set up without loading.
            /// Otherwise LoadChar runs when a story object is present (state 2) and LoadCurChar
            /// when not (state 3), and both resume at the same step.
            /// </summary>
            public override bool MoveNext() {
                switch (_state) {
                    case 0: {
                        if (owner.gi.IsValidSlot(owner.gi.curChar) && (bool)owner.gi.curChar.obj) {
                            return SetupHitter();
                        }
                        if ((bool)owner.storyObj) {
                            return Yield(2, owner.gi.StartCoroutine_Auto(owner.gi.LoadChar(owner.gi.curChar)));
                        }
                        return Yield(3, owner.gi.StartCoroutine_Auto(owner.gi.LoadCurChar()));
                    }
                    case 2:
                    case 3: {
                        // In versus-user mode, EquipAllBySelected runs on the freshly loaded
                        // hitter before setup. The direct path from state 0 does not call it.
                        if (owner.gi.gameMode == game_info.GAMEMODE_VS_USER) {
                            owner.gi.curChar.EquipAllBySelected();
                        }
                        return SetupHitter();
                    }
                    default: {
                        return false;
                    }
                }
            }

            /// <summary>
            /// charObj is built once from hitterMaster with a char_controller and the "Player" tag,
            /// and later calls reuse it. The hitter model is then posed and parented under it.
            /// </summary>
            private bool SetupHitter() {
                owner.ci = owner.gi.curChar;
                owner.gi.curChar.costume.CleanUpUnnecessary();
                if (!(bool)owner.charObj) {
                    owner.charObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(owner.hitterMaster, new UnityEngine.Vector3(0f, 0f, 0f), UnityEngine.Quaternion.identity);
                    owner.cc = (char_controller)owner.charObj.AddComponent("char_controller");
                    owner.charObj.tag = "Player";
                }
                // With leftHitter false, the controller stands at x 115 with yaw 200 and the right
                // shadow is shown. With it true, this is mirrored at x −115 with yaw 160 and the
                // left shadow. Both sides turn 20 degrees off 180, and exactly one shadow renderer
                // stays enabled.
                if (!owner.ci.leftHitter) {
                    owner.charObj.transform.position = new UnityEngine.Vector3(115f, 0f, -10f);
                    UnityEngine.Vector3 angles = owner.charObj.transform.eulerAngles;
                    angles.y = 200f;
                    owner.charObj.transform.eulerAngles = angles;
                    shadowRenderer = (UnityEngine.MeshRenderer)owner.shadowLeftHitter.GetComponent(typeof(UnityEngine.MeshRenderer));
                    shadowRenderer.enabled = false;
                    shadowRenderer = (UnityEngine.MeshRenderer)owner.shadowRightHitter.GetComponent(typeof(UnityEngine.MeshRenderer));
                    shadowRenderer.enabled = true;
                } else {
                    owner.charObj.transform.position = new UnityEngine.Vector3(-115f, 0f, -10f);
                    UnityEngine.Vector3 angles = owner.charObj.transform.eulerAngles;
                    angles.y = 160f;
                    owner.charObj.transform.eulerAngles = angles;
                    shadowRenderer = (UnityEngine.MeshRenderer)owner.shadowLeftHitter.GetComponent(typeof(UnityEngine.MeshRenderer));
                    shadowRenderer.enabled = true;
                    shadowRenderer = (UnityEngine.MeshRenderer)owner.shadowRightHitter.GetComponent(typeof(UnityEngine.MeshRenderer));
                    shadowRenderer.enabled = false;
                }
                // The model copies the controller's world position and angles before being
                // parented, so it sits at the controller's origin. SetAniObj then hands the model
                // to the controller object.
                hitterObj = owner.gi.curChar.obj;
                hitterObj.transform.position = owner.charObj.transform.position;
                hitterObj.transform.eulerAngles = owner.charObj.transform.eulerAngles;
                hitterObj.transform.parent = owner.charObj.transform;
                owner.charObj.SendMessage("SetAniObj", hitterObj);
                // Only the x scale changes: 1 with leftHitter false and −1 with it true. One named
                // character takes the opposite sign in both cases. Example: leftHitter true for
                // that character gives x = 1.
                UnityEngine.Vector3 scale = hitterObj.transform.localScale;
                if (!owner.ci.leftHitter) {
                    if (owner.ci.charName == "Johnson") {
                        scale.x = -1f;
                    } else {
                        scale.x = 1f;
                    }
                } else if (owner.ci.charName == "Johnson") {
                    scale.x = 1f;
                } else {
                    scale.x = -1f;
                }
                hitterObj.transform.localScale = scale;
                // Records the model's final world pose, after parenting and the scale flip, in
                // hitterPos and hitterAngle.
                owner.hitterPos = hitterObj.transform.position;
                owner.hitterAngle = hitterObj.transform.eulerAngles;
                owner.specialCostumeEff = owner.gi.GetSpecialCostumeType(owner.gi.curChar);
                // A non-negative special costume type adds the effect prefab as a child at
                // charObj's origin. A negative value adds none.
                if (owner.specialCostumeEff >= 0) {
                    effectObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.GameObject)UnityEngine.Resources.Load("effect/force_ch08", typeof(UnityEngine.GameObject)));
                    effectObj.transform.parent = owner.charObj.transform;
                    effectObj.transform.localPosition = UnityEngine.Vector3.zero;
                }
                // ResetMotion is sent last, after the model and any effect are in place.
                owner.charObj.SendMessage("ResetMotion");
                YieldDefault(1);
                return false;
            }
        }
    }

    [System.Serializable]
    internal sealed class LoadPitcherGenerator : Boo.Lang.GenericGenerator<UnityEngine.Coroutine> {
        internal game_controller owner;
        public LoadPitcherGenerator(game_controller self_) {
            owner = self_;
        }
        public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator() {
            return new game_controller.LoadPitcherGenerator.LoadPitcherEnumerator(owner);
        }
        [System.Serializable]
        internal sealed class LoadPitcherEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator {
            /// <summary>
            /// costumeType holds the pitcher's special costume type; only a non-negative value adds
            /// the effect.
            /// </summary>
            internal int costumeType;
            internal UnityEngine.GameObject effectObj;
            internal game_controller owner;
            public LoadPitcherEnumerator(game_controller self_) {
                owner = self_;
            }
            /// <summary>
            /// Each call creates a new pitcher object at the fixed position (2.8, 0, −1926) with
            /// zero rotation. Unlike charObj, it is not reused.
            /// </summary>
            public override bool MoveNext() {
                switch (_state) {
                    case 0: {
                        owner.pitcherObj = new UnityEngine.GameObject("pitcher_" + owner.gi.pitcherName);
                        owner.pitcherObj.transform.position = new UnityEngine.Vector3(2.8f, 0f, -1926f);
                        owner.pitcherObj.transform.eulerAngles = new UnityEngine.Vector3(0f, 0f, 0f);
                        owner.pitcherObj.tag = "Pitcher";
                        owner.pc = (pitcher_controller)owner.pitcherObj.AddComponent(typeof(pitcher_controller));
                        owner.pitcherObj.SendMessage("InitPlayerMode");
                        // pitcherInfo is kept only when its charName already equals pitcherName.
                        // Otherwise it is released and replaced by the Clone() result of the
                        // origin info for that name.
                        if (owner.gi.pitcherInfo != null && owner.gi.pitcherInfo.charName != owner.gi.pitcherName) {
                            owner.gi.pitcherInfo.Release();
                            owner.gi.pitcherInfo = null;
                        }
                        if (owner.gi.pitcherInfo == null) {
                            owner.gi.pitcherInfo = owner.gi.GetOriginCharInfo(owner.gi.pitcherName).Clone();
                        }
                        // State 2 resumes after pc.LoadPitcherObj finishes. It then adds the
                        // costume effect under the same rule as the hitter and resets motion.
                        return Yield(2, owner.pc.StartCoroutine_Auto(owner.pc.LoadPitcherObj(owner.gi.pitcherInfo)));
                    }
                    case 2: {
                        costumeType = owner.gi.GetSpecialCostumeType(owner.gi.pitcherInfo);
                        if (costumeType >= 0) {
                            effectObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.GameObject)UnityEngine.Resources.Load("effect/force_ch08", typeof(UnityEngine.GameObject)));
                            effectObj.transform.parent = owner.pitcherObj.transform;
                            effectObj.transform.localPosition = UnityEngine.Vector3.zero;
                        }
                        owner.pitcherObj.SendMessage("ResetMotion");
                        YieldDefault(1);
                        return false;
                    }
                    default: {
                        return false;
                    }
                }
            }
        }
    }

    [System.Serializable]
    internal sealed class OnSceneCloseGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
        /// <summary>
        /// sceneName is passed from the generator to each enumerator it builds. MoveNext copies it
        /// into scene before comparing.
        /// </summary>
        internal string sceneName;
        internal game_controller owner;
        public OnSceneCloseGenerator(string sceneName, game_controller self_) {
            this.sceneName = sceneName;
            owner = self_;
        }
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
            return new game_controller.OnSceneCloseGenerator.OnSceneCloseEnumerator(sceneName, owner);
        }
        [System.Serializable]
        internal sealed class OnSceneCloseEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
            internal string scene;
            internal string sceneName;
            internal game_controller owner;
            public OnSceneCloseEnumerator(string sceneName, game_controller self_) {
                this.sceneName = sceneName;
                owner = self_;
            }
            /// <summary>
            /// Only the scene named "Openning" leads into play. Any other sceneName ends the
            /// coroutine at once with no changes.
            /// </summary>
            public override bool MoveNext() {
                switch (_state) {
                    case 0: {
                        scene = sceneName;
                        if (scene != "Openning") {
                            YieldDefault(1);
                            return false;
                        }
                        owner.bgm.PlayBGM("spec_ambient");
                        owner.scReadyGo.SendMessage("ReadyGo");
                        if (owner.gi.gameMode == game_info.GAMEMODE_VS_USER) {
                            owner.netObj.SendMessage("SendVSLoadComplete");
                        }
                        // In Unity, WaitForSeconds counts scaled time, so both half-second pauses
                        // here depend on Time.timeScale.
                        return Yield(2, new UnityEngine.WaitForSeconds(0.5f));
                    }
                    case 2: {
                        // Versus games show the top bar, and two story scenes start with side 1
                        // already damaged by 50% or 66% of its max HP, truncated by the int cast.
                        // Example: a max HP of 300 gives 150 in the first scene and 198 in the
                        // second.
                        if (owner.gi.IsVS()) {
                            owner.scVSTop.ShowVSTop();
                            if ((bool)owner.scStory) {
                                if (owner.scStory.GetCurScene() == "SCENE_02_04_02") {
                                    owner.scVSTop.AddDamage(1, (int)(owner.scVSTop.GetMaxHP(1) * 0.5f));
                                    owner.scVSTop.ConfirmDamage(1);
                                } else if (owner.scStory.GetCurScene() == "SCENE_02_07_03") {
                                    owner.scVSTop.AddDamage(1, (int)(owner.scVSTop.GetMaxHP(1) * 0.66f));
                                    owner.scVSTop.ConfirmDamage(1);
                                }
                            }
                            // With isPIP, only the PIP is shown. Otherwise the LIP is shown, plus
                            // the PIP when a story object exists, which matches the InitPIP and
                            // InitLIP choices in PreLoading.
                            if (owner.gi.isPIP) {
                                owner.scPIP.ShowPIP();
                            } else {
                                if ((bool)owner.storyObj) {
                                    owner.scPIP.ShowPIP();
                                }
                                owner.scLIP.ShowLIP();
                            }
                            owner.scNet.ClearCameraPIP();
                        } else {
                            owner.scArcadeHud.SendMessage("ShowHUDSlideIn");
                            // Outside versus games, the arcade HUD slides in. A goal tip appears
                            // only in the arcade phase without a story object, and IsLangKr picks
                            // between its two label strings.
                            if (!(bool)owner.storyObj && owner.gi.IsArcadePhase()) {
                                owner.scTrip.ShowGoalTip(!owner.gi.IsLangKr() ? "Pitcher Lv" : "투수 레벨", 5);
                                owner.scTrip.SetGoalIndicate(0, 1);
                                owner.scTrip.FlipIndicate(0);
                            }
                        }
                        return Yield(3, new UnityEngine.WaitForSeconds(0.5f));
                    }
                    case 3: {
                        // In versus-user mode, play waits in state 4 while isWaitOpponent stays
                        // true, with isShowWaitOpponent set for the whole wait. Other modes start
                        // at once.
                        if (owner.gi.gameMode != game_info.GAMEMODE_VS_USER) {
                            return StartPlaying();
                        }
                        owner.isShowWaitOpponent = true;
                        return WaitForOpponent();
                    }
                    case 4: {
                        return WaitForOpponent();
                    }
                    default: {
                        return false;
                    }
                }
            }

            private bool WaitForOpponent() {
                if (owner.isWaitOpponent) {
                    return YieldDefault(4);
                }
                owner.isShowWaitOpponent = false;
                return StartPlaying();
            }

            /// <summary>
            /// isPlaying is later read by the pause reload's ResumeGame to decide whether to show
            /// the resume dialog.
            /// </summary>
            private bool StartPlaying() {
                owner.isPlaying = true;
                owner.state = game_controller.STATE_WAIT;
                YieldDefault(1);
                return false;
            }
        }
    }

    [System.Serializable]
    internal sealed class PreLoadingGenerator : Boo.Lang.GenericGenerator<UnityEngine.Coroutine> {
        internal game_controller owner;
        public PreLoadingGenerator(game_controller self_) {
            owner = self_;
        }
        public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator() {
            return new game_controller.PreLoadingGenerator.PreLoadingEnumerator(owner);
        }
        [System.Serializable]
        internal sealed class PreLoadingEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator {
            internal game_controller owner;
            public PreLoadingEnumerator(game_controller self_) {
                owner = self_;
            }
            /// <summary>
            /// The loads run strictly in order: hitter, then pitcher, then stage, each starting
            /// only after the previous coroutine ends. The loading icon shown here is hidden in
            /// Finish on every path that completes.
            /// </summary>
            public override bool MoveNext() {
                switch (_state) {
                    case 0: {
                        owner.gi.thisObj.SendMessage("ShowLoadingIcon");
                        return Yield(2, owner.StartCoroutine_Auto(owner.LoadHitter()));
                    }
                    case 2: {
                        return Yield(3, owner.StartCoroutine_Auto(owner.LoadPitcher()));
                    }
                    case 3: {
                        return Yield(4, owner.StartCoroutine_Auto(owner.LoadStage()));
                    }
                    case 4: {
                        owner.ResetGameState();
                        // When assets are not kept, and always in versus-user mode, the three
                        // bundles are unloaded and their references set to null.
                        if (!owner.gi.IsKeepAsset() || owner.gi.gameMode == game_info.GAMEMODE_VS_USER) {
                            owner.abm.UnloadAsset(owner.gi.curChar.ab, false);
                            owner.abm.UnloadAsset(owner.gi.pitcherInfo.ab, false);
                            owner.abm.UnloadAsset(owner.gi.curStageAB, false);
                            owner.gi.curChar.ab = null;
                            owner.gi.pitcherInfo.ab = null;
                            owner.gi.curStageAB = null;
                        }
                        // Non-versus games end here. Versus games set up the mini view with
                        // InitPIP(false) when isPIP, with InitPIP(true) then InitLIP when a story
                        // object exists, or with InitLIP alone. Every versus path then forces the
                        // PIP camera.
                        if (!owner.gi.IsVS()) {
                            return Finish();
                        }
                        if (owner.gi.isPIP) {
                            return Yield(5, owner.scPIP.StartCoroutine_Auto(owner.scPIP.InitPIP(false)));
                        }
                        if ((bool)owner.storyObj) {
                            return Yield(6, owner.scPIP.StartCoroutine_Auto(owner.scPIP.InitPIP(true)));
                        }
                        return Yield(7, owner.scLIP.StartCoroutine_Auto(owner.scLIP.InitLIP()));
                    }
                    case 6: {
                        return Yield(7, owner.scLIP.StartCoroutine_Auto(owner.scLIP.InitLIP()));
                    }
                    case 5:
                    case 7: {
                        owner.scNet.ForcedSetCameraPIP();
                        return Finish();
                    }
                    default: {
                        return false;
                    }
                }
            }

            private bool Finish() {
                owner.gi.thisObj.SendMessage("HideLoadingIcon");
                YieldDefault(1);
                return false;
            }
        }
    }

    [System.Serializable]
    internal sealed class AskExitGenerator : Boo.Lang.GenericGenerator<object> {
        internal game_controller owner;
        public AskExitGenerator(game_controller self_) {
            owner = self_;
        }
        public override System.Collections.Generic.IEnumerator<object> GetEnumerator() {
            return new game_controller.AskExitGenerator.AskExitEnumerator(owner);
        }
        [System.Serializable]
        internal sealed class AskExitEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator {
            internal game_controller owner;
            public AskExitEnumerator(game_controller self_) {
                owner = self_;
            }
            /// <summary>
            /// The prompt depends on the mode: a yes/no pause dialog normally, or a choice dialog
            /// with the penalty text in versus-user mode. Both are read back through dlgChoiceNum.
            /// </summary>
            public override bool MoveNext() {
                switch (_state) {
                    case 0: {
                        if (owner.gi.gameMode != game_info.GAMEMODE_VS_USER) {
                            owner.gi.dlgResume.ShowDlgResumeYesNo("PAUSE", owner.gi.GetText(owner.gi.TXT_ASK_EXIT));
                        } else {
                            owner.gi.thisObj.SendMessage("ShowDlgChoice", owner.gi.GetText(owner.gi.TXT_BREAK_GAME_PENALTY));
                        }
                        return WaitForChoice();
                    }
                    case 2: {
                        return WaitForChoice();
                    }
                    default: {
                        return false;
                    }
                }
            }

            /// <summary>
            /// Polls each frame (state 2) while isInputAvail is false. Choice 1 exits and any other
            /// value just ends the coroutine; the resume prompt in the pause reload exits on 0
            /// instead.
            /// </summary>
            private bool WaitForChoice() {
                if (!owner.gi.isInputAvail) {
                    return YieldDefault(2);
                }
                if (owner.gi.dlgChoiceNum == 1) {
                    owner.isClosing = true;
                    // Online versus-user games set the exit filter to ignore and start the
                    // match-room exit message before leaving.
                    if (owner.gi.isOnline && owner.gi.gameMode == game_info.GAMEMODE_VS_USER) {
                        owner.scNet.SetUserExitFilter(NetAdaptor.USER_EXIT_FILETER_IGNORE);
                        owner.scNet.StartCoroutine_Auto(owner.scNet.SendExitMatchUpRoom());
                    }
                    owner.StartCoroutine_Auto(owner.OnExitUpperLevel());
                }
                YieldDefault(1);
                return false;
            }
        }
    }

    [System.Serializable]
    internal sealed partial class OnSwingMissGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
        internal game_controller owner;
        public OnSwingMissGenerator(game_controller self_) {
            owner = self_;
        }
        /// <summary>
        /// Each call returns a new enumerator bound to the same owner.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
            return new game_controller.OnSwingMissGenerator.OnSwingMissEnumerator(owner);
        }
        [System.Serializable]
        internal sealed partial class OnSwingMissEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
            internal game_controller owner;
            public OnSwingMissEnumerator(game_controller self_) {
                owner = self_;
            }
        }
    }
}
