/*
 * Decides story-mode chapter results and handles a few end-of-round transitions for the game
 * controller. VerifyResultForStory runs once per pitch result. It picks the branch for the scene
 * id from scStory, marks that pitch's goal slot as success or failure, and once the scene's stop
 * condition is met it sets STATE_STORY_MIDSTREAM, hides the strike zone and sends ShowStoryEnding
 * with a grade to storyObj. OnVSGameOver reads both HP values before its camera pull-back, then
 * hands them to VerifyVSGameOverForStory when storyObj is set, which grades mostly by HP ratio;
 * otherwise it fades out. GoRematch resets the scene for another round.
 */
using UnityEngine;
using System.Collections;

public partial class game_controller : MonoBehaviour
{
	/// <summary>
	/// Grades one pitch in story mode. resultTxt is compared with the exact strings "homerun",
	/// "hit" and "foul". The goal slot index is pitchCount-1, so pitchCount must already count the
	/// pitch being judged. A scene with no branch here changes nothing.
	/// </summary>
	public virtual  void  VerifyResultForStory ( string resultTxt  ,   bool isCalledHomerun  )
	{		
		// The scene id is read once and matched by exact string equality, so a misspelled or
		// unlisted id falls through every branch silently.
		string curScene = scStory.GetCurScene();
		
		// A pitch counts as a success on a hit or a homerun. The scene ends early once homeruns
		// plus hits reach 3, or after 10 pitches otherwise. For example, hit, strike, homerun, hit
		// ends on the 4th pitch with a white clear.
		if( curScene == "TUTORIAL_HIT3" ) { // 스윙 3 막타
			if (resultTxt == "homerun" || resultTxt == "hit")
				scStory.GetTrip().SetGoalIndicate( pitchCount-1, tutorial_goal_trip.COUNT_SUCCESS );
			else
				scStory.GetTrip().SetGoalIndicate( pitchCount-1, tutorial_goal_trip.COUNT_FAILED );
			
			// The goal test runs before the pitch limit, so reaching 3 on the 10th pitch still
			// gives white rather than none.
			if( (gameState.homeruns+gameState.hits) >= 3 ) { 
				state = STATE_STORY_MIDSTREAM;
				SendMessage("HideStrikeZone");
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_WHITE );
			}
			else if( pitchCount >= 10 ) {
				state = STATE_STORY_MIDSTREAM;
				SendMessage("HideStrikeZone");
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			}
		}
		else if( curScene == "TUTORIAL_COMBO3" ) { // 콤보 3 막타
			// Success means the combo is still nonzero after this pitch, so a pitch that breaks
			// the combo is marked failed.
			if( gameState.GetCombo() != 0 )
				scStory.GetTrip().SetGoalIndicate( pitchCount-1, tutorial_goal_trip.COUNT_SUCCESS );
			else
				scStory.GetTrip().SetGoalIndicate( pitchCount-1, tutorial_goal_trip.COUNT_FAILED );
			
			// Gold as soon as maxCombo reaches 3; otherwise the scene ends after 9 pitches with no
			// clear.
			if( gameState.maxCombo >= 3 ) { 
				state = STATE_STORY_MIDSTREAM;
				SendMessage("HideStrikeZone");
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_GOLD );
			} else if( pitchCount >= 9 ) { 
				state = STATE_STORY_MIDSTREAM;
				SendMessage("HideStrikeZone");
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			}
		}
		else if( curScene == "TUTORIAL_CRASH" ) {
			// isBoomHomerun decides the per-pitch mark here, not resultTxt.
			if( isBoomHomerun )
				scStory.GetTrip().SetGoalIndicate( pitchCount-1, tutorial_goal_trip.COUNT_SUCCESS );
			else
				scStory.GetTrip().SetGoalIndicate( pitchCount-1, tutorial_goal_trip.COUNT_FAILED );
			
			// The scene ends on the first call where GetCrash() is at least 1. Higher grades
			// therefore need the crash count to reach 2, 3 or 5 by that same call. Diamond also
			// requires isDiamond.
			if( gameState.GetCrash() >= 1 ) { 
				state = STATE_STORY_MIDSTREAM;
				SendMessage("HideStrikeZone");
				if( isDiamond && gameState.GetCrash() >= 5 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_DIAMOND);
				else if( gameState.GetCrash() >= 3 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_GOLD);
				else if( gameState.GetCrash() >= 2 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_SILVER);
				else if( gameState.GetCrash() >= 1 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_WHITE);
				else 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			}
			else if( pitchCount >= 9 ) { 
				state = STATE_STORY_MIDSTREAM;
				SendMessage("HideStrikeZone");
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			}
		}
		else if( curScene == "SCENE_01_03_01" ) {
			// Success is a homerun only; hits do not count.
			if( resultTxt == "homerun" )
				scStory.GetTrip().SetGoalIndicate( pitchCount-1, tutorial_goal_trip.COUNT_SUCCESS );
			else
				scStory.GetTrip().SetGoalIndicate( pitchCount-1, tutorial_goal_trip.COUNT_FAILED );
			
			// Fixed length of 9 pitches, graded by total homeruns: 9 (with isDiamond) diamond, 7
			// gold, 5 silver, 3 white. For example, 6 homeruns gives silver, and 9 without
			// isDiamond gives gold.
			if( pitchCount >= 9 ) { 
				state = STATE_STORY_MIDSTREAM;
				SendMessage("HideStrikeZone");
				if( isDiamond && gameState.homeruns >= 9 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_DIAMOND);
				else if( gameState.homeruns >= 7 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_GOLD);
				else if( gameState.homeruns >= 5 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_SILVER);
				else if( gameState.homeruns >= 3 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_WHITE);
				else 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			}
		}
		else if( curScene == "SCENE_01_05_02" ) { // 파워 슬롯, SWING POWER 주저리로 3회 이하로 홈런(승급)
			// Success needs both a homerun and a homerun swing type of SWING_POWER.
			if( resultTxt == "homerun" && GetHomerunSwingType() == SWING_POWER )
				scStory.GetTrip().SetGoalIndicate( pitchCount-1, tutorial_goal_trip.COUNT_SUCCESS );
			else
				scStory.GetTrip().SetGoalIndicate( pitchCount-1, tutorial_goal_trip.COUNT_FAILED );
			
			// 3구까지
			if( pitchCount >= 3 || GetHomerunSwingType() == SWING_POWER ) {
				state = STATE_STORY_MIDSTREAM;
				SendMessage("HideStrikeZone");
				// Gold for a power homerun. Otherwise white when the hit button's power count is
				// under 3, else none.
				if( GetHomerunSwingType() == SWING_POWER )
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_GOLD);
				else if( scHitButton.GetPowerCount() < 3 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_WHITE);
				else
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			}
		}
		else if( curScene == "SCENE_01_05_03" ) { // 컨택트 슬롯, SWING CT 주저리로 3회 이하로 홈런(승급)
			// Same pattern as the power scene above, but for SWING_CONTACT, and the fallback
			// checks the contact count.
			if( resultTxt == "homerun" && GetHomerunSwingType() == SWING_CONTACT )
				scStory.GetTrip().SetGoalIndicate( pitchCount-1, tutorial_goal_trip.COUNT_SUCCESS );
			else
				scStory.GetTrip().SetGoalIndicate( pitchCount-1, tutorial_goal_trip.COUNT_FAILED );
			
			// 3구까지
			if( pitchCount >= 3 || GetHomerunSwingType() == SWING_CONTACT ) {
				state = STATE_STORY_MIDSTREAM;
				SendMessage("HideStrikeZone");
				if( GetHomerunSwingType() == SWING_CONTACT )
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_GOLD);
				else if( scHitButton.GetContactCount() < 3 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_WHITE);
				else
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			}
		}
		else if( curScene == "SCENE_01_05_04" ) { // 자동 모드 + AUTO TARGET, AU TARGET으로 홈런 (승급). AU 주저리는 2회 이하
			// Success needs a homerun while isAutoTarget is set.
			if( resultTxt == "homerun" && isAutoTarget )
				scStory.GetTrip().SetGoalIndicate( pitchCount-1, tutorial_goal_trip.COUNT_SUCCESS );
			else
				scStory.GetTrip().SetGoalIndicate( pitchCount-1, tutorial_goal_trip.COUNT_FAILED );
			
			// 3구까지
			if( pitchCount >= 3 ) {
				state = STATE_STORY_MIDSTREAM;
				SendMessage("HideStrikeZone");
				
				// Gold needs at least 2 auto-target homeruns. Otherwise white when the auto count
				// is under 3, read from the gyro controller or the jog controller depending on
				// gi.isGyro.
				if( countAutoTargetHomerun >= 2 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_GOLD);
				else if( gi.isGyro && scGyroABS.GetAutoCount() < 3 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_WHITE);
				else if( !gi.isGyro && scJogABS.GetAutoCount() < 3 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_WHITE);
				else
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			}
		}
		else if( curScene == "SCENE_01_05_05" ) { // 순환타로 1회 이상 적발(승급)
			// No per-pitch goal marks in this scene. It ends on the first detected cycling or
			// after 10 pitches, and only a cycling count above 0 earns gold.
			if( pitchCount >= 10 || gameState.cyclingCount > 0 ) {
				state = STATE_STORY_MIDSTREAM;
				SendMessage("HideStrikeZone");
				if( gameState.cyclingCount > 0 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_GOLD);
				else
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			}
		}
		else if( curScene == "SCENE_01_05_06" ) {
			// Ends on the first pitch that is not a called homerun. The grade comes from
			// pitchCount at that pitch. For example, failing on the 4th pitch gives gold (4 > 3),
			// failing on the 6th with isDiamond gives diamond, and failing on the 1st gives none.
			if( !isCalledHomerun ) {
				state = STATE_STORY_MIDSTREAM;
				SendMessage("HideStrikeZone");
				if( isDiamond && pitchCount > 5 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_DIAMOND);
				else if( pitchCount > 3 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_GOLD);
				else if( pitchCount > 2 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_SILVER);
				else if( pitchCount > 1 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_WHITE);
				else 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			}
		}
		else if( curScene == "SCENE_01_06_01" ) {
			// Gold after 3 pitches whatever their results.
			if( pitchCount >= 3 ) {
				state = STATE_STORY_MIDSTREAM;
				SendMessage("HideStrikeZone");
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_GOLD);
			}
		}
		else if( curScene == "SCENE_01_06_03" ) {
			// Same as the previous scene: gold after 3 pitches regardless of outcome.
			if( pitchCount >= 3 ) {
				state = STATE_STORY_MIDSTREAM;
				SendMessage("HideStrikeZone");
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_GOLD);
			}
		}
		else if( curScene == "SCENE_01_06_06" ) {
			// Same rules and thresholds as SCENE_01_03_01.
			if( resultTxt == "homerun" )
				scStory.GetTrip().SetGoalIndicate( pitchCount-1, tutorial_goal_trip.COUNT_SUCCESS );
			else
				scStory.GetTrip().SetGoalIndicate( pitchCount-1, tutorial_goal_trip.COUNT_FAILED );
			
			// After 9 pitches: 9 homeruns with isDiamond gives diamond, then 7, 5 and 3 for gold,
			// silver and white.
			if( pitchCount >= 9 ) {
				state = STATE_STORY_MIDSTREAM;
				SendMessage("HideStrikeZone");
				if( isDiamond && gameState.homeruns >= 9 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_DIAMOND);
				else if( gameState.homeruns >= 7 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_GOLD);
				else if( gameState.homeruns >= 5 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_SILVER);
				else if( gameState.homeruns >= 3 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_WHITE);
				else 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			}
		}
		else if( curScene == "SCENE_02_03_02" ) {
			// Fouls count as success here, alongside hits; homeruns are marked failed.
			if( resultTxt == "hit" || resultTxt == "foul" )
				scStory.GetTrip().SetGoalIndicate( pitchCount-1, tutorial_goal_trip.COUNT_SUCCESS );
			else
				scStory.GetTrip().SetGoalIndicate( pitchCount-1, tutorial_goal_trip.COUNT_FAILED );
			
			if( pitchCount >= 10 ) {
				state = STATE_STORY_MIDSTREAM;
				SendMessage("HideStrikeZone");
				
				// Hits plus fouls over the 10 pitches, e.g. 4 hits and 4 fouls give 8, which
				// grades silver.
				var hfCount = gameState.hits + gameState.fouls;
				
				// Diamond needs all 10 pitches to be hits or fouls and isDiamond; then 9 gold, 7
				// silver, 5 white.
				if( isDiamond && hfCount >= 10 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_DIAMOND);
				else if( hfCount >= 9 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_GOLD);
				else if( hfCount >= 7 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_SILVER);
				else if( hfCount >= 5 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_WHITE);
				else 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			}
		}
		else if( curScene == "SCENE_02_05_02" ) {
			// Every pitch is marked success; the grade depends only on the score after 10 pitches.
			scStory.GetTrip().SetGoalIndicate( pitchCount-1, tutorial_goal_trip.COUNT_SUCCESS );
			
			if( pitchCount >= 10 ) {
				state = STATE_STORY_MIDSTREAM;
				SendMessage("HideStrikeZone");
				
				// Score thresholds 6500 (with isDiamond), 5500, 5000 and 4500, e.g. a score of
				// 5200 grades silver.
				if( isDiamond && gameState.GetScore() >= 6500 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_DIAMOND);
				else if( gameState.GetScore() >= 5500 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_GOLD);
				else if( gameState.GetScore() >= 5000 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_SILVER);
				else if( gameState.GetScore() >= 4500 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_WHITE);
				else 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			}
		}
		else if( curScene == "SCENE_03_07_07" ) { // HR 찰칵 홈런 3회 이상 발
			// Success is a homerun only.
			if( resultTxt == "homerun" )
				scStory.GetTrip().SetGoalIndicate( pitchCount-1, tutorial_goal_trip.COUNT_SUCCESS );
			else
				scStory.GetTrip().SetGoalIndicate( pitchCount-1, tutorial_goal_trip.COUNT_FAILED );
			
			// With isDiamond the scene runs 4 pitches and gives either diamond for 4 homeruns or
			// none; it never falls back to gold.
			if( isDiamond ) {
				if( pitchCount >= 4 ) {
					state = STATE_STORY_MIDSTREAM;
					SendMessage("HideStrikeZone");
					if( gameState.homeruns >= 4 ) 
						storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_DIAMOND);
					else
						storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
				}	
			} else {
				// Without isDiamond it runs 3 pitches graded by homeruns: 3 gold, 2 silver, 1
				// white.
				if( pitchCount >= 3 ) {
					state = STATE_STORY_MIDSTREAM;
					SendMessage("HideStrikeZone");
					if( gameState.homeruns >= 3 ) 
						storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_GOLD);
					else if( gameState.homeruns >= 2 ) 
						storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_SILVER);
					else if( gameState.homeruns >= 1 ) 
						storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_WHITE);
					else 
						storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
				}	
			}
		}
	}
	
	/// <summary>
	/// Grades a finished versus match for story scenes from the HP values captured by OnVSGameOver.
	/// Slot 0 is the player and slot 1 the opponent, matching how youHp and oppHp pair with
	/// GetMaxHP. Each matched branch sets state after sending the ending. An unlisted scene leaves
	/// state as the caller set it.
	/// </summary>
	public virtual  void  VerifyVSGameOverForStory ( int youHp  ,   int oppHp  )
	{
		string curScene = scStory.GetCurScene();
		
		// Only assigned inside branches that read it; it holds the current HP divided by that
		// side's max HP.
		float hpRatio;
		
		// 온라인 일방적 우위형
		if( curScene == "SCENE_01_04_02" ) { // 잔여 HP 30% 이상에서 패배
			// Uses the opponent's ratio, where lower is better. A side at 0 HP or below gives
			// ratio 0 without dividing. For example, 25 of 100 gives 0.25: diamond with isDiamond,
			// otherwise gold, since it is under 0.5.
			hpRatio = oppHp>0? (float)oppHp/(float)scVSTop.GetMaxHP(1) : 0;
			
			if( isDiamond && hpRatio < 0.3 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_DIAMOND);
			else if( hpRatio < 0.5 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_GOLD);
			else if( hpRatio < 0.7 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_SILVER);
			else if( hpRatio < 0.8 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_WHITE);
			else
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			state = STATE_STORY_MIDSTREAM;
		}
		// 온라인 일방적 열세형
		else if( curScene == "SCENE_02_02_02" ) {
			// Uses the player's own ratio, where higher is better. Below 0.3 the result depends
			// only on whether youHp exceeds oppHp: white for a win, none otherwise.
			hpRatio = youHp>0? (float)youHp/(float)scVSTop.GetMaxHP(0) : 0;
			
			if( isDiamond && hpRatio > 0.7 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_DIAMOND);
			else if( hpRatio > 0.5 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_GOLD);
			else if( hpRatio > 0.3 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_SILVER);
			else {
				if( youHp > oppHp )
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_WHITE);
				else
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			}
			state = STATE_STORY_MIDSTREAM;
		}
		// 온라인 일방적 열세형
		else if( curScene == "SCENE_02_04_02" ) { // 자신의 HP를 40% 이하까지 몰리지 않고 승리
			// Same shape as SCENE_02_02_02 with thresholds 0.6, 0.4 and 0.2.
			hpRatio = youHp>0? (float)youHp/(float)scVSTop.GetMaxHP(0) : 0;
			
			if( isDiamond && hpRatio > 0.6 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_DIAMOND);
			else if( hpRatio > 0.4 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_GOLD);
			else if( hpRatio > 0.2 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_SILVER);
			else {
				if( youHp > oppHp )
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_WHITE);
				else
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			}
			state = STATE_STORY_MIDSTREAM;
		}
		// 온라인 일방적 열세형
		else if( curScene == "SCENE_02_06_02" ) {
			hpRatio = youHp>0? (float)youHp/(float)scVSTop.GetMaxHP(0) : 0;
			
			// On a win the argument sent is the current HP of slot 0 rather than a CHAPTER_CLEAR
			// constant, so the receiver gets that number as the ending value.
			if( youHp > oppHp )
				storyObj.SendMessage("ShowStoryEnding", scVSTop.GetCurHP(0) );
			else
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			state = STATE_STORY_MIDSTREAM;
		}
		// 온라인 일방적 열세형
		else if( curScene == "SCENE_02_06_03" ) {
			// Thresholds 0.5, 0.3 and 0.15 with a win-or-lose fallback; SCENE_02_07_03,
			// SCENE_03_02_03, SCENE_03_03_03 and SCENE_03_06_03 use the same rule.
			hpRatio = youHp>0? (float)youHp/(float)scVSTop.GetMaxHP(0) : 0;
			
			if( isDiamond && hpRatio > 0.5 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_DIAMOND);
			else if( hpRatio > 0.3 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_GOLD);
			else if( hpRatio > 0.15 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_SILVER);
			else {
				if( youHp > oppHp )
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_WHITE);
				else
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			}
			state = STATE_STORY_MIDSTREAM;
		}
		// 온라인 일방적 열세형
		else if( curScene == "SCENE_02_07_03" ) {
			hpRatio = youHp>0? (float)youHp/(float)scVSTop.GetMaxHP(0) : 0;
			
			if( isDiamond && hpRatio > 0.5 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_DIAMOND);
			else if( hpRatio > 0.3 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_GOLD);
			else if( hpRatio > 0.15 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_SILVER);
			else {
				if( youHp > oppHp )
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_WHITE);
				else
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			}
			state = STATE_STORY_MIDSTREAM;
		}
		
		else if( curScene == "SCENE_03_01_03" ) { // 최소 4구 승리
			// Graded by how many pitches the win took: 3 or fewer with isDiamond gives diamond, 4
			// gold, 5 silver, and anything longer white. A loss or a tie gives none.
			if( youHp > oppHp ) {
				if( isDiamond && pitchCount <= 3 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_DIAMOND);
				else if( pitchCount <= 4 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_GOLD);
				else if( pitchCount <= 5 ) 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_SILVER);
				else 
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_WHITE);
			}
			else
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			state = STATE_STORY_MIDSTREAM;
		}
		
		else if( curScene == "SCENE_03_02_03" ) {
			hpRatio = youHp>0? (float)youHp/(float)scVSTop.GetMaxHP(0) : 0;
			
			if( isDiamond && hpRatio > 0.5 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_DIAMOND);
			else if( hpRatio > 0.3 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_GOLD);
			else if( hpRatio > 0.15 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_SILVER);
			else {
				if( youHp > oppHp )
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_WHITE);
				else
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			}
			state = STATE_STORY_MIDSTREAM;
		}
		else if( curScene == "SCENE_03_03_03" ) {
			hpRatio = youHp>0? (float)youHp/(float)scVSTop.GetMaxHP(0) : 0;
			
			if( isDiamond && hpRatio > 0.5 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_DIAMOND);
			else if( hpRatio > 0.3 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_GOLD);
			else if( hpRatio > 0.15 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_SILVER);
			else {
				if( youHp > oppHp )
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_WHITE);
				else
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			}
			state = STATE_STORY_MIDSTREAM;
		}
		else if( curScene == "SCENE_03_04_03" ) {
			// Same pattern with thresholds 0.5, 0.4 and 0.2.
			hpRatio = youHp>0? (float)youHp/(float)scVSTop.GetMaxHP(0) : 0;
			
			if( isDiamond && hpRatio > 0.5 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_DIAMOND);
			else if( hpRatio > 0.4 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_GOLD);
			else if( hpRatio > 0.2 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_SILVER);
			else {
				if( youHp > oppHp )
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_WHITE);
				else
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			}
			state = STATE_STORY_MIDSTREAM;
		}
		else if( curScene == "SCENE_03_05_03" ) {
			// Ignores HP and grades by gameState.outsideCount. Silver and white need exactly 2 and
			// 1; 0 gives none.
			if( isDiamond && gameState.outsideCount >= 4 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_DIAMOND);
			else if( gameState.outsideCount >= 3 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_GOLD);
			else if( gameState.outsideCount == 2 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_SILVER);
			else if( gameState.outsideCount == 1 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_WHITE);
			else
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			state = STATE_STORY_MIDSTREAM;
		}
		else if( curScene == "SCENE_03_06_03" ) { // 미달시 15% 이상 승리
			hpRatio = youHp>0? (float)youHp/(float)scVSTop.GetMaxHP(0) : 0;
			
			if( isDiamond && hpRatio > 0.5 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_DIAMOND);
			else if( hpRatio > 0.3 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_GOLD);
			else if( hpRatio > 0.15 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_SILVER);
			else {
				if( youHp > oppHp )
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_WHITE);
				else
					storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			}
			state = STATE_STORY_MIDSTREAM;
		}
		else if( curScene == "SCENE_03_07_03" ) {
			// Above 80 percent opponent HP gives none. Otherwise the argument is the opponent's HP
			// floored at 10, e.g. oppHp 4 sends 10 and oppHp 35 sends 35.
			hpRatio = oppHp>0? (float)oppHp/(float)scVSTop.GetMaxHP(1) : 0;
			
			if( hpRatio > 0.8 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			else 
				storyObj.SendMessage("ShowStoryEnding", Mathf.Max(oppHp, 10) );
			state = STATE_STORY_MIDSTREAM;
		}
		else if( curScene == "SCENE_03_07_05" ) { // 네트 HP 50% 이하로 승리
			// Gold when the opponent ends at or below half of max HP, otherwise none.
			hpRatio = oppHp>0? (float)oppHp/(float)scVSTop.GetMaxHP(1) : 0;
			
			if( hpRatio > 0.5 ) 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_NONE );
			else 
				storyObj.SendMessage("ShowStoryEnding", game_info.CHAPTER_CLEAR_GOLD );
			state = STATE_STORY_MIDSTREAM;
		}
	}
	
	/// <summary>
	/// Resets the left, center and right cycling flags together and asks the cycling controller to
	/// clear its objects, so no earlier state remains.
	/// </summary>
	public virtual  void  ClearCycling (){
		cyclingLeft = false;
		cyclingCenter = false;
		cyclingRight = false;
		
		scCyclingController.ClearCyclingObj();
	}
	
	/// <summary>
	/// Must be started as a coroutine. It starts a fade, waits half a second, then calls
	/// OnFadeOutComplete with "UpperLevel".
	/// </summary>
	public IEnumerator OnExitUpperLevel ()
	{
		SendMessage("StartFadeOut", "");
		yield return new WaitForSeconds( 0.5f );
		OnFadeOutComplete("UpperLevel");
	}
	
	public virtual  void  GoRematch (){
		
		// In Unity, !storyObj is true when the reference is null or destroyed, so this level copy
		// runs only in online play outside story mode.
		if( !storyObj && gi.isOnline ) {
			var netAdaptor = (NetAdaptor)netObj.GetComponent(typeof(NetAdaptor));
			netAdaptor.CopyCurCharDynamicAttr(); // 기존 Lv.와 다를 수 있기 때문에 복사해 둔다.
			
			if( !storyObj && gi.isOnline && gi.curChar.lv > gi.oldLv )
				gi.oldLv = gi.curChar.lv; // 승리로 Lv.변화가 있었다면, 갱신하여 중복 보상을 방지할 것.
		}
		
		// Game state is reset before the HUD, character and pitcher are restored, so those resets
		// start from fresh values.
		ResetGameState();
		
		scArcadeHud.SendMessage("ShowHUDSlideIn");
		charObj.SendMessage("ResetMotion");
		// Restores the hitter's facing, which may have turned during the previous round.
		charObj.transform.eulerAngles = hitterAngle;
		pitcherObj.SendMessage("ResetMotion");
		SendMessage("HideStrikeZoneImmediately");
		
		// Crowd level drops to 0 and the ambient track replaces any match music.
		gi.curStage.SendMessage("Crowdedness", 0);
		bgm.PlayBGM("spec_ambient");
		
		// The pitcher-level goal tip is shown only in single or daily arcade phases outside story
		// mode.
		if( !storyObj && ( gi.gameMode == game_info.GAMEMODE_SINGLE || gi.gameMode == game_info.GAMEMODE_DAILY ) && 
			gi.IsArcadePhase() ) {
			scTrip.ShowGoalTip(!gi.IsLangKr()? "Pitcher Lv":"투수 레벨", 5);
			// Goal slot 0 is set to 1 and then flipped so the first indicator is visible at the
			// start of the round.
			scTrip.SetGoalIndicate(0, 1);
			scTrip.FlipIndicate(0);
		}

		// STATE_WAIT is set last, after every reset has been issued.
		state = STATE_WAIT;
	}
	
	/// <summary>
	/// Coroutine run when a versus match ends. winIdx is stored in gi.vsWinSlot. The story-or-fade
	/// decision happens only after the camera pull-back finishes.
	/// </summary>
	public virtual  IEnumerator OnVSGameOver ( int winIdx  )
	{
		isPlaying = false;
		// Leaves state at STATE_NONE during the animation; a matched story scene later sets
		// STATE_STORY_MIDSTREAM.
		state = STATE_NONE;
		
		// HP is read before the top bar is flipped and hidden, so grading uses the values at the
		// moment the match ended.
		var youHp = scVSTop.GetCurHP(0);
		var oppHp = scVSTop.GetCurHP(1);
		
		scEventScene.SendMessage("EndEvent", ballObj);
		scVSTop.SendMessage("FlipVSTop");
		SendMessage("HideStrikeZone");
		// With PIP on, only the PIP view is hidden. Otherwise the LIP view is hidden, plus the PIP
		// view in story mode.
		if( gi.isPIP ) 
			scPIP.HidePIP();
		else {
			if( storyObj )
				scPIP.HidePIP();
			scLIP.HideLIP();
		}
		
		// Moves up 130 units per second and widens the field of view 8 degrees per second until y
		// reaches 360. Starting at y 100, this takes about 2 seconds and adds about 16 degrees.
		// The values are scaled by deltaTime, so frame rate does not change the speed.
		while (transform.position.y < 360) {
			transform.position = new Vector3(transform.position.x, transform.position.y + Time.deltaTime*130, transform.position.z);
			camera.fov += Time.deltaTime*8;
			yield return null;
		}
		scVSTop.SendMessage("HideVSTop");
		
		// Stored before branching so both the story and non-story paths can read the winner slot.
		gi.vsWinSlot = winIdx;
			
		// Story scenes are graded immediately. Other modes start a fade tagged "OnVSGameOver".
		if( storyObj )
			VerifyVSGameOverForStory( youHp, oppHp );
		else {
			SendMessage("StartFadeOut", "OnVSGameOver");
		}
	}
}
