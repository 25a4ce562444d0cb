/*
 * Coroutines on story_ep_02 that play the episode-two scenes from chapter three through the
 * opening of chapter six, and link each scene to the next one or to a match. Each scene shows
 * character dialogue through scTel, waits for taps or for gi.isInputAvail, reads the player's pick
 * from gi.dlgChoiceNum, and then passes control on by sending messages such as "StartGame",
 * "GoRematch" or "StartFadeOut" to Camera.main. Scenes that come before a match call SetCurScene
 * with their own name and SetEndScene with the name of the matching _03 method, which takes a
 * winLevel. In those result methods, 0 is a loss and leads to a retry prompt. A winLevel of 1 to 4
 * updates gi.storyClearFlags and the story archive, builds a reward message and shows a result
 * dialog whose choice picks the next scene, a rematch or an exit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class story_ep_02 : MonoBehaviour {
	/// <summary>
	/// Result scene for chapter three, run with the match's winLevel. 0 takes the loss path, 1 to 4
	/// take the win path, and any other value matches no case, so the coroutine ends with the story
	/// layer shown and the goal tip hidden.
	/// </summary>
	public virtual IEnumerator SCENE_02_03_03(int winLevel)
	{
		scTel.ShowStory();
		// The goal tip is hidden while dialogue plays. Every branch that goes back into a match
		// calls ShowGoalTip again before it does so.
		scTel.GetTrip().HideGoalTip();

		switch (winLevel)
		{
			case 0:
				yield return scTel.StartCoroutine(scTel.FadeInRight(story_teller.TWELVE, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "아악! 난 단순무식하고 힘만 센 원숭이였던건가?" : (gi.IsLangEn() ? "Nooo! I guess I was just a dumb monkey, after all." : "あぁぁ！オレは単純無知で力だけ強いサルだったのか？"), 0));
				// Opens the yes/no challenge prompt on gi's object and then polls once per frame.
				// gi.dlgChoiceNum is read only after gi.isInputAvail turns true.
				gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
				while(!gi.isInputAvail) yield return null;
				
				yield return scTel.StartCoroutine(scTel.FadeOutChar());
				
				scTel.HideStory();

				// Choice 1 starts a rematch. Any other value fades out to the "Story" screen.
				if (gi.dlgChoiceNum == 1) {
					// The tip text and its value of 10 are the same as in the RETRY branch below,
					// so both ways back into the match show the same goal.
					scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "히트나 파울 5개 이상" : (gi.IsLangEn() ? "Hit more than 5 hits or fouls" : "ヒットかファウルを5本以上"), 10);
					Camera.main.SendMessage("GoRematch");
					break;
				}
				
				Camera.main.SendMessage("StartFadeOut", "Story");
				
				break;
			case 1:
			case 2:
			case 3:
			case 4:
				// Win levels 1 through 4 share this branch. The level changes only the reward
				// check and the result dialog, not the dialogue.
				yield return scTel.StartCoroutine(scTel.SlideInRight(story_teller.VICTOR, story_teller.EMOT_CRY, 2, gi.IsLangKr() ? "크흑. 정말로 해내다니..." : (gi.IsLangEn() ? "Ugh! I can't believe you really did it…" : "くそ。ほんとに打てるなんて・・・"), 0));
				yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.TWELVE, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "누가 진화가 덜 된 건지 이로써 결판이 났군." : (gi.IsLangEn() ? "Now we know who's dumber." : "誰が進化が止まったか、これで決着が付いたぞ！"), 0));
				yield return scTel.StartCoroutine(scTel.FadeOutChar());
				Camera.main.SendMessage("HideStrikeZone");
				scTel.HideStory();

				// ep and ch are the zero-based episode index and the chapter count used for
				// saving. The archive slot is ch-1, so chapter three is stored in slot 2.
				int ep = 1;
				int ch = 3;
				// The clear flag only ever goes up. Winning an earlier chapter again never lowers
				// the stored progress.
				if (gi.storyClearFlags[ep] < ch)
					gi.storyClearFlags[ep] = ch;

				string rewardMsg = string.Empty;
				// Rewards are given only when this winLevel beats the archived best. For example,
				// with 2 stored and a win at level 3, 2 < 3 passes, the three reward strings are
				// added and the archive becomes 3. Winning at 3 again then fails the check and
				// shows the "already" text instead.
				if (gi.GetStoryArchive(ep, ch-1) < winLevel) {
					rewardMsg = rewardMsg + RewardChapterClear(ch-1, winLevel);
					rewardMsg = rewardMsg + RewardEpisodeClear(ch-1, winLevel);
					rewardMsg = rewardMsg + RewardAllGold(ch-1, winLevel);
					// Offline players get an extra notice added to the reward text.
					if (!gi.isOnline) rewardMsg = rewardMsg + gi.GetText(gi.TXT_REWARD_AFTER_ONLINE);
					
					// The archive is written after the reward calls, so each Reward method still
					// sees the old best while it builds its text.
					gi.SetStoryArchive(ep, ch-1, winLevel);
				}
				else rewardMsg = rewardMsg + gi.GetText(gi.TXT_REWARD_ALREADY);

				// Saving here, before the result dialog, keeps the new flag and archive even if
				// the player leaves from the dialog.
				gi.SaveStoryInfo();
				scTel.HideStory();

				// The dialog gets winLevel-1, so win levels 1 to 4 reach it as 0 to 3. It is
				// awaited, so dlgChoiceNum holds the pick when it returns.
				yield return scTel.StartCoroutine(scTel.ShowDlgResult(winLevel-1, rewardMsg));
				int choice = gi.dlgChoiceNum;
				// NEXT sets the selection to this chapter (episode 1, chapter 3) and queues
				// SCENE_02_04_01 as the direct scene before fading to "Story".
				if (choice == story_dlg_result.NEXT) {
					gi.selectedEpisode = 1;
					gi.selectedChapter = 3;
					scTel.SetDirectScene("SCENE_02_04_01");

					Camera.main.SendMessage("StartFadeOut", "Story");		
					
					// yield break leaves the coroutine right after the fade message is sent, so
					// none of the later checks run.
					yield break;
				}
				// RETRY restores the goal tip and sends GoRematch straight away, without going
				// through the story screen.
				if (choice == story_dlg_result.RETRY) {
					scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "히트나 파울 5개 이상" : (gi.IsLangEn() ? "Hit more than 5 hits or fouls" : "ヒットかファウルを5本以上"), 10);
					Camera.main.SendMessage("GoRematch");
					
					yield break;
				}
				// EXIT keeps the same selection but clears the direct scene, so no scene is queued
				// when the "Story" screen loads.
				if (choice == story_dlg_result.EXIT) {
					gi.selectedEpisode = 1;
					gi.selectedChapter = 3;
					scTel.SetDirectScene(null);
					
					Camera.main.SendMessage("StartFadeOut", "Story");
				}
				break;
		}
	}
	/// <summary>
	/// Chapter four's opening. Three dialogue branches follow the player's pick, and then the scene
	/// sets up the match. It starts coroutines on this component rather than on scTel, so they stop
	/// if this object is disabled.
	/// </summary>
	public virtual IEnumerator SCENE_02_04_01()
	{
		scTel.ShowStory();
		yield return StartCoroutine(scTel.FadeInLeft(story_teller.BLACK, story_teller.EMOT_NORMAL, 4, gi.IsLangKr() ? "스윙잉발을 너무 맹신한 나머지 서브발도 그다지 발전이 없구만. 글러먹었어." : (gi.IsLangEn() ? "You put too much faith in swinging feet, your underfooting didn't improve. I guess you're hopeless." : "スイングフットを頼りすぎてサブフットは大して発展がないな。もう駄目だ"), 0));
		// Waits for the player's pick with the same poll as the result scenes. Here the dialog is
		// also closed explicitly once input arrives.
		gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_LOOK_BLACK_PROBLEM));
		while(!gi.isInputAvail) yield return null;
		gi.thisObj.SendMessage("CloseDlgChoice");
		
		// Choice 1 and choice 2 each have their own exchange. Every other value, including 0, gets
		// the closing exchange in the else block.
		if (gi.dlgChoiceNum == 1) {
			yield return StartCoroutine(scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "카오스팀 엠블렘 앞에서 타인의 도움을 받는다니." : (gi.IsLangEn() ? "So, you accept the help of others even with 'Team Chaos' in your emblem." : "カオスチームのエムブレム前で他人の助けを借りるのかね"), 0));
			yield return StartCoroutine(scTel.OverlapLeft(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "필요하다면 도움을 받는게 너보다 낫지..." : (gi.IsLangEn() ? "As long as we need help, it's better than someone like you." : "必要があれば助けてもらうのが君よりマシだろう・・・"), 0));
			yield return StartCoroutine(scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "망발을... 푸에르트 팀이 너희 도움으로 살아남는 날도 있겠군. 하하하" : (gi.IsLangEn() ? "What nonsense are you talking about? Now I can see the day when you two will do anything to secure at least one place at World Championship." : "妄言を・・・・プエルトチームがお前達の助けで生き延びる日もあろうよ。ハハハ。"), 0));
			yield return StartCoroutine(scTel.OverlapLeft(story_teller.TWELVE, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "누가 네놈따위 몰락해가는 쓰레기팀을 도와준단 말이냐!" : (gi.IsLangEn() ? "Who in the world would help a disgrace like you?" : "誰が貴様など没落して行く塵芥チームを助けるものか！！"), 0));
			yield return StartCoroutine(scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "그래, 쓰레기에게 목숨을 구걸해서 카오스팀을 모욕하지 말라구." : (gi.IsLangEn() ? "Yeah, stop your insulting by saying we were saved by such a waste of life." : "そうだ、ゴミ溜めの分際で命乞いなどして、カオスチームを侮辱するな。"), 0));
			yield return StartCoroutine(scTel.OverlapLeft(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "악취나는 퍼즐을 풀어 해방되었지." : (gi.IsLangEn() ? "Our eyes were unblinded when that stinking box was opened." : "悪臭が立ち込める謎の封印の解除によって我々の目は開かれたのだ。"), 0));
			yield return StartCoroutine(scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "오메가... 너처럼은 되지 않겠다." : (gi.IsLangEn() ? "Omega, this guy is different from you." : "オメガ・・・. あの男はお前と違う・・・"), 0));
		}
else if (gi.dlgChoiceNum == 2) {
			yield return StartCoroutine(scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "자세교정에 효과가 있을텐데. 효과라니 神이 웃겠는 걸." : (gi.IsLangEn() ? "Hmm... You could do better to correct your posture. The Divine might be laughing at me saying better posture makes you better." : "姿勢の矯正に効果があるだろ・・・効果とか笑わせるぜ."), 0));
			yield return StartCoroutine(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "신?! 1년동안 봉인되어 가지사불전가에 갇혀있던 애송이가 뭘이름!" : (gi.IsLangEn() ? "God? Brat, who's been sealed for the last year!" : "神だと？！１年間封印され、カジサブデンガに閉じ込められていた餓鬼が何を言う！"), 0));
			yield return StartCoroutine(scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "봉인?" : (gi.IsLangEn() ? "What?" : "封印だと？"), 0));
			yield return StartCoroutine(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "「Arian Ormus」는 스웨덴에서 귀국하자마자 사라졌어." : (gi.IsLangEn() ? "'Arian Ormus' disappeared immediately after returning to Sweden." : "アリアン・オルムスはスウェーデンに帰国してすぐ消えた。"), 0));
			yield return StartCoroutine(scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "인기절정 시기에 왜 흔적을 감춘거지?" : (gi.IsLangEn() ? "When she was most popular among men, why did she vanish like that?" : "男の人気が最も高い時にどうして身を隠したんだろう？"), 0));
			yield return StartCoroutine(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "연인은 있었지만... 악몽 같은 일은 2년 후 평온이 깨질때까지 몰랐어." : (gi.IsLangEn() ? "She was with her loved one, so... This nightmare, the peace ended two year later though, I don't wish to remember that.." : "恋仲だった人がいたが悪夢のような二年後、穏やかさが壊れるまで分からなかった"), 0));
		}
else {
			yield return StartCoroutine(scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "뭐, 멀쩡하니까 나쁜 병에 안걸린 것뿐." : (gi.IsLangEn() ? "Well, you looked fine, so I thought you didn't catch a bad disease." : "まあ、元気だから悪い病気にかからなかっただけだよ"), 0));
			yield return StartCoroutine(scTel.OverlapLeft(story_teller.TWELVE, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "나는 그렇게 되지 않아!" : (gi.IsLangEn() ? "I'm not willing to be like that!" : "私はああなりません！"), 0));
			yield return StartCoroutine(scTel.OverlapRight(story_teller.BLACK, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "글쎄... 이 호텔에 결투클럽이 있었는데, 독이 스며들어가 완전히 진흙투성이가 됐지... 마치 스스로 압박을 하는 것처럼." : (gi.IsLangEn() ? "Well, there was a Duel Club right at this hotel, however, the poison soaked into it and became muddy. Just like pressure itself..." : "そうでもないかもね。ここのホテルには決闘クラブがあったけど、毒が染み込んでドロドロになっていた。まるで自ら圧力をかけているかのように。"), 0));
			yield return StartCoroutine(scTel.OverlapLeft(story_teller.TWELVE, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "뭐라고?" : (gi.IsLangEn() ? "What did you mean by that?" : "なんだって？"), 0));
		}
		// TalkLeft2 is not awaited. The touch wait below keeps the line on screen until the player
		// taps, and ClearTalk then removes it.
		scTel.TalkLeft2(gi.IsLangKr() ? "이야기가 길어졌구만, 정말 이런시간 낭비는 최악이야. 유치원 버스나 타도록 해." : (gi.IsLangEn() ? "That was a long lecture but a waste of time, I hate that. I'm telling you again, go ride the kindergarten bus." : "话しが長くなったな、本當こんな時間の邪魔は最惡だ。幼稚園バスにでも乗りな。"));
		yield return StartCoroutine(scTel.WaitForTouch());
		scTel.ClearTalk();
		yield return StartCoroutine(scTel.FadeOutChar());
		scTel.HideStory();
		
		// The tip dialog for this scene is awaited, so the match cannot start until it is closed.
		yield return StartCoroutine(scTel.ShowDlgTip("SCENE_02_04_01"));

		// Current and end scene are set just before StartGame, naming this scene and the
		// chapter-four result method SCENE_02_04_03.
		scTel.SetCurScene("SCENE_02_04_01");
		scTel.SetEndScene("SCENE_02_04_02");

		Camera.main.SendMessage("StartGame");
	}
	/// <summary>
	/// Short setup for the chapter-four match with no dialogue: tip dialog, scene names, goal tip,
	/// then StartGame. SCENE_02_04_03 names it as the begin scene on RETRY.
	/// </summary>
	public virtual IEnumerator SCENE_02_04_02()
	{	
		yield return scTel.StartCoroutine(scTel.ShowDlgTip("SCENE_02_04_02"));

		scTel.SetCurScene("SCENE_02_04_02");
		scTel.SetEndScene("SCENE_02_04_03");
		
		// Unlike the other goal tips in this file, this one passes 0 as its second argument
		// instead of 10.
		scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "HP 50%인 블랙을 쓰러트려라!" : (gi.IsLangEn() ? "Defeat Alvarez with 50% HP" : "HP50％のブラックを打ち負かそう！"), 0);
		Camera.main.SendMessage("StartGame");
	}
	/// <summary>
	/// Result scene for chapter four. It uses the same winLevel cases as SCENE_02_03_03, but a loss
	/// and a RETRY leave through "OnVSGameOver" with a begin scene set, not through GoRematch.
	/// </summary>
	public virtual IEnumerator SCENE_02_04_03(int winLevel)
	{
		scTel.ShowStory();
		scTel.GetTrip().HideGoalTip();

		switch (winLevel)
		{
			case 0:
				yield return scTel.StartCoroutine(scTel.FadeInRight(story_teller.BLACK, story_teller.EMOT_ANGRY, 4, gi.IsLangKr() ? "카오스팀의 실력이라는게 겨우 이정도였습니까?" : (gi.IsLangEn() ? "So that's all Team Chaos is capable of?" : "カオスチームの実力ってこの程度でしたか？"), 0));
				gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
				while(!gi.isInputAvail) yield return null;
				
				yield return scTel.StartCoroutine(scTel.FadeOutChar());
				
				scTel.HideStory();

				// On a loss, choice 1 clears the begin scene and then fades out to "OnVSGameOver".
				if (gi.dlgChoiceNum == 1) {
					scTel.SetBeginScene(null);
					Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
					break;
				}
				
				Camera.main.SendMessage("StartFadeOut", "Story");
				
				break;
			case 1:
			case 2:
			case 3:
			case 4:
				// The Black character slides out before the Windy character fades in, so the two
				// portraits are never on screen at the same time.
				yield return scTel.StartCoroutine(scTel.SlideInRight(story_teller.BLACK, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "과연 오메가의 딸. 훌륭하군요. 하지만 WDC에서는 마음먹은대로 안될겁니다." : (gi.IsLangEn() ? "You're definitely Omega's daughter, but it won't be so easy at WDC." : "さすが、オメガの娘。すばらしいですね。しかし、WDCでは好きなようにはできませんよ。"), 0));
				yield return scTel.StartCoroutine(scTel.SlideOutChar());
				yield return scTel.StartCoroutine(scTel.FadeIn(story_teller.WINDY, story_teller.EMOT_ANGRY, 6, gi.IsLangKr() ? "핸디캡 덕분에 이겼을뿐, 역시 무서운 실력자다." : (gi.IsLangEn() ? "I got lucky this time. He really is a great player." : "ハンデのおかげで勝っただけ。やはり恐ろしい実力者です。"), 0));
				// A non-awaited line that stays on screen until the tap awaited on the next line.
				scTel.TalkLeft6(gi.IsLangKr() ? "이 자를 넘지 못 한다면 아버지를 넘는 것도 무리겠지..." : (gi.IsLangEn() ? "If I can't beat this guy, I'll never be able to surpass my father." : "この人を越えない限り、父を越えることは無理なようですね。"));
				yield return scTel.StartCoroutine(scTel.WaitForTouch());
				scTel.ClearTalk();
				yield return scTel.StartCoroutine(scTel.FadeOutChar());
				Camera.main.SendMessage("HideStrikeZone");
				scTel.HideStory();
				
				int ep = 1;
				int ch = 4;
				if (gi.storyClearFlags[ep] < ch)
					gi.storyClearFlags[ep] = ch;
				
				string rewardMsg = string.Empty;
				// Same reward check as chapter three, with archive slot 3. Rewards are given only
				// when winLevel is higher than the stored best.
				if (gi.GetStoryArchive(ep, ch-1) < winLevel) {
					rewardMsg = rewardMsg + RewardChapterClear(ch-1, winLevel);
					rewardMsg = rewardMsg + RewardEpisodeClear(ch-1, winLevel);
					rewardMsg = rewardMsg + RewardAllGold(ch-1, winLevel);
					if (!gi.isOnline) rewardMsg = rewardMsg + gi.GetText(gi.TXT_REWARD_AFTER_ONLINE);
					
					gi.SetStoryArchive(ep, ch-1, winLevel);
				}
				else rewardMsg = rewardMsg + gi.GetText(gi.TXT_REWARD_ALREADY);
				
				// Unlike the other result scenes, progress is not saved here. Each of the NEXT,
				// RETRY and EXIT branches calls SaveStoryInfo itself, so a choice that matches
				// none of them skips the save.
				scTel.HideStory();
				
				yield return scTel.StartCoroutine(scTel.ShowDlgResult(winLevel-1, rewardMsg));
				int choice = gi.dlgChoiceNum;
				// NEXT saves, selects episode 1, chapter 4, and queues SCENE_02_05_01 before
				// fading to "Story".
				if (choice == story_dlg_result.NEXT) {
					gi.selectedEpisode = 1;
					gi.selectedChapter = 4;
					
					gi.SaveStoryInfo();
					scTel.SetDirectScene("SCENE_02_05_01");
					
					Camera.main.SendMessage("StartFadeOut", "Story");		
					
					yield break;
				}
				// RETRY saves, sets SCENE_02_04_02 as the begin scene and fades out to
				// "OnVSGameOver".
				if (choice == story_dlg_result.RETRY) {
					gi.SaveStoryInfo();
					scTel.SetBeginScene("SCENE_02_04_02");
					Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
					
					yield break;
				}
				// EXIT saves, clears the direct scene and fades out to "Story".
				if (choice == story_dlg_result.EXIT) {
					gi.selectedEpisode = 1;
					gi.selectedChapter = 4;
					
					gi.SaveStoryInfo();
					scTel.SetDirectScene(null);
					
					Camera.main.SendMessage("StartFadeOut", "Story");
				}
				break;
		}
	}
	/// <summary>
	/// Chapter five's pre-match scene. Dialogue sets up a total-distance challenge, a short
	/// narration plays with the main camera's viewport hidden, and then the match starts with a
	/// distance goal.
	/// </summary>
	public virtual IEnumerator SCENE_02_05_02()
	{
		scTel.ShowStory();

		yield return scTel.StartCoroutine(scTel.FadeInRight(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "특별 룰을 제안하겠어요." :  (gi.IsLangEn() ? "I'm going to offer you a special rule." : "特別ルールを提案します。"), 0));
		yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "뭐든 상관없어. 마음대로 정해보라구." :  (gi.IsLangEn() ? "Yeah, whatever. Do as you wish." : "なんでも構わない。好きに決めて"), 0));
		yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "10개의 볼을 던져서 파울,안타,홈런 상관없이 오로지 비거리만 합산해서 점수를 내는게 어때요?" :  (gi.IsLangEn() ? "How about we calculate the total distance of 10 balls wihout considering fouls, hits, or homeruns?" : "10球を投げてファウル、ヒット、ホームラン関係なく、ただ飛距離だけを足して点数をつけるのはどうでしょうか？"), 0));
		yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "어쨌건 멀리치기만 하면 된다는거지? 그런거 우습다구." :  (gi.IsLangEn() ? "So, I just need to hit it far? That's easy." : "とにかく遠くに飛ばせばいいってことよね？そんなの簡単、簡単。"), 0));
		yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "먼저 하시죠." :  (gi.IsLangEn() ? "You go first." : "じゃあ、お先にどうぞ"), 0));
		yield return scTel.StartCoroutine(scTel.FadeOutChar());
		
		// The fade-out is sent with an empty string. The one-second wait lets it run before the
		// viewport changes.
		Camera.main.SendMessage("StartFadeOut", string.Empty);
		yield return new WaitForSeconds(1);
		
		// Setting the camera rect's width to 0 hides the main camera's view while the narration is
		// shown. Rect is a struct, so it is copied, changed and assigned back.
		Rect camRect = Camera.main.rect;
		camRect.width = 0;
		Camera.main.rect = camRect;
		// WaitSecondsOrTouch returns after the given number of seconds or earlier on a tap: 1
		// second here, 5 on the narration below.
		yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(1));
		
		yield return scTel.StartCoroutine(scTel.Explain(gi.IsLangKr() ? "써니가 먼저 10개의 공을 쳤고 합계 4,499ft를 기록했다." : (gi.IsLangEn() ? "Sunny hits 10 balls and scores 4,499 ft.." : "サニーが先に10球を打ち、合計4,999ftを記録した。")));
		yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(5));
		yield return scTel.StartCoroutine(scTel.HideExplain());
		
		// Fades back in and sets the viewport width back to 1 so the full screen is drawn again
		// before the dialogue continues.
		Camera.main.SendMessage("StartFadeIn", string.Empty);
		
		camRect = Camera.main.rect;
		camRect.width = 1;
		Camera.main.rect = camRect;
		yield return new WaitForSeconds(1);
		
		yield return scTel.StartCoroutine(scTel.FadeInRight(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "제가 4,500ft를 넘기면 가방은 제 차지입니다." :  (gi.IsLangEn() ? "If my score is higher than 4,500 ft., this bag is mine." : "私が4,500ftを越せば、バックは私のものになりますね。"), 0));
		yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "그런 일은 없을 거 같은데?" :  (gi.IsLangEn() ? "That's not gonna happen." : "そんなことない、ない"), 0));
		
		yield return scTel.StartCoroutine(scTel.FadeOutChar());
		scTel.HideStory();
		
		yield return scTel.StartCoroutine(scTel.ShowDlgTip("SCENE_02_05_02"));
		
		// The same goal text and value of 10 appear again in SCENE_02_05_03 for rematches.
		scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "합계 4,500ft 이상" :  (gi.IsLangEn() ? "More than 4,500 ft. in total." : "合計4,500ft以上"), 10);
		
		scTel.SetCurScene("SCENE_02_05_02");
		scTel.SetEndScene("SCENE_02_05_03");
		
		Camera.main.SendMessage("StartGame");
	}
	/// <summary>
	/// Result scene for chapter five. Its cases match SCENE_02_03_03, and the win path adds a short
	/// scene with its own background and music.
	/// </summary>
	public virtual IEnumerator SCENE_02_05_03(int winLevel)
	{
		scTel.ShowStory();
		scTel.GetTrip().HideGoalTip();

		switch (winLevel)
		{
			case 0:
				yield return scTel.StartCoroutine(scTel.FadeInRight(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "겨우 그런 실력으로 큰소리 친거였어?" :  (gi.IsLangEn() ? "So, that's all you got?" : "たったその程度で強がってたの？"), 0));
				gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
				while(!gi.isInputAvail) yield return null;
				
				yield return scTel.StartCoroutine(scTel.FadeOutChar());
				
				scTel.HideStory();

				// On a loss, choice 1 clears the begin scene, shows the distance goal again and
				// sends GoRematch.
				if (gi.dlgChoiceNum == 1) {
					scTel.SetBeginScene(null);

					scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "합계 4,500ft 이상" :  (gi.IsLangEn() ? "More than 4,500 ft. in total." : "合計4,500ft以上"), 10);
					Camera.main.SendMessage("GoRematch");
					
					break;
				}
				
				Camera.main.SendMessage("StartFadeOut", "Story");
				
				break;
			case 1:
			case 2:
			case 3:
			case 4:
				yield return scTel.StartCoroutine(scTel.SlideInLeft(story_teller.WINDY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "역시 가방은 제 차지로군요." :  (gi.IsLangEn() ? "Now, this bag is mine." : "やはりカバンは私の物ですね"), 0));
				yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.SUNNY, story_teller.EMOT_CRY, 2, gi.IsLangKr() ? "안돼!! 이런 말도 안되는 일이.." :  (gi.IsLangEn() ? "No! That's impossible…" : "ダメェ！！こんなとんでもないことが・・・"), 0));
				yield return scTel.StartCoroutine(scTel.FadeOutChar());
				
				// The "department" music and background are started for this short scene and
				// removed again before the result flow, stopping the music and hiding the
				// background.
				bgm.PlayBGM("department");
				yield return scTel.StartCoroutine(scTel.ShowBG(story_teller.DEPARTMENT));
				yield return scTel.StartCoroutine(scTel.WaitSecondsOrTouch(0.3f));
				yield return scTel.StartCoroutine(scTel.FadeIn(story_teller.Anderson, story_teller.EMOT_ANGRY, 6, gi.IsLangKr() ? "도대체 언제 오는거야?" :  (gi.IsLangEn() ? "Why is she so late?" : "一体いつ来るのよ！"), 0));
				
				// A fixed one-second pause that, unlike WaitSecondsOrTouch, cannot be skipped with
				// a tap.
				yield return new WaitForSeconds(1);
				
				yield return scTel.StartCoroutine(scTel.FadeOutChar());
				yield return scTel.StartCoroutine(scTel.HideBG());
				
				bgm.StopBGM();
				Camera.main.SendMessage("HideStrikeZone");
				
				scTel.HideStory();
				
				int ep = 1;
				int ch = 5;
				if (gi.storyClearFlags[ep] < ch)
					gi.storyClearFlags[ep] = ch;
				
				string rewardMsg = string.Empty;
				// Same reward check, using archive slot 4 for chapter five.
				if (gi.GetStoryArchive(ep, ch-1) < winLevel) {
					rewardMsg = rewardMsg + RewardChapterClear(ch-1, winLevel);
					rewardMsg = rewardMsg + RewardEpisodeClear(ch-1, winLevel);
					rewardMsg = rewardMsg + RewardAllGold(ch-1, winLevel);
					if (!gi.isOnline) rewardMsg = rewardMsg + gi.GetText(gi.TXT_REWARD_AFTER_ONLINE);
					
					gi.SetStoryArchive(ep, ch-1, winLevel);
				}
				else rewardMsg = rewardMsg + gi.GetText(gi.TXT_REWARD_ALREADY);

				gi.SaveStoryInfo();
				scTel.HideStory();

				yield return scTel.StartCoroutine(scTel.ShowDlgResult(winLevel-1, rewardMsg));
				int choice = gi.dlgChoiceNum;
				// NEXT selects episode 1, chapter 5 and queues SCENE_02_06_01 before fading to
				// "Story".
				if (choice == story_dlg_result.NEXT) {
					gi.selectedEpisode = 1;
					gi.selectedChapter = 5;
					scTel.SetDirectScene("SCENE_02_06_01");
					
					Camera.main.SendMessage("StartFadeOut", "Story");		
					
					yield break;
				}
				// RETRY shows the distance goal again and sends GoRematch, as in the loss branch.
				if (choice == story_dlg_result.RETRY) {
					scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "합계 4,500ft 이상" :  (gi.IsLangEn() ? "More than 4,500 ft. in total." : "合計4,500ft以上"), 10);
					Camera.main.SendMessage("GoRematch");
					
					yield break;
				}
				if (choice == story_dlg_result.EXIT) {
					gi.selectedEpisode = 1;
					gi.selectedChapter = 5;
					scTel.SetDirectScene(null);
					
					Camera.main.SendMessage("StartFadeOut", "Story");
				}
				
				break;
		}
	}
	/// <summary>
	/// Chapter six's opening dialogue. The background and music are set before ShowStory. The scene
	/// does not set a current scene, an end scene or start a game; it ends with the background
	/// hidden, the music stopped and the story layer hidden.
	/// </summary>
	public virtual IEnumerator SCENE_02_06_01()
	{
		bgm.PlayBGM("department");
		yield return StartCoroutine(scTel.ShowBG(story_teller.DEPARTMENT));
		// The short wait after ShowBG gives the background time to appear before the first line.
		yield return StartCoroutine(scTel.WaitSecondsOrTouch(0.3f));

		scTel.ShowStory();
		yield return StartCoroutine(scTel.FadeInLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "자, 드디어 목적지에 왔다구." : (gi.IsLangEn() ? "Well, finally we're here." : "ふう、やっとこれた。"), 0));
		yield return StartCoroutine(scTel.OverlapRight(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "조금만 빨리 왔어도 좋았잖아..." : (gi.IsLangEn() ? "You should have come here faster..." : "もうちょっと早く来てくれてもよかったじゃない…"), 0));
		yield return StartCoroutine(scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "어쩔 수 없잖아, 어째서인지 비행기 표가 없었다구." : (gi.IsLangEn() ? "What could I do? For some reason there wasn't enough money for the flight ticket." : "仕方がないじゃない。なぜだか航空チケットが足りなかったのよ。"), 0));
		yield return StartCoroutine(scTel.OverlapRight(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "아줌마가 작심한 덤벙실수인가!!" : (gi.IsLangEn() ? "It's just Aunty being Aunty!" : "おばさんが覚悟した慌て者だわ！！"), 0));
		yield return StartCoroutine(scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "그 덤벙대는게 누굴 닮은거지?" : (gi.IsLangEn() ? "Who's being careless?!" : "誰がそそっかしいの？"), 0));
		yield return StartCoroutine(scTel.OverlapRight(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "누군 누구야! '두둥!!' 띠링! 하고 뛰어드는 방정맞은 아짐!!" : (gi.IsLangEn() ? "Well... That careless woman who says 'Sperm!' to whatever!" : "누군 누구야! '두둥!!' 띠링! 하고 뛰어드는 방정맞은 아짐!!"), 0));
		yield return StartCoroutine(scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "'정자'가 뭘 어쨌다는거냐구... 이 녀석이!" : (gi.IsLangEn() ? "What about her? Something wrong about saying 'Sperm'?" : "'정자'가 어째서같은건 아무렴 어때..."), 0));
		yield return StartCoroutine(scTel.OverlapRight(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "여하튼 오는 도중 나 혼자 돈 내고 공원태워 줬잖아." : (gi.IsLangEn() ? "Anyway... She put me on a bus without paying her own fair, because she bought my bus ticket." : "おばさんったら、私からバス代をもらって運賃を払わなかったのよ。"), 0));
		yield return StartCoroutine(scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "작은 돈에 신경 쓰기는 아직 어려서 그런거구나." : (gi.IsLangEn() ? "That's only because you're so little, you don't know much about the fare." : "小金に目がきくのはまだ若いからよ。"), 0));
		yield return StartCoroutine(scTel.OverlapRight(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "공원 태우면서 나 버리고 내렸다구!" : (gi.IsLangEn() ? "Also, you let me alone at the bus stop!" : "バスの終点で私は一人ぼっちになったわ！"), 0));
		yield return StartCoroutine(scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "앉아있으라고 했는데 사라진 니 탓이잖아!" : (gi.IsLangEn() ? "That's because you disappeared!" : "    座っていろと言ったのに消えたあんたが悪いんでしょ！    "), 0));
		yield return StartCoroutine(scTel.OverlapRight(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "흥!" : (gi.IsLangEn() ? "Yeah, whatever." : "ふん！"), 0));
		yield return StartCoroutine(scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "이 자식이!" : (gi.IsLangEn() ? "Little brat..." : "この子は！"), 0));
		yield return StartCoroutine(scTel.FadeOutChar());
		// The background is hidden before the music stops, the reverse of the order they were
		// started in.
		yield return StartCoroutine(scTel.HideBG());
		bgm.StopBGM();
		scTel.HideStory();
	}		
	/// <summary>
	/// Chapter six's pre-match scene. The batter and pitcher objects are moved out of view during
	/// the dialogue and put back before the match starts.
	/// </summary>
	public virtual IEnumerator SCENE_02_06_02()
	{
		// Only the y coordinate changes, to -50000, while x and z are kept. This moves
		// gi.curChar's object out of the camera's view for the dialogue.
		gi.curChar.obj.transform.position = new Vector3(gi.curChar.obj.transform.position.x, -50000, gi.curChar.obj.transform.position.z);
		gi.pitcherInfo.obj.transform.position = new Vector3(gi.pitcherInfo.obj.transform.position.x, -50000, gi.pitcherInfo.obj.transform.position.z);
		
		scTel.ShowStory();
		
		yield return scTel.StartCoroutine(scTel.FadeInLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "직접 오실줄은 몰랐습니다." : (gi.IsLangEn() ? "I never thought you'd come." : "直接来られるとは思いませんでした。"), 0));
		yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "10년 만인가?" : (gi.IsLangEn() ? "It's been a long time. About a year or so?" : "10年ぶりか？"), 0));
		yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "그동안 어떻게 지내셨습니까?" : (gi.IsLangEn() ? "How have you been, sir?" : "今までどう過ごされていたのですか？"), 0));
		yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "자네와 닥터알파가 더 잘 알텐데?" : (gi.IsLangEn() ? "I think you and Dr. Alpha already know the answer to that." : "君とDr.アルファがもっと知ってると思うが？"), 0));
		yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "아직도 오해하고 계신겁니까?" : (gi.IsLangEn() ? "So, there's still a misunderstanding?" : "まだ誤解しておられるのですか？"), 0));
		yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "두 팔과 사랑하는 아내를 잃은 남자에게 오해 따위는 사치일세." : (gi.IsLangEn() ? "For a man who lost both arms and a beloved wife, a misunderstanding means nothing." : "両腕と愛しい妻を無くした男には、誤解なんか贅沢じゃ。"), 0));
		yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "여전하시군요." : (gi.IsLangEn() ? "You haven't changed at all." : "相変わらずですね。"), 0));
		yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "그날 밤 자네와 닥터알파 중 한 명이라도 약속을 지켰다면 이런 일은 없었을 걸세." : (gi.IsLangEn() ? "If you or Dr. Alpha kept the promise that night, none of this would have happened." : "あの夜、君かDr.アルファのどっちか1人でも約束を守っていれば、こんなことにはならなかったはず。"), 0));
		yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.VICTOR, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "당신은 어떤 말을 해도 믿지 않을 겁니다." : (gi.IsLangEn() ? "You won't listen to anything I say." : "あなたは何を言っても信じてくれないとは思いますが。"), 0));
		yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "오늘의 대결로 사제관계를 청산하세." : (gi.IsLangEn() ? "I'm here to end the teacher-pupil relationship between us." : "今日の試合で師弟関係を断ち切ろうじゃないか。"), 0));
		// The non-awaited talk lines here and at the later call are each followed by WaitForTouch
		// and ClearTalk, so the player must tap to move on.
		scTel.TalkLeft2(gi.IsLangKr() ? "조만간 닥터알파의 더러운 가면도 벗겨지겠지." : (gi.IsLangEn() ? "Soon, Dr. Alpha's dirty mask will be taken off." : "次第にDr.アルファの本当の姿も暴かれるだろう。"));
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		scTel.ClearTalk();
		yield return scTel.StartCoroutine(scTel.SlideInLeft(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "뭐라구요!? 우리 아버지를 모욕하지 말아요." : (gi.IsLangEn() ? "What did you say? Don't insult my father." : "なんですって？！うちの父の悪口を言わないでください！"), 0));
		yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "꼬맹이가 이렇게 컸구나. 그런데 버르장머리는 그대로군." : (gi.IsLangEn() ? "You must be Sunny. after all these years, your manners still need some work." : "ちびっ子がこんなに大きくなったとは。けど、その態度は相変わらずだな。"), 0));
		yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "시대가 변했어요. 나와 빅터는 작년 'King of Kings'에 오른 랭커라구요. 더 이상 어린애 취급 마세요." : (gi.IsLangEn() ? "Times have changed. Johnson and I were rankers in the 'King of Kings' last year. Don't treat me like a little girl anymore." : "時代は変わりました。あたしとビクターは去年’King of Kings'に名を残したランカーです。もぅ子供扱いしないでください。"), 0));
		yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, gi.IsLangKr() ? "그래. 어디 그 실력 좀 볼까?" : (gi.IsLangEn() ? "Okay. Let's see some of your skills." : "おぉ。それじゃその実力を見せてもらおうじゃないか"), 0));
		scTel.TalkLeft2(gi.IsLangKr() ? "귀찮으니 한꺼번에 덤비거라 루키들." : (gi.IsLangEn() ? "I don’t have time to deal with each of you. I'll just play against both of you." : "面倒だからいっぺんににかかって来い、ルーキー達よ。"));
		yield return scTel.StartCoroutine(scTel.WaitForTouch());
		scTel.ClearTalk();
		yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.SUNNY, story_teller.EMOT_ANGRY, 2, gi.IsLangKr() ? "사양하지 않겠어요. 제가 먼저 하죠." : (gi.IsLangEn() ? "Sure. Let me try first." : "遠慮はしません。あたしから行きます。"), 0));
		yield return scTel.StartCoroutine(scTel.FadeOutChar());
		scTel.HideStory();
		
		// The tip dialog is awaited before the goal tip and the character positions are set, so
		// both appear only once the tip is closed.
		yield return scTel.StartCoroutine(scTel.ShowDlgTip("SCENE_02_06_02"));

		scTel.GetTrip().ShowGoalTip(gi.IsLangKr() ? "써니와 빅터를 연속으로 쓰러트려라!" : (gi.IsLangEn() ? "Defeat Sunny and Johnson in a row." : "サニーとビクターを連続で倒せ！"), 0);
		
		// Both objects are put back at y = 0 rather than at their earlier height, and this happens
		// before StartGame is sent.
		gi.curChar.obj.transform.position = new Vector3(gi.curChar.obj.transform.position.x, 0, gi.curChar.obj.transform.position.z);
		gi.pitcherInfo.obj.transform.position = new Vector3(gi.pitcherInfo.obj.transform.position.x, 0, gi.pitcherInfo.obj.transform.position.z);
		
		// The scene names point the finished match at SCENE_02_06_03.
		scTel.SetCurScene("SCENE_02_06_02");
		scTel.SetEndScene("SCENE_02_06_03");
		
		Camera.main.SendMessage("StartGame");
	}
}
