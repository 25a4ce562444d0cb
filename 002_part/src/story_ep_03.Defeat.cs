/*
 * Plays the episode 3 defeat sequence as a coroutine, and loseLevel decides what follows. At level
 * 0 it shows one line of dialogue and a choice dialog, then either stores scene ids and fades the
 * camera with OnVSGameOver, or fades back to Story. Levels 1 to 4 play a scripted exchange, give
 * the pitcher one Tornado magic ball and load the single scene. Any other value only hides the
 * story panel. Each line of dialogue is picked from Korean, English or Japanese using gi's
 * language checks, and every step waits on scTel's coroutines so lines appear in order.
 */
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

public partial class story_ep_03 : MonoBehaviour {

    /// <summary>
    /// Must be started with StartCoroutine, since each yield hands control back to Unity until the
    /// awaited step finishes.
    /// </summary>
    public IEnumerator LostYet( int loseLevel ) {
        scTel.ShowStory();
        scTel.GetTrip().HideGoalTip();
        
        // A negative loseLevel or one above 4 matches no branch and goes straight to the final
        // HideStory.
        if (loseLevel == 0) {
            yield return scTel.StartCoroutine(scTel.FadeIn(story_teller.Anderson, story_teller.EMOT_ANGRY, 6, ((gi.IsLangKr()) ? "이런 몸 상태로는 도저히 이길 수 없는 것인가?" : ((gi.IsLangEn()) ? "Maybe it's impossible to beat him with all these injuries." : "こんな傷だらけの体じゃ勝てないだろうか？")), 0f));
            gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_CHALLENGE));
            // Checked once per frame, so if isInputAvail is never set the coroutine stays here.
            while (!gi.isInputAvail) { // 입력 대기
                yield return null;
            }
            
            yield return scTel.StartCoroutine(scTel.FadeOutChar());
            
            // dlgChoiceNum is read only after the character has faded out; 1 accepts, and any
            // other value is treated as refusal.
            if (gi.dlgChoiceNum == 1) { // 제안을 받아들인다면,
                scTel.HideStory();
                // Both scene ids are stored before the camera fade is requested, so they are
                // already set when it starts.
                scTel.SetCurScene("SCENE_03_07_01");
                scTel.SetBeginScene("SCENE_03_07_03");
                Camera.main.SendMessage("StartFadeOut", "OnVSGameOver");
                // Stops here, so the final HideStory is not called a second time on this path.
                yield break;
            } else { // 제안을 거부한다면,
                Camera.main.SendMessage("StartFadeOut", "Story");
            }
        } else if (loseLevel >= 1 && loseLevel <= 4) {
            yield return scTel.StartCoroutine(scTel.FadeInLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 2, ((gi.IsLangKr()) ? "(크흑. 통증이 점점 심해지는군. 더 이상은 몸이 버티질 못해.)" : ((gi.IsLangEn()) ? "(Ugh. The pain is getting worse. I can't take it anymore.)" : "くそ。痛みがどんどん酷くなる。これ以上は体が持たねーな")), 0f));
            
            yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, ((gi.IsLangKr()) ? "음...? 왜 못일어서는 건가?" : ((gi.IsLangEn()) ? "Hmm…? You can't get up?" : "うん？立てないのか？")), 0f));
            yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 1, ((gi.IsLangKr()) ? "시끄러워! 크윽." : ((gi.IsLangEn()) ? "Shut up! Ugh…" : "うるせぇ！くそっ！")), 0f));
            yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, ((gi.IsLangKr()) ? "처음부터 무리해서 올라왔던 거군." : ((gi.IsLangEn()) ? "So your body wasn't ready from the beginning…" : "最初から無理してたようだな。")), 0f));
            yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 2, ((gi.IsLangKr()) ? "천재에게 이 정도 핸디캡은 기본이라구." : ((gi.IsLangEn()) ? "An injury is nothing to a prodigy like me!" : "天才にこれぐらいのハンデは普通だ！")), 0f));
            yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, ((gi.IsLangKr()) ? "제안을 하나 하마. 내 전력 투구 3구 중 1구라도 쳐낸다면 네가 이긴 것으로 하겠다." : ((gi.IsLangEn()) ? "Let me make you an offer. If you hit at least 1 of my 3 best throws, I'll let you win." : "1つ提案をしよう。ワシの全力投球の3球中、1球でも打てたらお前の勝ちにしてやろう。")), 0f));
            yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 3, ((gi.IsLangKr()) ? "뭐라는거야 할아범. 날 놀리는거야?" : ((gi.IsLangEn()) ? "What? Are you making fun of me?" : "なに言ってるんだ、じぃさん。オレをバカにしてるのか？")), 0f));
            yield return scTel.StartCoroutine(scTel.OverlapRight(story_teller.OMEGA, story_teller.EMOT_NORMAL, 2, ((gi.IsLangKr()) ? "아니 그 반대다. 지금은 이 방법이 우리에게 공평한 규칙이다." : ((gi.IsLangEn()) ? "No, actually quite the opposite. Right now, that rule is what's keeping things fair between us." : "いや、その反対だ。今はこの方法が我々にとってフェアなルールだ。")), 0f));
            yield return scTel.StartCoroutine(scTel.OverlapLeft(story_teller.Anderson, story_teller.EMOT_ANGRY, 3, ((gi.IsLangKr()) ? "타구 하나면 끝장낼 수 있는 게임을 두고 도박을 즐기겠다는 건가? 흥! 좋아 후회할 거야 할아범." : ((gi.IsLangEn()) ? "So you want to take a risk and let me finish the game with a single hit? Ha! All right! You'll regret it, old man." : "打球1つで終わらせるゲームに、賭けを楽しむというのか？ふん！後悔するぞ、じぃさん！")), 0f));
            yield return scTel.StartCoroutine(scTel.FadeOutChar());
            
            scTel.HideStory();
            // Replaces any earlier magic balls with exactly one, which is set up as Tornado.
            gi.pitcherInfo.magicBalls = new Pitching[1];
            gi.pitcherInfo.magicBalls[0] = new Pitching();
            gi.DUMMY_SetMagicBall(gi.pitcherInfo.magicBalls[0], "Tornado");
            
            scTel.SetCurScene("SCENE_03_07_06");
            scTel.SetBeginScene("SCENE_03_07_07");
            // The game mode is written before the scene change is requested.
            gi.gameMode = game_info.GAMEMODE_SINGLE;
            Application.LoadLevel("single");
        }
        
        // Also runs after LoadLevel in the 1 to 4 branch, which means HideStory is called twice
        // there.
        scTel.HideStory();
    }
}
