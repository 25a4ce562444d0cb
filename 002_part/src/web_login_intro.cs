/*
 * Plays a timed title-image intro over white and gray flashes, then shows a 3D stage, then runs
 * the web login and registration flow. LoadRes gathers components, textures and layout rects and
 * hands off to LoadStage, which loads the stage hidden, starts the music and sends OnIntroStart to
 * reset the clock. UpdateSub turns elapsed time into flags, a size factor and a position that
 * DrawGUI reads when drawing. At 2.35 seconds UpdateSub sends CheckLoginProcess, whose coroutines
 * wait on gi.isInputAvail after each dialog and end by loading the "main" or "creative" level.
 * Most state is shared through gi (game_info).
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class web_login_intro : MonoBehaviour {
	private string	debugMsg = string.Empty;
	
	private bool	isWaiting;

	/// <summary>
	/// Filled in LoadRes by looking up GameObjects by name; gi comes from Start, which must have
	/// run before LoadRes because LoadRes reads gi.GetScale and gi.width.
	/// </summary>
	private NetAdaptor	net;
	private game_info	gi;
	private play_sound	sfx;
	private play_bgm	bgm;
	private web_login_controller con;
	private web_adapter web;
	
	/// <summary>
	/// Added as a component in Start; DrawGUI draws it on every call, so it must exist before
	/// drawing starts.
	/// </summary>
	private dialog_country scDlgCountry;

	/// <summary>
	/// Index 0 is the white full-screen texture and index 1 the gray one, both loaded from
	/// Resources in LoadRes.
	/// </summary>
	private Texture2D[]	btBG;
	private Texture2D	btIntro;
	private Texture2D   gradeAll;
	
	/// <summary>
	/// rcIntro keeps the title texture's scaled size as a base that is never changed after LoadRes;
	/// rcMove holds that base times imgResize plus the current anchor, and is what gets drawn.
	/// </summary>
	private Rect		rcBG;
	private Rect		rcIntro;
	private Rect		rcMove;
	private Rect		rcGrade;
	
	/// <summary>
	/// isShow is set by OnIntroStart; UpdateSub does nothing until then, and does nothing while
	/// isKeyBlock is set.
	/// </summary>
	private	bool		isShow;
	private	bool		isKeyBlock;
	private bool		isShowStage;
	
	private GUIStyle 	nameSt;
	
	private float		scale;
	
	public static int	TYPE_CIRCLEDOM			= 1;
	public static int	TYPE_FACEBOOK			= 2;
	public static int	TYPE_GOOGLE				= 3;
	
	/// <summary>
	/// startTime is the zero point of the UpdateSub timeline; effectStartTime starts the BackGround
	/// fade, and whiteStartTime starts the white flash fade in DrawGUI.
	/// </summary>
	private float	startTime;
	private float	effectStartTime;
	private float	whiteStartTime;
	
	/// <summary>
	/// isBack selects the title-image branch of DrawGUI; when false, BackGround draws plain white.
	/// isBackGray then picks gray over the white flash.
	/// </summary>
	private bool isBack = false;
	private bool isBackGray = false;
	private bool isClear = false;
	/// <summary>
	/// One-shot latch so phase 9 records whiteStartTime only on its first frame.
	/// </summary>
	private bool isClearEff = false;
	private bool isLogin = false;
	/// <summary>
	/// Set by ReSize as size/1000, e.g. 2588 gives 2.588.
	/// </summary>
	private float imgResize; // 카드 이미지 크기값
	private bool isMove; // 카드 움직임 상태
	/// <summary>
	/// Fraction the image has shrunk while isMove is set: it rises from 0 to about 0.81 during
	/// phase 8, then is held at 0.73.
	/// </summary>
	private float MoveTime;

	/// <summary>
	/// Latches for phase 10: CheckLoginProcess is sent once, and effectStartTime is recorded once
	/// at 2.6 seconds.
	/// </summary>
	private bool isCheckLogin = false;
	private bool isEffect = false;
	
	/// <summary>
	/// Set on the first ShowStage call; it makes later calls no-ops and enables the grade image in
	/// DrawGUI.
	/// </summary>
	private bool isShowGrade = false;

	public float alpha;

	void Start() {
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));

		// The country dialog is added at runtime rather than looked up.
		scDlgCountry = (dialog_country)gameObject.AddComponent(typeof(dialog_country));
	}

	/// <summary>
	/// Runs the whole login chain to completion, then releases the stage through HideStage.
	/// </summary>
	IEnumerator CheckLoginProcess()
	{
		Debug.Log("CheckLoginProcess");
		
		yield return StartCoroutine(AutoLogin());
		
		SendMessage("HideStage");
	}

	public void LoadRes(AssetBundle ab) {
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		bgm = (play_bgm)GameObject.Find("BGM").GetComponent(typeof(play_bgm));
		net = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
		web = (web_adapter)GameObject.Find("Network").GetComponent(typeof(web_adapter));
		font_list b = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
		con = (web_login_controller)GetComponent(typeof(web_login_controller));
		
		scale = gi.GetScale();
		
		nameSt = new GUIStyle();
		nameSt.wordWrap = true;
		nameSt.alignment = TextAnchor.MiddleCenter;
		nameSt.normal.textColor = new Color(1.0f, 1.0f, 1.0f);
		// Screens at least 690 tall use the larger font.
		nameSt.font = gi.height >= 690 ? b.font16 : b.font12;	// font fix
		
		// Must load before the rects below, which take their sizes from it.
		btIntro 		= (Texture2D)ab.Load("Homerun_superstar", typeof(Texture2D));
		
		gradeAll 	= (Texture2D)ab.Load("grade_all", typeof(Texture2D));
		btBG = new Texture2D[2];
		btBG[0] = (Texture2D)Resources.Load("gui/white", typeof(Texture2D));
		btBG[1] = (Texture2D)Resources.Load("gui/gray", typeof(Texture2D));
		rcBG		= new Rect(0, 0, gi.width, gi.height);
		
		rcIntro 	= new Rect(0, 0, btIntro.width*scale, btIntro.height*scale);
		rcMove 	= new Rect(0, 0, btIntro.width*scale, btIntro.height*scale);
		// Placed at the top right with a margin of 10% of the image size: with scale 1, a 100x100
		// image and width 1280, x = 1280 - 110 = 1170 and y = 10.
		rcGrade	= new Rect(gi.width - gradeAll.width*scale*1.1f, gradeAll.height*scale*0.1f, 
						gradeAll.width*scale, gradeAll.height*scale);
		
		// Clearing these lets the white flash in phase 9 trigger again on a fresh load.
		isClear = false;
		isClearEff = false;
		
		// Continues to LoadStage, which loads the stage and then starts the intro.
		SendMessage("LoadStage");
	}
	
	/// <summary>
	/// Loads "stage_a" through gi and deactivates it at once, so it stays hidden until ShowStage
	/// reactivates it.
	/// </summary>
	public IEnumerator LoadStage() {
		obj_list ol = (obj_list)GameObject.Find("GameInfo").GetComponent(typeof(obj_list));
		string stageName = "stage_a";
		yield return gi.StartCoroutine_Auto(gi.LoadStage(stageName));
		gi.curStage.SetActiveRecursively(false);

		bgm.PlayBGM("openning");
		SendMessage("OnIntroStart");

	}
	
	/// <summary>
	/// Phase 10 sends this on every update, so the isShowGrade guard makes every call after the
	/// first return immediately.
	/// </summary>
	public void ShowStage() {
		if(isShowGrade) return;
		isShowGrade = true;

		int cross = 1000;

		// Moves this object to y = 1000 before the stage is activated.
		Vector3 newPos = transform.position;
		newPos.y = cross;
		transform.position = newPos;
		gi.curStage.SetActiveRecursively(true);
		
		RenderSettings.skybox = gi.curStageSky;

		// Passes -1 to the stage's Crowdedness handler.
		gi.curStage.SendMessage("Crowdedness", -1);
	}
	
	/// <summary>
	/// Clears the skybox that ShowStage set, deactivates the stage, then has gi release it.
	/// </summary>
	public void HideStage() {
		RenderSettings.skybox = null;
		gi.curStage.SetActiveRecursively(false);
		gi.ReleaseStage();
	}
	
	public void OnIntroStart()
	{
		isMove = false;
		isLogin = false;
		// Restarts the UpdateSub timeline at t = 0.
		startTime = Time.time;
		isShow = true;
	}
	
	/// <summary>
	/// If the account fetch succeeds but the email or password is empty, nothing further runs and
	/// CheckLoginProcess goes straight on to HideStage.
	/// </summary>
	IEnumerator AutoLogin()
	{
		// Auto login
		yield return web.StartCoroutine( web.GetWebAccountInfo() );
		
		if (web.isLoggedIn)		// 성공!
		{
			// Login
			if (gi.curUser.email != string.Empty && gi.curUser.passwd != string.Empty)
			{
				yield return StartCoroutine(GoRegister());
			}
		}
		else
		{
			gi.dlgNotify.ShowDlgNotify("로그인 정보를 가져올 수 없습니다. 웹페이지를 새로고침 하거나 웹브라우저를 다시 실행해 보세요.");
		}
	}
	
	/// <summary>
	/// CheckUserID leaves its result in net.param; nonzero means the account already exists, so the
	/// flow skips registration and logs in.
	/// </summary>
	IEnumerator GoRegister()
	{
		
		yield return net.StartCoroutine(net.CheckUserID((byte)gi.curUser.idType, gi.curUser.email));
		int isExistID = net.param;
		
		// A server error shows its text and ends the flow without registering.
		if (net.errCode != 0)
		{
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));
			yield break;
		}
		
		if (isExistID != 0)	// 이미 존재하는 아이디라면, 로그인을 시도한다.
		{
			yield return StartCoroutine(GoLogin());
			yield break;
		}
		
		// 규칙에 동의하지 않으면 계속 진행할 수 없음.
		while (true)
		{
			gi.dlgAgree.ShowDlgAgree(gi.GetText(gi.TXT_TERMS_TITLE), gi.IsLangKr() ? "개인정보 수집 및 이용안내\n\n\n원활한 게임 이용을 위해서 개인정보 수집 및 이용안내에 동의해 주세요.\n\n1.\t수집회사 및 연락처\n- 회사명 : 플레이빈㈜\n- 연락처 : 070-0000-0000\n* 상담시간 : 월요일~금요일(09:00~18:00), 토/일/공휴일 휴무\n* 점심시간(12:00~13:00)은 전화상담 불가\n\n2.\t수집하는 개인정보 항목 및 수집방법 \n회사는 원활한 고객상담, 각종 서비스 제공, 데이터 통계들을 위해 아래와 같은 개인정보를 수집하고 있습니다.\n가.\t수집항목\nE-mail 정보, 게임ID 정보, 게임 이용기록, 접속 로그, 결제기록, 게임버전, 통신사정보 수집\n나.\t개인정보 수집방법\n회사는 게임 설치 후 로그인 시 개인 정보를 수집합니다.\n\n3.\t개인정보의 수집 및 이용목적\n회사는 수집한 개인정보를 다음의 목적을 위해 고지한 범위 내에서 사용 및 활용하며, 원칙적으로 이용자의 사전 동의 없이는 동 범위를 초과하여 이용하거나 이용자의 개인정보를 외부에 공개하지 않습니다. (단, 이용자가 사전에 개인정보 공개에 대하여 동의한 경우와 법령의 규정에 의거하거나, 수사목적으로 법령에 정해진 절차와 방법에 따라 수사기관의 요구가 있는 경우에는 외부에 공개합니다.)\n가.\t서비스 제공에 관한 계약 이행 및 서비스 제공에 따른 요금정산 컨텐츠 제공, 특정 맞춤 서비스 제공, 정식구매인증, 구매 및 요금결제\n나.\t고객관리\n고객 서비스 이용에 따른 본인확인, 개인식별, 불량 고객의 부정 이용방지와 비인가 사용방지, 인증 의사 확인, 분쟁 조정을 위한 기록보존, 분만처리 등 민원처리, 고지사항 전달다.\t신규서비스 개발 및 마케팅 광고의 활용 신규 서비스 개발, 통계학적 특성에 따른 서비스 제공 및 광고 게재, 서비스의 유효성 확인, 이벤트 및 광고성 정보 제공 및 참여기회 제공, 접속빈도 파악, 고객의 서비스이용에 대한 통계\n\n4.\t개인정보의 보유 및 이용기간\n원칙적으로, 개인정보 수집 및 이용 목적이 달성된 후에는 해당 정보를 지체 없이 파기합니다. 단, 관계법령의 규정에 의하여 보존할 필요가 있는 경우 회사는 아래와 같이 관계법령에서 정한 일정한 기간 동안 개인정보를 보관합니다. \n가.\t보존 항목\n회사는 2. 수집하는 개인정보 항목 및 수집방법 중 가. 수집항목의 내용 모두를 보존합니다.\n나.\t관계법령에 의한 정보보유 사유\n상법, 전자상거래 등에서의 소비자보호에 관한 법률 등 관계법령의 규정에 의하여 보존할 필요가 있는 경우 회사는 관계법령에서 정한 일정한 기간 동안 고객 정보를 보관합니다. 이 경우 회사는 보관하는 정보를 그 보관의 목적으로만 이용하며 보존기간은 아래와 같습니다.\n계약 또는 청약철회 등에 관한 기록\n보존 이유 : 전자상거래 등에서의 소비자 보호에 관한 법률\n보존 기간 : 5년\n대금결제 및 재화 등의 공급에 관한 기록\n보존 이유 : 전자상거래 등에서의 소비자보호에 관한 법률\n보존 기간 : 5년\n소비자의 불만 또는 분쟁처리에 관한 기록\n보존 이유 : 전자상거래 등에서의 소비자보호에 관한 법률\n보존 기간 : 3년\n방문에 관한 기록\n보존 이유 : 통신비밀보호법\n보존 기간 : 3개월." : (gi.IsLangJp()? "個人情報の収集及びご利用案内\\n\n\nゲームを円滑にご利用して頂くために、個人情報の収集及びご利用案内に同意して下さい。\n\n1．収集会社及び連絡先\n-社名：(株)プレイビーン\n-連絡先：070-0000-0000\n＊お問い合わせ時間：月曜～金曜（09：00～18：00），土曜・日曜・祝日は休業\n＊昼休憩（12：00～13：00）は電話によるお問い合わせができません。\n\n2．収集する個人情報の項目及び収集方法\n　当社は顧客との円滑な相談、各種サービスの提供、データ統計のために下記の通り個人情報を収集しています。\n一．収集項目：Ｅメールアドレス、個人ＩＤ、ゲーム利用記録、接続ログ、決済記録、ゲームバージョン、通信会社情報\n二．個人情報の収集方法\n当社はゲームダウンロード後、ログイン時にゲーム情報を収集します。\n\n3．個人情報の収集及び利用目的当社は収集した個人情報を次のような目的のために、告知した範囲内で使用及び活用するものとし、原則的にユーザーによる事前の同意なくして同範囲を超過して利用したり、ユーザーの個人情報を外部に公開することはありません。（但し、ユーザーが事前に個人情報の公開に同意した場合、法律の規定に基づき、或いは捜査目的で法律に定められた手続きと方法に従って、捜査機関の要請があった場合は、外部に公開いたします。）\n一．サービス提供に関する契約履行及びサービス提供に伴う料金精算コンテンツの提供、特定サービスの提供、正式購入の認証、購入及び料金決済\n二．顧客管理：顧客サービスの利用に伴う本人確認、個人識別、不良顧客の不正利用防止と非認可利用防止、認証意志の確認、紛争調停のための記録保存、クレーム処理などの苦情処理、告知事項の伝達\n三．新規サービスの開発及びマーケティング広告の活用、新規サービスの開発、統計学的特性によるサービスの提供及び広告の掲載、サービスの有効性確認、イベント及び広告情報の提供及び参加機会の提供、接続頻度の把握、顧客のサービス利用に対する統計\n\n4．個人情報の保有及び利用期間：原則的に、個人情報の収集及び利用目的を達成した後は、当該情報を即時にすべて破棄します。但し、関連法令の規定により保存する必要がある場合、本社は下記のとおり関連法令に定められた一定の期間個人情報を保存します。\n一．保存項目：当社は「2．収集する個人情報の項目及び収集方法」のうち「一．収集項目」の内容すべてを保存します。\n二．関連法令による情報保有の理由：商法、電子商取引などの消費者情報に関する法令など、関連法律規定に従い保存する必要がある場合、当社は関連法令に定められた一定の期間、顧客情報を保存します。この場合、当社は保存する情報を当該情報の目的でのみ利用するものとし、保存期間は下記のとおりです。\n\n• 契約もしくは申請契約の撤回に関する記録\n－保存の根拠：電子商取引などの消費者保護に関する法律\n－保存期間：5年\n\n• 代金決済及び代金支払いに関する記録\n－保存の根拠：電子商取引などの消費者保護に関する法律\n－保存期間：5年\n\n• 消費者の不満またはクレーム処理に関する記録\n－保存の根拠：電子商取引などの消費者保護に関する法律\n－保存期間：3年\n\n• 訪問利用に関する記録\n－保存の根拠：通信秘密保護法\n－保存期間：3ヶ月" : 
					
					"Guide for collection and usage of personal information\n\n\nPlease agree to the guide for collection and usage of personal information for smooth operation of the game.\n\n1. Collecting Company and Contact Details\n- Company Name: Bratebex Co.\n- Contact Number: +82-70-0000-0000\n* Operating Hours – Mon./Fri. (GMT 01:00~10:00), Closed on Sat./Sun./Public Holidays\n* Consultation via phone will not be available during lunch time (GMT 04:00~14:00)\n\n2. Personal information items collected and collection method \nThe company collects the following items to resolve customer complaints more effectively, provide various services, and to establish a statistical database.\nA. Items – E-mail information, game ID information, record of game playing, logins, record of payment, game version, communication company information\nCollection method – The company collects personal information when users log in after installation.\n\n3. Purpose of collecting and using personal information\nThe company uses and applies personal information within the indicated scope for the following purposes. The company never reveals the personal information of the user without his prior agreement (If the user agrees to reveal his/her personal information beforehand or if the information is required by law or investigative agencies under lawful procedure and methods, then the personal information will be opened for access.)\nA. The fulfillment of contract and provision of accounting contents related to the service provided, provision of custom services, confirmation of official payment\nB. Customer Management - Identification check for customer management and customer services provided, personal identification, prevention of illegal usage by bad customers and unauthorized use, confirmation of will for approval, preservation of records to settle disputes, customer service including complaints, and notifications\nC. Development of new services and application of marketing tools, provision of services and advertisements based on statistical factors, confirmation of service’s validity, provision of information on events, promotions and chances to participate in events, understanding frequency of access, statistics related to customer’s service usage\n\n4. Preservation of personal information and period of usage – In principle, the information must be deleted after accomplishing the purpose of collection and usage. If, however, this information must be preserved due to the rules set by the law, then the company will keep the information for a certain period of time as follows. \nA. Preserved Items 2. Among the items and the collection methods, we preserve all contents under A.\nB. Customer information will be preserved for a certain period of time if required by commercial laws related to the holding of information and customer protection laws for e-commerce. In this case, the company will not use the information for other purposes and the preservation period is mentioned below. Records related to the contract or withdrawal of the subscription.\nReason: Consumer Protection Law for e-commerce\nPeriod: 5 years\nRecords related to cash payment and supply of goods\nReason: Consumer Protection Law for e-commerce\nPeriod: 5 years\nRecords related to customer complaints and dispute settlements\nReason: Consumer Protection Law for e-commerce\nPeriod: 3 years\nThe record related to log-ins – Reason: Telecommunications Security Protection Act\nPeriod: 3 months."));
			
			while (!gi.isInputAvail)
				yield return null;
			
			if (gi.dlgChoiceNum == 0)
			{
				gi.dlgNotify.ShowDlgNotify("약관에 동의하셔야만 계속 게임을 진행하실 수 있습니다.");
				
				while (!gi.isInputAvail)
					yield return null;
			}
			else
			{
				break;
			}
		}

		// 1. 닉네임 입력 단계 (4자 ~ 12자)
		while (true)
		{
			// The dialog is prefilled with the current name, and the entered text is stored before
			// the choice is checked, so a cancel also overwrites gi.curUser.name.
			gi.dlgText.ShowDlgText(gi.GetText(gi.TXT_PLEASE_INPUT_NICKNAME), gi.curUser.name);
			
			while (!gi.isInputAvail)
				yield return null;
			
			gi.curUser.name = gi.dlgText.GetText();
			
			if (gi.dlgChoiceNum == 0)
			{
				gi.dlgNotify.ShowDlgNotify("닉네임을 입력하셔야만 계속 게임을 진행하실 수 있습니다.");
				
				while (!gi.isInputAvail)
					yield return null;
			}
			else if (string.IsNullOrEmpty(gi.curUser.name) || !CheckInputFields())
			{
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_CANT_USE_NICKNAME));
				
				while (!gi.isInputAvail)
					yield return null;
			}
			else
			{
				// 3. 닉네임 중복 체크 (Bad, Swear Word 포함 체크)
				yield return net.StartCoroutine(net.CheckNickname(gi.curUser.name));
				// isExistID is reused here for the nickname check; nonzero means the name is taken
				// or rejected by the server.
				isExistID = net.param;
				
				if (net.errCode != 0)
				{
					gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));
					while (!gi.isInputAvail)
						yield return null;
				}
				else if (isExistID != 0)
				{
					gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_INVALID_NICKNAME));
					while (!gi.isInputAvail)
						yield return null;
				}
				else
				{
					break;
				}
			}
		}
		
		// 2. 국가 선택 단계
		scDlgCountry.LoadRes();
		// Country step: the dialog resources load once before the loop, and a choice of 0 shows a
		// notice and asks again.
		while (true)
		{
			scDlgCountry.ShowDlgCountry();

			while (!gi.isInputAvail)
				yield return null;
			
			if (gi.dlgChoiceNum == 0)
			{
				gi.dlgNotify.ShowDlgNotify("국가를 선택하셔야만 계속 게임을 진행하실 수 있습니다.");
				while (!gi.isInputAvail)
					yield return null;
			}
			else
			{
				break;
			}
		}
		
		// Registers with the values held in gi.curUser; on failure the user sees the error, then a
		// reload message, and the flow stops without logging in.
		yield return net.StartCoroutine(net.RegisterUser((byte)gi.curUser.idType, gi.curUser.nation,
								gi.curUser.email, gi.curUser.passwd, gi.curUser.name, gi.curUser.facebookEmail));
			
		if (net.errCode != 0)
		{
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));
			while (!gi.isInputAvail)
				yield return null;

			gi.dlgNotify.ShowDlgNotify("브라우저를 새로고침하여 게임을 다시 실행해 주세요.");
			yield break;
		}
		else
		{
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_USER_REGISTER_SUCCESS));
			while (!gi.isInputAvail)
				yield return null;
			
			// A successful registration goes straight into the same login path used by existing
			// accounts.
			yield return StartCoroutine(GoLogin());
		}
	}
	
	/// <summary>
	/// On login failure it shows the error, waits for it to be dismissed, then shows a reload
	/// message and stops. On success it loads the item list, saves game info, waits 0.2 s, then
	/// picks the level by whether any character slot is filled.
	/// </summary>
	IEnumerator GoLogin()
	{
		yield return net.StartCoroutine(net.Login(gi.curUser.idType, gi.curUser.email, gi.curUser.passwd));
		
		if (net.errCode != 0)
		{
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));
			
			while (!gi.isInputAvail)
				yield return null;
			
			gi.dlgNotify.ShowDlgNotify("브라우저를 새로고침하여 게임을 다시 실행해 주세요.");
			yield break;
		}
		
		// 마성 아이템들을 로딩해 온다.
		yield return net.StartCoroutine(net.LoadItemList());
		
		// 게임 정보 저장
		gi.SaveGameInfo();
		
		yield return new WaitForSeconds(0.2f);
			
		if (gi.IsExistCharOnSlots())
			Application.LoadLevel("main");
		else
			Application.LoadLevel("creative");
	}

	//닉네임 체크
	public bool CheckInputFields() {
	    string username = gi.curUser.name;
	
	    // Name must be 4 to 12 characters
	    long maxlen_ = 12;
	    long minlen_ = 4;
	    bool nameIsValid = username.ToString().Length >= minlen_ && username.ToString().Length <= maxlen_;
	    
	    return nameIsValid;
	}
	
	/// <summary>
	/// Picks a phase from t, the seconds since OnIntroStart. Flash phases set isBack and isBackGray
	/// so the image draws over gray at a set size; the gaps between them clear both so DrawGUI
	/// draws plain white.
	/// </summary>
	public void UpdateSub() {
		if (!isShow || isKeyBlock)
			return;
		
		var t = Time.time - startTime;
		
		// 1단계
		if ((t >= 0f) && (t < 0.1f))
		{
			PlayEffect(false);
			BackEffGray(false);
		}
		// 2단계
		else if ((t >= 0.1f) && (t < 0.3f))
		{
			ReSize(1280);
			// The x value uses rcMove's width as left by the previous call, since RectIntro
			// updates it afterwards. On the first frame after a ReSize, centering therefore uses
			// the old size.
			RectIntro((gi.width - rcMove.width) *0.5f, (float)-rcMove.height *0.1f);
			PlayEffect(true);
			BackEffGray(true);
		}
		else if ((t >= 0.3f) && (t < 0.4f))
		{
			PlayEffect(false);
			BackEffGray(false);
		}
		// 3단계
		else if ((t >= 0.4f) && (t < 0.6f))
		{
			ReSize(2588);
			// This phase puts the image partly off the left edge, at -0.6 of its width.
			RectIntro(-rcMove.width *0.6f, (float)-rcMove.height *0.5f);
			PlayEffect(true);
			BackEffGray(true);
		}
		else if ((t >= 0.6f) && (t < 0.7f))
		{
			PlayEffect(false);
			BackEffGray(false);
		}
		// 4단계
		else if ((t >= 0.7f) && (t < 0.85f))
		{
			ReSize(2588);
			RectIntro((gi.width - rcMove.width) *0.5f, (float)-rcMove.height *0.1f);
			PlayEffect(true);
			BackEffGray(true);
		}
		else if ((t >= 0.85f) && (t < 0.95f))
		{
			PlayEffect(false);
			BackEffGray(false);
		}
		// 5단계
		else if ((t >= 0.95f) && (t < 1.1f))
		{
			ReSize(2588);
			RectIntro((gi.width - rcMove.width) *0.5f, (float)-rcMove.height *0.5f);
			PlayEffect(true);
			BackEffGray(true);
		}
		else if ((t >= 1.1f) && (t < 1.2f))
		{
			PlayEffect(false);
			BackEffGray(false);
		}
		// 6단계
		else if ((t >= 1.2f) && (t < 1.35f))
		{
			ReSize(1032);
			RectIntro((gi.width - rcMove.width) *0.5f, (gi.height - rcMove.height) *0.5f);
			PlayEffect(true);
			BackEffGray(true);
		}
		// 7단계 (정지되는 모션 보여준 후 2단계 한글 사이즈로 드랍)
		else if ((t >= 1.35f) && (t < 1.4f))
		{
			PlayEffect(false);
			BackEffGray(false);
			// Sets the largest factor, 4.0, before the shrink starts; isMove switches DrawGUI to
			// the MoveTime-based size.
			ReSize(4000);
			isMove = true;
		}
		// 8단계 (상위로 붙는 모션)
		else if ((t >= 1.4f) && (t < 1.85f))
		{
			// At 1.8 per second, MoveTime runs from 0 at t = 1.4 to 0.81 just before 1.85; for
			// example, t = 1.6 gives 0.36.
			MoveTime = (t - 1.4f)*1.8f;
			RectIntro((gi.width - rcMove.width) *0.5f, (gi.height - rcMove.height) *0.5f);
			PlayEffect(true);
			BackEffGray(true);
		}
		// 9단계 (모션이 끝난 뒤 정지 효과 보여줌)
		else if ((t >= 1.85f) && (t < 2.35f))
		{
			// Holds the shrink at 0.73, so the image stays at 27% of its full size.
			MoveTime = 0.73f;
			if (!isClearEff)
			{
				isClear = true;
				whiteStartTime = Time.time;
				isClearEff = true;
			}
			BackEffGray(false);
			PlayEffect(true);
			if(!isShowStage){
				SendMessage("ShowStage");
				isShowStage = true;
			}
		}
		// 10단계 (페이드아웃 끝나면 로그인으로)
		else if (t >= 2.35f)
		{
			// In phase 10 the image stays drawn without a flash. ShowStage is still sent each
			// frame, but only the first call has any effect.
			isClear = false;
			if(!isCheckLogin) {
				isCheckLogin = true;
				SendMessage("CheckLoginProcess");
			}
			if((t >= 2.6f) && !isEffect) {
				isEffect = true;
				effectStartTime = Time.time;
			}
			
			PlayEffect(true);
			SendMessage("ShowStage");
		}
	}
	
	public void DrawGUI() {
		if (isBack)
		{
			float alp;
			if(isBackGray)
				GUI.DrawTexture(new Rect(rcBG.x, rcBG.y, rcBG.width, rcBG.height), btBG[1]);
			else
			{
				// The white flash fades from alpha 1 to 0 over 1/3 s; Lerp clamps, so at 0.1 s
				// alpha is 0.7 and after 0.33 s it stays at 0.
				if(isClear){
					alp = Mathf.Lerp(1f, 0f, (Time.time - whiteStartTime)*3);
					Color c = GUI.color;
					c.a = alp;
					GUI.color = c;
					GUI.DrawTexture(new Rect(rcBG.x, rcBG.y, rcBG.width, rcBG.height), btBG[0]);
					// Alpha is restored so later GUI drawing is not faded.
					c.a = 1f;
					GUI.color = c;
				}
			}
		
			float w = rcMove.width;
			float h = rcMove.height;
	
	
			if(isMove)
			{
				// Shrinks the image about its center. With a full width W = 1000 and MoveTime
				// 0.36, the width is 640 and x shifts by 180, which is (1000 - 640) / 2.
				rcIntro.x = rcMove.x+(rcIntro.width*imgResize)*MoveTime*0.5f;
				rcIntro.y = rcMove.y+(rcIntro.height*imgResize)*MoveTime*0.5f;
				
				w = (rcIntro.width*imgResize) - (rcIntro.width*imgResize)*MoveTime;
				h = (rcIntro.height*imgResize) - (rcIntro.height*imgResize)*MoveTime;
			}
			
			GUI.DrawTexture(new Rect(rcIntro.x, rcIntro.y, w, h), btIntro);
		}
		else	// 전체화면 초기 5~6 레이어
			BackGround();

		// 등급표시
		if(isShowGrade && gi.IsLangKr())
		{
			GUI.DrawTexture(rcGrade, gradeAll);
		}
		
		// Drawn last, so the country dialog sits above everything else.
		scDlgCountry.DrawGUI();
	}
	
	public void BackGround()
	{
		if (!isClear)
			GUI.DrawTexture(new Rect(rcBG.x, rcBG.y, rcBG.width, rcBG.height), btBG[0]);
		else	// 페이드아웃 클리어용 로그인 배경
		{
			// Alpha falls from 0.5 to 0 over 0.5 s after effectStartTime; at 0.25 s it is 0.25.
			float f = Mathf.Lerp(0.5f, 0f, (Time.time - effectStartTime)*2);
			
			Color c = GUI.color;
			c.a = f;
			GUI.color = c;
			GUI.DrawTexture(new Rect(rcBG.x, rcBG.y, rcBG.width, rcBG.height), btBG[0]);
			c.a = 1f;
			GUI.color = c;
		}
	}
	
	public void PlayEffect(bool boo)
	{
		isBack = boo;
	}
	
	public void BackEffGray(bool boo)
	{
		isBackGray = boo;
	}
	
	/// <summary>
	/// Turns a size given in thousandths into a factor; 1280 becomes 1.28.
	/// </summary>
	public void ReSize(float size)
	{
		float f = size*0.001f;
        imgResize = f*1.0f;
	}
	
	/// <summary>
	/// rcMove is recomputed from rcIntro's unchanged base size, so repeated calls do not compound
	/// the scale. Call ReSize first so the new factor is used.
	/// </summary>
	public void RectIntro(float x, float y)
	{
		rcIntro.x 	= x;
		rcIntro.y 	= y;
		
		rcMove.width 	= rcIntro.width*imgResize;		// 랜드마크 SD
		rcMove.height 	= rcIntro.height*imgResize;		// 랜드마크 SD
		rcMove.x 		= rcIntro.x;
		rcMove.y 		= rcIntro.y;
	}
	
	public void Main() { }
}
