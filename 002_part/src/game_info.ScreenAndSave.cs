using System;
using System.IO;
using UnityEngine;
using UnityScript.Lang;

public partial class game_info : MonoBehaviour
{
		public virtual void Start ()
		{
				abm = (assetbundle_manager)gameObject.GetComponent (typeof(assetbundle_manager));
				ol  = (obj_list)gameObject.GetComponent (typeof(obj_list));
				SendMessage ("LoadHonorIcons");
				SetupUserInfo ();

				callTitles = new String[]{
					"Rookie",
					"Rising Star",
					"Main Player",
					"Key Batter",
					"CleanUp man",
					"All Star",
					"MVP",
					"Homerun King",
					"King of Kings",
					"GOD",
				};
	
				thisObj = gameObject;
		  DUMMY_RankingList ();
				InitDialogs ();
				InitStoryFlags ();
				
				LoadGameInfo ();
				LoadStoryInfo ();

				font_list fontList = (font_list)GetComponent (typeof(font_list));

				stCBTVer = new GUIStyle ();
				// Heights of 720 or more get the 16-size font and smaller heights the 12-size one.
				if (height >= 720)
						stCBTVer.font = fontList.font16;
				else
						stCBTVer.font = fontList.font12;
				stCBTVer.alignment = TextAnchor.LowerRight;
				stCBTVer.normal.textColor = Color.white;
				Vector2 v2Size = stCBTVer.CalcSize(new GUIContent(devVer));
				// Anchors the version label to the bottom-right corner of the current
				// width/height, sized to fit devVer in the chosen font; e.g. a 60x20 label on
				// 964x640 gets its rect at (904, 620).
				rcCBTVer = new Rect ((float)width - v2Size.x, (float)height - v2Size.y, v2Size.x, v2Size.y);
		}
		
		public virtual void SetScreenResolution()
		{
			// The longer screen side always becomes width, so portrait and landscape devices give
			// the same landscape values.
			if (Screen.width > Screen.height) {
				width = widthRaw = Screen.width;
				height = heightRaw = Screen.height;
			} else {
				width = widthRaw = Screen.height;
				height = heightRaw = Screen.width;
			}		
			// A height/width ratio of 0.75 or more switches to a fixed 964x640 layout; e.g.
			// 1024x768 gives 0.75 and letterboxes, while 1280x720 gives 0.5625 and keeps its raw
			// size.
			isLetterBox = ((UnityBuiltins.parseFloat(height) / width) < 0.75f ? false : true);
			if (isLetterBox) {
				width = 964;
				height = 640;
			}
		}
		
		public virtual void SetGUIMatrix ()
		{
			if (!isLetterBox) return;
	
			// Scales GUI drawing from the 964x640 layout to the real screen; e.g. 1024x768 gives x
			// = 1024/964 ≈ 1.062 and y = 768/640 = 1.2.
			vec3Screen.x = UnityBuiltins.parseFloat(Screen.width) / width;
			vec3Screen.y = UnityBuiltins.parseFloat(Screen.height) / height;
			vec3Screen.z = 1;
			GUI.matrix = Matrix4x4.TRS(vec3Pos, q, vec3Screen);
		}
		
