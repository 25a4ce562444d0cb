/*
 * Runs a scene with two screens, a channel list and a lobby of other players, whose GUI panels are
 * components added at runtime from one shared asset bundle and drawn by OnGUI. Start picks which
 * screen to enter from the previous scene's name kept on game_info. The other coroutines move
 * between screens by chaining each other's exit and enter steps, awaiting NetAdaptor coroutines
 * and polling game_info flags such as isInputAvail. The bundle and the panel references are
 * created only when missing, so re-entering a screen reuses them. The two help flags change what
 * OnGUI draws and make exits and room joins skip their usual steps.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityScript.Lang;
using System.Collections.Generic;

/// <summary>
/// Controller component: the panel components it adds to its own GameObject also receive its
/// SendMessage calls, because SendMessage reaches every component on that object.
/// </summary>
[Serializable]
public class lobby_contoller : MonoBehaviour
{
    game_info gi;
    play_sound sfx;
    play_bgm bgm;
    NetAdaptor net;
    /// <summary>
    /// OnGUI draws nothing until an enter coroutine has finished loading its panels and set this;
    /// nothing here sets it back to false.
    /// </summary>
    bool isShow = false;
    /// <summary>
    /// While either help flag is true, OnGUI hides the top bar and the other panels, draws the
    /// matching help on top, and OnClickedExit does nothing.
    /// </summary>
    bool isHelpLobby = false;
    bool isHelpVsUser = false;

    /// <summary>
    /// Panel references stay null until the first enter coroutine that needs them; the `!sc...`
    /// tests use Unity's object truthiness, so a destroyed component also counts as missing.
    /// </summary>
    gui_lobby_top scTop;
    gui_bottom_menu scBottom;
    gui_channel_list scChannelList;
    gui_channel_profile scChannelProfile;
    gui_lobby_profile scLobbyProfile;
    gui_lobby_user_list scLobbyUserList;
    gui_lobby_start scLobbyStart;
    dialog_request_matchup scDlgRequest;
    dialog_choice_rival_del scDlgRivalDel;
    lobby_help scHelpLobby;
    vs_user_help scHelpVs;

    assetbundle_manager abm;
    /// <summary>
    /// Loaded by whichever enter coroutine runs first and reused by the other, then released only
    /// in UnloadResources.
    /// </summary>
    AssetBundle abObj = null;

    public void Start()
    {
        GC.Collect();
        gi = (GameObject.Find("GameInfo").GetComponent(typeof(game_info)) as game_info);
        sfx = (GameObject.Find("SFX").GetComponent(typeof(play_sound)) as play_sound);
        bgm = (GameObject.Find("BGM").GetComponent(typeof(play_bgm)) as play_bgm);
        abm = (GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager)) as assetbundle_manager);
        net = (GameObject.Find("Network").GetComponent(typeof(NetAdaptor)) as NetAdaptor);

        bgm.PlayBGM("sub02");

        // Coming back from the "single" scene, which OnJoinedRoom loads, opens the lobby; arriving
        // from any other scene opens the channel list.
        if (gi.lastLevelName == "single")
            this.SendMessage("OnEnterLobby");
        else
            this.SendMessage("OnEnterChannel");

        // 현재 scene 이름을 리소스 관리 다음 로딩(OnExitLobby or OnExitChannel)을 위해서 임시 보관한다.
        gi.lastLevelName = Application.loadedLevelName;
    }

    public IEnumerator OnEnterChannel()
    {
        // 명예의 전당 정보 로딩 대기
        while (gi.isHonorLoaded == false)
            yield return null;

        net.UpdateDynamicAttrs();

        // load asset bundle
        if (!abObj)
        {
            // asset bundle
            string path = gi.GetAssetBundlePath() + "ui_lobby.ab";
            yield return StartCoroutine(abm.LoadAsset(path));
            abObj = abm.GetAssetObj(path);
        }

        // 로딩 아이콘
        gi.thisObj.SendMessage("ShowLoadingIcon");

        // 동적 컴퍼넌트 추가
        if (!scTop)
        {
            scTop = (gui_lobby_top)gameObject.AddComponent(typeof(gui_lobby_top));
            scTop.LoadRes(abObj);
        }
        if (!scBottom)
        {
            scBottom = (gui_bottom_menu)gameObject.AddComponent(typeof(gui_bottom_menu));
            scBottom.LoadRes(abObj);
        }
        if (!scChannelList)
        {
            scChannelList = (gui_channel_list)gameObject.AddComponent(typeof(gui_channel_list));
            scChannelList.LoadRes(abObj);
        }
        if (!scChannelProfile)
        {
            scChannelProfile = (gui_channel_profile)gameObject.AddComponent(typeof(gui_channel_profile));
            scChannelProfile.LoadRes(abObj);
        }

        if (!scHelpVs)
        {
            scHelpVs = (vs_user_help)gameObject.AddComponent(typeof(vs_user_help));
            // LoadTextHelpVs writes into scHelpVs, so it must run after the assignment above.
            LoadTextHelpVs();
        }
        

        // 로딩 아이콘
        gi.thisObj.SendMessage("HideLoadingIcon");

        // Panels slide in one after another with short waits. The channel list is shown before
        // LoadChannelList completes, and SendGetAvailChannel is started without waiting, so
        // available channels arrive later through OnAvailChannel.
        isShow = true;
        scTop.ShowTopChannel();
        yield return new WaitForSeconds(0.2f);
        scChannelList.ShowChannelList();
        yield return StartCoroutine(net.LoadChannelList());
        StartCoroutine(net.SendGetAvailChannel());
        yield return new WaitForSeconds(0.3f);
        scChannelProfile.ShowChannelProfile();
        yield return new WaitForSeconds(0.1f);
        scBottom.ShowBottomMenu();
        scHelpVs.ShowHelp();
    }

    public void OnAvailChannel(byte[] channels)
    {
        // The array is passed on unchanged; it is dropped if the channel list component has not
        // been created yet.
        if (scChannelList)
            scChannelList.SetAvailChannel(channels);
    }

    public void OnChannelDescInfo(ChannelDescInfo[] infos)
    {
        if (scChannelList)
            scChannelList.SetChannelDescInfo(infos);
    }

    public IEnumerator OnExitChannel()
    {
        if (scChannelList)
            scChannelList.HideChannelList();
        
        // The top bar's hide is awaited, so the profile starts hiding only after it finishes.
        yield return StartCoroutine(scTop.HideTop());
        
        if (scChannelProfile)
            scChannelProfile.HideChannelProfile();
    }

    public IEnumerator OnEnterLobby()
    {
        // load asset bundle
        if (!abObj)
        {
            // asset bundle
            string path = gi.GetAssetBundlePath() + "ui_lobby.ab";
            yield return StartCoroutine(abm.LoadAsset(path));
            abObj = abm.GetAssetObj(path);
        }

        // 타대전유저 리스트 정보 갱신
        net.CopyCurUserInfo();

        // 로딩 아이콘
        gi.thisObj.SendMessage("ShowLoadingIcon");

        // 동적 컴퍼넌트 추가
        if (!scLobbyProfile)
        {
            scLobbyProfile = (gui_lobby_profile)gameObject.AddComponent(typeof(gui_lobby_profile));
            scLobbyProfile.LoadRes(abObj);
        }
        if (!scLobbyUserList)
        {
            scLobbyUserList = (gui_lobby_user_list)gameObject.AddComponent(typeof(gui_lobby_user_list));
            scLobbyUserList.LoadRes(abObj);
        }
        if (!scLobbyStart)
        {
            scLobbyStart = (gui_lobby_start)gameObject.AddComponent(typeof(gui_lobby_start));
            // The start panel is laid out from the profile's rect, so scLobbyProfile must be
            // created before this block.
            scLobbyStart.LoadRes(scLobbyProfile.GetRect(), abObj);
        }
        if (!scTop)
        {
            scTop = (gui_lobby_top)gameObject.AddComponent(typeof(gui_lobby_top));
            scTop.LoadRes(abObj);
        }
        if (!scBottom)
        {
            scBottom = (gui_bottom_menu)gameObject.AddComponent(typeof(gui_bottom_menu));
            scBottom.LoadRes(abObj);
        }
        if (!scHelpLobby)
        {
            scHelpLobby = (lobby_help)gameObject.AddComponent(typeof(lobby_help));
            LoadTextHelpLobby();
        }
        if (!scDlgRequest)
        {
            scDlgRequest = (dialog_request_matchup)gameObject.AddComponent(typeof(dialog_request_matchup));
            scDlgRequest.LoadRes();
        }
        if (!scDlgRivalDel)
        {
            scDlgRivalDel = (dialog_choice_rival_del)gameObject.AddComponent(typeof(dialog_choice_rival_del));
            scDlgRivalDel.LoadRes();
        }

        // 로딩 아이콘
        gi.thisObj.SendMessage("HideLoadingIcon");

        // 슬라이드 인
        isShow = true;
        // Profile and user list slide in together with one slide sound; the top bar, start button,
        // bottom menu and help follow 0.2 seconds later.
        scLobbyProfile.ShowLobbyProfile();
        scLobbyUserList.ShowLobbyUserList();
        sfx.Play(play_sound.SFX_SLIDE_01);
        yield return new WaitForSeconds(0.2f);
        scTop.ShowTopLobby();
        scLobbyStart.ShowLobbyStart();
        scBottom.ShowBottomMenu();
        scHelpLobby.ShowHelp();
    }

    public void UnloadResources()
    {
        // The abObj test makes a second call do nothing. abm is cleared as well, and every caller
        // in this class loads another scene right after.
        if (abObj)
        {
            abm.UnloadAsset(abObj);
            abObj = null;
            abm = null;
        }
    }

    public IEnumerator OnJoinedRoom(string ttxt)
    {
        // The penalty flag is set before the help-mode check, so it is set on both paths.
        gi.isGamePenalty = true;

        // 튜토리얼 진행중에 호출되면 무조건 씬 강제 전환.
        if (isHelpLobby || isHelpVsUser) {
            // During a tutorial the slide-out animations are skipped and the scene switches
            // immediately.
            this.SendMessage("UnloadResources");
            Application.LoadLevel("single");
            yield break;
        }

        // Assumes the lobby panels exist, which they do once OnEnterLobby has run.
        scLobbyProfile.HideLobbyProfile();
        scLobbyUserList.HideLobbyUserList();
        scLobbyStart.HideLobbyStart();
        sfx.Play(play_sound.SFX_SLIDE_02);
        yield return StartCoroutine(scTop.HideTop());

        this.SendMessage("UnloadResources");
        Application.LoadLevel("single");
    }

    public void LoadTextHelpLobby()
    {
        string bundleDir = gi.GetAssetBundleRawPath();
        // Reads the whole raw help file in one Read call; FileStream throws if the file is absent.
        var f = new System.IO.FileStream(bundleDir + "help_lobby_0.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read);
        byte[] binary = new byte[(int)f.Length];
        f.Read(binary, 0, binary.Length);
        f.Close();

        string raw = System.Text.UTF8Encoding.UTF8.GetString(binary, 0, binary.Length);
        // The UTF-8 text is split on "^" by gi.StringParser, one entry per help text, and handed
        // to the lobby help component.
        var stringlist = gi.StringParser(raw, "^");
        scHelpLobby.helpTextList(stringlist);
    }

    public void LoadTextHelpVs()
    {
        string bundleDir = gi.GetAssetBundleRawPath();
        // Same loading steps as LoadTextHelpLobby, for the versus-user help file.
        var f = new System.IO.FileStream(bundleDir + "help_vsuser_0.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read);
        byte[] binary = new byte[(int)f.Length];
        f.Read(binary, 0, binary.Length);
        f.Close();

        string raw = System.Text.UTF8Encoding.UTF8.GetString(binary, 0, binary.Length);

        var stringlist = gi.StringParser(raw, "^");
        scHelpVs.helpTextList(stringlist);
    }

    public IEnumerator OnExitLobby()
    {
        // The top bar is hidden first and awaited; the remaining panels then slide out together.
        yield return StartCoroutine(scTop.HideTop());

        // 슬라이드 아웃
        if (scLobbyProfile)
            scLobbyProfile.HideLobbyProfile();
        if (scLobbyUserList)
            scLobbyUserList.HideLobbyUserList();
        if (scLobbyStart)
            scLobbyStart.HideLobbyStart();
        sfx.Play(play_sound.SFX_SLIDE_02);

        // Started without waiting, so this coroutine ends before the server request completes.
        StartCoroutine(net.SendExitChannel());
    }

    public IEnumerator OnClickedChannel(int channel)
    {
        // The channel number is stored before leaving, so it is set even while the exit animation
        // runs.
        gi.channelType = channel;

        // Order: channel screen slides out, 0.3 s pause, the enter request is awaited, then the
        // lobby is built.
        yield return(StartCoroutine(OnExitChannel()));
        yield return new WaitForSeconds(0.3f);
        yield return StartCoroutine(net.SendEnterChannel(channel));

        yield return StartCoroutine(OnEnterLobby());
    }

    public IEnumerator OnClickedExit(string n)
    {
        // Exits are ignored while either help screen is open.
        if (isHelpLobby || isHelpVsUser) yield break;
        
        if (n == "channel")
        {
            // OnExitLobby is started without waiting, in parallel with the awaited OnExitChannel,
            // so both screens' panels hide whichever exist, and the exit-channel request is sent
            // too.
            StartCoroutine(OnExitLobby());
            yield return StartCoroutine(OnExitChannel());
            scBottom.HideBottomMenu();
            yield return new WaitForSeconds(0.5f);

            // The bundle is released and the music stopped before the "main" scene loads.
            this.SendMessage("UnloadResources");
            bgm.StopBGM();

            Application.LoadLevel("main");
        }
        else if (n == "lobby")
        {
            // Going back to the channel list: lobby slides out, short pause, channel screen
            // rebuilds.
            yield return StartCoroutine(OnExitLobby());
            yield return new WaitForSeconds(0.3f);
            yield return StartCoroutine(OnEnterChannel());
        }
    }

    public IEnumerator OnClickedHelp(string n)
    {
        if (n == "channel")
        {
            // The help flag is set only after the 0.2 s top-bar hide starts, so the top bar keeps
            // drawing during that delay.
            StartCoroutine(scTop.HideTop());
            yield return new WaitForSeconds(0.2f);

            // These messages go to the components on this GameObject that define the named
            // methods.
            this.SendMessage("VsUserHelpSlide", 0);
            this.SendMessage("IsShowChannel", false);
            isHelpVsUser = true;
        }
        else if (n == "lobby")
        {
            StartCoroutine(scTop.HideTop());
            yield return new WaitForSeconds(0.2f);

            this.SendMessage("LobbyHelpSlide", 0);
            this.SendMessage("IsShowLobbyStart", false);
            this.SendMessage("IsShowProfile", false);
            isHelpLobby = true;
        }
    }

    public IEnumerator OnClickedInvite(LobbyUserListInfo us)
    {
        Debug.Log("------------------------ OnClickedInvite");
        // Two dialogs follow, each awaited by polling gi.isInputAvail; a dlgChoiceNum of 0 means
        // the player declined or cancelled.
        this.SendMessage("SetActive", true);

        string msg = "[" + us.name + "]\n" + gi.GetText(gi.TXT_REQUEST_MATCHUP);
        gi.thisObj.SendMessage("ShowDlgChoice", msg);

        while (gi.isInputAvail == false)
            yield return null;

        // 노티 팝업 입력 카운트 감소
        this.SendMessage("IsPopBlockFalse");

        // 아니오 선택시 바로 종료
        if (gi.dlgChoiceNum == 0)
        {
            // 키, 터치 락 해제(외부입력 창구 봉쇄중)
            this.SendMessage("IsKeyBlockFalse");
            yield break;
        }

        // VS대전 신청
        yield return StartCoroutine(net.SendRequestMatchup(us.sn));

        // 대전 신청 실패시
        if (net.errCode != 0)
        {
            // 키, 터치 락 해제(외부입력 창구 봉쇄중)
            this.SendMessage("IsKeyBlockFalse");

            gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));
            yield break;
        }

        // 메시지 변경
        msg = "[" + us.name + "]\n" + gi.GetText(gi.TXT_REQUEST_MATCHUP_WAIT);

        // 대전 응답 대기 다이얼로그 표시
        scDlgRequest.ShowDlgRequestMatchup(msg, 30f);

        while (gi.isInputAvail == false)
            yield return null;

        // 키, 터치 락 해제(외부입력 창구 봉쇄중)
        this.SendMessage("IsKeyBlockFalse");

        // 대기 중 취소 선택시 대기 취소
        if (gi.dlgChoiceNum == 0)
        {
            StartCoroutine(net.SendExitMatchUpRoom());
            yield break;
        }
    }

    public IEnumerator OnClickedRivalInvite(LobbyUserListInfo us)
    {
        Debug.Log("OnClickedRivalInvite==================== ");
        this.SendMessage("SetActive", true);

        string msg = "[" + us.name + "]\n" + gi.GetText(gi.TXT_REQUEST_MATCHUP);
        // Uses the rival dialog instead of the shared choice dialog; besides 0 for no, choice 2
        // forwards the player to OnClickedRivalDel instead of requesting a match.
        scDlgRivalDel.ShowDlgChoiceRivalDel(msg);

        while (gi.isInputAvail == false)
            yield return null;

        // 노티 팝업 입력 카운트 감소
        this.SendMessage("IsPopBlockFalse");

        // 아니오 선택시 바로 종료
        if (gi.dlgChoiceNum == 0)
        {
            yield break;
        }
        else if(gi.dlgChoiceNum == 2)
        {
            this.SendMessage("OnClickedRivalDel", us);
            yield break;
        }

        // VS대전 신청
        yield return StartCoroutine(net.SendRequestMatchup(us.sn));

        // 대전 신청 실패시
        if (net.errCode != 0)
        {
            gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));
            yield break;
        }

        // 메시지 변경
        msg = "[" + us.name + "]\n" + gi.GetText(gi.TXT_REQUEST_MATCHUP_WAIT);

        // 대전 응답 대기 다이얼로그 표시
        scDlgRequest.ShowDlgRequestMatchup(msg, 30f);

        while (gi.isInputAvail == false)
            yield return null;

        // 대기 중 취소 선택시 대기 취소
        if (gi.dlgChoiceNum == 0)
        {
            StartCoroutine(net.SendExitMatchUpRoom());
            yield break;
        }
    }

    public void OnClickedAddRival() {
        gi.thisObj.SendMessage("ShowDlgNotify", "aaaaa");
    }

    public void OnHideRequestDialog()
    {
        scDlgRequest.HideDlgRequestMatchup();
    }

    /// <summary>
    /// Both setters apply the flag after 0.2 seconds, so panels hidden by help keep their current
    /// state until then.
    /// </summary>
    public IEnumerator IsHelpLobby(bool boo) {
        yield return new WaitForSeconds(0.2f);
        isHelpLobby = boo;
    }

    public IEnumerator IsHelpVsUser(bool boo) {
        yield return new WaitForSeconds(0.2f);
        isHelpVsUser = boo;
    }

    public IEnumerator OnClickedQuickMatch(bool on)
    {
        // Turning quick match on awaits the request coroutine; turning it off calls the cancel
        // directly without waiting.
        if (on)
            yield return StartCoroutine(net.SendQuickMatch());
        else
            net.SendCancelQuickMatch();
    }

    public void OnGUI()
    {
        // Calls come from Unity each GUI event; nothing is drawn before an enter coroutine
        // finishes.
        if (!isShow) return;

        gi.SetGUIMatrix();

        // Draw order sets stacking, later calls on top. The bottom menu always draws, the channel
        // list hides only for versus help, and the lobby panels and dialogs hide only for lobby
        // help.
        if (scTop && !isHelpLobby && !isHelpVsUser) scTop.DrawGUI();

        if (scBottom) scBottom.DrawGUI();

        if (scChannelProfile && !isHelpLobby && !isHelpVsUser) scChannelProfile.DrawGUI();
        if (scChannelList && !isHelpVsUser) scChannelList.DrawGUI();

        if (!isHelpLobby) {
            if (scLobbyProfile) scLobbyProfile.DrawGUI();
            if (scLobbyUserList) scLobbyUserList.DrawGUI();
            if (scLobbyStart) scLobbyStart.DrawGUI();
            if (scDlgRequest) scDlgRequest.DrawGUI();
            if (scDlgRivalDel) scDlgRivalDel.DrawGUI();
        }

        // help 가장 나중에 draw한다.
        if (scHelpLobby && isHelpLobby) scHelpLobby.DrawGUI();
        if (scHelpVs && isHelpVsUser) scHelpVs.DrawGUI();

        // game_info's own GUI is drawn last, above everything including help.
        gi.DrawGUI();
    }

    public void Main()
    {
    }
}
