/*
 * Holds the serializable data records of the game: inventory items and their shop goods, the user,
 * characters, per-game state, ranks, rivals and career records. Several numbers sit in private
 * fields that are written through xor.Xor and read back through xor.Xor, so they are reached only
 * by paired Set and Get methods. These are user gold and bonuses, character stats, and game score
 * and counters. CharInfo ties the pieces together: it owns one item list per equipment slot,
 * selected indices into those lists, a GoodsInfo and a CostumeMap, and its Get methods add up
 * layered stat values. Clone builds a character from three copy steps, and Release tears one down.
 */
using UnityEngine;

/// <summary>
/// One inventory item. CharInfo.EquipAllBySelected passes its meshName and texName to the costume,
/// and GetHomeStageItemCode returns its itemCode for a stadium item.
/// </summary>
[System.Serializable]
public class InvenItemInfo
{
	public ushort			itemCode;
	public string			name;
	public string			desc;
	public GoodsInfo		goodsInfo;
	public byte				availLevel;
	public int				qty;
	public int				timeAmount;
	
	/// <summary>
	/// EFF_ID_NONE has no initializer, so it is 0, one below EFF_ID_HP.
	/// </summary>
	public static int EFF_ID_NONE;
	public static int EFF_ID_HP			= 1;
	public static int EFF_ID_POWER		= 2;
	public static int EFF_ID_CONTACT	= 3;
	public static int EFF_ID_SK_POWER	= 4;
	public static int EFF_ID_SK_CONTACT	= 5;
	public static int EFF_ID_SK_PREDICT	= 6;

	/// <summary>
	/// Plain bytes ranging 0 to 255; unlike the CharInfo stats they are not passed through xor.Xor.
	/// </summary>
	public byte				effID;
	public byte				effValue;

	public bool				isUnique;
	public string			meshName;
	public string			texName;

	public InvenItemInfo ()
	{
		// Created here, so a new item never starts with a null goodsInfo.
		goodsInfo = new GoodsInfo ();
	}
}

[System.Serializable]
public class MissionInfo
{
	public byte			missionCode;
	public byte			grade;
	public bool			isDone;
}

/// <summary>
/// Shop entry. price is the whole amount used for the won and token labels, price2 is the decimal
/// amount used only for the dollar label, and only UpdatePriceStr fills priceStr.
/// </summary>
[System.Serializable]
public class GoodsInfo
{
	public ushort goodsCode;
	public string goodsName;
	public bool  isCash;
	public bool  isUserGoods;
	public bool  isSoldOut;
	public bool  isBuyPossible;
	public uint  price;
	public float price2;
	public string priceStr;
	public string contentsID;
	/// <summary>
	/// Untyped UnityScript array, so readers must cast each element.
	/// </summary>
	public UnityScript.Lang.Array missions = new UnityScript.Lang.Array();
	public string missionDesc;
	
	/// <summary>
	/// Picks the label from two flags. If the language is Korean or the good is not cash, it uses
	/// price cast to int and formatted by game_info.Num2Comma3, followed by a won sign for cash or
	/// Tokens otherwise. Only a cash good outside Korean uses price2, for example price2 1.5 gives
	/// "$ 1.50".
	/// </summary>
	public virtual void UpdatePriceStr (bool isLangKr)
	{
		if (isLangKr || !isCash) {
			if (isCash) {
				priceStr = game_info.Num2Comma3((int)price) + " 원";
			} else {
				priceStr = game_info.Num2Comma3((int)price) + " Tokens";
			}
		} else {
			priceStr = string.Format ("$ {0:0.00}", price2);
		}
		
		Debug.Log (goodsName + " : " + "priceStr=" + priceStr + ", goodsCode : " + goodsCode);
	}
}

/// <summary>
/// Account, standings and currency of the user. Gold and the three bonus values exist only in
/// private fields written through xor.Xor.
/// </summary>
[System.Serializable]
public class UserInfo
{
	public string email;
	public string passwd;

	public string name;
	public int idType;
	public int nation;
	public string callTitle;
	
	public int dp;
	public int win;
	public int lose;
	public int worldRank;
	public int localRank;
	public int rivalRank;
	public int arcadeRank;
	
