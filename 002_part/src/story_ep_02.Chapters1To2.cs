/*
 * Episode 2 story scenes run as coroutines, each driving the scTel story player one step at a time
 * and keeping cross-scene state in gi. SCENE_02_01_01 plays a press-conference cutscene, records
 * the chapter clear and any rewards, shows the result dialog and then branches to the next scene,
 * a replay or an exit. SCENE_02_02_01 plays the stadium intro, then builds both sides of a fixed
 * match (player, opponent, pitcher, stage, mode) and loads the "single" level after naming
 * SCENE_02_02_02 as the begin scene. SCENE_02_02_02 shows a tip, names SCENE_02_02_03 as the end
 * scene and tells the main camera to start the game.
 */
using UnityEngine;
using System.Collections;

public partial class story_ep_02 : MonoBehaviour
{	
	IEnumerator SCENE_02_01_01()
	{
		// Each "yield return scTel.StartCoroutine(...)" makes this coroutine wait until that step
		// finishes, so the bundle is fully loaded before any background from it is shown.
		yield return scTel.StartCoroutine(scTel.LoadRes("story_2_1.ab"));
		
		scTel.SetSecondScale(1.0f);
		scTel.ShowStory();
		
		yield return scTel.StartCoroutine(scTel.ShowBG(story_teller.PRESS_ROOM));
		
		// In CBT builds the scene shows a placeholder and returns to the story level early, before
		// any clear flag, archive entry or reward is written.
		if (gi.IsCBT())
		{
			yield return scTel.StartCoroutine(scTel.Explain("Under Construction"));
			yield return scTel.StartCoroutine(scTel.WaitForTouch());
			yield return scTel.StartCoroutine(scTel.HideExplain());
			yield return scTel.StartCoroutine(scTel.HideBG());
			
			scTel.HideStory();
			Application.LoadLevel("story");
			yield break;
		}
		
		// Camera-flash burst: the shutter sound alternates between Play and Play2, and the gaps
		// shrink (0.6, 0.35, 0.35, 0.3, 0.2 s). The last flash is silent and held for 1 s, so the
		// burst lasts 2.8 s in total.
		scTel.ShowFlashEffect();
		sfx.Play(play_sound.SFX_SHUTTER);
		yield return new WaitForSeconds(0.6f);
		
		scTel.ShowFlashEffect();
		sfx.Play2(play_sound.SFX_SHUTTER);
		yield return new WaitForSeconds(0.35f);
		
		scTel.ShowFlashEffect();
		sfx.Play(play_sound.SFX_SHUTTER);
		yield return new WaitForSeconds(0.35f);
		
		scTel.ShowFlashEffect();
		sfx.Play2(play_sound.SFX_SHUTTER);
		yield return new WaitForSeconds(0.3f);
		
		scTel.ShowFlashEffect();
		sfx.Play(play_sound.SFX_SHUTTER);
		yield return new WaitForSeconds(0.2f);
		
		scTel.ShowFlashEffect();
		yield return new WaitForSeconds(1.0f);
		
		yield return scTel.StartCoroutine(scTel.HideBG());
		
		yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(0.5f));
		
		bgm.PlayBGM("press_ambient");
		
