/*
 * Coroutine state machines on NetAdaptor drive the versus-room flow: joining a room, leaving a
 * match-up room, reacting to a user leaving, the opponent's slot choice, readying up and sending
 * chat. Each generator stores the NetAdaptor and builds a fresh enumerator whose MoveNext switches
 * on _state. State 0 runs the first step and state 1 means finished; higher states resume after a
 * yielded coroutine, a timed wait or a one-frame poll. They share NetAdaptor state: isJoinedRoom,
 * the exit filter set through SetUserExitFilter, gi's slot and character fields, and errCode,
 * which is read after a WaitRecv coroutine finishes.
 */
using System;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;

public partial class NetAdaptor : UnityEngine.MonoBehaviour
{
	internal sealed partial class JoinedRoomGenerator : GenericGenerator<UnityEngine.Coroutine>
	{
		/// <summary>
		/// Handed to every enumerator from GetEnumerator, so each enumeration starts at state 0
		/// with its own locals.
		/// </summary>
		internal NetAdaptor self;

		public JoinedRoomGenerator(NetAdaptor self_)
		{
			self = self_;
		}

		public override IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new NetAdaptor.JoinedRoomGenerator.JoinedRoomEnumerator(self);
		}

		[Serializable]
		internal sealed class JoinedRoomEnumerator : GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Set only when IsKeepAsset is false. It is looked up on the "GameInfo" object each
			/// time a bundle is unloaded.
			/// </summary>
			internal assetbundle_manager assetManager;

			internal NetAdaptor self;

			public JoinedRoomEnumerator(NetAdaptor self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				// 2 polls each frame until the "single" scene is left, 3 resumes after the
				// opponent's character loads, and 4 resumes after the player's own character
				// loads.
				switch (_state)
				{
				case 0:
					break;
				case 1:
					return false;
				case 2:
					return WaitForSingleLevelExit();
				case 3:
					return OnOpponentCharLoaded();
				case 4:
					return OnCurrentCharLoaded();
				}
				// In the "channel" scene the join is dropped before isJoinedRoom or the exit
				// filter is touched.
				if (UnityEngine.Application.loadedLevelName == "channel")
				{
					return false;
				}
				self.isJoinedRoom = true;
				// While loading, a user exit is handled as a room exit by UserExitRoomEnumerator.
				self.SetUserExitFilter(NetAdaptor.USER_EXIT_FILETER_EXIT_ROOM);
				if (UnityEngine.Application.loadedLevelName == "single")
				{
					// From "single", main is asked to break the room, and loading waits until the
					// scene name changes.
					self.SendToMain("BreakRoom");
					return WaitForSingleLevelExit();
				}
				return StartOpponentLoad();
			}

			private bool WaitForSingleLevelExit()
			{
				if (UnityEngine.Application.loadedLevelName == "single")
				{
					// Yields null, so Unity calls MoveNext again next frame and state 2 re-enters
					// here.
					return YieldDefault(2);
				}
				return StartOpponentLoad();
			}