	public int plusSkPow;
	public int plusSkCon;
	public int plusSkPre;
	
	public string facebookEmail;
	public string guestID;
	
	public RecordInfo record;
	
	public byte[] honors;
	public UnityScript.Lang.Array missions = new UnityScript.Lang.Array();
	public System.Collections.ArrayList notices;	// NetNotice 목록 (로그인 후 보여줄 공지)
	public float pnu;	// 이용 기한 (0이면 없음)
	
	/// <summary>
	/// Starts idType at game_info.ID_TYPE_CIRCLE and makes seven honor slots. The Set calls store
	/// xor.Xor of 0 in each private field rather than leaving the plain default.
	/// </summary>
	public UserInfo ()
	{
		idType = game_info.ID_TYPE_CIRCLE;
		record = new RecordInfo ();
		honors = new byte[ 7 ];

		SetGold (0);
		SetPlusPow(0);
		SetPlusCon(0);
		SetPlusHP(0);
	}
	
	private int gold;
	public virtual void SetGold (int g)	{ gold = (int)xor.Xor (g); }
	public virtual int GetGold ()		{ return (int)xor.Xor (gold); }
	/// <summary>
	/// Reads through GetGold, adds and writes through SetGold: with gold 100, AddGold(-30) stores
	/// xor.Xor of 70. A negative g subtracts.
	/// </summary>
	public virtual void AddGold (int g)	{ SetGold (GetGold () + g); }
	
	private int plusPow;
	public virtual void SetPlusPow (int g)	{ plusPow = (int)xor.Xor (g); }
	public virtual int GetPlusPow ()		{ return (int)xor.Xor (plusPow); }

	private int plusCon;
	public virtual void SetPlusCon (int g)	{ plusCon = (int)xor.Xor (g); }
	public virtual int GetPlusCon ()		{ return (int)xor.Xor (plusCon); }
	
	private int plusHP;
	public virtual void SetPlusHP (int g)	{ plusHP = (int)xor.Xor (g); }
	public virtual int GetPlusHP ()			{ return (int)xor.Xor (plusHP); }
}

/// <summary>
/// One character, made of template data, per-user growth and stats, equipment lists with selected
/// indices, and the scene objects and asset bundle that display it.
/// </summary>
[System.Serializable]
public class CharInfo
{
	public string			charName;

	public string			desc;		// local
	public byte				originCharIdx;
	public uint				sn;
	
	public byte				slotIdx;
	public byte				skillPts;
	public uint				exp;
	public uint				expMax;
	public byte				lv;
	
	public bool				leftPitcher;
	public bool				leftHitter;
	
	public int				pitchStyle;
	public float			pitchReleaseTime;
	
	// @warning : per-game counts
	public int				vsHP;

	// user-dependent power of hit/pitch
	private byte			hp;			// 체력(투수)
	/// <summary>
	/// hp, power and contact are base stats. Together with the Eff and HomeEff fields below they
	/// form three layers that GetHP, GetPower and GetContact add up, all stored through xor.Xor.
	/// </summary>
	private byte			power;		// 파워(타자)
	private byte			contact;	// 컨택(타자)
	
	// common white-point power
	private byte hpEff;
	private byte powerEff;
	private byte contactEff;
	
	/// <summary>
	/// The HomeEff layer counts only while isHomeStage is true; the other two layers always count.
	/// </summary>
	private byte hpHomeEff;
	private byte powerHomeEff;
	private byte contactHomeEff;
	public bool isHomeStage = false; // for caller code(like: choose_team_control.cs)
	
	/// <summary>
	/// Skill effects are plain public ints, not passed through xor.Xor. The GetSk methods add the
	/// home part only at a home stage.
	/// </summary>
	public int skPowerEff;
	public int skContactEff;
	public int skPredictEff;

	public int skPowerHomeEff;
	public int skContactHomeEff;
	public int skPredictHomeEff;
	
	public byte spPerPower;
	public byte spPerHealth;
	public byte spPerContact;
	
	public GoodsInfo		goodsInfo;
	
