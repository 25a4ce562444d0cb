/*
 * Coroutines that carry the channel, rival, friend and match-up requests to the game server. Each
 * request coroutine calls a netCore method and then waits in WaitRecv. Afterwards it reads the
 * shared errCode, and uparam for the hash request. The Ret coroutines handle replies: they set
 * isRecved and errCode, show dialogs through gi, and wait on gi.isInputAvail before going on. On
 * failure some return to the "main" level, some log out after a notice, and some pass the code to
 * SendErrInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BrateBex;
using BrateBex.Game.Drariria;
using BrateBex.Game.Drariria.CommGame2Drariria;

public partial class NetAdaptor : MonoBehaviour
{
    public IEnumerator LoadChannelList()
    {
        Debug.Log("==========>>>> LoadChannelList");
        // Only the channel hash is asked for first, so the full channel info can be skipped when
        // local data is already current.
        netCore.GetChannelInfoHashFromServer();
        yield return StartCoroutine(WaitRecv());

        // On failure, resources are unloaded and the "main" level is loaded before the error
        // notice is shown. The coroutine then waits until the player dismisses it.
        if (errCode != 0)
        {
            SendToMain("UnloadResources");
            Application.LoadLevel("main");
            gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)errCode));
            while (!gi.isInputAvail)
                yield return null;
            yield break;
        }

        // After the wait, uparam is read as the hash the server returned.
        uint channelHash = uparam;
        if (!netCore.IsChannelDataSynchronized(channelHash))
        {
            netCore.GetChannelInfoFromServer();
            yield return StartCoroutine(WaitRecv(gi.GetText(gi.TXT_GET_CHANNEL_INFO)));
            Debug.Log("==========>>>> TXT_GET_CHANNEL_INFO : " + errCode);

            if (errCode != 0)
            {
                SendToMain("UnloadResources");
                Application.LoadLevel("main");
                gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)errCode));
                while (!gi.isInputAvail)
                    yield return null;
                yield break;
            }

            // Saving the downloaded info lets a later hash check match and skip the full download.
            SaveChannelInfoToFile();
        }

        // One entry is built per index from 0 to CHANNEL_MAX-1. Each index is cast through byte to
        // a CHANNEL_TYPE key, so index i is assumed to share its numbering with the channel enum.
        ChannelDescInfo[] descInfos = new ChannelDescInfo[gui_channel_list.CHANNEL_MAX];
        for (int i = 0; i < descInfos.Length; i++)
        {
            ChannelInfo info = netCore.server.Channel.ChannelInfos[(CHANNEL_TYPE)(byte)i];
            descInfos[i] = new ChannelDescInfo();
            descInfos[i].titleMin = info.TitleMin;
            descInfos[i].titleMax = info.TitleMax;
            descInfos[i].dpWin = info.DpWin;
            descInfos[i].dpLose = info.DpLose;
            descInfos[i].expWin = info.ExpWin;
            descInfos[i].expLose = info.ExpLose;
            // The gp fields are filled from the GmWin and GmLose values.
            descInfos[i].gpWin = info.GmWin;
            descInfos[i].gpLose = info.GmLose;
        }

        Debug.Log("==========>>>> ChannelDescInfo : " + descInfos.Length);
        SendToMain("OnChannelDescInfo", descInfos);
        Debug.Log("LoadChannelList complete.");
    }

    public IEnumerator GetAvailChannel()
    {
        netCore.GetAvailChannel();
        yield return StartCoroutine(WaitRecv());
    }

    public IEnumerator RetGetAvailChannel(ArrayList lst)
    {
        // isRecved is set before the error check, so the failure path also marks the reply as
        // received.
        isRecved = true;

        if (errCode != 0)
        {
            gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)errCode));
            while (!gi.isInputAvail)
                yield return null;
            StartCoroutine(LogoutUser());
            yield break;
        }

        // Holds one flag per GUI channel slot, where 1 means available. The slots are indexed by
        // gui_channel_list constants, not by enum values.
        byte[] availChannels = new byte[gui_channel_list.CHANNEL_MAX];
        for (int i = 0; i < availChannels.Length; i++)
            availChannels[i] = 0;

        Debug.Log("RetGetAvailChannel:" + lst.Count);
        foreach (object o in lst)
        {
            CHANNEL_TYPE channel = (CHANNEL_TYPE)o;
            Debug.Log("o = " + channel);
            // Channel types other than these five leave no flag. A duplicate entry just sets the
            // same flag again.
            switch (channel)
            {
                case CHANNEL_TYPE.SINGLE_A:
                    availChannels[gui_channel_list.CHANNEL_A] = 1;
                    break;
                case CHANNEL_TYPE.DOUBLE_A:
                    availChannels[gui_channel_list.CHANNEL_AA] = 1;
                    break;
                case CHANNEL_TYPE.TRIPLE_A:
                    availChannels[gui_channel_list.CHANNEL_AAA] = 1;
                    break;
                case CHANNEL_TYPE.MAJOR:
                    availChannels[gui_channel_list.CHANNEL_MAJOR] = 1;
                    break;
                case CHANNEL_TYPE.FREE:
                    availChannels[gui_channel_list.CHANNEL_FREE] = 1;
                    break;
            }
        }

        Debug.Log("RetGetAvailChannel");
        SendToMain("OnAvailChannel", availChannels);
        Debug.Log("RetGetAvailChannel");
        // errCode is cleared so the successful reply leaves no stale code behind.
        errCode = 0;
        isRecved = true;
    }

    public IEnumerator EnterChannel(int channelIdx)
    {
        // When offline, the coroutine returns without a request or any error report.
        if (!netCore.isOnline)
            yield break;

        // channelIdx is cut to a byte before the cast, so 258 becomes CHANNEL_TYPE value 2.
        CHANNEL_TYPE channel = (CHANNEL_TYPE)(byte)channelIdx;
        netCore.EnterChannel(channel);
        yield return StartCoroutine(WaitRecv(gi.GetText(gi.TXT_ENTER_CHANNEL)));

        if (errCode != 0)
            SendErrInfo("EnterChannel", (uint)errCode);
    }

    /// <summary>
    /// This coroutine and the rival and friend ones below only send and wait. Any errCode is left
    /// for the caller to check.
    /// </summary>
    public IEnumerator AddRival(uint userSN)
    {
        netCore.AddRival(userSN);
        yield return StartCoroutine(WaitRecv(gi.GetText(gi.TXT_ADD_RIVAL)));
    }

    public IEnumerator AddRivalName(string userName)
    {
        netCore.AddRivalName(userName);
        yield return StartCoroutine(WaitRecv(gi.GetText(gi.TXT_ADD_RIVAL)));
    }

    public IEnumerator DeleteRival(uint userSN)
    {
        netCore.DeleteRival(userSN);
        yield return StartCoroutine(WaitRecv(gi.GetText(gi.TXT_DEL_RIVAL)));
    }

    public IEnumerator AddFriends(string[] friendsID)
    {
        netCore.AddFriends(friendsID);
        yield return StartCoroutine(WaitRecv(gi.GetText(gi.TXT_ADD_FRIEND)));
    }

    public IEnumerator GetFriendList()
    {
        netCore.GetFriendList();
        yield return StartCoroutine(WaitRecv(gi.GetText(gi.TXT_LOADING_ITEM_INFO)));

        if (errCode != 0)
        {
            gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)errCode));
        }
        else
        {
            if (Debug.isDebugBuild)
                gi.SendMessage("AddConsoleMsg", "Loaded FriendGroup list : " + netCore.server.Me.FriendGroup.Friends.Count);
            // On success, gi.listRivals is filled from the player's own data.
            SetupOppRivalInfo(netCore.server.Me, gi.listRivals);
        }
    }

    public IEnumerator RequestMatchUp(uint sn)
    {
        // The exit filter is switched before sending, so it is already in place while the request
        // is pending.
        SetUserExitFilter(USER_EXIT_FILETER_REFUSE_INVITE);
        netCore.RequestMatchUp(sn);
        yield return StartCoroutine(WaitRecv());
    }

    public IEnumerator RetRequestMatchUp()
    {
        // Handles an incoming match-up request from another player. It blocks lobby key input,
        // raises isResponseMatchUp, plays a buzzer and shows a choice dialog naming the opponent.
        gui_lobby_user_list_panel panel = (gui_lobby_user_list_panel)GameObject.FindWithTag("MainCamera").GetComponent(typeof(gui_lobby_user_list_panel));
        panel.IsKeyBlockTrue();
        isResponseMatchUp = true;
        SetUserExitFilter(USER_EXIT_FILETER_REQUEST_CANCEL);
        gi.thisObj.SendMessage("HideDlgNotify");
        sfx.Play(play_sound.SFX_BUZZER_01);

        User opponent = netCore.server.Me.Opponent;
        string message = "[" + opponent.Nickname + "]\n" + gi.GetText(gi.TXT_ASK_RESPONSE_MATCHUP);
        gi.thisObj.SendMessage("ShowDlgChoice", message);

        while (!gi.isInputAvail)
            yield return null;

        SetUserExitFilter(USER_EXIT_FILETER_IGNORE);
        panel.IsKeyBlockFalse();
        // Only choice 1 accepts. Any other choice declines the request.
        if (gi.dlgChoiceNum == 1)
            netCore.ResponseMatchUp(true);
        else
            netCore.ResponseMatchUp(false);
        // The flag is lowered only after the answer is sent.
        isResponseMatchUp = false;
    }

    public IEnumerator QuickMatch()
    {
        if (!netCore.isOnline)
            yield break;

        // Sends a quick-match request, then waits with its own message. An error code is reported
        // only after the wait ends.
        netCore.QuickMatch();
        yield return StartCoroutine(WaitRecv(gi.GetText(gi.TXT_WAIT_QUICK_MATCH)));

        if (errCode != 0)
            SendErrInfo("QuickMatch", (uint)errCode);
    }

    /// <summary>
    /// Handles a generic error reply. The code is always recorded and the reply marked as received.
    /// A nonzero code also shows a notice and logs the user out once input is available.
    /// </summary>
    public IEnumerator RetError(uint err)
    {
        isRecved = true;
        errCode = (int)err;

        if (err != 0)
        {
            gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(err));
            while (!gi.isInputAvail)
                yield return null;
            StartCoroutine(LogoutUser());
        }
    }
}
