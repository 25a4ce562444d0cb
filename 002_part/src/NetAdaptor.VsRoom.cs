/*
 * Carries the versus-room side of the network layer: entering channels, ranking and user lists,
 * invitations, quick match, room join and exit, and the live relay of pitches, swings, calls and
 * hit results between the two players. Send* coroutines issue a request through netCore, run
 * WaitRecv, then read errCode, which the Ret* callbacks set together with isRecved. On* and Ret*
 * callbacks turn server data into gi state and pass events to scene objects through SendToMain and
 * SendMessage. userExitRoomFilter is set at each stage of the invitation and room flow and decides
 * how OnUserExitRoom reacts. pipCam caches the camera that receives relayed opponent events.
 */
using System;

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityScript.Lang;

using BrateBex.Game.Drariria.CommGame2Lhotse;
using BrateBex.Game.Drariria.CommGame2Drariria;

public partial class NetAdaptor : MonoBehaviour
{
    /// <summary>
    /// Rebuilds gi.listRanking from the server records and notifies the main object in every case.
    /// The list is nulled first, so an empty reply leaves no stale ranking behind.
    /// </summary>
    public virtual void RetGetMatchUpRanking(UserMatchUpRankingInfo[] ri)
    {
        isRecved = true;
        errCode = 0;
        gi.listRanking = null;
        if (ri.Length < 1)
        {
            SendToMain("OnRecvRanking");
            return;
        }
        gi.listRanking = new RankInfo[ri.Length];
        for (int i=0; i<ri.Length; i++)
        {
            gi.listRanking[i] = new RankInfo();
            gi.listRanking[i].ranking = (int)ri[i].m_ranking;
            // The server country code is shifted down by one to get a zero-based index, so code 1
            // becomes nation 0; titles are looked up by index in gi.callTitles.
            gi.listRanking[i].nation = ri[i].m_countryCode - 1;
            gi.listRanking[i].homerun = gi.callTitles[(int)ri[i].m_title];
            gi.listRanking[i].name = ri[i].m_nickname;
            gi.listRanking[i].dp = (int)ri[i].m_score;
            // Only the first seven converted honor values are copied, so the converted array must
            // hold at least seven entries.
            byte[] honor = DraririaProxyServer.ConvertHonorToArray(ri[i].m_honor);
            gi.listRanking[i].honor = new int[7];
            for (int j=0; j<gi.listRanking[i].honor.Length; j++)
            {
                gi.listRanking[i].honor[j] = honor[j];
            }
            gi.listRanking[i].win = 55;
            gi.listRanking[i].lose = 100;
            gi.listRanking[i].place = "Korea Willissan";
        }

        SendToMain("OnRecvRanking");
        return;
    }

    /// <summary>
    /// Stores the server's channel-list hash in uparam and marks the reply as received; errCode is
    /// left unchanged.
    /// </summary>
    public virtual void RetGetChannelListHashFromServer(uint serverHash)
    {
        isRecved = true;
        uparam = serverHash;
        return;
    }

    public virtual IEnumerator SendGetAvailChannel()
    {
        netCore.GetAvailChannel();
        yield return StartCoroutine_Auto (WaitRecv ());
    }

    public virtual IEnumerator SendEnterChannel(int channelIdx)
    {
        if (!netCore.isOnline)
            yield break;
        // The index is narrowed to a byte before the enum cast, so only its low eight bits count:
        // 257 becomes channel 1.
        CHANNEL_TYPE channelID = (CHANNEL_TYPE)((byte)channelIdx);
        netCore.EnterChannel(channelID);
        yield return StartCoroutine_Auto (WaitRecv (gi.GetText(gi.TXT_ENTER_CHANNEL)));
        // errCode is read only after WaitRecv returns, once the reply handler has set it.
        if (errCode != 0)
        {
			SendErrInfo("EnterChannel", (uint)errCode);
            yield break;
        }
    }

    public virtual IEnumerator SendExitChannel()
    {
        netCore.ExitChannel();
        yield return StartCoroutine_Auto(WaitRecv(gi.GetText(gi.TXT_LEAVE_CHANNEL)));
        if (errCode != 0)
        {
            SendErrInfo("ExitChannel", (uint)errCode);
            yield break;
        }
    }

    /// <summary>
    /// Sends the request and returns at once, without waiting for a reply.
    /// </summary>
    public virtual void SendGetMatchUpUserListRecommend()
    {
        netCore.GetMatchUpUserList(MATCHUP_USER_LIST_TYPE.RECOMMEND);
        return;
    }

    public virtual void SendGetMatchUpUserListRival()
    {
        netCore.GetMatchUpUserList(MATCHUP_USER_LIST_TYPE.RIVAL);
        return;
    }