	public Pitching[ ]		pitchings;
	// 마구
	public Pitching[ ]		magicBalls;
	public byte				magicLv1;
	public byte				magicLv2;

	// materials
	public AssetBundle		ab;
	
	public GameObject		obj;
	public GameObject		shadow;

	/// <summary>
	/// Each slot list holds InvenItemInfo objects, since EquipAllBySelected and
	/// GetHomeStageItemCode cast entries to it. The selected fields below index into these lists,
	/// with -1 meaning none.
	/// </summary>
	public UnityScript.Lang.Array	helmet = new UnityScript.Lang.Array( );
	public UnityScript.Lang.Array	glove = new UnityScript.Lang.Array( );
	public UnityScript.Lang.Array	uniform = new UnityScript.Lang.Array( );
	public UnityScript.Lang.Array	bat = new UnityScript.Lang.Array( );
	public UnityScript.Lang.Array	shoes = new UnityScript.Lang.Array( );
	public UnityScript.Lang.Array	item = new UnityScript.Lang.Array( );
	public UnityScript.Lang.Array	stadium = new UnityScript.Lang.Array( );
	public UnityScript.Lang.Array	magic = new UnityScript.Lang.Array( );

	public int				selectedHelmet = -1;
	public int				selectedGlove = -1;
	public int				selectedUniform = -1;
	public int				selectedBat = -1;
	public int				selectedShoes = -1;
	public int				selectedStadium = -1;

	public CostumeMap		costume;
	
	/// <summary>
	/// Only the effect layers get xor.Xor of 0 here. Base hp, power and contact keep the plain
	/// default until SetHP, SetPower and SetContact run.
	/// </summary>
	public CharInfo ()
	{
		goodsInfo = new GoodsInfo ();
		costume = new CostumeMap ();

		SetHPEff (0);
		SetPowerEff (0);
		SetContactEff (0);
		SetHPHomeEff (0);
		SetPowerHomeEff (0);
		SetContactHomeEff (0);
	}
	
	/// <summary>
	/// Set stores xor.Xor of the value. GetRaw returns one layer passed back through xor.Xor,
	/// without adding the other layers.
	/// </summary>
	public virtual void SetHP (byte n)			{ hp = xor.Xor (n); }
	public virtual void SetHPEff (byte n)		{ hpEff = xor.Xor (n); }
	public virtual void SetHPHomeEff (byte n)	{ hpHomeEff = xor.Xor (n); }
	public virtual byte GetRawHP ()				{ return xor.Xor (hp); }
	public virtual byte GetRawHPEff ()			{ return xor.Xor (hpEff); }
	public virtual byte GetRawHPHomeEff ()		{ return xor.Xor (hpHomeEff); }
	
	public virtual void SetPower (byte n)		{ power = xor.Xor (n); }
	public virtual void SetPowerEff (byte n)	{ powerEff = xor.Xor (n); }
	public virtual void SetPowerHomeEff (byte n){ powerHomeEff = xor.Xor (n); }
	public virtual byte GetRawPower ()			{ return xor.Xor (power); }
	public virtual byte GetRawPowerEff ()		{ return xor.Xor (powerEff); }
	public virtual byte GetRawPowerHomeEff ()	{ return xor.Xor (powerHomeEff); }
	
	public virtual void SetContact (byte n)		{ contact = xor.Xor (n); }
	public virtual void SetContactEff (byte n)	{ contactEff = xor.Xor (n); }
	public virtual void SetContactHomeEff (byte n)	{ contactHomeEff = xor.Xor (n); }
	public virtual byte GetRawContact ()		{ return xor.Xor (contact); }
	public virtual byte GetRawContactEff ()		{ return xor.Xor (contactEff); }
	public virtual byte GetRawContactHomeEff ()	{ return xor.Xor (contactHomeEff); }
	
