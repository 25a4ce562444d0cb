/*
 * Covers part of game_info: finding characters in the player slots, releasing opponents, dressing
 * characters in default costumes, loading and releasing the stadium from an asset bundle, and
 * keeping story progress. The stage methods share curStage, curStageCol and curStageAB, so
 * LoadStage releases the previous stage before filling them and ReleaseStage clears them together.
 * Story progress lives in storyArchive, a per-episode array of per-chapter clear levels, and
 * CheckDiamond derives isDiamond from it after every write. InitStoryFlags must run before any
 * archive read or write, and LoadStoryInfo falls back to it when the saved file cannot be parsed.
 * SaveStoryInfo and LoadStoryInfo share one comma-separated record format.
 */
using System.Collections;

using System.IO;

using UnityEngine;

using UnityScript.Lang;



public partial class game_info : MonoBehaviour

{

	// default methods

	public virtual CharInfo GetCharByName(string n)

	{

		// Linear search by exact, case-sensitive name; the first matching slot wins, and null is
		// returned when none matches.
		for (int i = 0; i < slots.Length; ++i)

			if (slots[i].charName == n)

				return slots[i];



		return null;

	}



	/// <summary>
	/// Same search as GetCharByName, keyed by storyHitterName.
	/// </summary>
	public virtual CharInfo GetCharInfoByStory()

	{

		for (int i = 0; i < slots.Length; ++i)

			if (slots[i].charName == storyHitterName)

				return slots[i];

		return null;

	}

	

	public virtual void SetRandomPitcherName()

	{

		// Random.Range with int arguments excludes the upper bound, so n runs from 0 to
		// slots.Length - 1; slots must be non-empty for the index to be valid.
		int n = Random.Range(0, slots.Length);

		pitcherName = slots[n].charName;

		

	}



	public virtual CharInfo GetCharInfo(int slotID)

	{

		return slots[slotID];

	}



	public virtual CharInfo GetSelectedChar()

	{

		// Story mode is detected by a scene object named "Story"; in that case selectedSlot is
		// ignored and the character is found by storyHitterName, which can return null.
		if (GameObject.Find("Story") != null)

			return GetCharInfoByStory();

		else

			return slots[selectedSlot];

	}



	public virtual void SelectedChar(int slotID)

	{

		// A slot without a loaded object fails Unity's null check and is not selectable, so
		// selectedSlot and curChar keep the previous choice.
		if (!slots[slotID].obj) return;



		selectedSlot = slotID;

		curChar = slots[slotID];

	}



	public virtual CharInfo GetOriginCharInfo(string n)

	{

		// Searches originChars rather than slots; the first match wins, and null is returned when
		// absent.
		for (int i = 0; i < originChars.Length; ++i)

			if (n == originChars[i].charName)

				return originChars[i];



		return null;

	}



	public virtual void ReleaseOpponent()

	{

		// The pitcher is released independently of the opponent slots, so it is cleared even when
		// there are no opponent slots.
		if (pitcherInfo != null)

		{

			pitcherInfo.Release();

			pitcherInfo = null;

		}



		// With no opponent slots the method stops here, so oppUser and oppSelSlot keep their
		// values.
		if (oppSlots == null || oppSlots.Length == 0) return;



		for (int i = 0; i < oppSlots.Length; ++i)

			if (IsValidSlot(oppSlots[i])) {

				// Each released slot is nulled before the array itself is dropped.
				oppSlots[i].Release();

				oppSlots[i] = null;

			}



		oppSlots = null;

		oppUser = null;

		oppSelSlot = 0;

	}

	

	// character

	public virtual void EquipDefaultCostume(CharInfo ci)

	{

		var cm = ci.costume;

		// Passes the character's own costume map on to the name-based overload.
		EquipDefaultCostume(ci.charName, cm);

	}



	public virtual void EquipDefaultCostume(string charName, CostumeMap cm)

