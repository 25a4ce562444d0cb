using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

public partial class game_controller : MonoBehaviour
{
	internal sealed partial class OnSwingMissGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal sealed partial class OnSwingMissEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Runs in two steps: wait 0.3 s, then release any held jog and swing input and allow
			/// swinging again.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						// Jog and swing buttons are only cleared when web input is absent; noSwing
						// is cleared either way.
						if ((!(bool)owner.scWebInput))
						{
							owner.scJogABS.ClearJogHold();
							owner.ClearSwingButton();
						}
						owner.noSwing = false;
						YieldDefault(1);
						return false;
					default:
						return Yield(2, new UnityEngine.WaitForSeconds(0.3f));
				}
			}
		}
	}

	/// <summary>
	/// Runs one pitch. Each wait resumes at a later step through _state: 2 is the special-ball
	/// roll, 3 the called-direction flip, 4 the throw, and 1 means finished.
	/// </summary>
	[Serializable]
	internal sealed class ThrowPitchRoutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal game_controller owner;
		
		public ThrowPitchRoutine(game_controller self_)
		{
			owner = self_;
		}
		
		/// <summary>
		/// Each enumeration starts from Begin with fresh per-pitch fields, so the routine can be
		/// run again for every pitch.
		/// </summary>
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new game_controller.ThrowPitchRoutine.ThrowPitchEnumerator(owner);
		}
		
		[Serializable]
		internal sealed class ThrowPitchEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal int direction;
			
			internal int forcedIdx;
			
			internal string sceneName;
			
			internal int pitchIdx;
			
			internal int scenePitchCount;
			
			internal pitcher_controller pitcher;
			
			internal int magicRate;
			
			internal float scoreRatio;
			
			internal game_controller owner;
			
			public ThrowPitchEnumerator(game_controller self_)
			{
				owner = self_;
			}
			
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						return RollSpecialBall();
					case 3:
						return FlipCalledDirection();
					case 4:
						return ThrowBall();
					default:
						return Begin();
				}
			}
			
			/// <summary>
			/// Every step first checks for STATE_THROW, because the state can change during any
			/// wait. Once it has changed, the pitch is dropped without a throw.
			/// </summary>
			private bool Begin()
			{
				if ((owner.state != game_controller.STATE_THROW))
				{
					return false;
				}
				owner.RestoreCameraSettings();
				// A hidden zone is re-centred and then shown. An already visible zone only gets
				// its bat cursor back and any held jog input cleared.
				if ((!owner.scStrikezone.isShow))
				{
					if ((!(bool)owner.scWebInput))
					{
						owner.scJogABS.ResetJogCenter();
						owner.scGyroABS.ResetGyroCenter();
					}
					owner.SendMessage("ShowStrikeZone");
				}
				else
				{
					owner.scStrikezone.ShowBatCursor();
					if ((!(bool)owner.scWebInput))
					{
						owner.scGyroABS.ShowStrikeZone();
						owner.scJogABS.ClearJogHold();
					}
				}
				if ((bool)owner.storyObj)
				{
					if ((owner.scStory.GetCurScene() == "SCENE_03_03_03"))
					{
						owner.ClearCycling();
						owner.GoCalledEvent();
					}
				}
				else if ((owner.gi.gameMode == game_info.GAMEMODE_SINGLE || owner.gi.gameMode == game_info.GAMEMODE_DAILY))
				{
					if (owner.gi.IsArcadePhase())
					{
						// The pitcher gains a level every five pitches. For example, pitchCount 12
						// gives indiCount 2. The level only ever rises, and it stops at phase 4
						// because indiCount must be below 5.
						owner.indiCount = owner.pitchCount / 5;
						if (((owner.indiCount < 5) && (owner.pc.GetPhase() < owner.indiCount)))
						{
							owner.pc.SetPhase(owner.indiCount);
							// The indicator is numbered from 1, one higher than the phase.
							owner.scTrip.FillGoalIndicate(checked(owner.indiCount + 1), 1);
							owner.scTrip.FlipIndicate(checked(owner.indiCount + 1));
							owner.scBottomText.ShowBottomText(owner.gi.GetText(owner.gi.TXT_PITCHER_LEVEL_UP));
							// Pause 0.7 s so the level-up text is seen, then continue at the
							// special-ball roll.
							return Yield(2, new UnityEngine.WaitForSeconds(0.7f));
						}
					}
				}
				return RollSpecialBall();
			}
			
			private bool RollSpecialBall()
			{
				// Alvarez gets a 33% chance of a special ball and everyone else 22%.
				// Random.Range(0, 100) returns 0 to 99, so the rate equals the percentage.
				if ((owner.gi.curChar.charName == "Alvarez"))
				{
					owner.specialRate = 33;
				}
				else
				{
					owner.specialRate = 22;
				}
				if ((UnityEngine.Random.Range(0, 100) < owner.specialRate))
				{
					// Scene SCENE_02_05_02 never gets a special ball.
					if ((!(bool)owner.storyObj || !(owner.scStory.GetCurScene() == "SCENE_02_05_02")))
					{
						do
						{
							// Only Twelve can roll the last index, SPECIAL_MAX - 1. The others
							// draw from below it.
							if ((owner.gi.curChar.charName == "Twelve"))
							{
								owner.curSpeicalBallIdx = UnityEngine.Random.Range(0, gui_specialball_text.SPECIAL_MAX);
							}
							else
							{
								owner.curSpeicalBallIdx = UnityEngine.Random.Range(0, checked(gui_specialball_text.SPECIAL_MAX - 1));
							}
						}
						while ((owner.curSpeicalBallIdx == gui_specialball_text.SPECIAL_POWERUP));
						if ((owner.state != game_controller.STATE_THROW))
						{
							return false;
						}
						owner.sfx.Play(play_sound.SFX_SPECIALBALL);
						owner.scSpecialballText.ShowSpecialBall(owner.curSpeicalBallIdx);
						// The special-ball text stays up for 0.3 s before the direction flip.
						return Yield(3, new UnityEngine.WaitForSeconds(0.3f));
					}
				}
				return FlipCalledDirection();
			}
			
			private bool FlipCalledDirection()
			{
				if ((owner.state != game_controller.STATE_THROW))
				{
					return false;
				}
				// A called left, centre or right direction flips its cycling marker and throws at
				// once. Any other value waits 0.8 s and then throws.
				direction = owner.calledDir;
				if ((direction == game_controller.DIR_LEFT))
				{
					owner.scCyclingController.FlipCyclingLeft();
				}
				else
				{
					if ((direction == game_controller.DIR_CENTER))
					{
						owner.scCyclingController.FlipCyclingCenter();
					}
					else
					{
						if ((direction == game_controller.DIR_RIGHT))
						{
							owner.scCyclingController.FlipCyclingRight();
						}
						else
						{
							return Yield(4, new UnityEngine.WaitForSeconds(0.8f));
						}
					}
				}
				return ThrowBall();
			}
			
			private bool ThrowBall()
			{
				if ((owner.state != game_controller.STATE_THROW))
				{
					return false;
				}
				// When all three directions have been used, the cycling markers start over.
				if ((((owner.cyclingLeft && owner.cyclingCenter) && owner.cyclingRight)))
				{
					owner.ClearCycling();
				}
				if (UnityEngine.Debug.isDebugBuild)
				{
					forcedIdx = 0;
					// In debug builds, the first forced key that is set throws that magic ball
					// index instead. Only that key is cleared. The step returns before pitchCount
					// is raised, so forced throws are not counted.
					while (forcedIdx < UnityScript.Lang.Extensions.get_length(owner.isForcedKey))
					{
						if (owner.isForcedKey[forcedIdx])
						{
							owner.pitcherObj.SendMessage("ThrowMagicBall", (object)forcedIdx);
							owner.isForcedKey[forcedIdx] = false;
							owner.noSwing = false;
							return false;
						}
						forcedIdx = checked(forcedIdx + 1);
					}
				}
				owner.ClearSwingButton();
				if ((bool)owner.storyObj)
				{
					sceneName = owner.scStory.GetCurScene();
					if ((sceneName == "SCENE_01_03_01"))
					{
						// Scene SCENE_01_03_01 cycles through the pitcher's pitchings in order.
						// For example, pitchCount 7 with 3 pitchings gives index 1. The first
						// pitch always uses index 0. A later pitch with no pitchings would divide
						// by zero.
						pitchIdx = ((owner.pitchCount != 0) ? (owner.pitchCount % UnityScript.Lang.Extensions.get_length(owner.gi.pitcherInfo.pitchings)) : 0);
						owner.pitcherObj.SendMessage("ThrowPitchBallWithMidRange", (object)pitchIdx);
						owner.isMagicBall = false;
					}
					else
					{
						if ((sceneName == "SCENE_01_04_02"))
						{
							owner.pitcherObj.SendMessage("ThrowPitchBallWithMidRangeRandom");
							owner.isMagicBall = false;
						}
						else
						{
							if ((sceneName == "SCENE_01_05_04"))
							{
								owner.pitcherObj.SendMessage("ThrowPitchBallWithPerfectRange");
								owner.isMagicBall = false;
							}
							else
							{
								if ((sceneName == "SCENE_01_06_01"))
								{
									owner.pitcherObj.SendMessage("ThrowPitchBallRandom");
									owner.isMagicBall = false;
								}
								else
								{
									if ((sceneName == "SCENE_01_06_03"))
									{
										// Scene SCENE_01_06_03 scripts only its first three
										// pitches: random, then slowed full range, then magic.
										// From the fourth pitch on nothing is thrown, yet
										// pitchCount still rises.
										scenePitchCount = owner.pitchCount;
										if ((scenePitchCount == 0))
										{
											owner.pitcherObj.SendMessage("ThrowPitchBallRandom");
											owner.isMagicBall = false;
										}
										else
										{
											if ((scenePitchCount == 1))
											{
												pitcher = (pitcher_controller)GameObject.FindWithTag("Pitcher").GetComponent(typeof(pitcher_controller));
												// Setting pitching 0 to speed 0.9 has no effect
												// until the style is set up again, so
												// SetupPitchingStyle must follow it before the
												// throw.
												pitcher.ci.pitchings[0].speed = 0.9f;
												pitcher.SetupPitchingStyle(pitcher.ci.leftPitcher, pitcher.ci.pitchStyle);
												owner.pitcherObj.SendMessage("ThrowPitchBallWithFullRange", (object)0);
												owner.isMagicBall = false;
											}
											else
											{
												if ((scenePitchCount == 2))
												{
													owner.pitcherObj.SendMessage("ThrowMagicBallRandom");
													owner.isMagicBall = true;
												}
											}
										}
									}
									else
									{
										if ((sceneName == "SCENE_01_06_06"))
										{
											// The magic chance grows by 5 points per combo. For
											// example, combo 4 gives 30 + 20 = 50%.
											magicRate = checked(30 + (owner.gameState.GetCombo() * 5));
											// A magic ball is only thrown when the pitcher has a
											// valid one. Otherwise the normal pitch is used
											// whatever the roll.
											if (((UnityEngine.Random.Range(0, 100) < magicRate) && owner.gi.pitcherInfo.IsValidMagicBall()))
											{
												owner.pitcherObj.SendMessage("ThrowMagicBallRandom");
												owner.isMagicBall = true;
											}
											else
											{
												owner.pc.StartCoroutine_Auto(owner.pc.ThrowPitchBallSingle(owner.gameState.GetScore()));
												owner.isMagicBall = false;
											}
										}
										else
										{
											if ((sceneName == "SCENE_02_04_02"))
											{
												// magicBallAttack is used up by one magic ball. If
												// no valid magic ball exists it stays set.
												if ((owner.magicBallAttack && owner.gi.pitcherInfo.IsValidMagicBall()))
												{
													owner.pitcherObj.SendMessage("ThrowMagicBallRandom");
													owner.magicBallAttack = false;
													owner.isMagicBall = true;
												}
												else
												{
													owner.pitcherObj.SendMessage("ThrowPitchBallWithPerfectRange");
													owner.isMagicBall = false;
												}
											}
											else
											{
												if ((sceneName == "SCENE_03_04_03"))
												{
													// Scene SCENE_03_04_03 uses a fixed 40% magic
													// chance.
													if (((UnityEngine.Random.Range(0, 100) < 40) && owner.gi.pitcherInfo.IsValidMagicBall()))
													{
														owner.pitcherObj.SendMessage("ThrowMagicBallRandom");
														owner.isMagicBall = true;
													}
													else
													{
														owner.pitcherObj.SendMessage("ThrowPitchBallWithPerfectRange");
														owner.isMagicBall = false;
													}
												}
												else
												{
													if ((sceneName == "SCENE_02_07_03"))
													{
														if ((owner.magicBallAttack && owner.gi.pitcherInfo.IsValidMagicBall()))
														{
															owner.pitcherObj.SendMessage("ThrowMagicBallRandom");
															owner.magicBallAttack = false;
															owner.isMagicBall = true;
														}
														else
														{
															owner.pitcherObj.SendMessage("ThrowPitchBallWithPerfectRange");
															owner.isMagicBall = false;
														}
													}
													else
													{
														if ((sceneName == "SCENE_03_07_07"))
														{
															// This scene throws a magic ball without checking
															// IsValidMagicBall.
															owner.pitcherObj.SendMessage("ThrowMagicBallRandom");
															owner.magicBallAttack = false;
															owner.isMagicBall = true;
														}
														else
														{
															if (owner.gi.IsVS())
															{
																if ((owner.magicBallAttack && owner.gi.pitcherInfo.IsValidMagicBall()))
																{
																	owner.pitcherObj.SendMessage("ThrowMagicBallRandom");
																	owner.magicBallAttack = false;
																	owner.isMagicBall = true;
																}
																else
																{
																	owner.pitcherObj.SendMessage("ThrowPitchBallRandom");
																	owner.isMagicBall = false;
																}
															}
															else
															{
																// Story scenes not listed above use the same pitch
																// choice as the non-story path.
																scoreRatio = (UnityBuiltins.parseFloat(owner.gameState.GetScore()) / 25000.0f);
																// The magic chance is 4 points per 25000 score,
																// capped at 40%. For example, score 100000 gives a
																// ratio of 4, so 16%. Any score above 250000 gives
																// 40. The cast truncates, so 30000 gives 4.8, which
																// becomes 4.
																magicRate = checked((int)((!((scoreRatio <= 10))) ? 40.0f : (scoreRatio * 4.0f)));
																if (((UnityEngine.Random.Range(0, 100) < magicRate) && owner.gi.pitcherInfo.IsValidMagicBall()))
																{
																	owner.pitcherObj.SendMessage("ThrowMagicBallRandom");
																	owner.isMagicBall = true;
																}
																else
																{
																	owner.pitcherObj.SendMessage("ThrowPitchBallSingle", (object)owner.gameState.GetScore());
																	owner.isMagicBall = false;
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				else
				{
					if (owner.gi.IsVS())
					{
						if ((owner.magicBallAttack && owner.gi.pitcherInfo.IsValidMagicBall()))
						{
							owner.pitcherObj.SendMessage("ThrowMagicBallRandom");
							owner.magicBallAttack = false;
							owner.isMagicBall = true;
						}
						else
						{
							owner.pitcherObj.SendMessage("ThrowPitchBallRandom");
							owner.isMagicBall = false;
						}
					}
					else
					{
						if (owner.gi.IsArcadePhase())
						{
							owner.pc.StartCoroutine_Auto(owner.pc.ThrowPitchArcadePhase());
							// Reads the magic flag right after starting the arcade pitch
							// coroutine. This relies on the coroutine setting it before its first
							// yield.
							owner.isMagicBall = owner.pc.IsThrowMagic();
						}
						else
						{
							scoreRatio = (UnityBuiltins.parseFloat(owner.gameState.GetScore()) / 25000.0f);
							magicRate = checked((int)((!((scoreRatio <= 10))) ? 40.0f : (scoreRatio * 4.0f)));
							if (((UnityEngine.Random.Range(0, 100) < magicRate) && owner.gi.pitcherInfo.IsValidMagicBall()))
							{
								owner.pitcherObj.SendMessage("ThrowMagicBallRandom");
								owner.isMagicBall = true;
							}
							else
							{
								owner.pc.StartCoroutine_Auto(owner.pc.ThrowPitchBallSingle(owner.gameState.GetScore()));
								owner.isMagicBall = false;
							}
						}
					}
				}
				// Counted after every throw path except the debug forced throw. The five-pitch
				// level-up and the scene scripts depend on this count.
				owner.pitchCount = checked(owner.pitchCount + 1);
				// Swinging is allowed again only after the pitch is sent.
				owner.noSwing = false;
				YieldDefault(1);
				return false;
			}
		}
	}
	
	[Serializable]
	internal sealed class HomerunEffectRoutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal game_controller owner;
		
		public HomerunEffectRoutine(game_controller self_)
		{
			owner = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new game_controller.HomerunEffectRoutine.HomerunEffectEnumerator(owner);
		}
		
		[Serializable]
		internal sealed class HomerunEffectEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal int hideY;
			
			internal UnityEngine.Vector3 pos;
			
			internal game_controller owner;
			
			public HomerunEffectEnumerator(game_controller self_)
			{
				owner = self_;
			}
			
			/// <summary>
			/// Shows the home-run effect at the ball for 0.4 s. After that the emitter is stopped
			/// and the effect is parked at y = -50000, out of view, rather than disabled.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						owner.gi.ParticleEmitterOff(owner.effHomerunEmit);
						// The same parking height is used by every effect in this file.
						hideY = -50000;
						pos = owner.effHomerun.transform.position;
						pos.y = (float)hideY;
						owner.effHomerun.transform.position = pos;
						YieldDefault(1);
						return false;
					default:
						// The effect is moved to the ball before the emitter starts, so particles
						// begin at the ball.
						owner.effHomerun.transform.position = owner.ballObj.transform.position;
						owner.gi.ParticleEmitterOn(owner.effHomerunEmit);
						return Yield(2, new UnityEngine.WaitForSeconds(0.4f));
				}
			}
		}
	}
	
	[Serializable]
	internal sealed class OutHomerunEffectRoutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal game_controller owner;
		
		public OutHomerunEffectRoutine(game_controller self_)
		{
			owner = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new game_controller.OutHomerunEffectRoutine.OutHomerunEffectEnumerator(owner);
		}
		
		[Serializable]
		internal sealed class OutHomerunEffectEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal int hideY;
			
			internal UnityEngine.Vector3 pos;
			
			internal game_controller owner;
			
			public OutHomerunEffectEnumerator(game_controller self_)
			{
				owner = self_;
			}
			
			/// <summary>
			/// Shows the out-home-run effect at the ball for 0.5 s, then stops it and parks it out
			/// of view.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						owner.gi.ParticleEmitterOff(owner.effOutHomerunEmit);
						hideY = -50000;
						pos = owner.effOutHomerun.transform.position;
						pos.y = (float)hideY;
						owner.effOutHomerun.transform.position = pos;
						YieldDefault(1);
						return false;
					default:
						owner.effOutHomerun.transform.position = owner.ballObj.transform.position;
						owner.gi.ParticleEmitterOn(owner.effOutHomerunEmit);
						return Yield(2, new UnityEngine.WaitForSeconds(0.5f));
				}
			}
		}
	}
	
	[Serializable]
	internal sealed class CrashEffectRoutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal game_controller owner;
		
		public CrashEffectRoutine(game_controller self_)
		{
			owner = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new game_controller.CrashEffectRoutine.CrashEffectEnumerator(owner);
		}
		
		[Serializable]
		internal sealed class CrashEffectEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal float raisedZ;
			
			internal UnityEngine.Vector3 showPos;
			
			internal int hideY;
			
			internal UnityEngine.Vector3 hidePos;
			
			internal game_controller owner;
			
			public CrashEffectEnumerator(game_controller self_)
			{
				owner = self_;
			}
			
			/// <summary>
			/// Shows the crash effect for 0.6 s, then stops it and parks it out of view.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						owner.gi.ParticleEmitterOff(owner.effCrashEmit);
						hideY = -50000;
						hidePos = owner.effCrash.transform.position;
						hidePos.y = (float)hideY;
						owner.effCrash.transform.position = hidePos;
						YieldDefault(1);
						return false;
					default:
						owner.effCrash.transform.position = owner.ballObj.transform.position;
						// The effect is placed 100 units further along z than the ball.
						raisedZ = owner.effCrash.transform.position.z + 100;
						showPos = owner.effCrash.transform.position;
						showPos.z = raisedZ;
						owner.effCrash.transform.position = showPos;
						owner.gi.ParticleEmitterOn(owner.effCrashEmit);
						return Yield(2, new UnityEngine.WaitForSeconds(0.6f));
				}
			}
		}
	}
	
	[Serializable]
	internal sealed class FoulEffectRoutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal game_controller owner;
		
		public FoulEffectRoutine(game_controller self_)
		{
			owner = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new game_controller.FoulEffectRoutine.FoulEffectEnumerator(owner);
		}
		
		[Serializable]
		internal sealed class FoulEffectEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal int hideY;
			
			internal UnityEngine.Vector3 pos;
			
			internal game_controller owner;
			
			public FoulEffectEnumerator(game_controller self_)
			{
				owner = self_;
			}
			
			/// <summary>
			/// Shows the foul effect for 0.4 s, then stops it and parks it out of view.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						owner.gi.ParticleEmitterOff(owner.effFoulEmit);
						hideY = -50000;
						pos = owner.effFoul.transform.position;
						pos.y = (float)hideY;
						owner.effFoul.transform.position = pos;
						YieldDefault(1);
						return false;
					default:
						// Only a ball with negative z that is at least 6000 units from the origin
						// gets the effect. Otherwise the routine ends at once and nothing is shown
						// or hidden.
						if (((owner.ballObj.transform.position.z < 0) && (UnityEngine.Vector3.Distance(owner.ballObj.transform.position, new UnityEngine.Vector3((float)0, (float)0, (float)0)) >= 6000)))
						{
							owner.effFoul.transform.position = owner.ballObj.transform.position;
							owner.gi.ParticleEmitterOn(owner.effFoulEmit);
							return Yield(2, new UnityEngine.WaitForSeconds(0.4f));
						}
						return false;
				}
			}
		}
	}
	
	[Serializable]
	internal sealed class HitEffectRoutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal game_controller owner;
		
		public HitEffectRoutine(game_controller self_)
		{
			owner = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new game_controller.HitEffectRoutine.HitEffectEnumerator(owner);
		}
		
		[Serializable]
		internal sealed class HitEffectEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal int hideY;
			
			internal UnityEngine.Vector3 pos;
			
			internal game_controller owner;
			
			public HitEffectEnumerator(game_controller self_)
			{
				owner = self_;
			}
			
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						owner.gi.ParticleEmitterOff(owner.effHitEmit);
						hideY = -50000;
						pos = owner.effHit.transform.position;
						pos.y = (float)hideY;
						owner.effHit.transform.position = pos;
						YieldDefault(1);
						return false;
					default:
						owner.effHit.transform.position = owner.ballObj.transform.position;
						owner.gi.ParticleEmitterOn(owner.effHitEmit);
						return Yield(2, new UnityEngine.WaitForSeconds(0.4f));
				}
			}
		}
	}
	
	[Serializable]
	internal sealed class CalledMotionRoutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal game_controller owner;
		
		public CalledMotionRoutine(game_controller self_)
		{
			owner = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new game_controller.CalledMotionRoutine.CalledMotionEnumerator(owner);
		}
		
		[Serializable]
		internal sealed class CalledMotionEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal game_controller owner;
			
			public CalledMotionEnumerator(game_controller self_)
			{
				owner = self_;
			}
			
			/// <summary>
			/// Plays the called-direction motion and, 1 s later, the called sound.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						owner.sfx.Play(play_sound.SFX_CALLED);
						YieldDefault(1);
						return false;
					default:
						// In a user-versus match the called direction is also sent over the
						// network, unless the match is closing.
						if ((owner.gi.gameMode == game_info.GAMEMODE_VS_USER && !owner.isClosing))
						{
							owner.netObj.SendMessage("SendVSCalled", (object)owner.calledDir);
						}
						owner.charObj.SendMessage("PlayCalledMotion", (object)owner.calledDir);
						return Yield(2, new UnityEngine.WaitForSeconds((float)1));
				}
			}
		}
	}
	