	/// <summary>
	/// Adds the three layers as ints and casts the sum to byte, so a total over 255 wraps: base
	/// 200, effect 40 and home 30 at a home stage give 270, returned as 14. The Debug.Log runs on
	/// every call.
	/// </summary>
	public virtual byte GetHP ()
	{
		Debug.Log("======================================================================="
				+ "xor.Xor(hp)=" + xor.Xor(hp)
				+ ", xor.Xor(hpEff)=" + xor.Xor(hpEff)
				+ ", isHomeStage = " + isHomeStage
				+ ", xor.Xor(hpHomeEff) = " + xor.Xor(hpHomeEff));
		return (byte)(xor.Xor (hp) + xor.Xor (hpEff) + (isHomeStage ? xor.Xor (hpHomeEff) : 0));
	}
	
	public virtual byte GetPower ()
	{
		return (byte)(xor.Xor (power) + xor.Xor (powerEff) + (isHomeStage ? xor.Xor (powerHomeEff) : 0));
	}
	
	public virtual byte GetContact ()
	{
		return (byte)(xor.Xor (contact) + xor.Xor (contactEff) + (isHomeStage ? xor.Xor (contactHomeEff) : 0));
	}
	
	/// <summary>
	/// These sums stay int. With skPredictEff 5 and skPredictHomeEff 3 the result is 8 at a home
	/// stage and 5 elsewhere.
	/// </summary>
	public virtual int GetSkPredict()
	{
		return skPredictEff + (isHomeStage ? skPredictHomeEff : 0);
	}
	
	public virtual int GetSkPower()
	{
		return skPowerEff + (isHomeStage ? skPowerHomeEff : 0);
	}
	
	public virtual int GetSkContact()
	{
		return skContactEff + (isHomeStage ? skContactHomeEff : 0);
	}
	
	/// <summary>
	/// True only for a non-null, non-empty magicBalls. ReleaseMagic leaves magicBalls in place, so
	/// it does not change this result.
	/// </summary>
	public virtual bool IsValidMagicBall ()
	{
		return magicBalls != null && magicBalls.Length > 0;
	}
	
	/// <summary>
	/// Returns 0 when the index lies outside the stadium list, for example selectedStadium -1.
	/// Otherwise it casts the selected entry to InvenItemInfo and returns its itemCode.
	/// </summary>
	public virtual ushort GetHomeStageItemCode ()
	{
		if (selectedStadium < 0 || selectedStadium >= stadium.length)
			return 0;
		
		InvenItemInfo stadiumItem = (InvenItemInfo)stadium[ selectedStadium ];
		return stadiumItem.itemCode;
	}
	
	/// <summary>
	/// Returns with nothing changed unless there is a character object and a selected helmet. It
	/// then reads the glove, uniform, bat and shoes by their selected indices, so those must also
	/// point into their lists. Each item's mesh and texture names go to the matching CostumeMap
	/// method.
	/// </summary>
	public virtual void EquipAllBySelected ()
	{
		if (!obj) return;
		if (selectedHelmet < 0) return;
		
		InvenItemInfo helmetItem = (InvenItemInfo)helmet[ selectedHelmet ];
		InvenItemInfo gloveItem = (InvenItemInfo)glove[ selectedGlove ];
		InvenItemInfo uniformItem = (InvenItemInfo)uniform[ selectedUniform ];
		InvenItemInfo batItem = (InvenItemInfo)bat[ selectedBat ];
		InvenItemInfo shoesItem = (InvenItemInfo)shoes[ selectedShoes ];
		
		costume.ChangeHelmet (helmetItem.meshName, helmetItem.texName);
		costume.ChangeGlove (gloveItem.meshName, gloveItem.texName);
		costume.ChangeUniform (uniformItem.meshName, uniformItem.texName);
		costume.ChangeBat (batItem.meshName, batItem.texName);
		costume.ChangeShoes (shoesItem.meshName, shoesItem.texName);
	}

	/// <summary>
	/// Copies identity and template values. goodsInfo is assigned by reference, so source and
	/// target share one GoodsInfo afterwards.
	/// </summary>
	public virtual void CopyTemplateAttrTo (CharInfo ci)
	{
		ci.charName = charName;
		
		ci.desc = desc;
		ci.originCharIdx = originCharIdx;
		ci.sn = sn;
		
		ci.slotIdx = slotIdx;
		ci.pitchStyle = pitchStyle;
		ci.pitchReleaseTime = pitchReleaseTime;
		
		ci.magicLv1 = magicLv1;
		ci.magicLv2 = magicLv2;
		ci.goodsInfo = goodsInfo;
		
		ci.spPerPower = spPerPower;
		ci.spPerHealth = spPerHealth;
		ci.spPerContact = spPerContact;
	}
	