		public virtual void SetGUIMatrixRestore()
		{
			if (!isLetterBox) return;
	
			// Resets GUI.matrix to identity so drawing after a SetGUIMatrix call is no longer
			// scaled.
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1,1,1));
		}
		
		public virtual Vector2 GetMousePosRaw()
		{
			Vector2 pos;
			pos = Input.mousePosition;
			// Input.mousePosition counts y from the bottom, while GUI coordinates count it from
			// the top, so y is flipped; e.g. y = 100 on a 768-high screen becomes 668.
			pos.y = Screen.height - pos.y;
			return pos;
		}

     public virtual Vector2 GetMousePos()
		{
			Vector2 pos;
			Vector2 posRaw = GetMousePosRaw();
				
			if (!isLetterBox) {
				pos = posRaw;
				return pos;
			}
			
			// Maps the screen position back into layout coordinates, the inverse of the
			// SetGUIMatrix scale; e.g. x = 512 on a 1024-wide screen becomes 512 × 964 / 1024 =
			// 482.
			pos.x = posRaw.x * (UnityBuiltins.parseFloat (width) / Screen.width);
			pos.y = posRaw.y * (UnityBuiltins.parseFloat (height) / Screen.height);
			return pos;
		}
		
		public virtual uint GetCryptSeed()
		{
			// The seed is taken from the first call's Time.time in whole seconds and then kept; if
			// that call comes in the first second the cast gives 0, so a later call takes a new
			// value.
			if (criptSeedR == 0)
				criptSeedR = (uint)(Time.time);
			return criptSeedR;
		}
		
		public virtual Boolean IsCBT()
		{
			return isCBT;
		}
		
		public virtual Boolean IsCircleDom()
		{
			// Debug builds report false whatever isCircleDom holds.
			if (Debug.isDebugBuild)
				return false;
			return isCircleDom;
		}
		
		public virtual Boolean IsWeb()
		{
			if (Application.isEditor || Application.isWebPlayer)
				return false;
			else
				return false;
		}
		
		public virtual String GetPatchURL()
		{
			if (!isCBT)
	    		return patchURL_Amazon;
			return cbtPatchURL;
		}
		
		public virtual String GetPatchServerURL()
		{
			return patchURL_ServerInfo;
		}
		public virtual String GetStoreURL()
		{
			return UpdateWebUrl;
		}
		
		public virtual void LoadNationIcons()
		{
		    // Icons load from Resources paths flag/0 to flag/26, and this must run before
		    // GetNationFlagIcon, which reads the array's length.
		    nationFlagIcons = new Texture2D[27];
		    for (int i = 0; i  < nationFlagIcons.Length; ++i)
				nationFlagIcons[i] = (Texture2D)Resources.Load ("flag/" + i, typeof(Texture2D));

			unknownFlag = (Texture2D)Resources.Load ("flag/unknown", typeof(Texture2D));
		}
		
		public virtual Texture2D GetNationFlagIcon(int id)
		{
			// Ids outside 0 to 26 fall back to the unknown flag texture.
			if (id < 0 || id >= nationFlagIcons.Length)
				return unknownFlag;
			return nationFlagIcons[id];
		}

		public virtual Boolean SaveGameInfo()
		{
			String savefile;
			try {
				play_sound  sfx = (play_sound) GameObject.Find("SFX").GetComponent (typeof(play_sound));
				play_bgm    bgm = (play_bgm)   GameObject.Find("BGM").GetComponent (typeof(play_bgm));
			
				savefile = GetAssetBundleRawPath() + "gameinfo.sav";

				// The record is one comma-separated line that opens with the value 3, then user
				// and option fields, volumes and the tutorial flag; values are joined without
				// escaping.
				String savedata = "3,"+ curUser.guestID + ","+ pauseAccount + ",1,1,1,1,"
					+ (checkedPIP ? 1 : 0) + "," + curUser.email + ","  + curUser.passwd + "," + curUser.name + ","
					+ curUser.idType + "," + curUser.nation + "," + curUser.callTitle + ","
					+ selectedSlot   + "," + (isGyro ? 1 : 0)  + "," 
				    + (isPIP ? 1 : 0) + "," 
					+ sfx.GetSFXVolume() + "," + bgm.GetBGMVolume() + "," + BoolToInt(isTutorial);

				savedata += "," + curUser.plusSkPow
						 +  "," + curUser.plusSkCon
						 +  "," + curUser.plusSkPre
						 +  "," + curUser.GetPlusPow()
						 +  "," + curUser.GetPlusCon()
	            	     +  "," + curUser.GetPlusHP();
			
				int i, j;
				for (i = 0; i < curUser.honors.Length; ++i)
					savedata += "," + curUser.honors[i];

				// The slot count is written before the slots so each slot record can be read in
				// order; an invalid slot writes only a 0 flag and no further fields.
				savedata += ","+slots.Length;
				for (i = 0; i < slots.Length; ++i) {
					var slot = slots[i];
				
					if (!IsValidSlot (slot)) {
						savedata += ",0";
						continue;
					}
					savedata += ",1";
				
					savedata += "," + slot.originCharIdx + 
								"," + slot.exp + 
								"," + slot.lv + 
								"," + BoolToInt(slot.leftPitcher) + 
								"," + BoolToInt(slot.leftHitter);

					savedata += "," + slot.GetRawHP() +
								"," + slot.GetRawPower() +
								"," + slot.GetRawContact() +
								"," + slot.GetRawHPEff() +
								"," + slot.GetRawPowerEff() +
								"," + slot.GetRawContactEff() +
								"," + slot.skPowerEff +
								"," + slot.skContactEff +
								"," + slot.skPredictEff;

					InvenItemInfo it;
					// Each equipment list is indexed by its selected index, and only the mesh and
					// texture names of that item are stored.
					it = (InvenItemInfo)slot.helmet[slot.selectedHelmet];
					savedata += "," + it.meshName + "," + it.texName;
					it = (InvenItemInfo)slot.glove[slot.selectedGlove];
					savedata += "," + it.meshName + "," + it.texName;
					it = (InvenItemInfo)slot.uniform[slot.selectedUniform];
					savedata += "," + it.meshName + "," + it.texName;
					it = (InvenItemInfo)slot.bat[slot.selectedBat];
					savedata += "," + it.meshName + "," + it.texName;
					it = (InvenItemInfo)slot.shoes[slot.selectedShoes];
					savedata += "," + it.meshName + "," + it.texName;

					// The stadium count and selected index come before the item codes, so a reader
					// knows how many codes follow.
					savedata += "," + slot.stadium.length + "," + slot.selectedStadium;
					for (j = 0; j < slot.stadium.length; ++j) {
						it = (InvenItemInfo)slot.stadium[j];
						savedata += "," + it.itemCode;
					}
				}
			
				FileStream  fs = new FileStream (savefile, FileMode.Create);
				// The UTF-8 bytes pass through xor.Xor in place before writing, so the file holds
				// the converted bytes, not the plain text.
				byte[] enc = System.Text.Encoding.UTF8.GetBytes (savedata);
				xor.Xor(enc);
				fs.Write (enc, 0, enc.Length);
				fs.Close ();
				isLoadGameInfoSuccess = true;
			} catch (Exception e) {
				AddConsoleMsg("SaveGameInfo : file exception =" + e);
				return false;
			}
			
			Debug.Log ("SaveGameInfo : " + savefile);
			return true;
		}
		
		public virtual System.Collections.IEnumerator LoadGameInfoWeb()
		{
			// get options from server
			if (!IsWeb() || !isOnline) yield break;
		
			// Cleared here so any early exit below leaves the load marked as failed.
			isLoadGameInfoSuccess = false;

			if (!net) net = (NetAdaptor)GameObject.Find ("Network").GetComponent(typeof(NetAdaptor));	
			yield return net.StartCoroutine(net.GetOptionData());

			if (net.errCode != 0) {	// error
				dlgNotify.ShowDlgNotify(GetErrText((uint)net.errCode));
				yield break;
			}

			Debug.Log("net.strOption="+net.strOption);
			
			UnityScript.Lang.Array lists = StringParser(net.strOption, ",");
			if (lists.length < 1) {
				Debug.Log("Option data not found");
				yield break;
			}
			int i = 0;

			String str = (String)lists[i++];
			int version = UnityBuiltins.parseInt(str);
			// Option data with a version above 2 is rejected; the fields after the version are
			// gyro, PIP, SFX volume and BGM volume, in that order.
			if (version > 2) {
				Debug.Log("Invalid Option data");
				yield break;
			}
			
			isGyro = StrToBool((String)lists[i++]);
			isPIP  = StrToBool((String)lists[i++]);

			play_sound sfx = (play_sound) GameObject.Find("SFX").GetComponent (typeof(play_sound));
			sfx.SetSFXVolume(StrToFloat((String)lists[i++]));

			play_bgm bgm = (play_bgm) GameObject.Find("BGM").GetComponent (typeof(play_bgm));
			bgm.SetBGMVolume(StrToFloat((String)lists[i++]));
			
			isLoadGameInfoSuccess = true;
		}
}
