using UnityEngine;
using System.Collections;

[System.Serializable]
public class web_adapter : MonoBehaviour
{
	// 디버깅 변수
	public bool isLoggedIn;
	public bool isWebRecved;

	// 컴포넌트 변수
	private game_info gi;

	// 초기화
	public void Start()
	{
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
	}


	public IEnumerator GetWebAccountInfo()
	{
		// 초기화
		isLoggedIn = false; // 로그인 요청. GameInfo 전역변수예서 설정함.
		isWebRecved = false; // 로그인 완료. 맨 마지막에서 설정함.

		// 로딩 창 시작
		gi.dlgLoading.ShowLoadingIcon();

		// 로그인 수신 콜백 대기
		while (!isWebRecved)
		{
			// The fake account string is applied each frame until the receive flag is set, so the
			// wait loop ends after one pass.
			OnWebAccountInfo("webversiontest230596098|tester@mail.example");
			yield return null;
		}
	}

	public void OnWebAccountInfo(string str)
	{
		isWebRecved = true;

		// 로딩 창 종료
		gi.dlgLoading.HideDlgLoading();

		var array = gi.StringParser(str, "|");
		// With fewer than two fields the loading icon is already hidden but the user data stays
		// unchanged and isLoggedIn stays false.
		if (array.length < 2)
			return;

		// 전역변수에 정보 저장
		gi.curUser.email = (string)array[0];
		gi.curUser.passwd = "111111";
		gi.curUser.idType = game_info.ID_TYPE_FACEBOOK;
		gi.curUser.facebookEmail = (string)array[1];

		isLoggedIn = true;
	}
}