	{

		// Five character names get a fixed set of five parts, each given as a pair of asset names;
		// any other name gets a random outfit from the costume map.
		switch (charName)

		{

		case "Anderson":

			cm.ChangeHelmet("e1_1_h", "e1_1_h1");

			cm.ChangeGlove("e1_1_rg", "e1_1_rg1");

			cm.ChangeUniform("e1_1_u", "e1_1_u1");

			cm.ChangeBat("e1_1_b", "e1_1_b1");

			cm.ChangeShoes("e1_1_s", "e1_1_s1");

			break;

			

		case "Johnson":

			cm.ChangeHelmet("e2_1_h", "e2_1_h1");

			cm.ChangeGlove("e2_1_rg", "e2_1_rg1");

			cm.ChangeUniform("e2_1_u", "e2_1_u1");

			cm.ChangeBat("e1_1_b", "e2_1_b1");

			cm.ChangeShoes("e2_1_s", "e2_1_s1");

			break;

			

		case "Alvarez":

			cm.ChangeHelmet("e3_1_h", "e3_1_h1");

			cm.ChangeGlove("e3_1_rg", "e3_1_rg1");

			cm.ChangeUniform("e3_1_u", "e3_1_u1");

			cm.ChangeBat("e1_1_b", "e3_1_b1");

			cm.ChangeShoes("e3_1_s", "e3_1_s1");

			break;

			

		case "Yang":

			cm.ChangeHelmet("e4_1_h", "e4_1_h1");

			cm.ChangeGlove("e4_1_rg", "e4_1_rg1");

			cm.ChangeUniform("e4_1_u", "e4_1_u1");

			cm.ChangeBat("e1_1_b", "e4_1_b1");

			cm.ChangeShoes("e4_1_s", "e4_1_s1");

			break;

			

		case "Willis":

			cm.ChangeHelmet("e5_1_h", "e5_1_h1");

			cm.ChangeGlove("e5_1_rg", "e5_1_rg1");

			cm.ChangeUniform("e5_1_u", "e5_1_u1");

			cm.ChangeBat("e1_1_b", "e5_1_b1");

			cm.ChangeShoes("e5_1_s", "e5_1_s1");

			break;

		

		default:

			cm.EquipRandom();

			break;

		}

	}



	public virtual int GetSpecialCostumeType(CharInfo ci)

	{

		if (ci == null) return -1;



		// selectedUniform must be a valid index into the uniform list; a negative or too-large
		// index yields -1, the same as a null character.
		if (ci.selectedUniform < 0 || ci.selectedUniform >= ci.uniform.length)

			return -1;



		var iii = (InvenItemInfo)ci.uniform[ci.selectedUniform];

		return GetSpecialCostumeType(iii.itemCode);

	}

	

	public virtual int GetSpecialCostumeType(ushort itemCode)

	{

		// Codes are grouped by their last three digits across the 1000 to 5000 ranges: for
		// example, 3302 gives SPECIAL_COSTUME_HIT_3000, 4306 gives SPECIAL_COSTUME_DP_50, and 3303
		// falls through to -1.
		switch (itemCode) {

		case 1302:

		case 2302:

		case 3302:

		case 4302:

		case 5302:

			return SPECIAL_COSTUME_HIT_3000;



		case 1306:

		case 2306:

		case 3306:

		case 4306:

		case 5306:

			return SPECIAL_COSTUME_DP_50;

		}



		return -1;

	}



	public virtual void ReleaseStage()

	{

		// The collider and asset bundle are released only when a stage object exists; without
		// curStage, the other stage fields are left untouched.
		if (!curStage) return;



		if (curStage) GameObject.Destroy(curStage);

		if (curStageCol) GameObject.Destroy(curStageCol);

		if (curStageAB) abm.UnloadAsset(curStageAB, false);



		curStageAB = null;

		curStage = null;

		curStageCol = null;

		curStageSky = null;

	}



	public virtual IEnumerator LoadAdvertiseInStage()

	{

		if (!curStage) yield break;



		// Searches all MeshRenderers under the stage and stops at the first whose name contains
		// "_ad_".
		Component[] objs = curStage.GetComponentsInChildren(typeof(MeshRenderer));



		Material mat = null;

		

		for (int i = 0; i < objs.Length; ++i)

			if (((MeshRenderer)objs[i]).name.IndexOf("_ad_") >= 0) {

				// sharedMaterial is used, so every renderer sharing that material shows the new
				// image.
				mat = ((MeshRenderer)objs[i]).sharedMaterial;

				break;

			}



		if (!mat) yield break;



		// The image comes from the same base path as the asset bundles; a request that is not done
		// leaves the existing texture as it is.
		var url = GetAssetBundlePath() + "ad.png";

		WWW www = new WWW(url);

		yield return www;



		if (!www.isDone) yield break;



		// Writes the downloaded image into the existing texture object, which must be a Texture2D.
		www.LoadImageIntoTexture((Texture2D)mat.mainTexture);

	}