	/// <summary>
	/// Copies progress, stats and equipment. The xor-stored byte fields are copied as stored, so
	/// the target's Get methods read the same values without a decode and re-encode step.
	/// </summary>
	public virtual void CopyDynamicAttrTo (CharInfo ci)
	{
		ci.skillPts = skillPts;
		
		ci.exp = exp;
		ci.expMax = expMax;
		ci.lv = lv;
	
		ci.leftHitter = leftHitter;
		ci.leftPitcher = leftPitcher;
		
		ci.vsHP = vsHP;
		
		ci.hp = hp;
		ci.power = power;
		ci.contact = contact;
		
		ci.hpEff = hpEff;
		ci.powerEff = powerEff;
		ci.contactEff = contactEff;
		
		ci.skPowerEff = skPowerEff;
		ci.skContactEff = skContactEff;
		ci.skPredictEff = skPredictEff;
		
		ci.hpHomeEff = hpHomeEff;
		ci.powerHomeEff = powerHomeEff;
		ci.contactHomeEff = contactHomeEff;
		
		ci.skPowerHomeEff = skPowerHomeEff;
		ci.skContactHomeEff = skContactHomeEff;
		ci.skPredictHomeEff = skPredictHomeEff;

		// Clearing the target lists first makes the copy replace rather than append. The refilled
		// lists hold the same InvenItemInfo objects, not copies of them.
		ci.helmet.Clear( );
		ci.glove.Clear( );
		ci.uniform.Clear( );
		ci.bat.Clear( );
		ci.shoes.Clear( );
		ci.item.Clear( );
		ci.stadium.Clear( );
		ci.magic.Clear( );
		
		for (int i = 0; i < helmet.length; i++)		ci.helmet.Add( helmet[ i ] );
		for (int i = 0; i < glove.length; i++)		ci.glove.Add( glove[ i ] );
		for (int i = 0; i < uniform.length; i++)	ci.uniform.Add( uniform[ i ] );
		for (int i = 0; i < bat.length; i++)		ci.bat.Add( bat[ i ] );
		for (int i = 0; i < shoes.length; i++)		ci.shoes.Add( shoes[ i ] );
		for (int i = 0; i < item.length; i++)		ci.item.Add( item[ i ] );
		for (int i = 0; i < stadium.length; i++)	ci.stadium.Add( stadium[ i ] );
		for (int i = 0; i < magic.length; i++)		ci.magic.Add( magic[ i ] );
		
		ci.selectedHelmet = selectedHelmet;
		ci.selectedGlove = selectedGlove;
		ci.selectedUniform = selectedUniform;
		ci.selectedBat = selectedBat;
		ci.selectedShoes = selectedShoes;
		ci.selectedStadium = selectedStadium;
		
		// Each Pitching array is rebuilt from the Clone of every element. When the source array is
		// null, the target keeps whatever array it had.
		if (pitchings != null)
		{
			ci.pitchings = new Pitching[ pitchings.Length ];
			for (int i = 0; i < pitchings.Length; i++)
				ci.pitchings[ i ] = pitchings[ i ].Clone( );
		}
		
		if (magicBalls != null)
		{
			ci.magicBalls = new Pitching[ magicBalls.Length ];
			for (int i = 0; i < magicBalls.Length; i++)
				ci.magicBalls[ i ] = magicBalls[ i ].Clone( );
		}
	}
	
	/// <summary>
	/// obj, shadow and ab are shared by reference, so calling Release on either CharInfo destroys
	/// or unloads what the other still points to. The costume goes through CostumeMap.CopyTo into
	/// the target's own costume.
	/// </summary>
	public virtual void CopyObjTo (CharInfo ci)
	{
		ci.obj = obj;
		ci.shadow = shadow;
		ci.ab = ab;
		costume.CopyTo(ci.costume);
	}
	
