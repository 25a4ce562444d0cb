/*
 * Turns text replies from the Android plugin into calls on other components of this GameObject.
 * Awake names the object so the plugin can reach it and makes the shared TelviLin once. A caller
 * sets the state with SetCircleState before each request, and onReceiveFuc uses that state to
 * choose how to parse key=value lines. Terms replies build up in a list that ProvisionClear
 * empties. Image replies name a file whose lines are only logged.
 */
using UnityEngine;
using System.Collections;


public class TelviLin_Event : MonoBehaviour {

	public delegate void TelviLinResultEventHandler(string result);


    /// <summary>
    /// Starts at 0, which matches no branch, so replies that come before SetCircleState pass the
    /// OID check and then do nothing.
    /// </summary>
    int CIRCLE_STATE;
    int CIRCLE_STATE_LOGIN = 1;
    int CIRCLE_STATE_REGISTER = 2;
    int CIRCLE_STATE_PROVISION = 3;
    int CIRCLE_STATE_PW = 4;

    int provisionCount;
    ArrayList Provision_list = new ArrayList();
    
    GameObject netObj;
    /// <summary>
    /// Static, so every instance shares one; Awake's null check makes sure only the first instance
    /// creates it.
    /// </summary>
    public static TelviLin circle; // 서비스 요청 창구 (한 번만 생성)

	void Awake(){
		// The plugin sends replies to the object named "TelviLin_Event", so with any other name no
		// reply would arrive.
		gameObject.name = "TelviLin_Event";
		if (circle == null) { circle = new TelviLin(); circle.Init(); }
	}


    void Start()
	{

        netObj = GameObject.Find("Network");
	}


    public void SetCircleState(int idx)
    {

        Debug.Log(" SetCircleState  = " + idx);

        CIRCLE_STATE = idx;
    }
	
    public void ProvisionListIndex(int idx)
    {

        provisionCount = idx;
    }
	
    public void ProvisionClear()
    {

        Provision_list.Clear();
    }


    public void onReceiveFuc(string empty) {

        Debug.Log("onReceiveFuc=[" + empty + "]");
        // Replies without "OID=" are dropped before any state handling.
        if (empty.IndexOf("OID=") < 0)
        {
            return;
        }

        // Turning CRLF into LF lets the searches for "\nRET" and "\nFAN" below match whichever
        // line ending the reply uses.
        empty = empty.Replace("\r\n", "\n");


        // Holds all text after "OID=" up to the end, so it equals "SERVER_ERROR_MSG" only when
        // that is the last text, as in "OID=SERVER_ERROR_MSG".
        string check_OD = empty.Substring(empty.IndexOf("OID=") + 4	   );




        if(CIRCLE_STATE == CIRCLE_STATE_LOGIN)
        {
            if ( check_OD != "SERVER_ERROR_MSG")
            {
                // 앱에 대한 데이타에서 로그인후 회원이 어떤 인지 판단..
                // Retcode = 0   	회원 
                // Retcode = 100     비회원
                // Retcode = 600   CDID와 패스워드를 잘못 입력
                // Retcode = 700   CDID와 패스워드가 입력되지 않음.
                string strAppResult = empty.Substring(empty.IndexOf("RETCODE=") + 8);
                // The code ends at the next "\nRET", so "RETCODE=100\nRETMSG=x" gives "100"; with
                // no such line after it, Remove throws ArgumentOutOfRangeException.
                strAppResult = strAppResult.Remove(strAppResult.IndexOf("\nRET"));

                if (strAppResult == "0")
                {
                    // The nickname runs up to the next "\nFAN" line and is sent only for code "0".
                    string strNickname = empty.Substring(empty.IndexOf("NICKNAME=") + 9);
                    strNickname = strNickname.Remove(strNickname.IndexOf("\nFAN"));

                    // 닉네임 저장
                    SendMessage("SetCircleDomNickName", strNickname);
                }
                // SendMessage calls the named method on components of this same GameObject, so the
                // receiver must be attached here.
                SendMessage("SetCircleDomRetCode", strAppResult);
            }
            else
            {
                string strAppResult = "-1";
                // 에러 발생으로 인한 Android 종료
                SendMessage("SetCircleDomRetCode", strAppResult);
            }
        }
        else if (CIRCLE_STATE == CIRCLE_STATE_REGISTER)
        {
            if (check_OD != "SERVER_ERROR_MSG")
            {
                string strAppResult = empty.Substring(empty.IndexOf("RETCODE=") + 8);
                strAppResult = strAppResult.Remove(strAppResult.IndexOf("\nRET"));

                SendMessage("SetCircleDomRetCode", strAppResult);
            }
            else
            {
                string strAppResult = "-1";
                // 에러 발생으로 인한 Android 종료
                SendMessage("SetCircleDomRetCode", strAppResult);
            }

        }
        else if (CIRCLE_STATE == CIRCLE_STATE_PW)
        {
            if (check_OD != "SERVER_ERROR_MSG")
            {
                string strAppResult = empty.Substring(empty.IndexOf("RETCODE=") + 8);
                strAppResult = strAppResult.Remove(strAppResult.IndexOf("\nRET"));

                SendMessage("SetCircleDomRetCode", strAppResult);
            }
            else
            {
                string strAppResult = "-1";
                // 에러 발생으로 인한 Android 종료
                SendMessage("SetCircleDomRetCode", strAppResult);
            }

        }
        else if (CIRCLE_STATE == CIRCLE_STATE_PROVISION)
        {
            if (check_OD != "SERVER_ERROR_MSG")
            {
                // Terms replies without "STPL_CONTENT=" are dropped and nothing is sent.
                if (empty.IndexOf("STPL_CONTENT=") < 0)
                {
                    return;
                }

                string strAppResult = empty.Substring(empty.IndexOf("STPL_CONTENT=") + 13);
                strAppResult = strAppResult.Remove(strAppResult.IndexOf("STPL_NO"));

                // Text over 7000 characters is cut only on devices with under 512 MB of memory or
                // a single processor; 9000 characters on a two-core 1024 MB device stay whole.
                if (strAppResult.Length > 7000 )
                {
                 
                    if (SystemInfo.systemMemorySize < 512
                        || SystemInfo.processorCount < 2)
                    {
                        strAppResult = strAppResult.Substring(0, 7000);
                    }
                }

                // The list keeps growing across replies until ProvisionClear, and the whole list,
                // not just the new entry, is sent.
                Provision_list.Add(strAppResult);

                SendMessage("SetCircleDomProvision", Provision_list);
            }
            else
            {
                string strAppResult = "-1";
                // 에러 발생으로 인한 Android 종료
                SendMessage("SetCircleDomRetCode", strAppResult);
            }
        }


    }

    /// <summary>
    /// 이미지 처리를 위한 GateKeeper 역학.
    /// </summary>
    public void onImageReceiveFuc(string empty)
    {
        Debug.Log("onImageReceiveFuc : " + empty);

        string path = empty;
        // The reply is read as a file path and decoded as UTF-8; each line is only logged, and
        // nothing is forwarded.
        System.IO.StreamReader sr = new System.IO.StreamReader(path, System.Text.Encoding.UTF8);

        string strFileLine = string.Empty;

        Debug.Log("strFileLine : " + strFileLine);

        while ((strFileLine = sr.ReadLine()) != null)
        {
            Debug.Log("read : " + strFileLine);
        }

        sr.Close();
    }

}