			private bool StartOpponentLoad()
			{
				self.gi.thisObj.SendMessage("HideDlgChoice");
				// The opponent needs a nickname and at least one slot. Otherwise the join is
				// rolled back: isJoinedRoom is cleared, the loading dialog is hidden and exits go
				// back to being ignored.
				if (self.netCore.server.Me.Opponent == null || string.IsNullOrEmpty(self.netCore.server.Me.Opponent.Nickname) || self.netCore.server.Me.Opponent.CharacterSlots == null || self.netCore.server.Me.Opponent.CharacterSlots.Count < 1)
				{
					self.gi.AddConsoleMsg("OnJoinedRoom : !netCore.server.Me.Opponent : #0");
					self.isJoinedRoom = false;
					self.gi.thisObj.SendMessage("HideDlgLoading");
					self.SetUserExitFilter(NetAdaptor.USER_EXIT_FILETER_IGNORE);
					return false;
				}
				// Builds the loading text as "[" + nickname + "] " followed by the wait-match
				// text.
				self.gi.thisObj.SendMessage("ShowDlgLoading", RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("[", self.netCore.server.Me.Opponent.Nickname), "] "), self.gi.GetText(self.gi.TXT_WAIT_MATCH)));
				self.gi.ReleaseOpponent();
				self.gi.oppSlots = self.CreateCharacterSlots(self.netCore.server.Me.Opponent);
				self.SetupItemInfo(self.netCore.server.Me.Opponent, self.gi.oppSlots);
				// LastPlayedSlotID is 1-based, so slot 1 maps to index 0. A value outside the
				// opponent's slots selects the first slot instead.
				self.gi.oppSelSlot = checked(self.netCore.server.Me.Opponent.LastPlayedSlotID - 1);
				// Examples with 3 slots: LastPlayedSlotID 0 gives -1 and LastPlayedSlotID 4 gives
				// 3; both fall back to 0.
				if (self.gi.oppSelSlot < 0 || self.gi.oppSelSlot >= self.gi.oppSlots.Length)
				{
					self.gi.oppSelSlot = 0;
				}
				// A Clone of the chosen slot becomes pitcherInfo, not the entry in oppSlots, so
				// the equipping below works on the copy.
				self.gi.pitcherInfo = self.gi.oppSlots[self.gi.oppSelSlot].Clone();
				self.gi.pitcherName = self.gi.pitcherInfo.charName;
				// Unity resumes this enumerator once LoadChar finishes, and state 3 continues in
				// OnOpponentCharLoaded.
				return Yield(3, self.gi.StartCoroutine_Auto(self.gi.LoadChar(self.gi.pitcherInfo)));
			}

			private bool OnOpponentCharLoaded()
			{
				self.gi.pitcherInfo.EquipAllBySelected();
				self.gi.pitcherInfo.costume.CleanUpUnnecessary();
				self.gi.HideOppCharObj();
				// Unless assets are kept, the bundle goes back to the manager and the reference is
				// cleared.
				if (!self.gi.IsKeepAsset())
				{
					assetManager = (assetbundle_manager)(object)UnityEngine.GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
					assetManager.UnloadAsset(self.gi.pitcherInfo.ab, false);
					self.gi.pitcherInfo.ab = null;
				}
				// The opponent can leave during the load yield, so the check is repeated. This
				// time a cancel notice is shown as well.
				if (self.netCore.server.Me.Opponent == null)
				{
					self.gi.AddConsoleMsg("OnJoinedRoom : !netCore.server.Me.Opponent : #1");
					self.gi.ReleaseOpponent();
					self.isJoinedRoom = false;
					self.gi.thisObj.SendMessage("HideDlgLoading");
					self.gi.thisObj.SendMessage("ShowDlgNotify", self.gi.GetText(self.gi.TXT_CANCEL_MATCHUP));
					self.SetUserExitFilter(NetAdaptor.USER_EXIT_FILETER_IGNORE);
					return false;
				}
				if (self.gi.oppUser == null)
				{
					// oppUser is created on first use and then reused by later joins.
					self.gi.oppUser = new UserInfo();
				}
				self.CopyUserToUserInfo(self.netCore.server.Me.Opponent, self.gi.oppUser);
				self.CopyUserToUserInfo(self.netCore.server.Me, self.gi.curUser);
				// Unlike the opponent's index, only the lower bound is checked: 0 gives -1, which
				// becomes 0.
				self.gi.selectedSlot = checked(self.netCore.server.Me.LastPlayedSlotID - 1);
				if (self.gi.selectedSlot < 0)
				{
					self.gi.selectedSlot = 0;
				}
				// State 4 picks up in OnCurrentCharLoaded after LoadCurChar completes.
				return Yield(4, self.gi.StartCoroutine_Auto(self.gi.LoadCurChar()));
			}

			private bool OnCurrentCharLoaded()
			{
				self.gi.curChar.EquipAllBySelected();
				self.gi.curChar.costume.CleanUpUnnecessary();
				self.gi.HideCurCharObj();
				if (!self.gi.IsKeepAsset())
				{
					assetManager = (assetbundle_manager)(object)UnityEngine.GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
					assetManager.UnloadAsset(self.gi.curChar.ab, false);
					self.gi.curChar.ab = null;
				}
				// This is the third opponent check. Both characters are loaded by now, so curChar
				// is released and nulled too.
				if (self.netCore.server.Me.Opponent == null)
				{
					self.gi.AddConsoleMsg("OnJoinedRoom : !netCore.server.Me.Opponent : #2");
					self.gi.ReleaseOpponent();
					self.gi.curChar.Release();
					self.gi.curChar = null;
					self.isJoinedRoom = false;
					self.gi.thisObj.SendMessage("HideDlgLoading");
					self.gi.thisObj.SendMessage("ShowDlgNotify", self.gi.GetText(self.gi.TXT_CANCEL_MATCHUP));
					self.SetUserExitFilter(NetAdaptor.USER_EXIT_FILETER_IGNORE);
				}
				else
				{
					self.gi.pipAI = false;
					self.gi.gameMode = game_info.GAMEMODE_VS_USER;
					self.gi.thisObj.SendMessage("HideDlgLoading");
					// isJoinedRoom ends false on both the success path and the cancel path.
					self.isJoinedRoom = false;
					// Still in "single", the scene is reloaded; otherwise main receives
					// OnJoinedRoom.
					if (UnityEngine.Application.loadedLevelName == "single")
					{
						UnityEngine.Application.LoadLevel("single");
					}
					else
					{
						self.SendToMain("OnJoinedRoom", string.Empty);
					}
					YieldDefault(1);
				}
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class ExitMatchUpRoomGenerator : GenericGenerator<UnityEngine.Coroutine>
	{
		internal NetAdaptor self;

		public ExitMatchUpRoomGenerator(NetAdaptor self_)
		{
			self = self_;
		}

		public override IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new NetAdaptor.ExitMatchUpRoomGenerator.ExitMatchUpRoomEnumerator(self);
		}

		[Serializable]
		internal sealed class ExitMatchUpRoomEnumerator : GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
		{
			internal NetAdaptor self;

			public ExitMatchUpRoomEnumerator(NetAdaptor self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 0:
					break;
				case 1:
					return false;
				case 2:
					// Reached after WaitRecv started below completes, marking the enumerator
					// finished.
					YieldDefault(1);
					return false;
				}
				// The request is sent, then this coroutine waits on WaitRecv as state 2.
				self.netCore.ExitMatchUpRoom();
				return Yield(2, self.StartCoroutine_Auto(self.WaitRecv()));
			}
		}
	}

	[Serializable]
	internal sealed class UserExitRoomGenerator : GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal NetAdaptor self;

		public UserExitRoomGenerator(NetAdaptor self_)
		{
			self = self_;
		}

		public override IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new NetAdaptor.UserExitRoomGenerator.UserExitRoomEnumerator(self);
		}

		[Serializable]
		internal sealed class UserExitRoomEnumerator : GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			/// <summary>
			/// A copy of self.userExitRoomFilter taken on the first MoveNext. Filter changes made
			/// later do not affect this run.
			/// </summary>
			internal int exitFilter;

			/// <summary>
			/// The game_controller on the MainCamera object, used only when a room exit happens in
			/// the "single" scene.
			/// </summary>
			internal game_controller gameController;

			/// <summary>
			/// The lobby user list panel, if present. Key input is blocked while the notice is up.
			/// </summary>
			internal gui_lobby_user_list_panel userListPanel;

			internal NetAdaptor self;

			public UserExitRoomEnumerator(NetAdaptor self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 0:
					break;
				case 1:
					return false;
				case 2:
				case 3:
					return ShowExitedRoomNotice();
				case 4:
					return WaitInputThenUnblock();
				}
				exitFilter = self.userExitRoomFilter;
				// For a room exit outside "single", only isUserExitRoom is set. Inside "single",
				// the game controller is told to leave the level and the notice follows one second
				// later.
				if (exitFilter == NetAdaptor.USER_EXIT_FILETER_EXIT_ROOM)
				{
					if (UnityEngine.Application.loadedLevelName != "single")
					{
						self.isUserExitRoom = true;
						YieldDefault(1);
						return false;
					}
					gameController = (game_controller)(object)UnityEngine.GameObject.FindWithTag("MainCamera").GetComponent(typeof(game_controller));
					gameController.SendMessage("OnExitUpperLevel");
					return Yield(2, new UnityEngine.WaitForSeconds(1f));
				}
				// A refused invite and a cancelled request reset dlgChoiceNum to -1, hide the
				// choice dialog, play the buzzer and show their own text. Any other filter value
				// just finishes.
				if (exitFilter == NetAdaptor.USER_EXIT_FILETER_REFUSE_INVITE)
				{
					self.gi.dlgChoiceNum = -1;
					self.gi.thisObj.SendMessage("HideDlgChoice");
					self.sfx.Play(play_sound.SFX_BUZZER_02);
					self.gi.thisObj.SendMessage("ShowDlgNotify", self.gi.GetText(self.gi.TXT_INVITE_REJECT));
				}
				else if (exitFilter == NetAdaptor.USER_EXIT_FILETER_REQUEST_CANCEL)
				{
					self.gi.dlgChoiceNum = -1;
					self.gi.thisObj.SendMessage("HideDlgChoice");
					self.sfx.Play(play_sound.SFX_BUZZER_02);
					self.gi.thisObj.SendMessage("ShowDlgNotify", self.gi.GetText(self.gi.TXT_CANCEL_REQUESTED));
				}
				YieldDefault(1);
				return false;
			}

			private bool ShowExitedRoomNotice()
			{
				// Polls each frame as state 3 until the MainCamera object carries a
				// gui_lobby_user_list_panel. Unity's bool conversion is false for a missing
				// component.
				if (!(bool)(UnityEngine.Object)(gui_lobby_user_list_panel)(object)UnityEngine.GameObject.FindWithTag("MainCamera").GetComponent(typeof(gui_lobby_user_list_panel)))
				{
					return YieldDefault(3);
				}
				userListPanel = (gui_lobby_user_list_panel)(object)UnityEngine.GameObject.FindWithTag("MainCamera").GetComponent(typeof(gui_lobby_user_list_panel));
				// With a game penalty, the advantage text is formatted with DpsAdd(channelType);
				// otherwise the plain exited-room text is shown.
				self.gi.thisObj.SendMessage("ShowDlgNotify", (!self.gi.isGamePenalty) ? self.gi.GetText(self.gi.TXT_EXITED_ROOM) : string.Format(self.gi.GetText(self.gi.TXT_VSUSER_GAME_ADVANTAGE), self.gi.DpsAdd(self.gi.channelType)));
				if ((bool)(UnityEngine.Object)userListPanel)
				{
					// Key input stays blocked until isInputAvail, which WaitInputThenUnblock polls
					// as state 4.
					userListPanel.IsKeyBlockTrue();
				}
				return WaitInputThenUnblock();
			}

			private bool WaitInputThenUnblock()
			{
				if (!self.gi.isInputAvail)
				{
					// Yields a frame and comes back through state 4.
					return YieldDefault(4);
				}
				if ((bool)(UnityEngine.Object)userListPanel)
				{
					userListPanel.IsKeyBlockFalse();
				}
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class OppSelectCharacterGenerator : GenericGenerator<object>
	{
		/// <summary>
		/// Arrives 1-based. The enumerator's copy is replaced by the 0-based index before it is
		/// sent.
		/// </summary>
		internal byte slotID;

		internal NetAdaptor self;

		public OppSelectCharacterGenerator(byte slotID, NetAdaptor self_)
		{
			this.slotID = slotID;
			self = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new NetAdaptor.OppSelectCharacterGenerator.OppSelectCharacterEnumerator(slotID, self);
		}

		[Serializable]
		internal sealed class OppSelectCharacterEnumerator : GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			internal byte slotID;

			internal NetAdaptor self;

			public OppSelectCharacterEnumerator(byte slotID, NetAdaptor self_)
			{
				this.slotID = slotID;
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 0:
					break;
				case 1:
					return false;
				case 2:
					return WaitInputThenExitRoom();
				}
				// Example: slotID 1 gives 0, which is sent to main. slotID 0 gives -1, and so does
				// any value past the last slot; both are rejected.
				int slot = slotID - 1;
				if (slot >= 0 && slot < self.gi.oppSlots.Length)
				{
					slotID = (byte)slot;
					self.SendToMain("OnOppSelectCharacter", slotID);
					YieldDefault(1);
					return false;
				}
				// On a bad slot, the notice stays up until input is available, and then the room
				// is left.
				self.gi.thisObj.SendMessage("ShowDlgNotify", "Invalid opponent slot");
				return WaitInputThenExitRoom();
			}

			private bool WaitInputThenExitRoom()
			{
				if (!self.gi.isInputAvail)
				{
					// Polls each frame through state 2 until input is available.
					return YieldDefault(2);
				}
				self.SendToMain("ExitRoom");
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class SetReadyGenerator : GenericGenerator<UnityEngine.Coroutine>
	{
		internal NetAdaptor self;

		public SetReadyGenerator(NetAdaptor self_)
		{
			self = self_;
		}

		public override IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new NetAdaptor.SetReadyGenerator.SetReadyEnumerator(self);
		}

		[Serializable]
		internal sealed class SetReadyEnumerator : GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
		{
			internal NetAdaptor self;

			public SetReadyEnumerator(NetAdaptor self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 0:
					break;
				case 1:
					return false;
				case 2:
					YieldDefault(1);
					return false;
				}
				// Same pattern as ExitMatchUpRoom: send the request, wait on WaitRecv, then
				// finish.
				self.netCore.SetReady();
				return Yield(2, self.StartCoroutine_Auto(self.WaitRecv()));
			}
		}
	}

	[Serializable]
	internal sealed class ChatMessageGenerator : GenericGenerator<UnityEngine.Coroutine>
	{
		/// <summary>
		/// The text passed to netCore.ChatMessage; the generator hands it to each enumerator it
		/// creates.
		/// </summary>
		internal string msg;

		internal NetAdaptor self;

		public ChatMessageGenerator(string msg, NetAdaptor self_)
		{
			this.msg = msg;
			self = self_;
		}

		public override IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new NetAdaptor.ChatMessageGenerator.ChatMessageEnumerator(msg, self);
		}

		[Serializable]
		internal sealed class ChatMessageEnumerator : GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
		{
			internal string msg;

			internal NetAdaptor self;

			public ChatMessageEnumerator(string msg, NetAdaptor self_)
			{
				this.msg = msg;
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 0:
					break;
				case 1:
					return false;
				case 2:
					// errCode is read after WaitRecv finishes. A value above zero shows the
					// bad-language notice.
					UnityEngine.Debug.Log(RuntimeServices.op_Addition("SendChatMessage  errCode=", self.errCode));
					if (self.errCode > 0)
					{
						self.gi.dlgNotify.ShowDlgNotify(self.gi.GetText(self.gi.TXT_BAD_LANGUAGE));
					}
					else
					{
						YieldDefault(1);
					}
					return false;
				}
				// Unity's null check: without a live netCore, nothing is sent and the enumeration
				// ends.
				if (!(bool)(UnityEngine.Object)self.netCore)
				{
					return false;
				}
				UnityEngine.Debug.Log(RuntimeServices.op_Addition("SendChatMessage  message=", msg));
				// After ChatMessage is sent, WaitRecv is started and yielded, so state 2 checks
				// errCode only once it completes.
				self.netCore.ChatMessage(msg);
				return Yield(2, self.StartCoroutine_Auto(self.WaitRecv()));
			}
		}
	}
}