	/// <summary>
	/// Starts from a fresh CharInfo whose constructor gives it its own GoodsInfo and CostumeMap,
	/// then runs the template, dynamic and object copies in that order. isHomeStage is not copied,
	/// so a clone starts with it false.
	/// </summary>
	public virtual CharInfo Clone ()
	{		
		CharInfo ciTo = new CharInfo ();
		
		CopyTemplateAttrTo (ciTo);
		CopyDynamicAttrTo (ciTo);
		CopyObjTo (ciTo);
		
		return ciTo;
	}
	
	/// <summary>
	/// Clears only the magic-ball items, as Release does; the magicBalls array stays so a new ball
	/// can be put in it.
	/// </summary>
	public virtual void ReleaseMagic ()
	{
		magic.Clear( );
	}
	
	/// <summary>
	/// Destroys the scene objects and hands the asset bundle to the assetbundle_manager on the
	/// GameInfo object. It then nulls references, clears every slot list and the costume, and sets
	/// all selections to -1. Stats, experience and goodsInfo are left unchanged.
	/// </summary>
	public virtual void Release ()
	{
		if (obj) Object.Destroy (obj);
		if (shadow) Object.Destroy (shadow);
		if (ab)
		{
			// @warning modify caller code, from main menu to stage
			assetbundle_manager am = (assetbundle_manager)GameObject.Find ("GameInfo").GetComponent (typeof (assetbundle_manager));
			am.UnloadAsset (ab);
		}
		
		charName = null;
		obj = null;
		shadow = null;
		ab = null;
		pitchings = null;
		magicBalls = null;
		
		helmet.Clear( );
		glove.Clear( );
		uniform.Clear( );
		bat.Clear( );
		shoes.Clear( );
		item.Clear( );
		stadium.Clear( );
		magic.Clear( );
		costume.Release( );
		
		selectedHelmet = -1;
		selectedGlove = -1;
		selectedUniform = -1;
		selectedBat = -1;
		selectedShoes = -1;
		selectedStadium = -1;
	}
}

/// <summary>
/// Counters of one game. The six private values go through xor.Xor, while the public counters are
/// plain fields.
/// </summary>
[System.Serializable]
public class GameState
{
	public int				topScore;
	
	public ushort			homeruns;
	public ushort			fouls;
	public ushort			hits;
	public int				HP;
	public int				maxHP;
	public ushort			maxCombo;
	public float			maxDist;
	public float			prevDist;
	public ushort			outsideCount;
	public ushort			calledCount;
	public ushort			calledContinued;
	public ushort			cyclingCount;
	public ushort			OOTPCount;
	public ushort			homerunLeft;
	public ushort			homerunCenter;
	public ushort			homerunRight;
	public uint				usedSkPow;
	public uint				usedSkCon;
	public uint				usedSkAuto;
	
	private int				score;
	private int				waitScore;
	private ushort			outs;
	private ushort			combo;
	private ushort			boomCount;
	private ushort			calledCombo;
	
	/// <summary>
	/// Sets nothing, so the private values hold plain 0 rather than xor.Xor of 0 until Reset runs.
	/// </summary>
	public GameState ()
	{
	}
	
	public virtual void SetScore (int n)	{ score = xor.Xor (n); }
	public virtual int GetScore ()			{ return xor.Xor (score); }
	
	public virtual void SetWaitScore (int n){ waitScore = xor.Xor (n); }
	public virtual int GetWaitScore ()		{ return xor.Xor (waitScore); }
	
	public virtual void SetOuts (ushort n)	{ outs = xor.Xor (n); }
	public virtual ushort GetOuts ()		{ return xor.Xor (outs); }
	
	public virtual void SetCombo (ushort n)	{ combo = xor.Xor (n); }
	public virtual ushort GetCombo ()		{ return xor.Xor (combo); }
	
	public virtual void SetCrash (ushort n)	{ boomCount = xor.Xor (n); }
	public virtual ushort GetCrash ()		{ return xor.Xor (boomCount); }
	