	public virtual IEnumerator LoadStage(string loadStageName)

	{

		// Asking again for the stage already shown only reactivates it; this works because the
		// loaded instance is renamed to the stage name below.
		if (curStage && (curStage.name == loadStageName))

		{

			curStage.SetActiveRecursively(true);

			yield break;

		}



		// The previous stage is released first, so its bundle and objects are not kept alongside
		// the new one.
		if (curStage) ReleaseStage();



		var obj = ol.GetStageObj(loadStageName);

		var col = ol.GetStageCol(loadStageName);

		curStageSky = ol.GetStageSky(loadStageName);



		string path = GetAssetBundlePath() + loadStageName + ".ab";

		// Waits for abm's load coroutine before asking abm for the bundle; the stage object, its
		// "_col" collider object and its "skybox_" material are then loaded from it by name.
		yield return abm.StartCoroutine_Auto(abm.LoadAsset(path));

		curStageAB = abm.GetAssetObj(path);



		obj = (GameObject)curStageAB.Load(loadStageName, typeof(GameObject));

		col = (GameObject)curStageAB.Load(loadStageName + "_col", typeof(GameObject));

		// The skybox material is instantiated, so changes to it do not touch the material asset in
		// the bundle.
		curStageSky = (Material)Instantiate((Material)curStageAB.Load("skybox_" + loadStageName, typeof(Material)));



		// instantiate to current map

		obj = (GameObject)Instantiate(obj, new Vector3(0,0,0), this.transform.rotation);

		col = (GameObject)Instantiate(col, new Vector3(0,0,0), this.transform.rotation);



		// apply spectator controller

		obj.name = loadStageName;

		// Renaming removes the "(Clone)" suffix that Instantiate adds, so the name check at the
		// top of this method matches on the next call.
		obj.tag = "Stadium";



		spectator_controller specCon = (spectator_controller)obj.AddComponent("spectator_controller");

		// The spectator controller takes its resources from the same bundle that ReleaseStage
		// later unloads.
		specCon.LoadRes(curStageAB);



		// apply material tint for pitcher after model loaded

		obj.AddComponent("material_tint");

		col.AddComponent("collision_setup");



		curStage = obj;

		curStageCol = col;

		// The fields are set only after everything is built. LoadAdvertiseInStage runs last
		// because it reads curStage.
		defaultStageName = loadStageName;



		yield return StartCoroutine_Auto(LoadAdvertiseInStage());

	}



	public virtual void HideCurStage()

	{

		if (curStage) curStage.SetActiveRecursively(false);

	}



	public virtual void DUMMY_UerHonor()

	{

		// Fills the user's honor array with seven fixed values.
		userHonor.honor = new int[7];



		userHonor.honor[0] = 0;

		userHonor.honor[1] = 3;

		userHonor.honor[2] = 1;

		userHonor.honor[3] = 3;

		userHonor.honor[4] = 2;

		userHonor.honor[5] = 1;

		userHonor.honor[6] = 1;

	}



	public virtual void DUMMY_RankingList()

