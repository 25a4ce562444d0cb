/*
 * Coroutines that send login, account setup, channel, logout, point, skill and item-shop requests
 * through netCore. Each method sends one request, then yields on WaitRecv, and only after that
 * wait reads the shared fields errCode, param or uparam as the reply's outcome. Reading those
 * fields before the wait ends would give an earlier request's values. Errors go either to
 * SendErrInfo or to a ShowDlgNotify message on gi.thisObj.
 */
using System;
using System.Collections;
using BrateBex;
using BrateBex.Game.Drariria;
using CommGame = BrateBex.Game.Drariria.CommGame2Drariria;
using Boo.Lang.Runtime;
using UnityScript;
using UnityScript.Lang;
public partial class NetAdaptor : UnityEngine.MonoBehaviour
{
	public virtual System.Collections.IEnumerator CheckUserAndLogin()
	{
		netCore.CheckUserID((byte)gi.curUser.idType, gi.curUser.email);
		yield return base.StartCoroutine(WaitRecv());
		if (errCode != 0)
		{
			SendErrInfo("CheckUserID", (uint)errCode);
			yield break;
		}
		int result = param;
		// A zero reply to CheckUserID leads to registration and character setup; any other value
		// goes straight to Login.
		if (0 == result)
		{
			string password = gi.PasswordStr(gi.curUser.email);
			// The nation index is sent shifted by one, so local nation 0 is sent as 1.
			netCore.RegisterUser((byte)gi.curUser.idType, (ushort)(gi.curUser.nation + 1), gi.curUser.email, password, gi.curUser.name);
			yield return base.StartCoroutine(WaitRecv("유저 정보 기록 중"));
			if (errCode != 0)
			{
				SendErrInfo("RegisterUser", (uint)errCode);
			}
			else
			{
				// After registering, it logs in, adds four slots and creates six characters. Each
				// request waits for its reply before the next one is sent, and none of these steps
				// checks errCode.
				yield return base.StartCoroutine(Login(gi.curUser.idType, gi.curUser.email, gi.curUser.passwd));
				netCore.AddCharacterSlot();
				yield return base.StartCoroutine(WaitRecv("AddCharacterSlot 1"));
				netCore.AddCharacterSlot();
				yield return base.StartCoroutine(WaitRecv("AddCharacterSlot 2"));
				netCore.AddCharacterSlot();
				yield return base.StartCoroutine(WaitRecv("AddCharacterSlot 3"));
				netCore.AddCharacterSlot();
				yield return base.StartCoroutine(WaitRecv("AddCharacterSlot 4"));
				netCore.CreateCharacter(7, 1);
				yield return base.StartCoroutine(WaitRecv("CreateCharacter(1, 1)"));
				netCore.CreateCharacter(5, 3);
				yield return base.StartCoroutine(WaitRecv("CreateCharacter(3, 3)"));
				netCore.CreateCharacter(4, 4);
				yield return base.StartCoroutine(WaitRecv("CreateCharacter(4, 4)"));
				netCore.CreateCharacter(3, 5);
				yield return base.StartCoroutine(WaitRecv("CreateCharacter(5, 5)"));
				netCore.CreateCharacter(2, 6);
				yield return base.StartCoroutine(WaitRecv("CreateCharacter(6, 6)"));
				netCore.CreateCharacter(1, 7);
				yield return base.StartCoroutine(WaitRecv("CreateCharacter(7, 7)"));
			}
		}
		else
		{
			yield return base.StartCoroutine(Login(gi.curUser.idType, gi.curUser.email, gi.curUser.passwd));
		}
	}

	public virtual System.Collections.IEnumerator EnterChannel()
	{
		netCore.EnterChannel(CommGame.CHANNEL_TYPE.FREE);
		yield return base.StartCoroutine(WaitRecv("채널에 접속 중"));
		if (errCode != 0)
		{
			SendErrInfo("EnterChannel", (uint)errCode);
			yield break;
		}
		// QuickMatch is sent only when EnterChannel succeeded; a QuickMatch failure is reported,
		// with nothing retried.
		netCore.QuickMatch();
		yield return base.StartCoroutine(WaitRecv("퀵매치 요청 중"));
		if (errCode != 0)
		{
			SendErrInfo("QuickMatch", (uint)errCode);
		}
		yield break;
	}

	public virtual System.Collections.IEnumerator ReadNotice()
	{
		netCore.server.ReadNotice();
		yield return base.StartCoroutine(WaitRecv());
	}