		yield return scTel.StartCoroutine(scTel.FadeInBG(story_teller.PRESS_REPORTER));
		// Every localized text uses the same chain: Korean if IsLangKr, else English if IsLangEn,
		// else Japanese as the fallback for any other language.
		yield return scTel.StartCoroutine(scTel.Explain((gi.IsLangKr())?"오메가 복귀에 관한 공식 기자회견이 진행되고 있다.":((gi.IsLangEn())?"A press conference for Omega's return is being held.":"オメガの復帰に関する公式記者会見が行われています。")));
		yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(3.0f));
		yield return scTel.StartCoroutine(scTel.HideExplain());
		
		scTel.TalkRight6((gi.IsLangKr())?"[월간 듀얼볼 기자]\n지난 10년간 무엇을 하면서 지내셨나요?":((gi.IsLangEn())?"[Reporter from Monthly Duel Ball] What have you been doing for the last 10 years?":"[月間デュエルボール記者]\nここ10年間、何をして過ごされたのですか？"));
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		
		scTel.ClearTalk();
		yield return scTel.StartCoroutine(scTel.FadeInRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, (gi.IsLangKr())?"난 팔을 잃는 사고를 당했고 그 뒤로 많은 일이 있었지만 지금 밝힐 수는 없소.":((gi.IsLangEn())?"I was involved in an accident where I lost my arm… Much has happened. But, I can't explain it all right now.":"私は腕を無くす事故にあって、それからたくさんの事があったが、今、公けにはできん。"), 0.0f));
		yield return scTel.StartCoroutine(scTel.FadeOutChar());
		
		scTel.TalkRight2((gi.IsLangKr())?"[일간 스포츠빈 기자]\n복귀하신 목적은 무엇입니까?":((gi.IsLangEn())?"[Reporter from Daily Sportsbin] Why did you decide to come back?":"[日刊スポーツビーン記者]\n復帰なさった目的はなんですか？"));
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		
		scTel.ClearTalk();
		yield return scTel.StartCoroutine(scTel.FadeInRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, (gi.IsLangKr())?"지난 10년간 새로운 팀을 만들었소. 그 들의 활약이 내 대답이 될 것이오.":((gi.IsLangEn())?"I formed a team during the last decade. Their performance will be my answer.":"ここ10年間新しいチームを作った。彼らの活躍がワシの答えになるはずだ"), 0.0f));
		yield return scTel.StartCoroutine(scTel.FadeOutChar());
		
		scTel.TalkRight2((gi.IsLangKr())?"[스포츠채널 ESPM 기자]\n많은 팬들이 복귀소식에 큰 기대를 나타내고 있는데요. 전할 말씀이 있다면?":((gi.IsLangEn())?"[Reporter from sports channel, ESPM] Many fans have great expectations for your return. Do you have anything you want to say to them?":"[スポーツチャンネルESPM記者]\n多くのファンが復帰に期待を寄せているんですが、何か一言お願いします。"));
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		
		scTel.ClearTalk();
		// Unlike the two answers before it, this one is not followed by FadeOutChar, so the
		// character stays on screen through the next two lines.
		yield return scTel.StartCoroutine(scTel.FadeInRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, (gi.IsLangKr())?"후후.. 일단 돌아왔으니 신고식을 할 생각이오.":((gi.IsLangEn())?"Ha ha… Well, I'm back, and I'm going to host an event.":"フフ・・・とりあえず帰ってきたから、ド派手にやるつもり。"), 0.0f));
		
		scTel.TalkLeft2((gi.IsLangKr())?"상위 구단 몇 곳에 이미 초대장을 발송해 두었고 조만간 나의 팀 '카오스'가 방문할 것이오.":((gi.IsLangEn())?"I've already sent invitations to some top-level clubs. Soon, my team 'Chaos' will make a visit.":"上位のいくつかの球団にはもう招待状を送ってある。しばらくワシのチーム「カオス」が訪れるはずだ。"));
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		
		scTel.ClearTalk();
		scTel.TalkLeft2((gi.IsLangKr())?"아마도 좋은 이야기거리가 생겨날 것 같군.":((gi.IsLangEn())?"Well, I guess we'll have some more interesting things to talk about.":"きっと話題になるに違いない。"));
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		
		scTel.ClearTalk();
		yield return scTel.StartCoroutine(scTel.FadeOutChar());
		yield return scTel.StartCoroutine(scTel.HideBG());
		yield return scTel.StartCoroutine(scTel.FadeInBG(story_teller.PRESS_ROOM));
		
		// Closing flash burst with gaps of 0.1, 0.5, 0.3 and 0.3 s, again ending on a silent flash
		// held for 1 s.
		scTel.ShowFlashEffect();
		sfx.Play(play_sound.SFX_SHUTTER);
		yield return new WaitForSeconds(0.1f);
		
		scTel.ShowFlashEffect();
		sfx.Play2(play_sound.SFX_SHUTTER);
		yield return new WaitForSeconds(0.5f);
		
		scTel.ShowFlashEffect();
		sfx.Play(play_sound.SFX_SHUTTER);
		yield return new WaitForSeconds(0.3f);
		
		scTel.ShowFlashEffect();
		sfx.Play2(play_sound.SFX_SHUTTER);
		yield return new WaitForSeconds(0.3f);
		
		scTel.ShowFlashEffect();
		yield return new WaitForSeconds(1.0f);
		
		yield return scTel.StartCoroutine(scTel.HideBG());
		
		scTel.HideStory();
		bgm.StopBGM();
		
		int storyNum = 1;
		int chapNum = 1;
		
		// The clear flag for chapNum 1 is only raised to 1 and never lowered, so a flag that is
		// already higher keeps its value.
		if (gi.storyClearFlags[chapNum] < 1)
			gi.storyClearFlags[chapNum] = 1;
		
		string strRwd = "";
		// Three stars normally, four when the selected episode is marked diamond.
		int starNum = 3;
		if (gi.isDiamond[gi.selectedEpisode] == true)
			starNum = 4;
		
		//	역사 기록에 추가.
		if (gi.GetStoryArchive(1, 0) < starNum)
		{
			// Rewards are granted only when the stored archive value for (1, 0) is below starNum.
			// A first clear at 3 stars pays out, a later diamond clear at 4 pays out again, and
			// any repeat at the same count shows TXT_REWARD_ALREADY instead. The reward texts are
			// concatenated into one string for the dialog.
			strRwd += RewardChapterClear(0, starNum);
			strRwd += RewardEpisodeClear(0, starNum);
			strRwd += RewardAllGold(0, starNum);
			if (!gi.isOnline)
				strRwd += gi.GetText(gi.TXT_REWARD_AFTER_ONLINE);
			// The archive is written only after the rewards, so a replay of this scene falls into
			// the else branch.
			gi.SetStoryArchive(1, 0, starNum);
		}
		else
			strRwd += gi.GetText(gi.TXT_REWARD_ALREADY);
		
		// The dialog receives one less than the star count (2 for 3 stars, 3 for 4). The player's
		// choice is read back from gi.dlgChoiceNum once it closes.
		yield return scTel.StartCoroutine(scTel.ShowDlgResult(starNum-1,strRwd));
		
		int choice = gi.dlgChoiceNum;
		if (choice == story_dlg_result.NEXT)
		{
			// Selects episode 1, chapter 1 and saves before reloading the story level with
			// SCENE_02_02_01 named as the direct scene.
			gi.selectedEpisode = 1;
			gi.selectedChapter = 1;
			gi.SaveStoryInfo();
			
			scTel.SetDirectScene("SCENE_02_02_01");
			Application.LoadLevel("story");
		}
		else if (choice == story_dlg_result.RETRY)
		{
			gi.SaveStoryInfo();
			// Retry does not reload a level. It saves, then sends a message carrying this method's
			// own name to this GameObject.
			SendMessage("SCENE_02_01_01");
		}
		else if (choice == story_dlg_result.EXIT)
		{
			gi.selectedEpisode = 1;
			gi.selectedChapter = 1;
			gi.SaveStoryInfo();
			
			// Clearing the direct scene means the reloaded story level is not sent to a particular
			// scene.
			scTel.SetDirectScene(null);
			Application.LoadLevel("story");
		}
	}
	
	IEnumerator SCENE_02_02_01()
	{
		yield return scTel.StartCoroutine(scTel.LoadRes("story_2_2.ab"));
		
		scTel.SetSecondScale(1.0f);
		scTel.ShowStory();
		
		yield return scTel.StartCoroutine(scTel.Explain((gi.IsLangKr())?"홈런킹 구장":((gi.IsLangEn())?"Homerun King Stadium":"ホームランキング球場")));
		yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(3.0f));
		yield return scTel.StartCoroutine(scTel.HideExplain());
		
		yield return scTel.StartCoroutine(scTel.Explain((gi.IsLangKr())?"유명 듀얼볼 구단 '하이랜더'의 홈구장으로 불청객이 찾아왔다.":((gi.IsLangEn())?"An unwelcome visitor came to the home stadium of 'Highlanders', a renowned duel ball club.":"有名デュエルボール球団「ハイランダー」のホーム球場に歓迎されない人が訪れて来た。")));
		yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(3.0f));
		yield return scTel.StartCoroutine(scTel.HideExplain());
		
		yield return scTel.StartCoroutine(scTel.FadeInBG(story_teller.HIGHLANDER));
		yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(3.0f));
		
		// Twelve slides in on the left, and Ace's English sentence starts in the OverlapRight call
		// below and ends in the TalkLeft2 line after it.
		yield return scTel.StartCoroutine(scTel.SlideInLeft(story_teller.TWELVE, story_teller.EMOT_NORMAL, 2, (gi.IsLangKr())?"난 카오스팀의 트웰브. 약속한 대결을 하러 왔다.":((gi.IsLangEn())?"I'm Twelve from Team Chaos. As promised, I've come to challenge you.":"オレはカオスチームのトゥエルブ。約束の対決試合をしに来た"), 0.0f));
		yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.ACE, story_teller.EMOT_NORMAL, 2, (gi.IsLangKr())?"이거 너무하는 군. 당연히 오메가가 와야 하는거 아닌가?":((gi.IsLangEn())?"Oh, come on. I was expecting Omega to come":"これはひどいです。オメガが来ないといけないのでは？"), 0.0f));
		
		scTel.TalkLeft2((gi.IsLangKr())?"겨우 원숭이가 오다니. 우리가 우습게 보인 모양이군.":((gi.IsLangEn())?"and all I get is a monkey? Is this some kind of joke?":"サルがくるとは。相当バカにされてるみたいだな。"));
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		
		scTel.ClearTalk();
		yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.TWELVE, story_teller.EMOT_NORMAL, 2, (gi.IsLangKr())?"그건 두고 보면 알 일이다.":((gi.IsLangEn())?"Well, we'll see what happens.":"それは、これから証明してみせる。"), 0.0f));
		scTel.TalkRight2((gi.IsLangKr())?"연습생들이나 돌려보내지 그래? 망신당하는 꼴을 보여주기 싫을텐데.":((gi.IsLangEn())?"Why don't you send the trainees home? You probably don't want to be humiliated in front of them.":"練習生たちは帰したほうがいいのでは？あいつらの前で恥をかく姿は見せたくないはずだろう。"));
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		
		scTel.ClearTalk();
		yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.ACE, story_teller.EMOT_NORMAL, 2, (gi.IsLangKr())?"이거 재미있군. 좋아 한 번 해보도록 하지.":((gi.IsLangEn())?"Oh? This is getting interesting. Okay, let's do this.":"これはおもしろいな。やって見ることにしようか。"), 0.0f));
		
		yield return scTel.StartCoroutine(scTel.HideBG());
		yield return scTel.StartCoroutine(scTel.FadeOutChar());
		
		scTel.HideStory();
		
		// The player's side is fixed for this story match: the name becomes "Twelve" and the
		// character is cloned from the Twelve template with HP, power and contact set to 35,
		// whatever the user's own roster holds.
		gi.curUser.name = "Twelve";
		gi.curChar = gi.originChars[story_teller.TWELVE].Clone();
		gi.curChar.SetHP(35);
		gi.curChar.SetPower(35);
		gi.curChar.SetContact(35);
		
		// The slot array is replaced by a single-element array, and slot 0 is selected.
		gi.slots = new CharInfo[1];
		gi.slots[0] = gi.curChar.Clone();
		gi.selectedSlot = 0;
		
		gi.oppUser = null;
		// The opponent is a freshly built user whose nation is copied from the current user. All
		// other fields are fixed values.
		gi.oppUser = new UserInfo();
		gi.oppUser.email = "Ace";
		gi.oppUser.passwd = "111111";
		gi.oppUser.name = "Ace";
		gi.oppUser.idType = 1;
		gi.oppUser.nation = gi.curUser.nation;
		gi.oppUser.callTitle = "MVP";
		gi.oppUser.SetGold(99999);
		gi.oppUser.dp = 9999;
		gi.oppUser.worldRank = 8;
		gi.oppUser.localRank = 1;
		gi.oppUser.rivalRank = 1;
		
		if (gi.oppSlots != null)
		{
			// Each previous opponent slot is released and nulled before the array is dropped and
			// rebuilt.
			for (int n=0; n < gi.oppSlots.Length; n++ )
			{
				gi.oppSlots[n].Release();
				gi.oppSlots[n] = null;
			}
			gi.oppSlots = null;
		}
		
		gi.oppSlots = new CharInfo[1];
		// The single opponent is the Anderson template, cloned and set to level 20 with power 40,
		// contact 40 and HP 22.
		gi.oppSlots[0] = gi.originChars[story_teller.Anderson].Clone();
		gi.oppSlots[0].lv = 20;
		gi.oppSlots[0].SetPower(40);
		gi.oppSlots[0].SetContact(40);
		gi.oppSlots[0].SetHP(22);
		// All four pitch entries are created at level 0 first, then each is filled by pitch name.
		gi.oppSlots[0].pitchings = new Pitching[4];
		for (int i=0; i < gi.oppSlots[0].pitchings.Length; i++ )
		{
			gi.oppSlots[0].pitchings[i] = new Pitching();
			gi.oppSlots[0].pitchings[i].lv = 0;
		}
		gi.DUMMY_SetPitching(gi.oppSlots[0].pitchings[0], "Four Seam");
		gi.DUMMY_SetPitching(gi.oppSlots[0].pitchings[1], "Curve");
		gi.DUMMY_SetPitching(gi.oppSlots[0].pitchings[2], "Knuckle");
		gi.DUMMY_SetPitching(gi.oppSlots[0].pitchings[3], "Slider");
		
		gi.oppSlots[0].magicBalls = new Pitching[1];
		gi.oppSlots[0].magicBalls[0] = new Pitching();
		gi.DUMMY_SetMagicBall(gi.oppSlots[0].magicBalls[0], "Hurricane");
		
		//	There may be a case where the current pitcher slot is altered from account info
		if (gi.pitcherInfo != null)
		{
			gi.pitcherInfo.Release();
			gi.pitcherInfo = null;
		}
		
		// With oppSelSlot set to 0, both clones below come from slot 0, and the second replaces
		// the first in pitcherInfo.
		gi.oppSelSlot = 0;
		gi.pitcherInfo = gi.oppSlots[0].Clone();
		gi.pitcherInfo = gi.oppSlots[gi.oppSelSlot].Clone();
		// The pitcher name is taken from the clone now held in pitcherInfo.
		gi.pitcherName = gi.pitcherInfo.charName;
		
		// Stage "stage_d", a versus-computer match with pipAI enabled.
		gi.defaultStageName = "stage_d";
		gi.gameMode = game_info.GAMEMODE_VS_COM;
		gi.pipAI = true;
		
		// Both scene names are recorded on scTel before the "single" level is loaded.
		scTel.SetCurScene("SCENE_02_02_01");
		scTel.SetBeginScene("SCENE_02_02_02");
		
		Application.LoadLevel("single");
	}
	
	IEnumerator SCENE_02_02_02()
	{
		// The tip is keyed by this scene's own name. The end scene is set before StartGame is sent
		// to the main camera, so it is already recorded when the match begins.
		yield return scTel.StartCoroutine(scTel.ShowDlgTip("SCENE_02_02_02"));
		
		scTel.SetCurScene("SCENE_02_02_02");
		scTel.SetEndScene("SCENE_02_02_03");
		
		Camera.main.SendMessage("StartGame");
	}
}
