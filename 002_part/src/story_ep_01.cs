/*
 * Plays the scripted dialogue scenes of one story chapter and works out the reward text for
 * clearing it. The story_teller component shows the characters and lines. At the end of each
 * scene, SetBeginScene, SetCurScene and SetEndScene set the scene markers, and the coroutine then
 * returns control to gameplay by sending StartGame, GoRematch or StartFadeOut to the main camera.
 * The chain runs 01 → 02 → 03 → 04 through those markers, 04 hands off to 05 via SetDirectScene,
 * and 05 or 06 lead to the result scene 07. Scene 07 reads story archive slot (0, 5), builds the
 * reward message, stores the new win level, saves, and then branches on the result dialog. Start
 * must run before any scene coroutine, because every method reads the cached component fields.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public partial class story_ep_01 : MonoBehaviour { 
	/// <summary>
	/// Taken from the same GameObject; the other four references below are looked up by scene
	/// object name.
	/// </summary>
	private story_teller scTel;
	private game_info gi;
	private NetAdaptor net;
	private play_sound sfx;
	private play_bgm bgm;
	private bool isScene03NewLoading;
	private bool isScene02NewLoading;
	
	public void Start () {
		// These lookups need GameObjects named exactly GameInfo, Network, SFX and BGM to exist
		// when Start runs.
		scTel = gameObject.GetComponent<story_teller>();	
		gi = GameObject.Find("GameInfo").GetComponent<game_info>();
		net = GameObject.Find("Network").GetComponent<NetAdaptor>();
		sfx = GameObject.Find("SFX").GetComponent<play_sound>();
		bgm = GameObject.Find("BGM").GetComponent<play_bgm>();
	}

	/// <summary>
	/// Returns only the localized bonus text and, when online, reports the clear to the network; it
	/// writes no archive value itself.
	/// </summary>
	public string RewardChapterClear(int ch, int winLv) {
		// The chapter index is made one-based before it scales the reward and before it is sent.
		// Example: ch=5 becomes 6, so win level 1 gives 30, 2 gives 60, 3 gives 120 and any other
		// value gives 240.
		ch++;
		uint tokenNum;
		switch(winLv) {
			case 1:	tokenNum = (uint)(ch*5); break;
			case 2:	tokenNum = (uint)(ch*10); break;
			case 3:	tokenNum = (uint)(ch*20); break;
			default: tokenNum = (uint)(ch*40); break;
		}
		var msg = "";
		// Korean and English are tested in order, and every other language falls through to
		// Japanese.
		if(gi.IsLangKr()) msg += "챕터 클리어 보너스 +" + tokenNum + " Gold\n";
		else if(gi.IsLangEn()) msg += "Bonus for clearing the chapter +" + tokenNum + " Tokens\n";
		else msg += "チャプタークリアボーナス +" + tokenNum + " ゴールド\n";
		// The coroutine runs on the network adaptor, so it is not tied to this component, and it
		// receives the already incremented chapter number.
		if(gi.isOnline) net.StartCoroutine(net.SendStoryRecord(1, ch, winLv));
		return msg;
	}

	/// <summary>
	/// Returns an all-clear bonus line only when the new win level, together with the stored levels
	/// of the other chapters in archive row 0 (indices 0 to 5), reaches the threshold; otherwise it
	/// returns an empty string.
	/// </summary>
	public string RewardAllGold(int ch, int winLv) {
		if(winLv == game_info.CHAPTER_CLEAR_DIAMOND) {
			var isAllClear = true;
			for(var i=5; i>=0; i--) {
				// The current chapter is skipped because the caller stores its new level only
				// after this check, so its archived value may still be the old one.
				if(gi.GetStoryArchive(0, i) < game_info.CHAPTER_CLEAR_DIAMOND && i != ch) {
					isAllClear = false; break;
				}
			}
			if(isAllClear) {
				if(gi.IsLangKr())  return "에피소드-1 다이아몬드 클리어! +3000 Gold\n";
				else if(gi.IsLangEn())  return "Episode-1: Clear All with Diamond! +3000 Tokens\n";
				else return "エピソード３　ダイヤモンドでオールクリア＋3000 ゴールド\n";
			}
		} else if(winLv >= 3) {
			// Here a win level of 3 or more, other than the diamond value, counts as a gold clear.
			// A single chapter below 3 breaks out, and the method then ends with an empty string.
			for(var i=5; i>=0; i--) {
				if(gi.GetStoryArchive(0, i) < 3 && i != ch) {
					break;
				}
				// The chapter 0 check has already run above in the same pass, so reaching this
				// point means all six chapters passed. Example: ch=5 with chapters 0–4 all at 3 or
				// more returns the 1000 line.
				if(i == 0) {
					if(gi.IsLangKr()) return "에피소드-1 전체 금공 클리어! +1000 Gold\n";
					else if(gi.IsLangEn()) return "Episode-1: Clear All with Gold Ball! +1000 Tokens\n";
					else return "エピソード１　ゴールデンボールでオールクリア! +1000 ゴールド\n";
				}
			}
		}
		return "";
	}

	public string RewardEpisodeClear(int ch, int winLv) {
		// Rewards only a first clear: if this chapter already has a level of 1 or more, nothing is
		// returned. For this reason the caller must call it before SetStoryArchive, or the new win
		// level would always suppress it.
		if(gi.GetStoryArchive(0, ch) >= 1) return "";
		for( var i=5;i>=0;i-- ) {
			// Any other chapter still below 1 means the episode is not fully cleared yet.
			if(gi.GetStoryArchive(0, i) < 1 && i != ch) return "";
		}
		if(gi.IsLangKr()) return "에피소드-1 클리어 보너스\n\"윈디(Windy)\" 구매제한이 풀렸습니다!\n";
		else if(gi.IsLangEn()) return "Windy is now unlocked and available for sale.\n";
		else return "チャプタークリアボーナス\nウィンディーのロックが解除されました。";
	}

	public IEnumerator SCENE_01_06_01() 
	{
		// Before the dialogue can play, the level "single" must be loaded with stage "stage_zn".
		// If not, this branch sets up the game state, records this scene as begin and current,
		// loads the level and ends the coroutine.
		if((Application.loadedLevelName != "single") || gi.defaultStageName != "stage_zn") 
		{
			// Cloning the original character data leaves the originChars entries unchanged when
			// the story edits the player and pitcher.
			gi.curChar = gi.originChars[story_teller.SUNNY].Clone();
			gi.pitcherInfo = gi.originChars[story_teller.Anderson].Clone();
			gi.pitcherName = gi.pitcherInfo.charName;
			gi.slots = new CharInfo[1];
			gi.slots[0] = gi.curChar.Clone();
			gi.selectedSlot = 0;
			gi.defaultStageName = "stage_zn";
			// The pitcher gets exactly one regular pitch (Four Seam, level 0) and one magic ball
			// with its own prelude scene name.
			gi.pitcherInfo.pitchings = new Pitching[1];
			gi.pitcherInfo.pitchings[0] = new Pitching();
			gi.pitcherInfo.pitchings[0].lv = 0;
			gi.DUMMY_SetPitching(gi.pitcherInfo.pitchings[0], "Four Seam");
			gi.pitcherInfo.magicBalls = new Pitching[1];
			gi.pitcherInfo.magicBalls[0] = new Pitching();
			gi.DUMMY_SetMagicBall(gi.pitcherInfo.magicBalls[0], "VV Fast");
			gi.pitcherInfo.magicBalls[0].preludeSceneName = "AwakeningAndersonVVF";
			gi.gameMode = game_info.GAMEMODE_SINGLE;
			scTel.SetBeginScene("SCENE_01_06_01");
			scTel.SetCurScene("SCENE_01_06_01");
			Application.LoadLevel("single");
			yield break;
		}
				
		// Waits for the asset bundle to finish loading before any character is faded in.
		yield return scTel.StartCoroutine(scTel.LoadRes("story_1_6a.ab"));
		
		scTel.SetSecondScale(1);
		scTel.ShowStory();
		
		// Moves the player character 5000 units down for the dialogue. The +5000 step before
		// StartGame undoes it, so the two offsets must stay paired or the character is left out of
		// place.
		var posY = gi.curChar.obj.transform.position.y - 5000;
		var charPos = gi.curChar.obj.transform.position;
		charPos.y = posY;
		gi.curChar.obj.transform.position = charPos;
		scTel.StartCoroutine(scTel.FadeInChar(story_teller.SUNNY));
		scTel.TalkLeft6(gi.IsLangKr()? "응? 누가 밤 늦은 시간까지 연습장에 있는거지?" : gi.IsLangEn()? "Oh. Who's that practicing at this hour?" : "あれ？誰がこんな遅くまで練習場にいるの？");
		// Moves on after 10 seconds or on a touch, whichever comes first.
		yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(10));
		scTel.ClearTalk();
		scTel.StartCoroutine(scTel.FadeOutChar());
		scTel.SetCurScene("SCENE_01_06_01");
		scene_manager sm = Camera.main.GetComponent<scene_manager>();
		// The training sequence runs on the camera's scene_manager alongside this coroutine. The
		// fixed 6-second wait gives it time before the next line, and
		// StorySceneTranningAndersonEnd later stops it.
		sm.StartCoroutine(sm.StorySceneTranningAndersonBegin());
		yield return new WaitForSeconds(6);
		
		scTel.StartCoroutine(scTel.FadeInCharRight(story_teller.SUNNY));
		yield return new WaitForSeconds(0.3f);
		scTel.TalkLeft4(gi.IsLangKr()? "(꽤 열심인데? 왠지 안어울려. 훗~)" : gi.IsLangEn()? "(He's working hard. I didn't expect that. Ha ha~)" : "(かなり熱心ね。 なんか似合わないけど。フフッ)");
		yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(10));
		scTel.ClearTalk();
		scTel.StartCoroutine(scTel.FadeOutChar());
		yield return new WaitForSeconds(0.3f);
		sm.StorySceneTranningAndersonEnd();
		
		scTel.StartCoroutine(scTel.SlideInCharLeft(story_teller.SUNNY));
		yield return new WaitForSeconds(0.3f);
		scTel.TalkRight2(gi.IsLangKr()? "이시간까지 연습이야? 도와줄까?" : gi.IsLangEn()? "Practicing hard, huh? Do you need any help?" : "こんな時間まで練習？ 相手になろうか？");
		yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(10));
		scTel.ClearTalk();
		scTel.StartCoroutine(scTel.OverlapCharRight(story_teller.Anderson));
		yield return new WaitForSeconds(0.3f);
		scTel.TalkLeft2(gi.IsLangKr()? "써니?.. 그래 고마워. 투구 연습 중이니까 적당히 상대해줘." : gi.IsLangEn()? "Sunny…? Yeah, thank you. I'm working on my pitches, and I need a hand." : "サニー？おぉ、サンキュー。 投球練習してるから、適当に相手してくれよ。");
		yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(10));
		scTel.ClearTalk();
		scTel.StartCoroutine(scTel.FadeOutChar());
		yield return new WaitForSeconds(0.3f);
		scTel.HideStory();
		
		scTel.SetCurScene("SCENE_01_06_01");
		// The end scene is the coroutine to play after this match. Scene 02 follows scene 01.
		scTel.SetEndScene("SCENE_01_06_02");
		
		var posY2 = gi.curChar.obj.transform.position.y + 5000;
		var charPos2 = gi.curChar.obj.transform.position;
		charPos2.y = posY2;
		gi.curChar.obj.transform.position = charPos2;
		
		// Hands control to gameplay; this coroutine has finished its work at this point.
		Camera.main.SendMessage("StartGame");
	}

	/// <summary>
	/// Unlike scene 01, every line here waits for a touch with no time limit.
	/// </summary>
	public IEnumerator SCENE_01_06_02(int winLevel) {
		scTel.ShowStory();
		
		scTel.StartCoroutine(scTel.FadeInCharRight(story_teller.Anderson));
		yield return new WaitForSeconds(0.3f);
		scTel.TalkLeft2(gi.IsLangKr()? "아무리 해도 늘지가 않아. 어떻게 해야 녀석처럼 던질 수 있는거지?" : gi.IsLangEn()? "I'm not getting much better at it, even if I put all my effort into it. What should I do to throw like that four-eyes?" : "いくら投げても上手くならねぇな。 どうすりゃ奴みたいに投げれるんだろうか？");
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		scTel.ClearTalk();
		scTel.StartCoroutine(scTel.OverlapCharLeft(story_teller.SUNNY));
		yield return new WaitForSeconds(0.3f);
		scTel.TalkRight2(gi.IsLangKr()? "마구를 던지고 싶은거야?" : gi.IsLangEn()? "You want to throw a special pitch?" : "魔球が投げたいの？");
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		scTel.ClearTalk();
		scTel.StartCoroutine(scTel.OverlapCharRight(story_teller.Anderson));
		yield return new WaitForSeconds(0.3f);
		scTel.TalkLeft2(gi.IsLangKr()? "그래. 마구라는 거.. 내가 할 수 있을까?" : gi.IsLangEn()? "Yeah. A special pitch… Do you think I can do it?" : "そう、魔球ってやつ！オレにもできるかな？");
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		scTel.ClearTalk();
		scTel.StartCoroutine(scTel.OverlapCharLeft(story_teller.SUNNY));
		yield return new WaitForSeconds(0.3f);
		scTel.TalkRight2(gi.IsLangKr()? "마구는 사람마다 그 형태가 달라. 넌 좋은 어깨를 가졌으니까 강속구를 던질 수 있을 거야." : gi.IsLangEn()? "Everyone has a different special pitch. You have good shoulders, so you can probably throw a fastball." : "魔球は人によって形が違うの。 あなたはいい肩を持ってるから、強速球が投げれるはずよ！");
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		scTel.ClearTalk();
		scTel.StartCoroutine(scTel.OverlapCharRight(story_teller.Anderson));
		yield return new WaitForSeconds(0.3f);
		scTel.TalkLeft2(gi.IsLangKr()? "몇 번만 더 해보자." : gi.IsLangEn()? "Let's try a few more times." : "あと、何回かやってみよう");
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		scTel.ClearTalk();
		scTel.StartCoroutine(scTel.FadeOutChar());
		yield return new WaitForSeconds(0.3f);
		scTel.HideStory();
		
		// The begin scene is cleared so the earlier setup entry is not reused. The current scene
		// stays 01, and the end scene moves to 03.
		scTel.SetBeginScene(null);
		scTel.SetCurScene("SCENE_01_06_01");
		scTel.SetEndScene("SCENE_01_06_03");
		
		// Replays the match; when it ends, the end scene set above is expected to run next.
		Camera.main.SendMessage("GoRematch");
	}
	
	public IEnumerator SCENE_01_06_03(int winLevel) {
		scTel.ShowStory();
		
		scTel.StartCoroutine(scTel.FadeInCharAngryRight(story_teller.Anderson));
		yield return new WaitForSeconds(0.3f);
		scTel.TalkLeft2(gi.IsLangKr()? "안경 녀석의 릴리즈는 깃털처럼 가벼웠어! 대체 어떻게 한거지?" : gi.IsLangEn()? "Four-eyes's release was light as a feather! I wonder how he does it." : "メガネ野郎のリリースは羽のように軽かった！ いったい、どうやってるんだ？");
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		scTel.ClearTalk();		
		scTel.StartCoroutine(scTel.OverlapCharLeft(story_teller.SUNNY));
		yield return new WaitForSeconds(0.3f);
		scTel.TalkRight2(gi.IsLangKr()? "오메가가 비슷한 말을 했었지. '던지는 것이 아니라 놓아주는 것이다' 라고..." : gi.IsLangEn()? "That reminds me. Omega once said something similar. 'It's all about letting it go, not throwing it…" : "オメガが似たようなことを言ってたわ。 「投げるんじゃなくて放すんだ」って");
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		scTel.ClearTalk();		
		scTel.StartCoroutine(scTel.OverlapCharRight(story_teller.Anderson));
		yield return new WaitForSeconds(0.3f);
		scTel.TalkLeft2(gi.IsLangKr()? "놓아준다? 놓아준다... 왠지 알 것 같기도." : gi.IsLangEn()? "Letting it go? Letting it go… Oh, wait, I think maybe I got it." : "放す？ 放す・・・ なんか分かるような");
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		scTel.ClearTalk();		
		scTel.StartCoroutine(scTel.FadeOutChar());
		yield return new WaitForSeconds(0.3f);
		scTel.HideStory();
		
		// Advances the chain: scene 03 is now current, and scene 04 runs after the next rematch.
		scTel.SetBeginScene(null);
		scTel.SetCurScene("SCENE_01_06_03");
		scTel.SetEndScene("SCENE_01_06_04");
		
		Camera.main.SendMessage("GoRematch");
	}	

	public IEnumerator SCENE_01_06_04(int winLevel) {
		scTel.ShowStory();
		
		scTel.StartCoroutine(scTel.SlideInCharLeft(story_teller.SUNNY));
		yield return new WaitForSeconds(0.3f);
		scTel.TalkRight2(gi.IsLangKr()? "우와... 깜짝이야!!" : gi.IsLangEn()? "Wow! I can't believe it!" : "うわーびっくりしたー");
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		scTel.ClearTalk();
		scTel.TalkRight2(gi.IsLangKr()? "해냈어!! 이렇게 빨리 터득한 사람은 정말 처음봤어." : gi.IsLangEn()? "Yes, you did it! I've never seen anyone learn it so fast." : "やったね！ こんなに早く身に着けた人は初めて見たよ！");
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		scTel.ClearTalk();		
		scTel.StartCoroutine(scTel.OverlapCharCryRight(story_teller.Anderson));
		yield return new WaitForSeconds(0.3f);
		scTel.TalkLeft2(gi.IsLangKr()? "드디어 성공인가?" : gi.IsLangEn()? "So I finally did it?" : "ついに成功か？");
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		scTel.ClearTalk();		
		scTel.StartCoroutine(scTel.FadeOutChar());
		yield return new WaitForSeconds(0.3f);
		scTel.HideStory();
		
		// All three markers are cleared because the next step is a direct scene entered through
		// the Story fade, not a match result.
		scTel.SetBeginScene(null);
		scTel.SetCurScene(null);
		scTel.SetEndScene(null);
		
		// selectedEpisode is set to 0 here, while the result scene later sets it to 1.
		gi.selectedEpisode = 0;
		scTel.SetDirectScene("SCENE_01_06_05");
		Camera.main.SendMessage("StartFadeOut", "Story");
	}	

	public IEnumerator SCENE_01_06_05() 
	{
		// The tip dialog is shown and awaited before the characters appear.
		yield return scTel.StartCoroutine(scTel.ShowDlgTip("SCENE_01_06_05"));
		
		scTel.StartCoroutine(scTel.FadeInChar(story_teller.SUNNY));
		yield return new WaitForSeconds(0.4f);
		// The wave loop runs until StopCharWave below. Its coroutine is not awaited, so the line
		// starts while the loop runs.
		scTel.StartCoroutine(scTel.LoopCharWave(story_teller.Anderson));
		yield return new WaitForSeconds(0.3f);
		scTel.TalkLeft6(gi.IsLangKr()? "마구를 훈련해서 언더월드한테 제대로 갚아줄 거다!" : gi.IsLangEn()? "I shall train and requite the DRAGONZ!!" : "魔球と訓練に、ドラゴンズにやり返してやるんだ！");
		yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(4));
		scTel.TalkLeft6(gi.IsLangKr()? "한 번만 더 대결해줘 써니!" : gi.IsLangEn()? "Sunny, let's have one more round!" : "もう一回対決してくれ、サニー!");
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		scTel.ClearTalk();		
		scTel.StartCoroutine(scTel.StopCharWave(story_teller.Anderson));
		yield return new WaitForSeconds(0.3f);
		scTel.TalkRight2(gi.IsLangKr()? "음.. 근데 상대해줄 사람이 있어?" : gi.IsLangEn()? "Hmm... Is there anybody you can call?" : "えっと…、相手はいるの？");
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		scTel.HideDlgTip();
		scTel.ClearTalk();
		scTel.StartCoroutine(scTel.OverlapCharAngryLeft(story_teller.Anderson));
		yield return new WaitForSeconds(0.3f);
		// This tip is not awaited, so the line below shows with it; the later SCENE_01_06_06 tip
		// call is not awaited either.
		scTel.StartCoroutine(scTel.ShowDlgTip("SCENE_01_06_AFTER"));
		scTel.TalkLeft2(gi.IsLangKr()? "오메가가 있잖아." : gi.IsLangEn()? "Omega will do it." : "オメガがいるだろう。");
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		scTel.ClearTalk();				
		yield return scTel.StartCoroutine(scTel.WaitSeconds(0.5f));
		scTel.StartCoroutine(scTel.FadeOutChar());
		yield return scTel.StartCoroutine(scTel.WaitSeconds(0.6f));		
		scTel.StartCoroutine(scTel.ShowDlgTip("SCENE_01_06_06"));

		// Shows the goal text for the next match. The value 9 is passed through as given.
		scTel.GetTrip().ShowGoalTip(gi.IsLangKr()? "홈런 3개 이상" : gi.IsLangEn()? "Hit more than 3 homeruns" : "ホームラン3本以上", 9);
		
		scTel.SetBeginScene(null);
		scTel.SetCurScene("SCENE_01_06_06");
		// The match result goes to SCENE_01_06_07, which receives the win level.
		scTel.SetEndScene("SCENE_01_06_07");
		
		Camera.main.SendMessage("StartGame");	
	}
	
	/// <summary>
	/// Sets up the same goal tip and markers as the end of scene 05 without the dialogue, so the
	/// match can start directly.
	/// </summary>
	public IEnumerator SCENE_01_06_06() {
		
		yield return scTel.StartCoroutine(scTel.ShowDlgTip("SCENE_01_06_06"));
		
		scTel.GetTrip().ShowGoalTip(gi.IsLangKr()? "홈런 3개 이상" : gi.IsLangEn()? "Hit more than 3 homeruns" : "ホームラン3本以上", 9);
		
		scTel.SetBeginScene(null);
		scTel.SetCurScene("SCENE_01_06_06");
		scTel.SetEndScene("SCENE_01_06_07");
		
		Camera.main.SendMessage("StartGame");
	}

	/// <summary>
	/// A win level of 0 offers a retry, levels 1 to 4 play the closing cutscene and give rewards,
	/// and any other value only hides the story.
	/// </summary>
	public IEnumerator SCENE_01_06_07(int winLevel) 
	{	
		scTel.ShowStory();
		scTel.GetTrip().HideGoalTip();
		
		if(winLevel == 0) {
			scTel.StartCoroutine(scTel.FadeInCharCryLeft(story_teller.VICTOR));
			yield return new WaitForSeconds(0.3f);
			scTel.TalkRight5(gi.IsLangKr()? "으악! 안돼! 이 애송이 녀석에게 홈런 3개도 못치다니." : gi.IsLangEn()? "Ugh! No! I can't believe I couldn't even hit 3 homeruns." : "あっ！しまった！このガキからホームラン3本も打てないなんて・・・");
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			scTel.ClearTalk();
			
			// Asks whether to challenge again, then polls each frame until gi.isInputAvail becomes
			// true before reading the choice.
			gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
			while(!gi.isInputAvail) yield return null;
			
			// Choice 1 restores the goal tip and rematches; any other choice fades out to the
			// Story scene.
			if(gi.dlgChoiceNum == 1) {
				scTel.GetTrip().ShowGoalTip(gi.IsLangKr()? "홈런 3개 이상" : gi.IsLangEn()? "Hit more than 3 homeruns" : "ホームラン3本以上", 9);
				Camera.main.SendMessage("GoRematch");
			} else {
				Camera.main.SendMessage("StartFadeOut", "Story");
			}
		} else if(winLevel == 1 
				|| winLevel == 2 
				|| winLevel == 3 
				|| winLevel == 4) {		

			scTel.StartCoroutine(scTel.SlideInCharCryRight(story_teller.Anderson));
			yield return new WaitForSeconds(0.3f);
			scTel.TalkLeft6(gi.IsLangKr()? "아직 멀었단 말인가." : gi.IsLangEn()? "I guess I still have a long way to go." : "まだまだって事か・・・");
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			scTel.ClearTalk();
			scTel.StartCoroutine(scTel.SlideOutChar());
			yield return new WaitForSeconds(0.5f);
			
			// The second asset bundle must finish loading before the stadium background and the
			// new characters are shown.
			yield return scTel.StartCoroutine(scTel.LoadRes("story_1_6b.ab"));
			
			Camera.main.SendMessage("StartFadeOut", "");
			scTel.StartCoroutine(scTel.FadeInBG(story_teller.STADIUM));
			yield return new WaitForSeconds(1);
			scTel.StartCoroutine(scTel.FadeInCharRight(story_teller.BLACK));
			yield return new WaitForSeconds(0.3f);
			scTel.TalkLeft2(gi.IsLangKr()? "재밌는 녀석이군요." : gi.IsLangEn()? "He's a funny guy." : "おもしろい人ですね。");
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			scTel.ClearTalk();
			scTel.StartCoroutine(scTel.OverlapCharLeft(story_teller.VICTOR));
			yield return new WaitForSeconds(0.3f);
			scTel.TalkRight2(gi.IsLangKr()? "저 재밌는 녀석이 어쩌면 괴물이 될지도 몰라." : gi.IsLangEn()? "That funny guy may become a monster." : "その「おもしろい人」が化け物になるかも知れないぞ");
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			scTel.ClearTalk();
			scTel.StartCoroutine(scTel.OverlapCharRight(story_teller.BLACK));
			yield return new WaitForSeconds(0.3f);
			scTel.TalkLeft2(gi.IsLangKr()? "그렇게 되길 바라겠습니다. 아무튼 이제 본론을 말씀드리죠." : gi.IsLangEn()? "I hope he does. Anyway, let me get to the point." : "そうなるといいですね。 とにかく、本題に戻りましょう。");
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			scTel.ClearTalk();
			scTel.StartCoroutine(scTel.OverlapCharAngryRight(story_teller.BLACK));
			yield return new WaitForSeconds(0.3f);
			scTel.TalkLeft2(gi.IsLangKr()? "드디어 그가 돌아왔습니다." : gi.IsLangEn()? "He's finally back." : "やっと、彼が帰って来ました。");
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			scTel.ClearTalk();
			scTel.StartCoroutine(scTel.OverlapCharLeft(story_teller.VICTOR));
			yield return new WaitForSeconds(0.3f);
			scTel.TalkRight2(gi.IsLangKr()? "'그'라면.. 설마... 오메가!!?" : gi.IsLangEn()? "You mean… Omega!?" : "「彼」とは・・・ まさか、オメガ！？");
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			scTel.ClearTalk();
			scTel.StartCoroutine(scTel.FadeOutChar());
			yield return new WaitForSeconds(0.3f);
			
			scTel.StartCoroutine(scTel.HideBG());
			yield return new WaitForSeconds(0.5f);
			
			yield return scTel.StartCoroutine(scTel.FadeInBGSlow(story_teller.OMEGA_RETURN));
			// The background fade is awaited, so the touch wait starts only once the image is
			// fully shown.
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			
			scTel.StartCoroutine(scTel.HideBG());
			scTel.StartCoroutine(scTel.Explain("To be continued..."));
			yield return new WaitForSeconds(0.5f);
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			scTel.StartCoroutine(scTel.HideExplain());
			
			yield return new WaitForSeconds(0.3f);
			scTel.HideStory();
			
			var ep = 1;
			// A negative clear flag for this index is raised to 0; values of 0 or more are left as
			// they are.
			if(gi.storyClearFlags[ep] < 0) gi.storyClearFlags[ep] = 0;
			
			// Reads the stored best level for this chapter; only a strictly higher win level earns
			// the chapter, episode and all-clear messages.
			var winHistory = gi.GetStoryArchive(0, 5);
			var rewardMsg = "";
			if(winHistory < winLevel) {
				// 챕터 클리어 팝업
				rewardMsg += RewardChapterClear(5, winLevel);
				// 에피소드 클리어 팝업
				rewardMsg += RewardEpisodeClear(5, winLevel);
				// 일반(B), 골든(G) 다이아몬드(D) 클리어 보상
				rewardMsg += RewardAllGold(5, winLevel);
				// - 온라인 모드 유도 문구 DialogPopup
				if(!gi.isOnline) rewardMsg += gi.GetText(gi.TXT_REWARD_AFTER_ONLINE);
				// Stored after the reward helpers run on purpose: RewardEpisodeClear checks this
				// slot for an earlier clear, and the all-clear checks skip it.
				gi.SetStoryArchive(0, 5, winLevel);
			} else {
				// An equal or lower result gets only the already-rewarded text and leaves the
				// stored level unchanged.
				rewardMsg += gi.GetText(gi.TXT_REWARD_ALREADY);
			}
			
			// Saves whether or not the level improved, since the clear flag may have changed
			// above.
			gi.SaveStoryInfo();
			
			scTel.HideStory();
			// Win levels 1–4 become result indexes 0–3. When the dialog closes, the chosen button
			// is read from gi.dlgChoiceNum.
			yield return scTel.StartCoroutine(scTel.ShowDlgResult(winLevel-1, rewardMsg));
			
			var ret = gi.dlgChoiceNum;
			// EXIT and NEXT both select episode 1, chapter 0 and save. EXIT clears the direct
			// scene, while NEXT points it at the first scene of the next episode.
			if(ret == story_dlg_result.EXIT) {
				gi.selectedEpisode = 1;
				gi.selectedChapter = 0;
				gi.SaveStoryInfo();
				
				scTel.SetDirectScene(null);
				Camera.main.SendMessage("StartFadeOut", "Story");
				
			} else if(ret == story_dlg_result.RETRY) {
				// Retry fades back in, restores the goal tip and rematches; the result scene then
				// runs again because the end scene marker is still 07.
				Camera.main.SendMessage("StartFadeIn", "");
				yield return new WaitForSeconds(0.5f);
				scTel.GetTrip().ShowGoalTip(gi.IsLangKr()? "홈런 3개 이상" : gi.IsLangEn()? "Hit more than 3 homeruns" : "ホームラン3本以上", 9);
				Camera.main.SendMessage("GoRematch");
				yield break;
				
			} else if(ret == story_dlg_result.NEXT) {
				gi.selectedEpisode = 1;
				gi.selectedChapter = 0;
				gi.SaveStoryInfo();
				
				scTel.SetDirectScene("SCENE_02_01_01");
				Camera.main.SendMessage("StartFadeOut", "Story");
				yield break;
			}
		}
		
		// Reached after the loss branch, after EXIT, and for win levels outside 0–4. RETRY and
		// NEXT end earlier with yield break.
		scTel.HideStory();
	}
}
