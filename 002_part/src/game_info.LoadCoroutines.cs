/*
 * Loads game assets through coroutine state machines. Each generator creates a fresh enumerator
 * bound to the game_info instance, and its MoveNext moves through numbered states: 0 starts, 2 and
 * 3 resume after a yielded coroutine or download, and any other state ends. Most loaders start the
 * asset bundle manager's LoadAsset coroutine and yield it, then fetch the finished bundle with
 * GetAssetObj on resume, using the same path. Slot loading and slot release coordinate through the
 * shared isSlotLoading and cancelSlotLoading flags. Stage loading chains the in-stage advert
 * loader only after curStage is set.
 */
using System;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;
public partial class game_info : MonoBehaviour
{
	internal sealed partial class LoadHonorIconsGenerator : GenericGenerator<YieldInstruction>
	{
		internal game_info owner;

		public LoadHonorIconsGenerator(game_info self_)
		{
			owner = self_;
		}

		public override IEnumerator<YieldInstruction> GetEnumerator()
		{
			return new LoadHonorIconsEnumerator(owner);
		}

		internal sealed partial class LoadHonorIconsEnumerator : GenericGeneratorEnumerator<YieldInstruction>
		{
			internal string path;

			internal AssetBundle honorAB;

			internal game_info owner;

			public LoadHonorIconsEnumerator(game_info self_)
			{
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 0:
					path = owner.GetAssetBundlePath() + "honor.ab";
					honorAB = null;
					Debug.Log("LoadHonorIcons path=" + path);
					// Yield stores state 2 and hands Unity the load coroutine, so the next
					// MoveNext runs only after LoadAsset has finished.
					return Yield(2, owner.abm.StartCoroutine_Auto(owner.abm.LoadAsset(path)));
				case 2:
					honorAB = owner.abm.GetAssetObj(path);
					// A missing bundle is retried after a one-second wait through state 3, with no
					// limit on attempts, so isHonorLoaded stays false until the bundle is found.
					if (!honorAB)
					{
						return Yield(3, new WaitForSeconds(1f));
					}
					// Each honor owns three consecutive entries at honor*3 + variant; for an honor
					// constant of 2, its _01, _02 and _03 textures land at indices 6, 7 and 8.
					owner.honorIcons = new Texture2D[checked(game_info.HONOR_MAX * 3)];
					owner.honorIcons[checked(game_info.HONOR_UNBEATEN * 3 + 0)] = (Texture2D)honorAB.Load("Icon_Honor_Unbeaten_01", typeof(Texture2D));
					owner.honorIcons[checked(game_info.HONOR_UNBEATEN * 3 + 1)] = (Texture2D)honorAB.Load("Icon_Honor_Unbeaten_02", typeof(Texture2D));
					owner.honorIcons[checked(game_info.HONOR_UNBEATEN * 3 + 2)] = (Texture2D)honorAB.Load("Icon_Honor_Unbeaten_03", typeof(Texture2D));
					owner.honorIcons[checked(game_info.HONOR_MR_PERFECT * 3 + 0)] = (Texture2D)honorAB.Load("Icon_Honor_MrPerfect_01", typeof(Texture2D));
					owner.honorIcons[checked(game_info.HONOR_MR_PERFECT * 3 + 1)] = (Texture2D)honorAB.Load("Icon_Honor_MrPerfect_02", typeof(Texture2D));
					owner.honorIcons[checked(game_info.HONOR_MR_PERFECT * 3 + 2)] = (Texture2D)honorAB.Load("Icon_Honor_MrPerfect_03", typeof(Texture2D));
					owner.honorIcons[checked(game_info.HONOR_DRUM * 3 + 0)] = (Texture2D)honorAB.Load("Icon_Honor_Drum_01", typeof(Texture2D));
					owner.honorIcons[checked(game_info.HONOR_DRUM * 3 + 1)] = (Texture2D)honorAB.Load("Icon_Honor_Drum_02", typeof(Texture2D));
					owner.honorIcons[checked(game_info.HONOR_DRUM * 3 + 2)] = (Texture2D)honorAB.Load("Icon_Honor_Drum_03", typeof(Texture2D));
					owner.honorIcons[checked(game_info.HONOR_KILLER * 3 + 0)] = (Texture2D)honorAB.Load("Icon_Honor_Kill_01", typeof(Texture2D));
					owner.honorIcons[checked(game_info.HONOR_KILLER * 3 + 1)] = (Texture2D)honorAB.Load("Icon_Honor_Kill_02", typeof(Texture2D));
					owner.honorIcons[checked(game_info.HONOR_KILLER * 3 + 2)] = (Texture2D)honorAB.Load("Icon_Honor_Kill_03", typeof(Texture2D));
					owner.honorIcons[checked(game_info.HONOR_DAVID_GOLIATH * 3 + 0)] = (Texture2D)honorAB.Load("Icon_Honor_DavidGoalath_01", typeof(Texture2D));
					owner.honorIcons[checked(game_info.HONOR_DAVID_GOLIATH * 3 + 1)] = (Texture2D)honorAB.Load("Icon_Honor_DavidGoalath_02", typeof(Texture2D));
					owner.honorIcons[checked(game_info.HONOR_DAVID_GOLIATH * 3 + 2)] = (Texture2D)honorAB.Load("Icon_Honor_DavidGoalath_03", typeof(Texture2D));
					owner.honorIcons[checked(game_info.HONOR_ARMED * 3 + 0)] = (Texture2D)honorAB.Load("Icon_Honor_Armed_01", typeof(Texture2D));
					owner.honorIcons[checked(game_info.HONOR_ARMED * 3 + 1)] = (Texture2D)honorAB.Load("Icon_Honor_Armed_02", typeof(Texture2D));
					owner.honorIcons[checked(game_info.HONOR_ARMED * 3 + 2)] = (Texture2D)honorAB.Load("Icon_Honor_Armed_03", typeof(Texture2D));
					owner.honorIcons[checked(game_info.HONOR_DIA * 3 + 0)] = (Texture2D)honorAB.Load("Icon_Honor_dia_01", typeof(Texture2D));
					owner.honorIcons[checked(game_info.HONOR_DIA * 3 + 1)] = (Texture2D)honorAB.Load("Icon_Honor_dia_02", typeof(Texture2D));
					owner.honorIcons[checked(game_info.HONOR_DIA * 3 + 2)] = (Texture2D)honorAB.Load("Icon_Honor_dia_03", typeof(Texture2D));
					// Set only after all 21 texture loads above have been assigned.
					owner.isHonorLoaded = true;
					// YieldDefault(1) moves to the finished state, so any later MoveNext falls to
					// default and returns false.
					YieldDefault(1);
					return false;
				// Reached after the one-second wait; it restarts the bundle load and returns to
				// state 2 for another check.
				case 3:
					return Yield(2, owner.abm.StartCoroutine_Auto(owner.abm.LoadAsset(path)));
				default:
					return false;
				}
			}
		}
	}

	[Serializable]
	internal sealed class LoadSlotsGenerator : GenericGenerator<Coroutine>
	{
		internal game_info owner;

		public LoadSlotsGenerator(game_info self_)
		{
			owner = self_;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new LoadSlotsEnumerator(owner);
		}

		[Serializable]
		internal sealed class LoadSlotsEnumerator : GenericGeneratorEnumerator<Coroutine>
		{
			internal CharInfo currentChar;

			internal int slotIndex;

			internal string assetPath;

			internal int index;

			internal CharInfo[] slotList;

			internal int slotCount;

			internal game_info owner;

			public LoadSlotsEnumerator(game_info self_)
			{
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 0:
					// Marks loading as running; ReleaseSlots waits on this flag, and FinishLoading
					// clears it.
					owner.isSlotLoading = true;
					index = 0;
					slotList = owner.slots;
					slotCount = slotList.Length;
					for (; index < slotCount; index = checked(index + 1))
					{
						// The slot holding the current character takes its object, so the loop
						// below skips that slot when the object exists; other slots drop their
						// object and shadow so they get loaded again.
						if (owner.curChar != null && slotList[index].charName == owner.curChar.charName)
						{
							slotList[index].obj = owner.curChar.obj;
						}
						else
						{
							slotList[index].obj = null;
							slotList[index].shadow = null;
						}
						// Random.Range with int arguments excludes the maximum, so each slot gets
						// an exp value from 0 to 999999.
						slotList[index].exp = checked((uint)UnityEngine.Random.Range(0, 1000000));
					}
					slotIndex = 0;
					break;
				case 2:
					owner.slots[slotIndex].ab = owner.abm.GetAssetObj(assetPath);
					// A bundle that failed to load still reports the slot as complete and moves
					// on, leaving that slot without an object.
					if (!owner.slots[slotIndex].ab)
					{
						Camera.main.SendMessage("OnSlotLoadComplete", slotIndex);
						slotIndex = checked(slotIndex + 1);
						break;
					}
					// The object from the bundle is used directly, without instantiation, then
					// moved to the origin, activated and given a random costume extracted from the
					// bundle.
					owner.slots[slotIndex].obj = (GameObject)owner.slots[slotIndex].ab.Load(owner.GetCharObjectName(owner.slots[slotIndex]), typeof(GameObject));
					owner.slots[slotIndex].obj.transform.position = new Vector3(0f, 0f, 0f);
					owner.slots[slotIndex].obj.SetActiveRecursively(true);
					owner.slots[slotIndex].costume.Extract(owner.slots[slotIndex].obj, owner.slots[slotIndex].ab);
					owner.slots[slotIndex].costume.EquipRandom();
					// Cancellation is checked only after a slot finishes, so a ReleaseSlots
					// request waits for the current bundle load; the slot that was loading gets no
					// completion message.
					if (owner.cancelSlotLoading)
					{
						return FinishLoading();
					}
					Camera.main.SendMessage("OnSlotLoadComplete", slotIndex);
					slotIndex = checked(slotIndex + 1);
					break;
				default:
					return false;
				}
				// Shared loop for states 0 and 2: it scans on from slotIndex, sends
				// OnSlotLoadComplete to the main camera for each slot that needs no load, and
				// suspends at the first slot that needs a bundle.
				while (slotIndex < owner.slots.Length)
				{
					if (owner.slots[slotIndex].charName == null || owner.slots[slotIndex].charName.Length < 1)
					{
						Camera.main.SendMessage("OnSlotLoadComplete", slotIndex);
						slotIndex = checked(slotIndex + 1);
						continue;
					}
					if (owner.slots[slotIndex].obj)
					{
						Camera.main.SendMessage("OnSlotLoadComplete", slotIndex);
						slotIndex = checked(slotIndex + 1);
						continue;
					}
					// The path is the bundle folder plus the character file name plus .ab, and it
					// is kept in assetPath so state 2 fetches the same bundle.
					assetPath = owner.GetAssetBundlePath() + owner.GetCharFileName(owner.slots[slotIndex]) + ".ab";
					return Yield(2, owner.abm.StartCoroutine_Auto(owner.abm.LoadAsset(assetPath)));
				}
				// Reached once slotIndex passes the last slot; with three slots the camera has
				// received indices 0, 1 and 2 by this point.
				return FinishLoading();
			}

			/// <summary>
			/// Common exit: clears isSlotLoading so a waiting ReleaseSlots can proceed, and marks
			/// the enumerator finished.
			/// </summary>
			private bool FinishLoading()
			{
				owner.isSlotLoading = false;
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class ReleaseSlotsGenerator : GenericGenerator<object>
	{
		internal game_info owner;

		public ReleaseSlotsGenerator(game_info self_)
		{
			owner = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new ReleaseSlotsEnumerator(owner);
		}

		[Serializable]
		internal sealed class ReleaseSlotsEnumerator : GenericGeneratorEnumerator<object>
		{
			internal int index;

			internal game_info owner;

			public ReleaseSlotsEnumerator(game_info self_)
			{
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 0:
					// Asks a running LoadSlots to stop at its next slot boundary.
					owner.cancelSlotLoading = true;
					break;
				case 2:
					break;
				default:
					return false;
				}
				// Yields null and resumes in state 2 on the next frame until LoadSlots has cleared
				// isSlotLoading; if no load is running, it continues at once.
				if (owner.isSlotLoading)
				{
					return YieldDefault(2);
				}
				// Resets the request so the next LoadSlots run is not cancelled.
				owner.cancelSlotLoading = false;
				index = 0;
				for (; index < owner.slots.Length; index = checked(index + 1))
				{
					// Slots with the current character's name are skipped and keep their data; all
					// others are released.
					if (owner.curChar != null && owner.curChar.charName == owner.slots[index].charName)
					{
						continue;
					}
					owner.slots[index].Release();
				}
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class LoadCharGenerator : GenericGenerator<Coroutine>
	{
		internal CharInfo ci;

		/// <summary>
		/// Chooses between the loader's character and pitcher objects, and between the .ab and
		/// _p.ab bundles.
		/// </summary>
		internal bool isHigh;

		internal game_info owner;

		public LoadCharGenerator(CharInfo ci, bool isHigh, game_info self_)
		{
			this.ci = ci;
			this.isHigh = isHigh;
			owner = self_;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new LoadCharEnumerator(ci, isHigh, owner);
		}

		[Serializable]
		internal sealed class LoadCharEnumerator : GenericGeneratorEnumerator<Coroutine>
		{
			internal string assetPath;

			internal int mirroredScaleX;

			internal Vector3 mirroredScale;

			internal int normalScaleX;

			internal Vector3 normalScale;

			internal CharInfo ci;

			internal bool isHigh;

			internal game_info owner;

			public LoadCharEnumerator(CharInfo ci, bool isHigh, game_info self_)
			{
				this.ci = ci;
				this.isHigh = isHigh;
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 0:
					// An existing object is released first so the new load replaces it.
					if (ci != null && ci.obj)
					{
						ci.Release();
					}
					// The object loader is tried first; a bundle load happens only when it returns
					// nothing.
					if (isHigh)
					{
						ci.obj = owner.ol.GetCharObj(owner.GetCharObjectName(ci));
					}
					else
					{
						ci.obj = owner.ol.GetPitcherObj(owner.GetCharObjectName(ci));
					}
					// ab stays null when the object came from the loader, and Extract later
					// receives that null.
					ci.ab = null;
					if (!ci.obj)
					{
						if (isHigh)
						{
							assetPath = owner.GetAssetBundlePath() + owner.GetCharFileName(ci) + ".ab";
						}
						else
						{
							// Non-high loads use the pitcher bundle: a character file name with
							// _p.ab appended, under the bundle path.
							assetPath = owner.GetAssetBundlePath() + owner.GetCharFileName(ci) + "_p.ab";
						}
						return Yield(2, owner.abm.StartCoroutine_Auto(owner.abm.LoadAsset(assetPath)));
					}
					break;
				case 2:
					ci.ab = owner.abm.GetAssetObj(assetPath);
					ci.obj = (GameObject)ci.ab.Load(owner.GetCharObjectName(ci), typeof(GameObject));
					Debug.Log("ci.ab path=" + assetPath + ", ci.ab=" + ci.ab + ", ci.obj=" + ci.obj);
					// If the bundle lacks the named object, the bundle is unloaded and the
					// coroutine ends without instantiating anything, leaving ci.obj null.
					if (!ci.obj)
					{
						owner.abm.UnloadAsset(ci.ab);
						return false;
					}
					break;
				default:
					return false;
				}
				// Both paths reach here; the source object is replaced by a new instance placed
				// 50000 units below the origin and named after the character file.
				ci.obj = (GameObject)UnityEngine.Object.Instantiate(ci.obj, new Vector3(0f, -50000f, 0f), Quaternion.identity);
				ci.obj.name = owner.GetCharFileName(ci);
				// Costume parts are extracted from the new instance and bundle, and the default
				// costume is then equipped on them.
				ci.costume.Extract(ci.obj, ci.ab);
				owner.EquipDefaultCostume(ci);
				// The character named Johnson gets an x scale of -1, which mirrors it; every other
				// character gets 1, which resets any mirrored scale.
				if (ci.charName == "Johnson")
				{
					mirroredScaleX = -1;
					mirroredScale = ci.obj.transform.localScale;
					mirroredScale.x = mirroredScaleX;
					ci.obj.transform.localScale = mirroredScale;
				}
				else
				{
					normalScaleX = 1;
					normalScale = ci.obj.transform.localScale;
					normalScale.x = normalScaleX;
					ci.obj.transform.localScale = normalScale;
				}
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class LoadCharFullGenerator : GenericGenerator<Coroutine>
	{
		internal CharInfo ci;

		internal game_info owner;

		public LoadCharFullGenerator(CharInfo ci, game_info self_)
		{
			this.ci = ci;
			owner = self_;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new LoadCharFullEnumerator(ci, owner);
		}

		[Serializable]
		internal sealed class LoadCharFullEnumerator : GenericGeneratorEnumerator<Coroutine>
		{
			internal CharInfo ci;

			internal game_info owner;

			public LoadCharFullEnumerator(CharInfo ci, game_info self_)
			{
				this.ci = ci;
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 0:
					// Always loads the high variant, and completes only after LoadChar has
					// finished.
					return Yield(2, owner.StartCoroutine_Auto(owner.LoadChar(ci, true)));
				case 2:
					YieldDefault(1);
					return false;
				default:
					return false;
				}
			}
		}
	}

	[Serializable]
	internal sealed class LoadCurCharGenerator : GenericGenerator<Coroutine>
	{
		internal game_info owner;

		public LoadCurCharGenerator(game_info self_)
		{
			owner = self_;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new LoadCurCharEnumerator(owner);
		}

		[Serializable]
		internal sealed class LoadCurCharEnumerator : GenericGeneratorEnumerator<Coroutine>
		{
			internal GameObject savedObj;

			internal AssetBundle savedAssetBundle;

			internal CostumeMap savedCostume;

			internal game_info owner;

			public LoadCurCharEnumerator(game_info self_)
			{
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 0:
					// Out-of-range, null or unnamed selected slots end the coroutine without
					// touching curChar.
					if (owner.selectedSlot < 0 || owner.selectedSlot >= owner.slots.Length || owner.slots[owner.selectedSlot] == null)
					{
						return false;
					}
					if (owner.slots[owner.selectedSlot].charName == null || owner.slots[owner.selectedSlot].charName.Length < 1)
					{
						return false;
					}
					// Same character already loaded: in the same slot nothing changes; in another
					// slot, if its costume is not cleaned up, the slot data is cloned but keeps
					// the existing object, bundle and costume state, so no reload happens.
					if (owner.curChar != null && owner.curChar.charName == owner.slots[owner.selectedSlot].charName && owner.curChar.obj)
					{
						if (owner.curChar.slotIdx == owner.selectedSlot)
						{
							return false;
						}
						if (!owner.curChar.costume.isCleanUp)
						{
							savedObj = owner.curChar.obj;
							savedAssetBundle = owner.curChar.ab;
							savedCostume = owner.curChar.costume;
							// The old object, bundle and costume are held in fields because Clone
							// replaces curChar before they are copied across.
							owner.curChar = owner.slots[owner.selectedSlot].Clone();
							owner.curChar.obj = savedObj;
							owner.curChar.ab = savedAssetBundle;
							savedCostume.CopyTo(owner.curChar.costume);
							return false;
						}
					}
					// Otherwise the old character is released, and curChar gets its own clone of
					// the slot, which is then loaded.
					if (owner.curChar != null)
					{
						owner.curChar.Release();
					}
					owner.curChar = owner.slots[owner.selectedSlot].Clone();
					return Yield(2, owner.StartCoroutine_Auto(owner.LoadChar(owner.curChar)));
				case 2:
					YieldDefault(1);
					return false;
				default:
					return false;
				}
			}
		}
	}

	[Serializable]
	internal sealed class LoadAdvertiseInStageGenerator : GenericGenerator<WWW>
	{
		internal game_info owner;

		public LoadAdvertiseInStageGenerator(game_info self_)
		{
			owner = self_;
		}

		public override IEnumerator<WWW> GetEnumerator()
		{
			return new LoadAdvertiseInStageEnumerator(owner);
		}

		[Serializable]
		internal sealed class LoadAdvertiseInStageEnumerator : GenericGeneratorEnumerator<WWW>
		{
			internal Component[] renderers;

			internal Material adMaterial;

			internal MeshRenderer meshRenderer;

			internal string adPath;

			internal WWW www;

			internal int index;

			internal Component[] rendererList;

			internal int rendererCount;

			internal game_info owner;

			public LoadAdvertiseInStageEnumerator(game_info self_)
			{
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 0:
					if (!owner.curStage)
					{
						return false;
					}
					// Finds the first MeshRenderer under the stage whose name contains _ad_; its
					// shared material receives the advert, so every renderer using that material
					// shows it.
					renderers = owner.curStage.GetComponentsInChildren(typeof(MeshRenderer));
					adMaterial = null;
					index = 0;
					rendererList = renderers;
					rendererCount = rendererList.Length;
					for (; index < rendererCount; index = checked(index + 1))
					{
						if (((MeshRenderer)rendererList[index]).name.IndexOf("_ad_") >= 0)
						{
							adMaterial = ((MeshRenderer)rendererList[index]).sharedMaterial;
							break;
						}
					}
					// A stage without such a renderer gets no download.
					if (!adMaterial)
					{
						return false;
					}
					adPath = owner.GetAssetBundlePath() + "ad.png";
					// The advert image is read from ad.png in the bundle folder through WWW, and
					// Unity resumes this enumerator when the download completes.
					www = new WWW(adPath);
					return Yield(2, www);
				case 2:
					if (www.isDone)
					{
						// The image is written into the material's existing main texture, which
						// the cast requires to be a Texture2D.
						www.LoadImageIntoTexture((Texture2D)adMaterial.mainTexture);
						YieldDefault(1);
					}
					return false;
				default:
					return false;
				}
			}
		}
	}

	[Serializable]
	internal sealed class LoadStageGenerator : GenericGenerator<Coroutine>
	{
		internal string loadStageName;

		internal game_info owner;

		public LoadStageGenerator(string loadStageName, game_info self_)
		{
			this.loadStageName = loadStageName;
			owner = self_;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new LoadStageEnumerator(loadStageName, owner);
		}

		[Serializable]
		internal sealed class LoadStageEnumerator : GenericGeneratorEnumerator<Coroutine>
		{
			internal GameObject stageObj;

			internal GameObject stageCol;

			internal string assetPath;

			internal spectator_controller spectators;

			internal string stageName;

			internal game_info owner;

			public LoadStageEnumerator(string loadStageName, game_info self_)
			{
				stageName = loadStageName;
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 0:
					// Requesting the stage that is already loaded only reactivates it, with no
					// bundle load.
					if (owner.curStage && owner.curStage.name == stageName)
					{
						owner.curStage.SetActiveRecursively(true);
						return false;
					}
					if (owner.curStage)
					{
						// The previous stage is released before the new one loads.
						owner.ReleaseStage();
					}
					stageObj = owner.ol.GetStageObj(stageName);
					stageCol = owner.ol.GetStageCol(stageName);
					owner.curStageSky = owner.ol.GetStageSky(stageName);
					assetPath = owner.GetAssetBundlePath() + stageName + ".ab";
					return Yield(2, owner.abm.StartCoroutine_Auto(owner.abm.LoadAsset(assetPath)));
				case 2:
					// The bundle stays in curStageAB because the spectator controller loads its
					// resources from it below.
					owner.curStageAB = owner.abm.GetAssetObj(assetPath);
					stageObj = (GameObject)owner.curStageAB.Load(stageName, typeof(GameObject));
					// Assets follow a naming scheme: for stage name S, the bundle S.ab holds
					// object S, collider S_col and material skybox_S.
					stageCol = (GameObject)owner.curStageAB.Load(stageName + "_col", typeof(GameObject));
					// The skybox material is instantiated, so tint changes apply to a copy and not
					// to the bundle asset.
					owner.curStageSky = (Material)UnityEngine.Object.Instantiate((Material)owner.curStageAB.Load("skybox_" + stageName, typeof(Material)));
					stageObj = (GameObject)UnityEngine.Object.Instantiate(stageObj, new Vector3(0f, 0f, 0f), owner.transform.rotation);
					stageCol = (GameObject)UnityEngine.Object.Instantiate(stageCol, new Vector3(0f, 0f, 0f), owner.transform.rotation);
					stageObj.name = stageName;
					stageObj.tag = "Stadium";
					// Components are added by name: spectators load their resources from the
					// bundle, material_tint drives fading, and collision_setup goes on the
					// collider instance.
					spectators = (spectator_controller)stageObj.AddComponent("spectator_controller");
					spectators.LoadRes(owner.curStageAB);
					stageObj.AddComponent("material_tint");
					stageCol.AddComponent("collision_setup");
					// curStage must be set before the advert loader starts, because that loader
					// searches curStage and exits when it is missing.
					owner.curStage = stageObj;
					owner.curStageCol = stageCol;
					owner.defaultStageName = stageName;
					return Yield(3, owner.StartCoroutine_Auto(owner.LoadAdvertiseInStage()));
				case 3:
					YieldDefault(1);
					return false;
				default:
					return false;
				}
			}
		}
	}
}