    public virtual IEnumerator SendAddRival(uint userSN)
    {
        netCore.AddRival(userSN);
        yield return StartCoroutine_Auto (WaitRecv (gi.GetText(gi.TXT_ADD_RIVAL)));
    }

    public virtual IEnumerator SendAddRivalName(string userName)
    {
        netCore.AddRivalName(userName);
        yield return StartCoroutine_Auto (WaitRecv (gi.GetText(gi.TXT_ADD_RIVAL)));
    }

    public virtual IEnumerator SendDeleteRival(uint userSN)
    {
        netCore.DeleteRival(userSN);
        yield return StartCoroutine_Auto (WaitRecv (gi.GetText(gi.TXT_DEL_RIVAL)));
    }

    public virtual IEnumerator SendAddFriends(string[] friendsID)
    {
        netCore.AddFriends(friendsID);
        yield return StartCoroutine_Auto (WaitRecv (gi.GetText(gi.TXT_ADD_FRIEND)));
    }

    /// <summary>
    /// Requests the friend list, waits, shows the error text on failure, and on success rebuilds
    /// gi.listRivals and reports the opponent's rival state.
    /// </summary>
    public virtual IEnumerator LoadRivalList()
    {
        netCore.GetFriendList();
        yield return StartCoroutine_Auto (WaitRecv (gi.GetText(gi.TXT_LOADING_ITEM_INFO)));
        if (errCode != 0)
        {
            // failed.
            gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)errCode));
            yield break;
        }
        if (Debug.isDebugBuild)
            gi.SendMessage ("AddConsoleMsg", "Loaded FriendGroup list : " + netCore.server.Me.FriendGroup.Friends.Count);
        SetupOppRivalInfo(netCore.server.Me, gi.listRivals);
    }

    /// <summary>
    /// Clears and refills name and friendVs as parallel lists from netCore's friend list, then
    /// looks up the current opponent by nickname. The matching state plus one goes to the main
    /// object, so a state of 2 sends 3 and an opponent who is not a friend sends 0.
    /// </summary>
    public virtual void SetupOppRivalInfo(User srcUser, RivalsInfo info)
    {
        info.name.Clear();
        info.friendVs.Clear();
        ArrayList arl = netCore.GetMyFriendsList();
        foreach(FriendInfo friendInfo in arl)
        {
            User friend = friendInfo.FriendUserInfo;
            info.name.Add(friend.Nickname);
            info.friendVs.Add(friendInfo.FriendStateCode);
        }
        User opp = netCore.server.Me.Opponent;
        int recvState = -1;
        for (int i=0; i<info.name.Count; i++)
        {
            // The first friend whose nickname equals the opponent's wins; its index is also the
            // index of its state in friendVs.
            if (opp.Nickname == (string)info.name[i])
            {
                Debug.Log(" info.friendVs[i] =" + info.friendVs[i]);
                recvState = Convert.ToInt32(info.friendVs[i]);
                break;
            }
        }
        SendToMain ("RivalState", recvState+1);
        return;
    }

    public virtual void SendGetFriendList()
    {
        netCore.GetFriendList();
        return;
    }

    /// <summary>
    /// Nothing is done if an earlier error is still recorded in errCode. A null or empty list is
    /// passed on as null so the lobby panel clears itself.
    /// </summary>
    public virtual IEnumerator RetGetMatchUpUserList(ArrayList us)
    {
        if (errCode != 0)
            yield break;

        gui_lobby_user_list_panel recvObj;

        if (us == null || us.Count < 1)
        {
            recvObj = (gui_lobby_user_list_panel)
                GameObject
                .FindWithTag("MainCamera")
                .GetComponent(typeof(gui_lobby_user_list_panel));
            if (recvObj)
                recvObj.SetUserList(null);
            yield break;
        }

        LobbyUserListInfo[] userList = new LobbyUserListInfo[us.Count];
        for (int i=0; i<us.Count; i++)
        {
            User user = (User)us[i];

            userList[i] = new LobbyUserListInfo();
            userList[i].nation = user.CountryCode - 1;
            userList[i].sn = user.UserSN;
            userList[i].name = user.Nickname;
            // The user's title value indexes gi.callTitles, so it must lie within that array.
            userList[i].title = gi.callTitles[(int)user.Title];
            userList[i].honors = user.Honors;
            userList[i].dp = (int)user.DuelPoint;
            userList[i].state = (int)user.StateCode;

            // honorRef collects the indices of honors above zero: honors {0,3,0,1} give honorRef 1
            // and 3.
            for (int j=0; j<user.Honors.Length; j++)
                if (user.Honors[j] > 0)
                    userList[i].honorRef.Add(j);
        }

        recvObj =(gui_lobby_user_list_panel)
            GameObject
            .FindWithTag("MainCamera")
            .GetComponent(typeof(gui_lobby_user_list_panel));
        if (recvObj)
            recvObj.SetUserList(userList);
        else
            gi.SendMessage ("AddConsoleMsg", "RetGetMatchUpUserList : !recvObj");

        yield break;
    }

    /// <summary>
    /// The filter is set before the request goes out, so if the invited user leaves, OnUserExitRoom
    /// shows the rejection notice.
    /// </summary>
    public virtual IEnumerator SendRequestMatchup(uint sn)
    {
        SetUserExitFilter(USER_EXIT_FILETER_REFUSE_INVITE);
        netCore.RequestMatchUp(sn);
        yield return StartCoroutine_Auto (WaitRecv ());
        yield break;
    }

    /// <summary>
    /// Handles an incoming invitation. Lobby keys are blocked while the choice dialog is up, and
    /// the REQUEST_CANCEL filter lets OnUserExitRoom close the dialog if the inviter withdraws.
    /// Only dlgChoiceNum 1 accepts; any other value declines, including the -1 written by
    /// OnUserExitRoom.
    /// </summary>
    public virtual IEnumerator OnRequestedMatchup()
    {
        gui_lobby_user_list_panel recvObj =
            (gui_lobby_user_list_panel)
            GameObject
            .FindWithTag("MainCamera")
            .GetComponent(typeof(gui_lobby_user_list_panel));
        // Requires the lobby user list panel on the main camera.
        recvObj.IsKeyBlockTrue ();
        isResponseMatchUp = true;
        SetUserExitFilter(USER_EXIT_FILETER_REQUEST_CANCEL);
        gi.thisObj.SendMessage("HideDlgNotify");
        sfx.Play(play_sound.SFX_BUZZER_01);

        User opp = netCore.server.Me.Opponent;
        string msg;
        msg = "[" + opp.Nickname + "]" + "\n" + gi.GetText(gi.TXT_ASK_RESPONSE_MATCHUP);
        gi.thisObj.SendMessage("ShowDlgChoice", msg);
        // Polls once per frame until the dialog reports input available again.
        while (!gi.isInputAvail)
            yield return null;

        // The filter goes back to IGNORE before the reply is sent, so a later exit no longer
        // counts as a cancelled request.
        SetUserExitFilter(USER_EXIT_FILETER_IGNORE);

        recvObj.IsKeyBlockFalse ();
        if (gi.dlgChoiceNum == 1)
            netCore.ResponseMatchUp(true);
        else
            netCore.ResponseMatchUp(false);

        isResponseMatchUp = false;

        yield break;
    }

    /// <summary>
    /// Records the result of our response so a waiting caller can resume.
    /// </summary>
    public virtual void RetResponseMatchUp(uint err)
    {
        isRecved = true;
        errCode = (int)err;
        if (errCode != 0)
        {
        }
    }

    /// <summary>
    /// Outcome of an invitation we sent: the request dialog is closed and the filter reset in every
    /// case. Timeout and rejection also play a buzzer and show a notice; other codes show nothing.
    /// </summary>
    public virtual void OnResponsedMatchup(REQUEST_MATCHUP_CODE ret)
    {
        SendToMain("OnHideRequestDialog");
        SetUserExitFilter(USER_EXIT_FILETER_IGNORE);
        switch (ret)
        {
            case REQUEST_MATCHUP_CODE.TIMEOUT:
                sfx.Play(play_sound.SFX_BUZZER_02);
                gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_INVITE_TIMEOUT));
                break;
            case REQUEST_MATCHUP_CODE.REJECT:
                sfx.Play(play_sound.SFX_BUZZER_02);
                gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_INVITE_REJECT));
                break;
            default:
                break;
        }
        return;
    }

    /// <summary>
    /// Does nothing while offline; on failure the error is reported under the QuickMatch label.
    /// </summary>
    public virtual IEnumerator SendQuickMatch()
    {
        if (!netCore.isOnline)
            yield break;
        netCore.QuickMatch();
        yield return StartCoroutine_Auto (WaitRecv (gi.GetText(gi.TXT_WAIT_QUICK_MATCH)));
        if (errCode != 0)
        {
            SendErrInfo("QuickMatch", (uint)errCode);
            yield break;
        }
    }

    public virtual void SendCancelQuickMatch()
    {
        netCore.CancelQuickMatch();
        return;
    }

    /// <summary>
    /// Sets isRecved and errCode so the waiting SendQuickMatch resumes. On an error it also shows
    /// the error text, waits for dismissal and then starts LogoutUser.
    /// </summary>
    public virtual IEnumerator RetQuickMatch(uint err)
    {
        isRecved = true;
        errCode = (int)err;
        if (err != 0)
        {
            gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(err));
            while (!gi.isInputAvail)
                yield return null;
            StartCoroutine_Auto(LogoutUser());
        }
        yield break;
    }

    /// <summary>
    /// Prepares both characters for a versus game once the server places us in a room; it is
    /// ignored in the channel scene. The opponent is checked again after each loading yield,
    /// because the coroutine gives up control while characters load. Each failure path resets
    /// isJoinedRoom, hides the loading dialog and sets the filter back to IGNORE.
    /// </summary>
    public virtual IEnumerator OnJoinedRoom(uint err)
    {
        if (Application.loadedLevelName == "channel")
            yield break;

        isJoinedRoom = true;
        SetUserExitFilter(USER_EXIT_FILETER_EXIT_ROOM);

        // In the single scene the main object is told to break the room, and the coroutine waits
        // until that scene is no longer loaded.
        if (Application.loadedLevelName == "single")
        {
            // tell the game to let this player's character free 
            SendToMain("BreakRoom");
            while (Application.loadedLevelName == "single")
                yield return null;
        }

        gi.thisObj.SendMessage( "HideDlgChoice" );

        // The join is abandoned unless the opponent has a nickname and at least one character
        // slot, because the slot array built next must not be empty.
        if ( netCore.server.Me.Opponent == null ||
            string.IsNullOrEmpty (netCore.server.Me.Opponent.Nickname) ||
            netCore.server.Me.Opponent.CharacterSlots == null ||
            netCore.server.Me.Opponent.CharacterSlots.Count < 1)
        {
            gi.AddConsoleMsg ("OnJoinedRoom : !netCore.server.Me.Opponent : #0");
            isJoinedRoom = false;
            gi.thisObj.SendMessage ("HideDlgLoading");
            SetUserExitFilter(USER_EXIT_FILETER_IGNORE);
            yield break;
        }

        gi.thisObj.SendMessage( "ShowDlgLoading", "["+netCore.server.Me.Opponent.Nickname+"] "+gi.GetText(gi.TXT_WAIT_MATCH) );
        gi.ReleaseOpponent();
        gi.oppSlots = CreateCharacterSlots( netCore.server.Me.Opponent );

        SetupItemInfo( netCore.server.Me.Opponent, gi.oppSlots );

        // set new opponent pitcher
        gi.oppSelSlot = netCore.server.Me.Opponent.LastPlayedSlotID - 1;
        if (gi.oppSelSlot < 0 || gi.oppSelSlot >= gi.oppSlots.Length)
            gi.oppSelSlot = 0;
        gi.pitcherInfo = gi.oppSlots[ gi.oppSelSlot ].Clone();
        gi.pitcherName = gi.pitcherInfo.charName;

        yield return gi.StartCoroutine_Auto (gi.LoadChar(gi.pitcherInfo));
        gi.pitcherInfo.EquipAllBySelected();
        gi.pitcherInfo.costume.CleanUpUnnecessary();
        gi.HideOppCharObj();

        // Unless gi asks to keep assets, the pitcher's asset bundle is unloaded after loading and
        // equipping, and its reference is cleared.
        if (!gi.IsKeepAsset())
        {
            assetbundle_manager abm =
                (assetbundle_manager)GameObject
                .Find ("GameInfo")
                .GetComponent( typeof(assetbundle_manager) );
            abm.UnloadAsset(gi.pitcherInfo.ab, false);
            gi.pitcherInfo.ab = null;
        }

        // Checked again because LoadChar yielded in between.
        if (netCore.server.Me.Opponent == null)
        {
            gi.AddConsoleMsg ("OnJoinedRoom : !netCore.server.Me.Opponent : #1");
            gi.ReleaseOpponent();
            isJoinedRoom = false;
            gi.thisObj.SendMessage ("HideDlgLoading");
            gi.thisObj.SendMessage ("ShowDlgNotify", gi.GetText(gi.TXT_CANCEL_MATCHUP));
            SetUserExitFilter(USER_EXIT_FILETER_IGNORE);
            yield break;
        }

        if (gi.oppUser == null)
            gi.oppUser = new UserInfo();
        CopyUserToUserInfo(netCore.server.Me.Opponent, gi.oppUser);

        // set my character
        CopyUserToUserInfo(netCore.server.Me, gi.curUser);
        // Our own slot ID is made zero-based the same way; ID 0 falls back to slot 0.
        gi.selectedSlot = netCore.server.Me.LastPlayedSlotID - 1;
        if (gi.selectedSlot < 0)
            gi.selectedSlot = 0;
        yield return gi.StartCoroutine_Auto (gi.LoadCurChar());
        gi.curChar.EquipAllBySelected();
        gi.curChar.costume.CleanUpUnnecessary();
        gi.HideCurCharObj();

        if (!gi.IsKeepAsset())
        {
            assetbundle_manager abm =
                (assetbundle_manager)GameObject
                .Find ("GameInfo")
                .GetComponent( typeof(assetbundle_manager) );
            abm.UnloadAsset(gi.curChar.ab, false);
            gi.curChar.ab = null;
        }

        // This failure comes after our character has loaded, so curChar is released as well.
        if (netCore.server.Me.Opponent == null)
        {
            gi.AddConsoleMsg ("OnJoinedRoom : !netCore.server.Me.Opponent : #2");
            gi.ReleaseOpponent();
            gi.curChar.Release();
            gi.curChar = null;
            isJoinedRoom = false;
            gi.thisObj.SendMessage ("HideDlgLoading");
            gi.thisObj.SendMessage ("ShowDlgNotify", gi.GetText(gi.TXT_CANCEL_MATCHUP));
            SetUserExitFilter(USER_EXIT_FILETER_IGNORE);
            yield break;
        }

        gi.pipAI = false;
        gi.gameMode = game_info.GAMEMODE_VS_USER;

        gi.thisObj.SendMessage ("HideDlgLoading");
        isJoinedRoom = false;
        // In the single scene the level is reloaded; elsewhere the main object gets OnJoinedRoom.
        if (Application.loadedLevelName == "single")
        {
            Application.LoadLevel("single");
        }
        else
        {
            SendToMain("OnJoinedRoom", "");
        }
        yield break;
    }

    public virtual IEnumerator SendExitMatchUpRoom()
    {
        netCore.ExitMatchUpRoom();
        yield return StartCoroutine_Auto (WaitRecv ());
        if (errCode != 0)
        {
        }
    }

    /// <summary>
    /// The filter set here is read once by each OnUserExitRoom run to choose its reaction.
    /// </summary>
    public virtual void SetUserExitFilter(int filter)
    {
        userExitRoomFilter = filter;
    }

    public virtual int GetUserExitFilter()
    {
        return userExitRoomFilter;
    }

    /// <summary>
    /// Reacts when the other user leaves the room. The filter is read once at the start, so the
    /// branch matches the stage at the time of the event. IGNORE and any other value do nothing.
    /// </summary>
    public virtual IEnumerator OnUserExitRoom(uint err)
    {
        int uerf = userExitRoomFilter;
        if (uerf == USER_EXIT_FILETER_EXIT_ROOM)
        {
            // Outside the single scene only a flag is raised.
            if (Application.loadedLevelName != "single")
            {
                isUserExitRoom = true;
            }
            else
            {
                // In the single scene the game controller is asked to exit, then the coroutine
                // waits one second and after that until the lobby panel exists, before showing the
                // notice.
                game_controller cm =
                    (game_controller)GameObject
                    .FindWithTag("MainCamera")
                    .GetComponent(typeof(game_controller));
                cm.SendMessage( "OnExitUpperLevel" );
                yield return new WaitForSeconds(1);
                while (!(gui_lobby_user_list_panel)
                    GameObject
                    .FindWithTag("MainCamera")
                    .GetComponent(typeof(gui_lobby_user_list_panel)))
                    yield return null;

                gui_lobby_user_list_panel recvObj =
                    (gui_lobby_user_list_panel)
                    GameObject
                    .FindWithTag("MainCamera")
                    .GetComponent(typeof(gui_lobby_user_list_panel));
                // With a game penalty the notice is the advantage text formatted with gi.DpsAdd
                // for the channel type; otherwise it is the plain exited-room text.
                gi.thisObj.SendMessage( "ShowDlgNotify", (gi.isGamePenalty ? string.Format(gi.GetText(gi.TXT_VSUSER_GAME_ADVANTAGE), gi.DpsAdd(gi.channelType)) : gi.GetText(gi.TXT_EXITED_ROOM)) );
                if (recvObj)
                    recvObj.IsKeyBlockTrue ();
                while (!gi.isInputAvail)
                    yield return null;
                if (recvObj)
                    recvObj.IsKeyBlockFalse ();
            }
        }
        else if (uerf == USER_EXIT_FILETER_REFUSE_INVITE)
        {
            // Setting -1 makes any pending choice count as a decline.
            gi.dlgChoiceNum = -1;
            gi.thisObj.SendMessage( "HideDlgChoice" );
            sfx.Play(play_sound.SFX_BUZZER_02);
            gi.thisObj.SendMessage( "ShowDlgNotify", gi.GetText(gi.TXT_INVITE_REJECT) );
        }
        else if (uerf == USER_EXIT_FILETER_REQUEST_CANCEL)
        {
            gi.dlgChoiceNum = -1;
            gi.thisObj.SendMessage( "HideDlgChoice" );
            sfx.Play(play_sound.SFX_BUZZER_02);
            gi.thisObj.SendMessage( "ShowDlgNotify", gi.GetText(gi.TXT_CANCEL_REQUESTED) );
        }
    }

    /// <summary>
    /// Maps the opponent's one-based slot ID to an index as OnJoinedRoom does, then reloads and
    /// equips the pitcher from that slot.
    /// </summary>
    public virtual IEnumerator OnOppSelectCharacter(byte slotID)
    {
        gi.oppSelSlot = slotID - 1;
        if (gi.oppSelSlot < 0 || gi.oppSelSlot >= gi.oppSlots.Length)
            gi.oppSelSlot = 0;
        gi.pitcherInfo = gi.oppSlots[ gi.oppSelSlot ].Clone();
        yield return gi.StartCoroutine_Auto (gi.LoadChar(gi.pitcherInfo));
        gi.pitcherInfo.EquipAllBySelected();
        gi.pitcherInfo.costume.CleanUpUnnecessary();
        yield break;
    }

    public virtual void OnOppSelectStadium(ushort itemCode)
    {
        SendToMain("OnOppSelectStadium", (int)itemCode);
    }

    /// <summary>
    /// Runs only when online, in versus mode and with an opponent present; it forwards the
    /// opponent's ready flag and reloads the opponent's chosen character.
    /// </summary>
    public virtual void UpdateOppReady()
    {
        if (gi.isOnline)
        if (gi.gameMode == game_info.GAMEMODE_VS_USER)
        if (netCore.server.Me.Opponent != null)
        {
            OnOppReady(netCore.server.Me.Opponent.IsReadyToPlay);
            StartCoroutine_Auto (OnOppSelectCharacter(netCore.server.Me.Opponent.LastPlayedSlotID));
        }
    }

    public virtual void OnOppReady(bool r)
    {
        if (Application.loadedLevelName == "channel")
            return;
        SendToMain("OnOppReady", r);
    }

    public virtual IEnumerator SetReady()
    {
        netCore.SetReady();
        yield return StartCoroutine_Auto (WaitRecv ());
    }

    public virtual void LogToServer(string msg)
    {
        netCore.LogToServer(msg);
        return;
    }

    /// <summary>
    /// Returns true as soon as a local value differs from the server's: first the user's plus
    /// power, contact and HP, then the item effects of the selected slot. Offline it always returns
    /// false.
    /// </summary>
    public virtual bool VerifyCheatParam()
    {
        if (!gi.isOnline)
            return false;
        if (gi.curUser.GetPlusPow() != netCore.server.Me.EffectPower)
            return true;
        if (gi.curUser.GetPlusCon() != netCore.server.Me.EffectContact)
            return true;
        if (gi.curUser.GetPlusHP() != netCore.server.Me.EffectHealth)
            return true;
        // CharacterSlots is keyed by one-based slot IDs, hence selectedSlot plus one.
        Character ch = netCore.server.Me.CharacterSlots[(byte)(gi.selectedSlot+1)].Character;
        CharInfo ci = gi.slots[gi.selectedSlot];
        if (ci.GetRawPowerEff() != ch.ItemEffectPower)
            return true;
        if (ci.GetRawContactEff() != ch.ItemEffectContact)
            return true;
        if (ci.GetRawHPEff() != ch.ItemEffectHealth)
            return true;
        return false;
    }

    /// <summary>
    /// Ignored in the channel scene. HP from the server is written both to the live character and
    /// to its stored slot so the two agree; power and contact come from the server's matchup
    /// values. pipCam is cleared so the next relayed event looks the camera up again.
    /// </summary>
    public virtual void OnMatchUpStart()
    {
        if (Application.loadedLevelName == "channel")
            return;
        UpdateDynamicAttrs();
        gi.curChar.vsHP = gi.slots[gi.selectedSlot].vsHP = netCore.GetMyHP();
        gi.pitcherInfo.vsHP = gi.oppSlots[gi.oppSelSlot].vsHP = netCore.GetOppHP();
        gi.curChar.SetPower(netCore.server.Me.CharacterSlots[(byte)(gi.selectedSlot + 1)].Character.MatchUpPower);
        gi.slots[gi.selectedSlot].SetPower(netCore.server.Me.CharacterSlots[(byte)(gi.selectedSlot + 1)].Character.MatchUpPower);
        gi.curChar.SetContact(netCore.server.Me.CharacterSlots[(byte)(gi.selectedSlot + 1)].Character.MatchUpContact);
        gi.slots[gi.selectedSlot].SetContact(netCore.server.Me.CharacterSlots[(byte)(gi.selectedSlot + 1)].Character.MatchUpContact);
        gi.AddConsoleMsg("my hp : " + gi.curChar.vsHP + ", opp hp : " + gi.pitcherInfo.vsHP);
        gi.AddConsoleMsg("matchup pow=" + gi.curChar.GetRawPower() + ", con=" + gi.curChar.GetRawContact());
        SendToMain("OnMatchUpStart", (netCore.server.Me.IsStadiumSelected));
        ClearCameraPIP();
        return;
    }

    public virtual IEnumerator SendChatMessage(string msg)
    {
        // Without netCore the message is not sent.
        if (!netCore)
            yield break;
        Debug.Log("SendChatMessage  message=" + msg);
        netCore.ChatMessage(msg);
        yield return StartCoroutine_Auto( WaitRecv() );
        Debug.Log("SendChatMessage  errCode=" + errCode);
        // Any positive errCode after the send shows the bad-language notice.
        if (errCode > 0) {
            gi.dlgNotify.ShowDlgNotify(gi.GetText(gi.TXT_BAD_LANGUAGE));
            yield break;
        }
    }

    public virtual void OnRecChatMessage(string msg)
    {
        Debug.Log("OnRecChatMessage  message=" + msg);
        SendToMain("OnChatMessage", msg);
        return;
    }

    /// <summary>
    /// Looks the camera up only when none is cached; ForcedSetCameraPIP always looks it up again.
    /// </summary>
    public virtual void SetCameraPIP()
    {
        if (!pipCam)
            ForcedSetCameraPIP();
    }

    public virtual void ForcedSetCameraPIP()
    {
        // With PIP on, events go to the PIP camera object; otherwise to the main camera.
        if (gi.isPIP)
            pipCam = GameObject.Find("PIP/PIPCamera");
        else
            pipCam = GameObject.FindWithTag("MainCamera");
    }

    public virtual void ClearCameraPIP()
    {
        pipCam = null;
    }

    public virtual void SendVSLoadComplete()
    {
        netCore.SignalOthers((uint)game_info.SIGNAL_VS_LOAD_COMPLETE);
    }

    public virtual void OnRecvMissionUpdated()
    {
        UpdateDynamicAttrs();
    }

    /// <summary>
    /// Ignored in the channel scene; only the load-complete signal is handled.
    /// </summary>
    public virtual void OnRecvSignalOthers(uint signalID)
    {
        if (Application.loadedLevelName == "channel")
            return;
        if ((int)signalID == game_info.SIGNAL_VS_LOAD_COMPLETE)
            SendToMain("OnRecvLoadedOpponent");
    }

    /// <summary>
    /// The pitch type is folded into the index: type 1 adds 100, so type 1 with index 5 is sent as
    /// 105. The sum is narrowed to a byte.
    /// </summary>
    public virtual void SendVSPitch(int type, int idx, float speed, int x, int y)
    {
        if (type == 1)
            idx += 100;
        byte bIdx = (byte)idx;
        netCore.PlayPitching(Time.time, bIdx, speed, x, y);
    }

    /// <summary>
    /// Ignored in the channel scene. The pitch is stamped with local time and queued on pipCam.
    /// </summary>
    public virtual void OnRecvVSPitch(int type, int idx, float speed, int x, int y)
    {
        if (Application.loadedLevelName == "channel")
            return;
        SetCameraPIP();
        VSPitchingInfo pi = new VSPitchingInfo();
        pi.timeStamp = Time.time;
        pi.type = type;
        pi.pitchIdx = idx;
        pi.speed = speed;
        pi.x = x;
        pi.y = y;
        pipCam.SendMessage("AddPIPInfo", pi);
    }

    public virtual void SendVSSwing(int result, Vector3 pos, Vector3 force, int evtID)
    {
        // Result and event ID are offset before narrowing: result -1 is sent as 1, event ID -1 as
        // 0.
        byte r = (byte)(result+2);
        uint e = (uint)(evtID+1);
        netCore.PlaySwing(Time.time, r, pos.x, pos.y, pos.z, force.x, force.y, force.z, e);
    }

    /// <summary>
    /// Ignored in the channel scene; the swing is stamped with local time and queued on pipCam.
    /// </summary>
    public virtual void OnRecvVSSwing(int result, Vector3 pos, Vector3 force, int evtID)
    {
        if (Application.loadedLevelName == "channel")
            return;
        SetCameraPIP();
        VSSwingInfo sr = new VSSwingInfo();
        sr.timeStamp = Time.time;
        sr.eventID = evtID;
        sr.result = result;
        sr.beginPos = pos;
        sr.force = force;
        pipCam.SendMessage("AddPIPInfo", sr);
    }

    public virtual void SendVSCalled(int dir)
    {
        // The direction is narrowed to a byte.
        netCore.PlayNoticedHR(Time.time, (byte)dir);
    }

    /// <summary>
    /// Ignored in the channel scene; the call is stamped with local time and queued on pipCam.
    /// </summary>
    public virtual void OnRecvVSCalled(int dir)
    {
        if (Application.loadedLevelName == "channel")
            return;
        SetCameraPIP();
        VSCalledInfo ci = new VSCalledInfo();
        ci.timeStamp = Time.time;
        ci.dir = dir;
        pipCam.SendMessage("AddPIPInfo", ci);
    }

    public virtual void SendVSHitResult(VSHitResultInfo vhri)
    {
        byte r = vhri.result;
        uint ts = vhri.totalScore;
        // The special ball index is sent plus one, so -1 goes out as 0; combo and distance are
        // narrowed to ushort.
        byte sbi = (byte)(vhri.specialBallIdx+1);
        ushort co = (ushort)vhri.combo;
        ushort d = (ushort)vhri.distance;
        netCore.PlayResult(Time.time, r, ts, d, sbi, co, (byte)0, 0, vhri.cycleLeft, vhri.cycleCenter, vhri.cycleRight,
            vhri.outside, vhri.crashed, vhri.pole, vhri.called, vhri.magicBall);
    }

    public virtual void OnRecvVSHitResult(VSHitResultInfo vhri)
    {
        if (Application.loadedLevelName == "channel")
            return;

        // The score is passed on as damage before the PIP update, and the PIP queue is skipped if
        // no camera is found.
        SendToMain("OnRecvDamage", vhri.totalScore);
        SetCameraPIP();
        if (pipCam)
            pipCam.SendMessage("AddPIPInfo", vhri);
    }

    /// <summary>
    /// Builds both result records from the local user info plus the server's values and deltas,
    /// stores them in gi, and sends the main object 0 when rd.IsWin is true and 1 otherwise.
    /// </summary>
    public virtual void OnMatchUpGameClosed(GameResultData rd)
    {
        bool isWin = true;
        if (Application.loadedLevelName == "channel")
            return;
        VSResultInfo you = new VSResultInfo();
        VSResultInfo opp = new VSResultInfo();

        you.nation = gi.curUser.nation;
        you.title = gi.curUser.callTitle;
        you.name = gi.curUser.name;
        you.dp = (int)rd.MyDP;
        you.dpPlus = rd.MyDPDelta;
        you.exp = (int)rd.MyExp;
        you.expPlus = rd.MyExpDelta;
        you.gp = (int)rd.MyGM;
        you.gpPlus = rd.MyGMDelta;

        opp.nation = gi.oppUser.nation;
        opp.title = gi.oppUser.callTitle;
        opp.name = gi.oppUser.name;
        opp.dp = (int)rd.YourDP;
        opp.dpPlus = rd.YourDPDelta;
        opp.exp = (int)rd.YourExp;
        opp.expPlus = rd.YourExpDelta;
        opp.gp = (int)rd.YourGM;
        opp.gpPlus = rd.YourGMDelta;

        // set result info
        GameObject mainCamera = GameObject.FindWithTag ("MainCamera");
        vs_user_controller cm = (vs_user_controller)mainCamera.GetComponent ( typeof(vs_user_controller) );
        gi.youResultInfo = you;
        gi.oppResultInfo = opp;
        SendToMain("OnVSGameOver", rd.IsWin == isWin ? 0 : 1);
    }

    public virtual void OnMatchUpPitching(PitchingData pd)
    {
        if (Application.loadedLevelName == "channel")
            return;
        // Reverses SendVSPitch's encoding: Ball below 100 is type 0 with that index, so 105
        // becomes type 1 with index 5.
        int type = (pd.Ball < 100) ? 0 : 1;
        int idx = (pd.Ball < 100) ? pd.Ball : pd.Ball - 100;
        OnRecvVSPitch(type, idx, pd.Velocity, UnityBuiltins.parseInt(pd.LocusX), UnityBuiltins.parseInt(pd.LocusY));
    }
}