	public virtual void SetCalledCombo (ushort n)	{ calledCombo = xor.Xor (n); }
	public virtual ushort GetCalledCombo ()		{ return xor.Xor (calledCombo); }
	
	/// <summary>
	/// Zeros every public counter except topScore, which keeps its value, then stores xor.Xor of 0
	/// in each private value.
	/// </summary>
	public virtual void Reset ()
	{
		homeruns = 0;
		fouls = 0;
		hits = 0;
		HP = 0;
		maxHP = 0;
		maxCombo = 0;
		maxDist = 0;
		prevDist = 0;
		outsideCount = 0;
		calledCount = 0;
		calledContinued = 0;
		cyclingCount = 0;
		OOTPCount = 0;
		homerunLeft = 0;
		homerunCenter = 0;
		homerunRight = 0;
		usedSkPow = 0;
		usedSkCon = 0;
		usedSkAuto = 0;
		
		SetScore (0);
		SetWaitScore (0);
		SetOuts (0);
		SetCombo (0);
		SetCrash (0);
		SetCalledCombo (0);
	}
}

/// <summary>
/// Same six values and method names as GameState, but stored as given with no xor.Xor step.
/// </summary>
[System.Serializable]
public class VerifyGameState
{
	private int				score;
	private int				waitScore;
	private ushort			outs;
	private ushort			combo;
	private ushort			boomCount;
	private ushort			calledCombo;
	
	public VerifyGameState ()
	{
	}
	
	public virtual void SetScore (int n)	{ score = n; }
	public virtual int GetScore ()			{ return score; }
	
	public virtual void SetWaitScore (int n){ waitScore = n; }
	public virtual int GetWaitScore ()		{ return waitScore; }
	
	public virtual void SetOuts (ushort n)	{ outs = n; }
	public virtual ushort GetOuts ()		{ return outs; }
	
	public virtual void SetCombo (ushort n)	{ combo = n; }
	public virtual ushort GetCombo ()		{ return combo; }
	
	public virtual void SetCrash (ushort n)	{ boomCount = n; }
	public virtual ushort GetCrash ()		{ return boomCount; }
	
	public virtual void SetCalledCombo (ushort n)	{ calledCombo = n; }
	public virtual ushort GetCalledCombo ()		{ return calledCombo; }
	
	public virtual void Reset ()
	{
		SetScore (0);
		SetWaitScore (0);
		SetOuts (0);
		SetCombo (0);
		SetCrash (0);
		SetCalledCombo (0);
	}
}

/// <summary>
/// One row of a ranking list, holding plain values and no methods.
/// </summary>
[System.Serializable]
public class RankInfo
{
	public int				ranking;
	public int				nation;
	public int[ ]			honor;
	public string			homerun;
	
	public string			name;
	public int				win;
	public int				lose;
	public int				dp;
	public string			place;
	public int				charcode;
	public int				stadium;
}

[System.Serializable]
public class RankFameTime
{
	public string	startDate;
	public string	endDate;
}

/// <summary>
/// Holds rivals column by column, with each attribute in its own untyped list rather than one
/// object per rival.
/// </summary>
[System.Serializable]
public class RivalsInfo
{
	public UnityScript.Lang.Array sn = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array name = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array win = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array lose = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array friendState = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array friendVs = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array nation = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array homerun = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array honor = new UnityScript.Lang.Array();
}

/// <summary>
/// Career totals and bests. UserInfo creates one in its constructor, so a new user's record is
/// never null.
/// </summary>
[System.Serializable]
public class RecordInfo
{
	public int total;
	public int win;
	public int lose;
	public int winStreak;
	public int winSuperior;
	public int winInferior;
	public int loseinferior;
	public float average;
	public float specialaverage;
	public int hrTotalSum;
	public int hrTotalMax;
	public int hrNoticedSum;
	public int hrNoticedMax;
	public int hrCyclingSum;
	public int hrCyclingMax;
	public int hrCrashSum;
	public int hrCrashMax;
	public int hrComboMax;
	public int foulSum;
	public int bestDistance;
	public int bestScoreArcade;
	public int bestScoreMatchup;
	public int progressArcade;
	public int progressStoryEpisode;
	public int progressStoryChapter;
}
