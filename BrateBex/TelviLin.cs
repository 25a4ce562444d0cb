using UnityEngine;

/// <summary>
/// Bridge to the Android plugin class; every request method goes through cls_fb, so Init must run
/// first or calls throw on a null reference.
/// </summary>
public class TelviLin : System.IDisposable  {

	AndroidJavaObject cls_fb;
	string Game_ID = "YOUR_GAME_ID";

	public TelviLin(){

	}

	/// <summary>
	/// Debug builds return early and leave cls_fb null, so any later request or Dispose in a debug
	/// build fails.
	/// </summary>
	public void Init(){
		// 디버그 빌드 일 때는 실행 안되게 막기
		if( Debug.isDebugBuild == true )
		{
			return;
		}
		
		cls_fb = new AndroidJavaObject("circledom.client.service.CircleDomService");
		// Replies arrive by Unity messaging on the object named "TelviLin_Event" calling
		// onReceiveFuc, so that object's name and method must keep matching these strings.
		cls_fb.Call("init",Game_ID,"TelviLin_Event", "onReceiveFuc");

	}


	public void CircleDom_request_PROVISION_GET(string sSTPL_NO)
	{
		//약관 정보 조회
		cls_fb.Call ("CircleDom_request_PROVISION_GET",sSTPL_NO);
		
	}
	
	public void CircleDom_request_DUP_CHK(string meID,string pw)
	{
		//사용자 정보 체크
		cls_fb.Call ("CircleDom_request_DUP_CHK",meID,pw);
		
	}
	
	public void CircleDom_request_ME_REG(string meID,string passWord,string stipulationAgreement,string phoneBookAgreement,string locationAgreement,string gender,string age,string meImage,string sNickname)
	{
		// 회원정보 등록
		cls_fb.Call ("CircleDom_request_ME_REG",meID,passWord,stipulationAgreement,phoneBookAgreement,locationAgreement,gender,age,meImage,sNickname);
        
	}
	
	public void CircleDom_request_FORGET_PUT(string id,string meID_SEQ)
	{
		// 비밀번호 변경
		cls_fb.Call ("CircleDom_request_FORGET_PUT",id,meID_SEQ);
        
	}
	
	public void CircleDom_request_USER_LOGIN(string meID,string password,string latitude,string longitude)
	{
		// 로그인
		cls_fb.Call ("CircleDom_request_USER_LOGIN",meID,password,latitude,longitude);
        
	}
	
	public void CircleDom_request_ME_FRIEND_REQ(string friendID,string friendID_SEQ,string sMyID,string meID_SEQ,string sMyPWD)
	{
		// 친구등록 요청
		cls_fb.Call ("CircleDom_request_ME_FRIEND_REQ",friendID,friendID_SEQ,sMyID,meID_SEQ,sMyPWD);
        
	}
	
	public void CircleDom_request_ME_FRIEND_STAT_SET(string friendID,string friendID_SEQ,string friend_status,string sMyID,string meID_SEQ,string sMyPWD)
	{
		// 친구 등록 상태 변경(수락/차단)
		cls_fb.Call ("CircleDom_request_ME_FRIEND_STAT_SET",friendID,friendID_SEQ,friend_status,sMyID,meID_SEQ,sMyPWD);
        
	}
	
	public void CircleDom_request_FIND_FRIEND(string rowCnt,string page,string searchWord,string latitude,string longitude,string sME_ID,string meID_SEQ,string sPASSWD,string gameNo)
	{
		// 친구찾기
		cls_fb.Call ("CircleDom_request_FIND_FRIEND",rowCnt,page,searchWord,latitude,longitude,sME_ID,meID_SEQ,sPASSWD,gameNo);
        
	}
	
	public void CircleDom_request_WHOS_PLAYING_GET(string gameNo,string rowCnt,string page,string sMyID,string meID_SEQ,string sMyPWD)
	{
		// 플레이중인 친구 찾기
		cls_fb.Call ("CircleDom_request_WHOS_PLAYING_GET",gameNo,rowCnt,page,sMyID,meID_SEQ,sMyPWD);
        
	}
	
	public void CircleDom_request_PHONEBOOK_LIST_GET(string friendInfo,string sME_ID,string meID_SEQ,string sME_PHONE_NO,string gameNo)
	{
		// 서버 전화번호목록 조회
		cls_fb.Call("CircleDom_request_PHONEBOOK_LIST_GET",friendInfo,sME_ID,meID_SEQ,sME_PHONE_NO,gameNo);
        
	}
	
	public void CircleDom_request_WHOS_HAVING_GET(string gameNo,string rowCnt,string page)
	{
		// 해당 게임 가지고 있는 친구 찾기
		cls_fb.Call ("CircleDom_request_WHOS_HAVING_GET",gameNo,rowCnt,page);
        
	}
	
	public void CircleDom_request_DUP_CHK_NICKNAME(string nickname)
	{
		// 닉네임 중복 체크
		cls_fb.Call ("CircleDom_request_DUP_CHK_NICKNAME",nickname);
        
	}
	
	public void CircleDom_request_USER_LOGOUT(string meID)
	{
		// 로그아웃
		cls_fb.Call ("CircleDom_request_USER_LOGOUT",meID);
        
	}
	
	/// <summary>
	/// Passes Game_ID rather than a caller's value, unlike CircleDomLogIn which takes gameNo.
	/// </summary>
	public void CircleDomHome()
	{
		// 서클돔 홈 화면
		cls_fb.Call("CircleDomHome",Game_ID);
        
	}
	
	public void CircleDomLogIn(string gameNo)
	{
		// 로그인 화면
		cls_fb.Call ("CircleDomLogIn",gameNo);
        
	}
	
	public void CircleDomReadPhoneDB(string sME_ID,string meID_SEQ,string sME_PHONE_NO,string gameNo)
	{
		// 전화번호 목록 조회
		cls_fb.Call ("CircleDomReadPhoneDB",sME_ID,meID_SEQ,sME_PHONE_NO,gameNo);
        
	}
	
	/// <summary>
	/// The class and function names tell the plugin where to send the image result, such as
	/// TelviLin_Event and onImageReceiveFuc.
	/// </summary>
	public void CircleDomImageReq(string sImageURL,string sClassName,string sFunctionName)
	{
		// 유져 이미지 다운로드
		cls_fb.Call ("CircleDom_request_IMAGE_REQ",sImageURL,sClassName,sFunctionName);
        
	}

	/// <summary>
	/// Throws if Init was skipped, since cls_fb is then null.
	/// </summary>
	public void Dispose(){
		cls_fb.Dispose();
	}
}
