/*
 * Restores saved settings, account and character slot data from an XOR-decoded, comma-separated
 * file, and picks asset bundle paths and scale factors by platform, language and resolution.
 * LoadGameInfo reads the file from the folder given by GetAssetBundleRawPath and splits it with
 * StringParser. It then reads fields in a fixed order through the StrTo helpers and fills curUser,
 * slots and the sound objects. The path and scale methods rely on resBaseHeight, which
 * CalcResBaseHeight sets from the screen height. The lang field, read by the IsLang checks,
 * chooses the language folder.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

public partial class game_info : MonoBehaviour 
{
	public virtual bool LoadGameInfo()
	{
		// Any exception, such as a missing file, too few fields or an unparsable number, is caught
		// below and returns false with this flag still false; fields assigned before the failure
		// keep their new values.
		isLoadGameInfoSuccess = false;
		try
		{
			// On platforms where GetAssetBundleRawPath returns null, the concatenation yields just
			// "gameinfo.sav", a path relative to the working directory.
			string f = GetAssetBundleRawPath() + "gameinfo.sav";
			System.IO.FileStream fs = new System.IO.FileStream(f, System.IO.FileMode.Open, System.IO.FileAccess.Read);
			byte[] bytes = new byte[fs.Length];	// 파일의 길이만큼 바이트 배열 생성.
			fs.Read(bytes, 0, bytes.Length);	// 파일의 내용을 배열에 쓰기.
			fs.Close();
			
			// 파일 내용 복호화하기.
			xor.Xor(bytes);
			
			// string 에 파일 내용 xor 결과 스트링 얻기.
			string readStr = System.Text.Encoding.UTF8.GetString(bytes);
			
			// 스트링을 로딩에 성공한 것으로 취급함.
			var strs = StringParser(readStr, ",");
			// StringParser returns no fields only when the decoded text is empty; any non-empty
			// text yields at least one field.
			if (strs.length < 1)
			{
				// 파일에 데이터 없음
				isInputAvail = true;	
				return false;
			}
			Debug.Log("readStr fields=" + strs.length);
			
			// c is a cursor into strs, and each strs[c++] consumes one field, so the order of
			// reads below must match the order the fields were written.
			int c=0;
			var str = strs[c++] as string; 
			int ver = int.Parse(str);
			// Newer versions add fields at the front. Version 3 stores guestID at index 1,
			// pauseAccount at 2, four ignored fields at 3 to 6, checkedPIP at 7 and email at 8;
			// version 1 puts email at index 1.
			if (ver >= 3)
			{
				curUser.guestID = strs[c++] as string;
				
				pauseAccount = StrToInt(strs[c++] as string);
				// These four fields are stepped over without being parsed.
				++c;
				++c;
				++c;
				++c;
			}
			if (ver >= 2)
			{
				checkedPIP = StrToBool(strs[c++] as string); 
			}
			curUser.email = strs[c++] as string; 
			curUser.passwd = strs[c++] as string; 
			curUser.name = strs[c++] as string; 
			curUser.idType = StrToInt(strs[c++] as string); 
			curUser.nation = StrToInt(strs[c++] as string); 
			curUser.callTitle = strs[c++] as string; 
			
			selectedSlot = StrToInt(strs[c++] as string);
			isGyro = StrToBool(strs[c++] as string);
			isPIP = StrToBool(strs[c++] as string);
			
			// If the SFX or BGM object is missing, GetComponent on null throws and the whole load
			// returns false.
			play_sound sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
			sfx.SetSFXVolume(StrToFloat(strs[c++] as string));
			play_bgm bgm = (play_bgm)GameObject.Find("BGM").GetComponent(typeof(play_bgm));
			bgm.SetBGMVolume(StrToFloat(strs[c++] as string));
			
			isTutorial = StrToBool(strs[c++] as string);
			
			curUser.plusSkPow = StrToInt(strs[c++] as string);
			curUser.plusSkCon = StrToInt(strs[c++] as string);
			curUser.plusSkPre = StrToInt(strs[c++] as string);
			
			curUser.SetPlusPow(StrToInt(strs[c++] as string));
			curUser.SetPlusCon(StrToInt(strs[c++] as string));
			curUser.SetPlusHP(StrToInt(strs[c++] as string));
			
			// The honor count comes from the array length, not the file, so the file must hold
			// exactly that many byte values here.
			for (int i=0;i<curUser.honors.Length;++i)
			{
				curUser.honors[i] = StrToByte(strs[c++] as string);
			}
			
			// The slot count is read from the file. Each slot then starts with a flag: 0 leaves
			// the slot null and consumes only that field, and any other value is followed by an
			// index into originChars whose clone is filled in.
			slots = new CharInfo[StrToInt(strs[c++] as string)];
			for (int i=0;i<slots.Length;++i)
			{
				int val = StrToInt(strs[c++] as string);
				if (val==0)
					continue;	// 빈 슬롯.
				
				slots[i] = originChars[StrToInt(strs[c++] as string)].Clone();
				CharInfo ch = slots[i];
				
				ch.exp = (uint)StrToInt(strs[c++] as string);
				
				ch.lv = (byte)StrToInt(strs[c++] as string);
				ch.leftPitcher = StrToBool(strs[c++] as string);
				ch.leftHitter = StrToBool(strs[c++] as string);
				
				ch.SetHP((byte)StrToInt(strs[c++] as string));
				ch.SetPower((byte)StrToInt(strs[c++] as string));
				ch.SetContact((byte)StrToInt(strs[c++] as string));
				
				ch.SetHPEff((byte)StrToInt(strs[c++] as string));
				ch.SetPowerEff((byte)StrToInt(strs[c++] as string));
				ch.SetContactEff((byte)StrToInt(strs[c++] as string));
				
				ch.skPowerEff = StrToInt(strs[c++] as string);
				ch.skContactEff = StrToInt(strs[c++] as string);
				ch.skPredictEff = StrToInt(strs[c++] as string);
				
				// 착용 아이템 코드.
				ch.selectedHelmet	= 0;
				ch.selectedGlove	= 0;
				ch.selectedUniform	= 0;
				ch.selectedBat		= 0;
				ch.selectedShoes	= 0;
					
				// 헬맷 : 기본 인벤 아이템 자동 확보. 
				InvenItemInfo tInvenInfo = new InvenItemInfo();
				tInvenInfo.meshName = strs[c++] as string;
				tInvenInfo.texName = strs[c++] as string;
				ch.helmet.Add(tInvenInfo);
				
				// 글러브
				tInvenInfo = new InvenItemInfo();
				tInvenInfo.meshName = strs[c++] as string;
				tInvenInfo.texName = strs[c++] as string;
				ch.glove.Add(tInvenInfo);
				
				// 유니폼
				tInvenInfo = new InvenItemInfo();
				tInvenInfo.meshName = strs[c++] as string;
				tInvenInfo.texName = strs[c++] as string;
				ch.uniform.Add(tInvenInfo);
				
				// 방망이
				tInvenInfo = new InvenItemInfo();
				tInvenInfo.meshName = strs[c++] as string;
				tInvenInfo.texName = strs[c++] as string;
				ch.bat.Add(tInvenInfo);
				
				// 신발
				tInvenInfo = new InvenItemInfo();
				tInvenInfo.meshName = strs[c++] as string;
				tInvenInfo.texName = strs[c++] as string;
				ch.shoes.Add(tInvenInfo);
				
				// 홈구장
				int items = StrToInt(strs[c++] as string);
				ch.selectedStadium = StrToInt(strs[c++] as string);
				for(int j=0;j<items;j++)
				{
					tInvenInfo = new InvenItemInfo();
					tInvenInfo.itemCode = (ushort)StrToInt(strs[c++] as string);
					ch.stadium.Add(tInvenInfo);
				}
			}
			isLoadGameInfoSuccess = true;
		}
		catch (System.Exception e)
		{
			Debug.Log("LoadGameInfo : file exception =" + e);
			AddConsoleMsg("LoadGameInfo : file exception =" + e);
			return false;
		}
		
		Debug.Log("LoadGameInfo");
		
		return true;
	}
	
	public virtual int BoolToInt(bool v)
	{
		return (v==true) ? 1 : 0;
	}
	
	public virtual bool IntToBool(int v)
	{
		// Only exactly 1 counts as true; 0, 2 or -1 all give false.
		return (v==1) ? true : false;
	}
	
	public virtual bool StrToBool(string str)
	{
		return IntToBool(System.Int32.Parse(str));
	}
	
	public virtual int StrToInt(string str)
	{
		return System.Int32.Parse(str);
	}
	
	public virtual byte StrToByte(string str)
	{
		return System.Byte.Parse(str);
	}
	
	public virtual float StrToFloat(string str)
	{
		return System.Single.Parse(str);
	}
	
	/// <summary>
	/// Splits on any single character of divider, not on the divider as a whole. "a,,b" gives "a",
	/// "", "b"; "a," gives "a", ""; an empty src gives an empty array.
	/// </summary>
	public virtual UnityScript.Lang.Array StringParser(string src, string divider)
	{
		var strs = new UnityScript.Lang.Array();
		int count = 0;
		int subs = 0;
		for (;;)
		{
			var ret = src.IndexOfAny(divider.ToCharArray(), subs);
			if (ret >= 0)
			{
				// 구분 문자열 발견.
				var substr = src.Substring(subs, ret - subs);
				strs.Add(substr);
				
				++count;
				// Resume searching just past the divider character.
				subs = ret + 1;
			}
			else
			{
				// 구분 문자열 끝.
				if (src.Length >= 1)
				{
					// 마지막 텍스트를 넣어야 함.
					var substr = src.Substring(subs, src.Length - subs);
					strs.Add(substr);
				}
				break;
			}
		}
		return strs;
	}
	
	public virtual void StringReplace(string src, string oldStr, string newStr)
	{
		src.Replace(oldStr, newStr);
	}
	
	/// <summary>
	/// Walks from the last digit leftward and inserts a comma before every third digit. Positions
	/// left of i are unchanged by the insertion: 1234567 becomes "1234,567" at i=4 and then
	/// "1,234,567" at i=1. Stopping at i&gt;0 keeps a comma off the front.
	/// </summary>
	public static string Num2Comma3(int num)
	{
		string num_s = string.Empty + num;
		for (int i=num_s.Length - 1, count = 0; i > 0; --i)
		{
			++count;
			if (count == 3)
			{
				// 3차 쉼표
				num_s = num_s.Substring(0, i) + "," + num_s.Substring(i, num_s.Length - i);
				count = 0;
			}
		}
		return num_s;
	}
	
	// 다운로드용 URL.
	public virtual string GetAssetBundlePath()
	{
		// Adds the file scheme so the raw folder can be used as a download URL.
		return "file://" + GetAssetBundleRawPath();
	}
	
	// HTTPUtil의 LoadBundle()에 사용하는 경로.
	public virtual string GetAssetBundleRawPath()
	{
		// In the editor, the bundles sit in a folder beside the project's data folder.
		// resBaseHeight 480 picks the 480 set and any other value picks the 800 set. A language
		// that is neither Korean nor English falls to the "j" folders.
		if (Application.isEditor)
		{
			// Editor일 때 사용하는 경로.
			if (IsLangKr() == true)
				return Application.dataPath + ((resBaseHeight!=480) ? "/../ab_800/" : "/../ab_480/");
			else if (IsLangEn() == true)
				return Application.dataPath + ((resBaseHeight!=480) ? "/../ab_800e/" : "/../ab_480e/");
			else
				return Application.dataPath + ((resBaseHeight!=480) ? "/../ab_800j/" : "/../ab_480j/");
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return Application.temporaryCachePath + "/";
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			// 다운로드 받은 번들은 여기로.
			return Application.persistentDataPath + "/";
		}
		else
		{
			return null;
		}
	}
	
	// AssetBundleCreate()에 사용하는 경로.
	public virtual string GetWWWAssetPath()
	{
		// Outside iOS and the macOS editor, the folder is chosen by the actual screen height
		// (above 480 means the 800 set). Otherwise it is chosen by resBaseHeight, with any value
		// other than 320 or 480 mapping to the 640 set.
		if (!((Application.platform == RuntimePlatform.IPhonePlayer) ||
			(Application.platform == RuntimePlatform.OSXEditor)))
		{
		  	if (height > 480) { return GetPatchURL() + ((IsLangKr() == true) ? "ab_800/" : ((IsLangEn() == true) ? "ab_800e/" : "ab_800j/")); }
		  	else { return GetPatchURL() + ((IsLangKr() == true) ? "ab_480/" : ((IsLangEn() == true) ? "ab_480e/" : "ab_480j/")); }
		}
		
		if (resBaseHeight == 320) { return GetPatchURL() + ((IsLangKr() == true) ? "iab_320/" : ((IsLangEn() == true) ? "iab_320e/" : "iab_320j/")); }
		else if (resBaseHeight == 480) { return GetPatchURL() + ((IsLangKr() == true) ? "iab_480/" : ((IsLangEn() == true) ? "iab_480e/" : "iab_480j/")); }
		else { return GetPatchURL() + ((IsLangKr() == true) ? "iab_640/" : ((IsLangEn() == true) ? "iab_640e/" : "iab_640j/")); }
	}
	
	public virtual string GetWWWBannerPath()
	{
		return GetPatchURL() + "ggg_patch_banner.jpg";
	}
	
	public virtual float GetScale()
	{
		// Screen height over the bundle base height; 960 over 640 gives 1.5. Both values are read
		// at call time, so CalcResBaseHeight should already have run.
		return (float.Parse(height+"")/resBaseHeight);
	}
	
	public virtual bool IsLetterBox()
	{
		return isLetterBox;
	}
	
	public virtual float GetResourcesScale()
	{
		// Scale against a fixed 480-pixel reference, independent of resBaseHeight.
		return (float.Parse(height+"")/480f);
	}
	
	// 해상도에 따른 frontground assetbundle을 로드하는 기준 높이 값 중 가장 근접한 값을 resBaseHeight에 설정함.
	// 이 값은 플랫폼과 조건에 따라 다르게 설정됨.
	public virtual int CalcResBaseHeight()
	{
		// The result is stored in resBaseHeight; the returned value is always 0. On iOS a
		// 640-pixel height gives 480 on a single-core device and 640 otherwise; elsewhere a
		// 720-pixel height gives 800.
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
			Application.platform == RuntimePlatform.OSXEditor)
		{
			if (height <= 320) resBaseHeight = 320;
			else
			{
				if (SystemInfo.processorCount < 2) resBaseHeight = 480;		// K5 4.0, iPhone4
				else resBaseHeight = 640;	// iPad1, iPhone 4S
			}
		}
		else
		{
			if (height <= 480) resBaseHeight = 480;
			else resBaseHeight = 800;
		}
		return 0;
	}
	
	public virtual void ParticleEmitterOff(ParticleEmitter[] objs)
	{
		// A null array is ignored; turning emit off only stops new particles, so live ones finish
		// normally.
		if (objs == null) return;
		
		foreach (ParticleEmitter t in objs)
			t.emit = false;
	}
	
	public virtual void ParticleEmitterOff(Component[] objs)
	{
		// Each component's own GameObject must carry a legacy particle emitter.
		if (objs == null) return;
		
		foreach (Component t in objs)
			t.particleEmitter.emit = false;
	}
	
	public virtual void ParticleEmitterOn(ParticleEmitter[] objs)
	{
		if (objs == null) return;
		
		foreach (ParticleEmitter t in objs)
			t.emit = true;
	}

	public virtual void ParticleEmitterOn(Component[] objs)
	{
		if (objs == null) return;
		
		foreach (Component t in objs)
			t.particleEmitter.emit = true;
	}
	
	/// <summary>
	/// Returns the lang field, which is compared against the LANG_ constants by the checks below.
	/// </summary>
	public virtual int Language()
	{
		return lang;
	}
	
	public virtual bool IsLangKr()
	{
		return (lang == LANG_KR);
	}
	
	public virtual bool IsLangEn()
	{
		return (lang == LANG_EN);
	}
	
	public virtual bool IsLangJp()
	{
		return (lang == LANG_JP);
	}
	
	public virtual void LanguageSetup()
	{
		var sl = Application.systemLanguage;
		if (sl==SystemLanguage.Korean)
		{
			lang = LANG_EN;
		}
		else
		{
			lang = LANG_EN;
		}
	}
}