	{

		

		// Builds eleven ranking entries with fixed values, ranked 1 to 11 in order; each gets a
		// seven-entry honor array like the user's.
		listRanking = new RankInfo[11];



		for (int i = 0; i < listRanking.Length; ++i)

		listRanking[i] = new RankInfo();



		int i_ = 0;

		

		// 0

		listRanking[i_].ranking = 1;

		listRanking[i_].nation = 0;



		listRanking[i_].honor = new int[7];

		listRanking[i_].honor[0] = 0;

		listRanking[i_].honor[1] = 2;

		listRanking[i_].honor[2] = 1;

		listRanking[i_].honor[3] = 1;

		listRanking[i_].honor[4] = 0;

		listRanking[i_].honor[5] = 0;

		listRanking[i_].honor[6] = 2;



		listRanking[i_].homerun = "HOMERUN";

		listRanking[i_].name = "AAAAAAAAAAAA";

		

		listRanking[i_].win = 55;

		listRanking[i_].lose = 100;

		listRanking[i_].dp = 212123;

		listRanking[i_].place = "Korea Willissan";

		

		// 1

		i_ = 1;



		listRanking[i_].ranking = 2;

		listRanking[i_].nation = 2;

		

		listRanking[i_].honor = new int[7];

		listRanking[i_].honor[0] = 0;

		listRanking[i_].honor[1] = 1;

		listRanking[i_].honor[2] = 2;

		listRanking[i_].honor[3] = 2;

		listRanking[i_].honor[4] = 1;

		listRanking[i_].honor[5] = 1;

		listRanking[i_].honor[6] = 1;



		listRanking[i_].homerun = "HOMERUN";

		listRanking[i_].name = "BBBBBBBBBBBB";

		

		listRanking[i_].win = 55;

		listRanking[i_].lose = 100;

		listRanking[i_].dp = 747379765;

		listRanking[i_].place = "Korea Seoul";

				

		// 2

		i_ = 2;



		listRanking[i_].ranking = 3;

		listRanking[i_].nation = 3;



		listRanking[i_].honor = new int[7];

		listRanking[i_].honor[0] = 1;

		listRanking[i_].honor[1] = 1;

		listRanking[i_].honor[2] = 1;

		listRanking[i_].honor[3] = 0;

		listRanking[i_].honor[4] = 0;

		listRanking[i_].honor[5] = 0;

		listRanking[i_].honor[6] = 2;



		listRanking[i_].homerun = "HOMERUN";

		listRanking[i_].name = "CCCCCCCCCCCC";



		listRanking[i_].win = 55;

		listRanking[i_].lose = 100;

		listRanking[i_].dp = 86763624;

		listRanking[i_].place = "Germany Frankfurt";

		

		// 3

		i_ = 3;



		listRanking[i_].ranking = 4;

		listRanking[i_].nation = 1;

		

		listRanking[i_].honor = new int[7];

		listRanking[i_].honor[0] = 2;

		listRanking[i_].honor[1] = 2;

		listRanking[i_].honor[2] = 2;

		listRanking[i_].honor[3] = 2;

		listRanking[i_].honor[4] = 2;

		listRanking[i_].honor[5] = 2;

		listRanking[i_].honor[6] = 2;



		listRanking[i_].homerun = "HOMERUN";

		listRanking[i_].name = "DDDDDDDDDDDD";



		listRanking[i_].win = 55;

		listRanking[i_].lose = 100;

		listRanking[i_].dp = 5352624;

		listRanking[i_].place = "Germany Berlin";

		

		// 4

		i_ = 4;



		listRanking[i_].ranking = 5;

		listRanking[i_].nation = 2;

		

		listRanking[i_].honor = new int[7];

		listRanking[i_].honor[0] = 2;

		listRanking[i_].honor[1] = 2;

		listRanking[i_].honor[2] = 2;

		listRanking[i_].honor[3] = 2;

		listRanking[i_].honor[4] = 2;

		listRanking[i_].honor[5] = 2;

		listRanking[i_].honor[6] = 2;



		listRanking[i_].homerun = "HOMERUN";

		listRanking[i_].name = "EEEEEEEEEEEE";



		listRanking[i_].win = 55;

		listRanking[i_].lose = 100;

		listRanking[i_].dp = 212123;

		listRanking[i_].place = "America Washington";

		

		// 5

		i_ = 5;



		listRanking[i_].ranking = 6;

		listRanking[i_].nation = 0;

		

		listRanking[i_].honor = new int[7];

		listRanking[i_].honor[0] = 2;

		listRanking[i_].honor[1] = 2;

		listRanking[i_].honor[2] = 2;

		listRanking[i_].honor[3] = 2;

		listRanking[i_].honor[4] = 2;

		listRanking[i_].honor[5] = 2;

		listRanking[i_].honor[6] = 2;



		listRanking[i_].homerun = "HOMERUN";

		listRanking[i_].name = "FFFFFFFFFFFF";



		listRanking[i_].win = 55;

		listRanking[i_].lose = 100;

		listRanking[i_].dp = 4566346;

		listRanking[i_].place = "United Kingdom London";

		

		// 6

		i_ = 6;



		listRanking[i_].ranking = 7;

		listRanking[i_].nation = 1;

		

		listRanking[i_].honor = new int[7];

		listRanking[i_].honor[0] = 2;

		listRanking[i_].honor[1] = 2;

		listRanking[i_].honor[2] = 2;

		listRanking[i_].honor[3] = 2;

		listRanking[i_].honor[4] = 2;

		listRanking[i_].honor[5] = 2;

		listRanking[i_].honor[6] = 2;



		listRanking[i_].homerun = "HOMERUN";

		listRanking[i_].name = "GGGGGGGGGGGG";



		listRanking[i_].win = 55;

		listRanking[i_].lose = 100;

		listRanking[i_].dp = 57485999;

		listRanking[i_].place = "Korea Seoul";

		

		// 7

		i_ = 7;



		listRanking[i_].ranking = 8;

		listRanking[i_].nation = 3;

		

		listRanking[i_].honor = new int[7];

		listRanking[i_].honor[0] = 2;

		listRanking[i_].honor[1] = 2;

		listRanking[i_].honor[2] = 2;

		listRanking[i_].honor[3] = 2;

		listRanking[i_].honor[4] = 2;

		listRanking[i_].honor[5] = 2;

		listRanking[i_].honor[6] = 2;



		listRanking[i_].homerun = "HOMERUN";

		listRanking[i_].name = "HHHHHHHHHHHH";



		listRanking[i_].win = 55;

		listRanking[i_].lose = 100;

		listRanking[i_].dp = 568585858;

		listRanking[i_].place = "America Washington";

		

		// 8

		i_ = 8;



		listRanking[i_].ranking = 9;

		listRanking[i_].nation = 3;

		

		listRanking[i_].honor = new int[7];

		listRanking[i_].honor[0] = 2;

		listRanking[i_].honor[1] = 2;

		listRanking[i_].honor[2] = 2;

		listRanking[i_].honor[3] = 2;

		listRanking[i_].honor[4] = 2;

		listRanking[i_].honor[5] = 2;

		listRanking[i_].honor[6] = 2;



		listRanking[i_].homerun = "HOMERUN";

		listRanking[i_].name = "ZZZZZZZZZZZZ";



		listRanking[i_].win = 55;

		listRanking[i_].lose = 100;

		listRanking[i_].dp = 523523;

		listRanking[i_].place = "Germany Frankfurt";

		

		// 9

		i_ = 9;



		listRanking[i_].ranking = 10;

		listRanking[i_].nation = 0;

		

		listRanking[i_].honor = new int[7];

		listRanking[i_].honor[0] = 2;

		listRanking[i_].honor[1] = 2;

		listRanking[i_].honor[2] = 2;

		listRanking[i_].honor[3] = 2;

		listRanking[i_].honor[4] = 2;

		listRanking[i_].honor[5] = 2;

		listRanking[i_].honor[6] = 2;



		listRanking[i_].homerun = "HOMERUN";

		listRanking[i_].name = "OOOOOOOOOOOO";



		listRanking[i_].win = 55;

		listRanking[i_].lose = 100;

		listRanking[i_].dp = 12313123;

		listRanking[i_].place = "Korea Busan";

		

		// 10

		i_ = 10;



		listRanking[i_].ranking = 11;

		listRanking[i_].nation = 0;

		

		listRanking[i_].honor = new int[7];

		listRanking[i_].honor[0] = 2;

		listRanking[i_].honor[1] = 2;

		listRanking[i_].honor[2] = 2;

		listRanking[i_].honor[3] = 2;

		listRanking[i_].honor[4] = 2;

		listRanking[i_].honor[5] = 2;

		listRanking[i_].honor[6] = 2;



		listRanking[i_].homerun = "HOMERUN";

		listRanking[i_].name = "jjjjjjjjjjjjjjjjj";



		listRanking[i_].win = 55;

		listRanking[i_].lose = 100;

		listRanking[i_].dp = 12313123;

		listRanking[i_].place = "Korea Busan";

	}