#if GENERATOR_BODY_MISSING // a compiled generator head whose MoveNext stands nowhere: left out of the build (README)
	[Serializable]
	internal sealed partial class OnResultGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal string r;
		
		internal game_controller owner;
		
		/// <summary>
		/// Keeps the string and the controller so each enumeration gets them.
		/// </summary>
		public OnResultGenerator(string r, game_controller self_)
		{
			this.r = r;
			owner = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new game_controller.OnResultGenerator.OnResultEnumerator(r, owner);
		}
		
		[Serializable]
		internal sealed partial class OnResultEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal VSHitResultInfo dgu;
			
			internal UnityEngine.GameObject dgv;
			
			internal bool dgw;
			
			internal bool dgx;
			
			internal string dgy;
			
			internal int dgz;
			
			internal int dha;
			
			internal int dhb;
			
			internal int dhc;
			
			internal int dhd;
			
			internal int dhe;
			
			internal int dhf;
			
			internal float dhg;
			
			internal int dhh;
			
			internal float dhi;
			
			internal int dhj;
			
			internal int dhk;
			
			internal int dhl;
			
			internal int dhm;
			
			internal int dhn;
			
			internal string r;
			
			internal game_controller owner;
			
			public OnResultEnumerator(string r, game_controller self_)
			{
				this.r = r;
				owner = self_;
			}
		}
	}
#endif
}
