using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the story dialogs. The owner starts LoadRes as a coroutine, shows the dialog with
/// ShowDlgResult, waits while IsShow is true and calls DrawGUI from its OnGUI.
/// </summary>
[Serializable]
public class _dlg_base : MonoBehaviour
{
	public virtual IEnumerator LoadRes()
	{
		yield break;
	}

	public virtual void UnloadResources()
	{
	}

	public virtual void ShowDlgResult(int winLv, string reward)
	{
	}

	public virtual void HideDlgResult()
	{
	}

	public virtual bool IsShow()
	{
		return false;
	}

	public virtual void Update()
	{
	}

	public virtual void DrawGUI()
	{
	}

	public virtual void Main()
	{
	}
}