	public virtual bool IsVS()

	{

		// True for either versus mode, against another user or against the computer.
		return (gameMode == GAMEMODE_VS_USER) || (gameMode == GAMEMODE_VS_COM);

	}



	public virtual void InitStoryFlags()

	{

		selectedEpisode = 0;

		selectedChapter = 0;



		// Chapter counts per episode end up as 6, 7, 7 and 1. This array has four entries and
		// storyClearFlags[3] is written below, so the loops here stay in range only when
		// STORY_EP_MAX is 4.
		storyChapterCounts = new int[] { 6, 7, 7, 0 };

		storyChapterCounts[3] = 1;



		storyClearFlags = new int[STORY_EP_MAX];

		storyClearFlags[0] = 0;			// first episode is default open!!

		// A clear flag of -1 is set on every episode except the first, which starts at 0.
		storyClearFlags[1] = -1;

		storyClearFlags[2] = -1;

		storyClearFlags[3] = -1;



		isDiamond = new bool[STORY_EP_MAX];

		for (int n = 0; n < isDiamond.Length; ++n)

			isDiamond[n] = false;



		// storyArchive holds one inner Array per episode, sized by its chapter count, with every
		// chapter starting at CHAPTER_CLEAR_NONE; for example, episode 1 gets seven entries.
		storyArchive = new Array(STORY_EP_MAX);

		for (int i = 0; i < storyArchive.length; ++i)

		{

			storyArchive[i] = new Array(storyChapterCounts[i]);

			Array a = (Array)storyArchive[i];

			

			for (int j = 0; j < a.length; ++j)

				a[j] = CHAPTER_CLEAR_NONE;

		}

	}