	public virtual System.Collections.IEnumerator SendLogout()
	{
		netCore.Logout();
		yield return base.StartCoroutine(WaitRecv(gi.GetText(gi.TXT_WAIT_LOGOUT)));
		yield break;
	}

	public virtual System.Collections.IEnumerator ObtainUserPoint(uint gp)
	{
		netCore.ObtainUserPoint(gp);
		yield return base.StartCoroutine(WaitRecv());
		if (errCode != 0)
		{
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)errCode));
		}
		else
		{
			// CopyCurUserInfo runs only when the server accepted the points.
			CopyCurUserInfo();
		}
		yield break;
	}

	public virtual System.Collections.IEnumerator ChangeCharStatus(byte slot, int dHp, int dPow, int dCon)
	{
		// Local slots count from zero while the request counts from one, so slot 0 is sent as 1.
		// Each delta is cast to byte, so only values from 0 to 255 pass unchanged.
		netCore.ChangeSkillValue((byte)(slot + 1), (byte)dHp, (byte)dPow, (byte)dCon);
		yield return base.StartCoroutine(WaitRecv());
		if (errCode != 0)
		{
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)errCode));
			yield break;
		}
		yield break;
	}

	public virtual System.Collections.IEnumerator ObtainXp(int n)
	{
		// ObtainXp, ObtainSp and ObtainReputation differ only in the skill type they send for the
		// selected slot. None of them reads errCode after the wait.
		netCore.UseSkill((byte)(gi.selectedSlot + 1), CommGame.SKILL_TYPE.POWER_UP, (uint)n);
		yield return base.StartCoroutine(WaitRecv());
		yield break;
	}

	public virtual System.Collections.IEnumerator ObtainSp(int n)
	{
		netCore.UseSkill((byte)(gi.selectedSlot + 1), CommGame.SKILL_TYPE.CONTACT_UP, (uint)n);
		yield return base.StartCoroutine(WaitRecv());
		yield break;
	}

	public virtual System.Collections.IEnumerator ObtainReputation(int n)
	{
		netCore.UseSkill((byte)(gi.selectedSlot + 1), CommGame.SKILL_TYPE.PREDICT, (uint)n);
		yield return base.StartCoroutine(WaitRecv());
		yield break;
	}

	public virtual System.Collections.IEnumerator LoadItemHash()
	{
		netCore.GetItemListHashFromServer();
		yield return base.StartCoroutine(WaitRecv());
		if (errCode != 0)
		{
			// On failure it unloads resources, loads the "main" scene and shows the error. It then
			// yields one frame at a time until gi.isInputAvail is true.
			SendToMain("UnloadResources");
			UnityEngine.Application.LoadLevel("main");
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)errCode));
			while (!gi.isInputAvail)
			{
				yield return null;
			}
		}
		else
		{
			// uparam holds the server's item-list hash. The full list is downloaded and saved to
			// file only when this hash does not match the local data.
			uint serverHash = (uint)uparam;
			if (!netCore.IsItemShopDataSynchronized(serverHash))
			{
				gi.SendMessage("AddConsoleMsg", "netCore.IsItemShopDataSynchronized( serverHash ) == false");
				netCore.GetItemListFromServer();
				yield return base.StartCoroutine(WaitRecv(gi.GetText(gi.TXT_LOADING_ITEM_INFO)));
				if (errCode != 0)
				{
					SendToMain("UnloadResources");
					UnityEngine.Application.LoadLevel("main");
					gi.thisObj.SendMessage("ShowDlgNotify", "[" + errCode + "]\n" + gi.GetText(gi.TXT_NOT_FOUND_ITEM_INFO));
					while (!gi.isInputAvail)
					{
						yield return null;
					}
					yield break;
				}
				else
				{
					SaveItemShopToFile();
				}
			}
			if (UnityEngine.Debug.isDebugBuild)
			{
				gi.SendMessage("AddConsoleMsg", "Loaded item list : " + netCore.server.Shop.Items.Count);
			}
			// Character templates and item info are set up on both paths: when the local list
			// already matched and after a successful download.
			SetupCharTemplate();
			SetupItemInfo(netCore.server.Me, gi.slots);
			// The selected slot's dynamic attributes are copied into gi.curChar only if slots
			// exist and both the slot and gi.curChar pass IsValidSlot.
			if (gi.slots != null && gi.IsValidSlot(gi.slots[gi.selectedSlot]) && gi.IsValidSlot(gi.curChar))
			{
				gi.slots[gi.selectedSlot].CopyDynamicAttrTo(gi.curChar);
			}
		}
		yield break;
	}

}