	public virtual void SetStoryArchive(int episode, int chapter, int winLevel)

	{

		// No bounds checks: episode and chapter must fall within the arrays built by
		// InitStoryFlags.
		Array a = (Array)storyArchive[episode];

		a[chapter] = winLevel;



		// isDiamond is recomputed for all episodes on each write, so it keeps matching the
		// archive.
		CheckDiamond();

	}



	public virtual int GetStoryArchive(int episode, int chapter)

	{

		Array a = (Array)storyArchive[episode];

		return (int)a[chapter];

	}



	public virtual void CheckDiamond()

	{

		for (int i = 0; i < STORY_EP_MAX; ++i)

		{

			// An episode is diamond only when every chapter is at least CHAPTER_CLEAR_GOLD; any
			// one lower chapter makes it false. An episode with zero chapters stays true.
			isDiamond[i] = true;

			for (int j = 0; j < storyChapterCounts[i]; ++j)

				if (GetStoryArchive(i, j) < CHAPTER_CLEAR_GOLD)

				{

					isDiamond[i] = false;

					break;

				}

		}

	}



	public virtual bool SaveStoryInfo()

	{

		try {

			var path = GetAssetBundleRawPath() + "story.sav";



			// The record holds version 1, the account email, the selected episode and chapter, and
			// the clear flags of episodes 0 to 2. Then come the episode count and, for each
			// episode, its chapter count followed by each chapter's level. With counts 6, 7, 7 and
			// 1 that is 8 + 4 + 21 = 33 fields. The fourth clear flag is not written.
			var record = "1," + curUser.email + "," + 

				selectedEpisode + "," + selectedChapter + "," + 

				storyClearFlags[0] + "," + storyClearFlags[1] + "," + storyClearFlags[2];



			record += "," + STORY_EP_MAX;

			for (int i = 0; i < STORY_EP_MAX; ++i) {

				record += "," + storyChapterCounts[i];

				for (int j = 0; j < storyChapterCounts[i]; ++j)

					record += "," + GetStoryArchive(i, j);

			}



			// FileMode.Create replaces any existing save.
			var file = new FileStream(path, FileMode.Create);

			// Outside the editor the bytes go through XorAccount keyed by the email, and
			// LoadStoryInfo makes the same call before decoding. Save and load must therefore run
			// in the same kind of build for the text to come back.
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(record);



			// 서버에 보낼 계정명 정보는 file save용 시드값으로 봐도 무방하다.

			if (!Application.isEditor)

				xor.XorAccount(bytes, curUser.email);



			file.Write(bytes, 0, bytes.Length);

			file.Close();

		} catch (System.Exception e) {

			// Any exception is logged to the console text and reported as false.
			AddConsoleMsg("SaveStoryInfo : file exception =" + e);

			return false;

		}



		return true;

	}



	public virtual bool LoadStoryInfo()

	{

		try {

			var path = GetAssetBundleRawPath() + "story.sav";



			var file = new FileStream(path, FileMode.Open, FileAccess.Read);



			var bytes = new byte[file.Length];

			file.Read(bytes, 0, bytes.Length);

			file.Close();



			if (!Application.isEditor)

				xor.XorAccount(bytes, curUser.email);



			var record = System.Text.Encoding.UTF8.GetString(bytes);

			

			var lists = StringParser(record, ",");

			// Only an empty parse result takes this path; it sets isInputAvail and returns false
			// without resetting the story flags.
			if (lists.length < 1)

			{

				isInputAvail = true;

				return false;

			}



			int i = 0;

			string s;

			

			s = (string)lists[i++];

			int ver = UnityBuiltins.parseInt(s);

			// Fields are read in the order SaveStoryInfo writes them, advancing i after each one.
			// A version other than 1 or a different email throws, and the catch below resets
			// progress.
			if (ver == 1) {

			

				AddConsoleMsg("lists[i]=" + lists[i] + ", curUser.email=" + curUser.email);

				if ((string)lists[i++] != curUser.email)

					throw new System.Exception("email not match");



				selectedEpisode = StrToInt((string)lists[i++]);

				selectedChapter = StrToInt((string)lists[i++]);

				

				storyClearFlags[0] = StrToInt((string)lists[i++]);

				storyClearFlags[1] = StrToInt((string)lists[i++]);

				storyClearFlags[2] = StrToInt((string)lists[i++]);



				var numOfEpisode = StrToInt((string)lists[i++]);

				// The episode and chapter counts come from the file. SetStoryArchive recomputes
				// isDiamond on each value, and counts larger than the arrays built by
				// InitStoryFlags throw and send the load to the reset path.
				for (var k = 0; k < numOfEpisode; ++k)

				{

					var numOfChapter = StrToInt((string)lists[i++]);

					for (var l = 0; l < numOfChapter; ++l)

						SetStoryArchive(k, l, StrToInt((string)lists[i++]));

				}

			} else throw new System.Exception("version not match");

		}

		catch (System.Exception e) {

			AddConsoleMsg("LoadStoryInfo : file exception =" + e);

			// Restores defaults, so a failed parse does not leave progress half-loaded.
			InitStoryFlags();

			

			return false;

		}



		return true;

	}



	public virtual void InitDialogs()

	{

		// All dialog components are added first, and their LoadRes calls follow.
		dlgLoading = (dialog_loading)gameObject.AddComponent(typeof(dialog_loading));

		dlgNotify  = (dialog_notify)gameObject.AddComponent(typeof(dialog_notify));

		dlgText    = (dialog_text)gameObject.AddComponent(typeof(dialog_text));

		dlgChoice  = (dialog_choice)gameObject.AddComponent(typeof(dialog_choice));

		dlgGuestChoice  = (dialog_guest_choice)gameObject.AddComponent(typeof(dialog_guest_choice));

		dlgResume   = (dialog_resume)gameObject.AddComponent(typeof(dialog_resume));

		dlgLevelup  = (dialog_levelup)gameObject.AddComponent(typeof(dialog_levelup));

		dlgAgree  = (dialog_agree)gameObject.AddComponent(typeof(dialog_agree));



		dlgTutorial  = (dialog_tutorial)gameObject.AddComponent(typeof(dialog_tutorial));



		dlgLoading.LoadRes();

		dlgNotify.LoadRes();

		dlgText.LoadRes();

		dlgChoice.LoadRes();

		dlgGuestChoice.LoadRes();

		dlgResume.LoadRes();

		dlgLevelup.LoadRes();

		dlgAgree.LoadRes();

		dlgTutorial.LoadRes();



		// Loads a black texture from the Resources folder.
		black = (Texture2D)Resources.Load("gui/black");

	}



	public virtual void AddConsoleMsg(string txt)

	{

		// Each message is also kept in consoleMsg, one per line.
		consoleMsg += txt + "\n";

		Debug.Log(txt);

	}

}
