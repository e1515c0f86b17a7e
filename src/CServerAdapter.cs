/*
 * Talks to the game's web backend over HTTP POST. Each request method builds a string-to-string
 * form, subscribes one of this class's handlers to CServerConn's OnHttpRequest, then calls post
 * with a numeric request id. Every request except login sends the session key held in CSaveInfo.
 * Each handler rejects transport errors and empty bodies, parses the reply with LitJson, treats
 * result 0 as success, copies returned values into the shared CSaveInfo on CGameMgr, and removes
 * itself with ReleaseEvent. Login must succeed first, because it stores the session key that later
 * requests send; several handlers also set CGameMgr's m_IsReceived and m_IsAccessFailed flags.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using LitJson;
using System.Security.Cryptography;
using System;

public class CServerAdapter 
{
	/// <summary>
	/// Values are sent as the shoptype field. eStore is 1 and the next two count on from it, so
	/// ePet is 2 and eItem is 3.
	/// </summary>
	private enum ESHOPLOG : int
	{
		eStore		= 1,
		ePet ,
		eItem
	};

	// 인게임 아이템 사용때 shopobjid 로 보내는 상점 id
	public enum EPRODUCTTYPE : int
	{
		/// <summary>
		/// The continue product takes its number from CAssMgr's shop id enum, while the two
		/// out-slot products use fixed numbers.
		/// </summary>
		eProductGameContinue	= (int)CAssMgr.EASSET_SHOP_ID.CONTINUE,
		eProductInGameOutSlot1	= 16,
		eProductInGameOutSlot2	= 17,
	};

	public bool IsGameExit
	{ 
		get
		{
			return m_bGameExit;
		}		
		set
		{
			m_bGameExit = value; 
		}
	}

	/// <summary>
	/// Parent transform for every message box this class opens. It must be assigned before any
	/// error path runs, since those paths read m_kParentUI.transform.
	/// </summary>
	public MonoBehaviour    m_kParentUI;
	private bool		   m_bGameExit = false;

    /// <summary>
    /// Reset to 0 by both login success paths. OnHttpResponse_Login quits the app once this reaches
    /// 3.
    /// </summary>
    int m_nLoginCount = 0;              // 로그인 재시도 횟수
    int m_nAccessCount = 0;             // 게임 접속 횟수.
    /// <summary>
    /// Kept so a retried login resends the same id and nickname, and so OnCompleted_GetGameData can
    /// write the id to local save.
    /// </summary>
    string m_sLoginId = string.Empty;
    string m_sUserName = string.Empty;

	// 기본 초기화



	public  void Initialize()
    {
 
	}

    // 로그인 시도 ( )
    public void ConnectLogin(string sID, string sUserName )
    {
        string strWeb = "http://game.server.example/game_mine/login/index.php";

        // 이벤트 함수 등록..
        CSingleton<CServerConn>.Inst.OnHttpRequest += new CServerConn.HttpRequestDelegate(OnHttpResponse_Login);

        // Login is the only request here without a session key, because the key arrives in this
        // request's reply.
        System.Collections.Generic.Dictionary<string, string> dicPostData = new System.Collections.Generic.Dictionary<string, string>();
        dicPostData.Add("id", sID);
        dicPostData.Add("nick", sUserName);

        m_sLoginId = sID;
        m_sUserName =sUserName;

        // The id goes into SaveInfo before any reply arrives. The account-creation path writes it
        // again.
        CSingletonObj<CGameMgr>.Inst.SaveInfo.m_sUserId = sID;

        // 웹 접근..
        CSingleton<CServerConn>.Inst.post(101, strWeb, dicPostData);
    }

    /// <summary>
    /// Outcomes: a transport error shows a message box and stops; an empty body stops without one;
    /// result 0 loads the full profile; result 99 takes the new-account path; any other result
    /// counts as a failed attempt. Every exit releases this handler, either directly or inside the
    /// two success helpers.
    /// </summary>
    void OnHttpResponse_Login(int id, WWW www, string data)
    {
        // 네트워크 문제
        if (www.error != null)
        {
            _DEF.MsgBox(_MsgBoxUI.EMBTYPE.MB_OK, _STR.GetString(150), m_kParentUI.transform);

            Debug.Log("[Error] " + www.error);
            CSingleton<CServerConn>.Inst.ReleaseEvent(OnHttpResponse_Login);
            return;
        }

        // 웹페이지를 확인할수 없을 경우
        if (www.text == string.Empty)
        {
            Debug.Log("[Error] ID = " + id.ToString() + ": www is empty!!!!!"); 
            CSingleton<CServerConn>.Inst.ReleaseEvent(OnHttpResponse_Login);
            // 복귀함.
            return;
        }

        // Declared outside the try so the fall-through after it can hand the code to
        // OnError_LoginConnect.
        int nResult = 0;
        
        try
        {
            JsonData json = JsonMapper.ToObject(data);

            // 결과
            string sResult = json["result"].ToString();
            string sMessage = json["message"].ToString();
            // Convert.ToInt32 throws on text that is not a number, which lands in the catch below
            // like any other parse failure.
            nResult = Convert.ToInt32(sResult);

            if (nResult == 0)
            {
                OnLoginConnect_OK(json);
                return;
            }
            else if (nResult == 99)
            {
                OnLogin_CreateAccount(json);
                return;
            }

            // Trace with the counter at 0: the first failure gives 1 and the second gives 2, both
            // below 3, so the login is posted again. The third gives 3 and calls Application.Quit.
            // A retry adds a fresh subscription through ConnectLogin before this method reaches
            // its ReleaseEvent.
            m_nLoginCount++;
            if (m_nLoginCount < 3)
            {
                ConnectLogin(m_sLoginId, m_sUserName);
            }
            else
            {
                Application.Quit();
            }
        }
        catch( Exception e )
        {
            Debug.LogException(e);
            CSingleton<CServerConn>.Inst.ReleaseEvent(OnHttpResponse_Login);
            return;
        }

        // Reached only for results other than 0 and 99, after the retry or quit decision. It runs
        // even when a retry was just posted.
        OnError_LoginConnect(nResult);
        CSingleton<CServerConn>.Inst.ReleaseEvent(OnHttpResponse_Login);
    }

    // 자동생성에 의한 계정생성
    void OnLogin_CreateAccount(JsonData json)
    {
        // 고급 재화..
        string sAp = json["ap"].ToString();
        string sKey = json["key"].ToString();
        string sCash = json["cash"].ToString();

        CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nAp = Convert.ToInt32(sAp);
        CSingletonObj<CGameMgr>.Inst.SaveInfo.m_sUserId = m_sLoginId;
        CSingletonObj<CGameMgr>.Inst.SaveInfo.SetSessionKey(sKey);
        CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nCash = Convert.ToInt32(sCash);

        m_nLoginCount = 0;
        
        CSingleton<CServerConn>.Inst.ReleaseEvent(OnHttpResponse_Login);

        // 성공
        OnCompleted_GetGameData();

        Debug.Log("User ID = " + m_sLoginId + " : OnLogin_CreateAccount()!!!");
    }

	// [로그인 -> 게임] 연결 성공 
	void OnLoginConnect_OK( JsonData json )
	{
        // Key
        string sKey = json["key"].ToString();
        CSingletonObj<CGameMgr>.Inst.SaveInfo.SetSessionKey(sKey);

        SetInitGameData_Member( json );
        SetInitGameData_Pet( json );
        SetInitGameData_Item( json );
        SetInitGameData_Post( json );
        SetInitGameData_Stage( json );

        // The counter is cleared so a later login starts again with three attempts.
        m_nLoginCount = 0;
		CSingleton<CServerConn>.Inst.ReleaseEvent( OnHttpResponse_Login );

		// 성공
        OnCompleted_GetGameData();
	}

	// 멤버 초기화 설정
	void SetInitGameData_Member( JsonData json )
	{
        // Every entry in datamember writes the same SaveInfo fields, so with several entries the
        // last one wins. There is no presence check for this section, so a missing datamember
        // throws and is only logged. All fields of an entry are read before any conversion, so a
        // missing field leaves that entry unapplied. A bad number partway through leaves the
        // fields assigned before it applied.
        try
        {
            JsonData jsonMember = json["datamember"];
            int iMemberCount = jsonMember.Count;
            for (int ii = 0; ii < iMemberCount; ii++)
            {
                JsonData jsonMemberItem = jsonMember[ii];
                string sLastStage = jsonMemberItem["laststage"].ToString();
                string sGameMoney = jsonMemberItem["gamemoney"].ToString();
                string sCash = jsonMemberItem["cash"].ToString();
                string sNickName = jsonMemberItem["nickname"].ToString();
                string sAp = jsonMemberItem["ap"].ToString();
                string sPet = jsonMemberItem["selectedpet"].ToString();
                string sScore = jsonMemberItem["score"].ToString();

                string sLastWorld = jsonMemberItem["lastworld"].ToString();
                string sPurchaseCount = jsonMemberItem["purchasecount"].ToString();

                CSaveInfo info = CSingletonObj<CGameMgr>.Inst.SaveInfo;

                info.m_iLastStage = Convert.ToInt32(sLastStage);
                info.m_nGameMoney = Convert.ToInt32(sGameMoney);
                info.m_nCash = Convert.ToInt32(sCash);
                info.m_sNickName = sNickName;
                info.m_nAp = Convert.ToInt32(sAp);
                info.SetSelectedPetId(Convert.ToInt32(sPet));
                info.m_nTotScore = Convert.ToInt32(sScore);

                info.m_iLastWorld = Convert.ToInt32(sLastWorld);
                // After login the current world starts equal to the last world from the server.
                info.m_iNowWorld = info.m_iLastWorld;

                // Any nonzero purchase count, such as 1 or 5, sets m_bPurchase true; only 0 gives
                // false.
                if (Convert.ToInt32(sPurchaseCount) == 0)
                    info.m_bPurchase = false;
                else 
                    info.m_bPurchase = true;
            }

            Debug.Log("[ACK] Member ..InitGameData   --> success.");
        }
        catch (Exception exp)
        {
            Debug.LogException(exp);
        }
        
    }

    // 펫 초기화 설정.
    void SetInitGameData_Pet(JsonData json)
    {
        try
        {

            // A reply without datapet is logged and skipped. Otherwise ids are appended to
            // m_listPet without clearing it first, unlike the post list, so ids already present
            // stay in the list.
            if (!json.Keys.Contains("datapet"))
            {
                Debug.Log("[ACK Error] . Not exist Pet.!!!! ");
                return;
            }

            JsonData jsonPet = json["datapet"];
            int iCount = jsonPet.Count;
            for (int ii = 0; ii < iCount; ii++)
            {
                JsonData jsonPetItem = jsonPet[ii];
                string sPetId = jsonPetItem["petid"].ToString();
                CSingletonObj<CGameMgr>.Inst.SaveInfo.m_listPet.Add(Convert.ToInt32(sPetId));
            }

            Debug.Log("[ACK] Pet ..InitGameData   --> success.");
        }
        catch (Exception exp)
        {
            Debug.LogException(exp);
        }
    }

    // 아이템 초기화 설정.
    void SetInitGameData_Item(JsonData json)
    {
        try
        {
            CSaveInfo info = CSingletonObj<CGameMgr>.Inst.SaveInfo;
            // Each itemid and count pair goes through SetItem. A conversion failure stops the
            // loop, and items already set stay set.
            if (!json.Keys.Contains("dataitem"))
            {
                Debug.Log("[ACK] . Not exist items.!!!! ");
                return;
            }

            JsonData jsonItem = json["dataitem"];
            int iCount = jsonItem.Count;
            for (int ii = 0; ii < iCount; ii++)
            {
                JsonData jsonItemItem = jsonItem[ii];
                string sItemId = jsonItemItem["itemid"].ToString();
                string sItemCount = jsonItemItem["count"].ToString();

                int iItemId = Convert.ToInt32(sItemId);
                int iItemCount = Convert.ToInt32(sItemCount);
                info.SetItem(iItemId, iItemCount);
            }

            Debug.Log("[ACK] Posts ..SetInitGameData_Item   --> success. ( count = " + iCount + " )");
        }
        catch (Exception exp)
        {
            Debug.Log("[EXCEPTION] .. ScLogin.SetInitGameData_Item !! \n" + exp.ToString());
        }

    }

    // 선물초기화 설정.
	void SetInitGameData_Post( JsonData json )
	{

        try
        {
            CSaveInfo info = CSingletonObj<CGameMgr>.Inst.SaveInfo;
            if(!json.Keys.Contains("datapost"))
            {
                Debug.Log("[ACK] . Not exist posts.!!!! ");
                return;
            }

            // The list is cleared only after datapost is known to exist, so a reply without it
            // keeps the old posts.
            info.m_listPost.Clear();
            JsonData jsonPost = json["datapost"];
            int iCount = jsonPost.Count;
            for (int ii = 0; ii < iCount; ii++)
            {
                JsonData jsonPostItem = jsonPost[ii];
                string sPostType = jsonPostItem["posttype"].ToString();
                string sPostKey = jsonPostItem["postkey"].ToString();
                string sPostValue = jsonPostItem["postvalue"].ToString();
                string sReceiveDate = jsonPostItem["receivedate"].ToString();

                int iPostType = Convert.ToInt32(sPostType);
                int iPostKey = Convert.ToInt32(sPostKey);
                int iPostValue = Convert.ToInt32(sPostValue);

                // Convert.ToDateTime parses with the current culture's date rules. A failure here
                // ends the loop, and the posts added before it remain.
                DateTime dtRecvDate = Convert.ToDateTime(sReceiveDate);

                CSaveInfo.SPost post = new CSaveInfo.SPost(iPostType, iPostKey, iPostValue, dtRecvDate);
                info.m_listPost.Add(post);
            }

            Debug.Log("[ACK] Posts ..SetInitGameData_Post   --> success. ( count = " + iCount + " )");
        }
        catch (Exception exp)
        {
            Debug.Log("[EXCEPTION] .. ScLogin.SetInitGameData_Post !! \n" + exp.ToString());
        }
	}

    void SetInitGameData_Stage( JsonData json )
    {
        try
        {
            // Stage records are appended to m_listStageInfo without clearing it. hartgrade becomes
            // the heart value in the SStage constructor, and worldid is set afterwards because the
            // constructor takes only stage, score and heart.
            if (!json.Keys.Contains("datastage"))
            {
                Debug.Log("[ACK] . Not exist Stage.!!!! ");
                return;
            }

            JsonData jsonStage = json["datastage"];
            int iStageCount = jsonStage.Count;
            for (int ii = 0; ii < iStageCount; ii++)
            {
                JsonData jsonStageItem = jsonStage[ii];
                int iStage = Convert.ToInt32(jsonStageItem["stage"].ToString());
                int iScore = Convert.ToInt32(jsonStageItem["score"].ToString());
                int iHeart = Convert.ToInt32(jsonStageItem["hartgrade"].ToString());
                int iWorld = Convert.ToInt32(jsonStageItem["worldid"].ToString());

                CSaveInfo.SStage stage = new CSaveInfo.SStage(iStage, iScore, iHeart);
                stage.nWorldId = iWorld;
                CSaveInfo info = CSingletonObj<CGameMgr>.Inst.SaveInfo;
                info.m_listStageInfo.Add(stage);
            }

            Debug.Log("[ACK] Member ..InitGameData   --> success.");
        }
        catch( System.Exception e )
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Returns true only when the body parses and result is 0, filling json through ref. It shows
    /// the generic message on a transport error or a nonzero result, but not on an empty body. It
    /// never calls ReleaseEvent, so any subscription must be removed by its caller.
    /// </summary>
    bool OnHttpResponse_Common(int id, WWW www, string data, ref JsonData json )
    {
        string sMessage = _STR.GetString(150);
        // 네트워크 문제
        if (www.error != null)
        {
            OpenMessageBox(sMessage);
            Debug.Log("[Error] :ID = " + id.ToString() + " : " + www.error);
            return false;
        }

        // 웹페이지를 확인할수 없을 경우
        if (www.text == string.Empty)
        {
            Debug.Log("[Error] ID = " + id.ToString() + ": www is empty!!!!!");
            return false;
        }
        
        Debug.Log("< " + id.ToString() +"> " + data);

        try
        {
            json = JsonMapper.ToObject(data);
            // 결과
            string sResult = json["result"].ToString();
            int nResult = Convert.ToInt32(sResult);
            if( nResult != 0 )
            {
                OpenMessageBox(sMessage);
                Debug.Log("[Error] ID = " + id.ToString() + " ,,,,,, " + sMessage);                
                return false;
            }

            return true;
        }
        catch( Exception e )
        {
            Debug.Log("[EXCEPTION] .. ScLogin.OnHttpResponse_Common !! \n" + e.ToString());
        }

        return false;
    }

    // [게임사 서버] GetGameData --> ERROR
	void OnError_LoginConnect( int nResult)
	{
        // Codes 2, 3 and 4 all show the same text, string 150; any other code shows nothing.
        string sMessage = _STR.GetString(150);
		switch( nResult )
		{
		case 2:
            OpenMessageBox(sMessage);
			break;
		case 3:         // 락처
            OpenMessageBox(sMessage);
			break;
		case 4:         // 인증실패
            OpenMessageBox(sMessage);
			break;
		}
	}

	void OpenMessageBox(string strMsg)
	{
		_DEF.MsgBox( _MsgBoxUI.EMBTYPE.MB_OK, strMsg, m_kParentUI.transform );
	}

    /// <summary>
    /// Final step of both login paths. The account id is stored in CLocalSave and saved,
    /// ResetDataToGameInfo runs, and NextSceneName is set to the main scene before the loading
    /// scene is loaded.
    /// </summary>
    public void OnCompleted_GetGameData()
    {
        // 로컬 세이브 데이터에 유저 ID를 저장하도록 합니다.
        CSingleton<CLocalSave>.Inst.m_sAccountID = m_sLoginId;
        CSingleton<CLocalSave>.Inst.Save();

        // 데이타 세트.
        CSingletonObj<CGameMgr>.Inst.ResetDataToGameInfo();

        // 다음 씬.
        CSingletonObj<CGameMgr>.Inst.NextSceneName = "2_SnMain";
        UnityEngine.SceneManagement.SceneManager.LoadScene("9_SnLoading");
    }

    // 게임씬 안에서 서버의 값을 변경하는 연산..
    
    #region 일반적인 공통처리.

    // 공통응답 체크.
    public bool OnResponse_SetCommon(int id, WWW www, string data, CServerConn.HttpRequestDelegate funcResponse)
    {
        // For callers that need only pass or fail; the parsed JSON is discarded.
        JsonData json = null;
        return OnResponse_SetCommon(id, www, data, funcResponse, ref json);
    }

    // 공통응답 체크.
    public bool OnResponse_SetCommon(int id, WWW www, string data, CServerConn.HttpRequestDelegate funcResponse, ref JsonData json)
    {
        // 네트워크 문제
        if (www.error != null)
        {
            Debug.Log("[Error] :ID = " + id.ToString() + " : " + www.error);
            CSingleton<CServerConn>.Inst.ReleaseEvent(funcResponse);
            return false;
        }

        // 웹페이지를 확인할수 없을 경우
        if (www.text == string.Empty)
        {
            Debug.Log("[Error] ID = " + id.ToString() + ": www is empty!!!!!");
            CSingleton<CServerConn>.Inst.ReleaseEvent(funcResponse);

            // 복귀함.
            return false;
        }
        
        Debug.Log("< " + id.ToString() + "> " + data);

        try
        {
            json = JsonMapper.ToObject(data);
            // 결과
            string sResult = json["result"].ToString();
            int nResult = Convert.ToInt32(sResult);
            if (nResult != 0)
            {
                Debug.Log("[Failed] ID = " + id.ToString() + " ,,,,,, Failed to  data!!!");
                CSingleton<CServerConn>.Inst.ReleaseEvent(funcResponse);
                return false;
            }

            Debug.Log("[Sucess] ID = " + id.ToString() + " ,,,,,, Successed to data!!!");
        }
        catch (Exception e)
        {
            Debug.Log("[EXCEPTION] ...  CServerAdapter.OnResponse_SetCommon !! : \n" + e.ToString());
            CSingleton<CServerConn>.Inst.ReleaseEvent(funcResponse);
            return false;
        }

        return true;
    }

    #endregion


    #region 게임씬 인게임상점 상품구매..

    // 게임씬 인게임상점 상품구매.. . 

    public void RequestToServer_ItemBuyInStage(List<int> kUsedItems)
    {
        // Sends ap and gamemoney from SaveInfo. When kUsedItems is non-empty it also sends
        // itemdata, a JSON array string built by hand from each item's id and count in SaveInfo,
        // with both values quoted as strings.
        CSaveInfo info = CSingletonObj<CGameMgr>.Inst.SaveInfo;

        string sWebPage = "http://game.server.example/game_mine/set/shop/itembuyinstage.php";
        // 이벤트 함수 등록..
        CSingleton<CServerConn>.Inst.OnHttpRequest += new CServerConn.HttpRequestDelegate(OnResponse_SetShopInStage);

        System.Collections.Generic.Dictionary<string, string> dicPostData = new System.Collections.Generic.Dictionary<string, string>();
        dicPostData.Add("key", info.SessionKey);
        dicPostData.Add("ap", info.m_nAp.ToString());
        dicPostData.Add("gamemoney", info.m_nGameMoney.ToString());

        if (kUsedItems.Count > 0)
        {
            // Example: for kUsedItems [5, 7] holding counts 2 and 1, the result is
            // [{"itemid":"5","itemcount":"2"},{"itemid":"7","itemcount":"1"}]. A comma follows
            // every object but the last.
            string sItemData = "[";
            for (int ii = 0; ii < kUsedItems.Count; ii++)
            {
                CItem item = info.GetItem(kUsedItems[ii]);
                sItemData += "{\"itemid\":\"" + item.m_iID.ToString() + "\",";
                sItemData += "\"itemcount\":\"" + item.m_nCount.ToString() + "\"";

                if (ii != kUsedItems.Count - 1)
                    sItemData += "},";
                else
                    sItemData += "}";
            }
            sItemData += "]";
            dicPostData.Add("itemdata", sItemData);
        }
        

        // 웹 접근..
        CSingleton<CServerConn>.Inst.post(201, sWebPage, dicPostData);
    }

    /// <summary>
    /// Success changes nothing on the client and only releases the handler. Failure paths were
    /// already released inside OnResponse_SetCommon.
    /// </summary>
    public void OnResponse_SetShopInStage(int id, WWW www, string data)
    {
        if (!OnResponse_SetCommon(id, www, data, OnResponse_SetShopInStage))
            return;

        CSingleton<CServerConn>.Inst.ReleaseEvent(OnResponse_SetShopInStage);
    }


    #endregion


    #region 게임씬 인게임 아이템 사용결과

    // 아이템 사용결과 통보..
    public void RequestToServer_ItemUseInGame(int iShopObjId)
    {
        // shoptype is fixed to eStore, and the cash sent is the client's current m_nCash. The
        // reply is checked for result 0 but its contents are not read.
        CSaveInfo info = CSingletonObj<CGameMgr>.Inst.SaveInfo;

        string sWebPage = "http://game.server.example/game_mine/set/shop/itemuseingame.php";
        // 이벤트 함수 등록..
        CSingleton<CServerConn>.Inst.OnHttpRequest += new CServerConn.HttpRequestDelegate(OnResponse_SetItemUseInGame);

        System.Collections.Generic.Dictionary<string, string> dicPostData = new System.Collections.Generic.Dictionary<string, string>();
        dicPostData.Add("key",          info.SessionKey);
        int iShopType = (int)ESHOPLOG.eStore;
        dicPostData.Add("shoptype", iShopType.ToString());
        dicPostData.Add("shopobjid",    iShopObjId.ToString());
        int nProxyCash = info.m_nCash;
        dicPostData.Add("cash", nProxyCash.ToString() );

        // 웹 접근..
        CSingleton<CServerConn>.Inst.post(202, sWebPage, dicPostData);
    }

    public void OnResponse_SetItemUseInGame(int id, WWW www, string data)
    {
        if (!OnResponse_SetCommon(id, www, data, OnResponse_SetItemUseInGame))
            return;

        CSingleton<CServerConn>.Inst.ReleaseEvent(OnResponse_SetItemUseInGame);
    }

    #endregion

    #region 게임씬 인게임 결과..

    // 게임 결과 통보..(점수,골드,하트등).
    public void RequestToServer_GameResult()
    {
		// Reports the stage just played. stage comes from GameInfo.CurStageIdx, while laststage,
		// score, hearts, gold, world and cash come from SaveInfo. They are all read at call time,
		// so whatever SaveInfo holds at that moment is what the server receives.
		CSaveInfo info = CSingletonObj<CGameMgr>.Inst.SaveInfo;

        string sWebPage = "http://game.server.example/game_mine/set/gameresult/index.php";
        // 이벤트 함수 등록..
        CSingleton<CServerConn>.Inst.OnHttpRequest += new CServerConn.HttpRequestDelegate(OnResponse_GameResult);

        System.Collections.Generic.Dictionary<string, string> dicPostData = new System.Collections.Generic.Dictionary<string, string>();
        dicPostData.Add("key",          info.SessionKey);
        int nScore = info.GetCurStageScore();
        int nGameMoney = info.m_nGameMoney;
        int iHeart = info.GetCurStageHartNum();

        int iCurStage = CSingletonObj<CGameMgr>.Inst.GameInfo.CurStageIdx;
        int iLastStage = info.LastStage;

		int iWorld = CSingletonObj<CGameMgr>.Inst.SaveInfo.m_iNowWorld;

		int nProxyCash = info.m_nCash;

		dicPostData.Add("stage", iCurStage.ToString());
		dicPostData.Add("laststage", iLastStage.ToString());
		dicPostData.Add("score",        nScore.ToString());
		dicPostData.Add("gamemoney",    nGameMoney.ToString());
		dicPostData.Add("hartgrade", iHeart.ToString());
		dicPostData.Add("world", iWorld.ToString());
		dicPostData.Add("cash", nProxyCash.ToString() );


        // 웹 접근..
        CSingleton<CServerConn>.Inst.post(301, sWebPage, dicPostData);
    }

    public void OnResponse_GameResult(int id, WWW www, string data)
    {
        if (!OnResponse_SetCommon(id, www, data, OnResponse_GameResult))
            return;

        CSingleton<CServerConn>.Inst.ReleaseEvent(OnResponse_GameResult);
    }

    #endregion


	#region 게임씬 이동로비에서 펫선택
	public void RequestToServer_PetInfo()
	{
		// Each owned pet goes in its own numbered field, followed by the total. Example: pets [3,
		// 8] give petid0=3, petid1=8, petcount=2, then selectedpet.
		CSaveInfo info = CSingletonObj<CGameMgr>.Inst.SaveInfo;
		
		string sWebPage = "http://game.server.example/game_mine/set/pet/petinfo.php";
		
		CSingleton<CServerConn>.Inst.OnHttpRequest += new CServerConn.HttpRequestDelegate(OnResponse_PetInfo);
		
		System.Collections.Generic.Dictionary<string, string> dicPostData = new System.Collections.Generic.Dictionary<string, string>();
		dicPostData.Add("key",          info.SessionKey);
		
		int iSelectedPet = info.m_iSelectedPetId;

		int iPetCount = info.m_listPet.Count;
        Debug.Log("petcount = " + iPetCount);
		for (int ii = 0; ii < iPetCount; ii++)
        {
            dicPostData.Add("petid" + ii.ToString(), info.m_listPet[ii].ToString());
        }

		dicPostData.Add("petcount", iPetCount.ToString() );
		
		dicPostData.Add("selectedpet", iSelectedPet.ToString() );

		// 웹 접근..
		CSingleton<CServerConn>.Inst.post(203, sWebPage, dicPostData);
	}

	public void OnResponse_PetInfo(int id, WWW www, string data)
	{
		if (!OnResponse_SetCommon(id, www, data, OnResponse_PetInfo))
			return;

		CSingleton<CServerConn>.Inst.ReleaseEvent(OnResponse_PetInfo);
	}

	#endregion

	#region 펫상점 - 펫구입및 교체
	/// <summary>
	/// Unlike the SendToServer_* methods, this does not clear m_IsReceived and m_IsAccessFailed
	/// before posting, although its handler sets them.
	/// </summary>
	public void RequestToServer_Pet(int iPetId, int nPrice)
	{
        string sWebPage = "http://game.server.example/game_mine/set/shop/petshop.php";
		
		CSingleton<CServerConn>.Inst.OnHttpRequest += new CServerConn.HttpRequestDelegate(OnResponse_PetBuy);
		
		System.Collections.Generic.Dictionary<string, string> dicPostData = new System.Collections.Generic.Dictionary<string, string>();
		dicPostData.Add("key",          CSingletonObj<CGameMgr>.Inst.SaveInfo.SessionKey);
		dicPostData.Add("petid",    iPetId.ToString());
		dicPostData.Add("price",    nPrice.ToString());

		// 웹 접근..
		CSingleton<CServerConn>.Inst.post(212, sWebPage, dicPostData);		
	}
	
	/// <summary>
	/// m_IsReceived is set as soon as a result is parsed, before the success check, so it marks
	/// that a reply arrived rather than that it succeeded; m_IsAccessFailed carries the outcome. A
	/// transport error or an empty body leaves both flags untouched. On success the release happens
	/// inside SetInitBuyPetInfo.
	/// </summary>
	public void OnResponse_PetBuy(int id, WWW www, string data)
	{
		// 네트워크 문제
		if (www.error != null)
        {
			string strMsg = "구매에 실패하였습니다.";
            _DEF.MsgBox(_MsgBoxUI.EMBTYPE.MB_OK, strMsg, m_kParentUI.transform);

            Debug.Log("[Error] " + www.error);
            CSingleton<CServerConn>.Inst.ReleaseEvent(OnResponse_PetBuy);
            return;			
		}

		// 웹페이지를 확인할수 없을 경우
		if (www.text == string.Empty)
        {
			Debug.Log("[Error] ID = " + id.ToString() + ": www is empty!!!!!");
            CSingleton<CServerConn>.Inst.ReleaseEvent(OnResponse_PetBuy);

			// 복귀함.
			return;
		}

		Debug.Log("< " + id.ToString()  +"> " + data);
		
		int nResult = 0;
		
		try
		{
			JsonData json = JsonMapper.ToObject(data);
			
			// 결과
			string sResult = json["result"].ToString();
			nResult = Convert.ToInt32(sResult);

			CSingletonObj<CGameMgr>.Inst.m_IsReceived = true;

			// 정상
			if (nResult == 0)
			{
				SetInitBuyPetInfo(json);

				CSingletonObj<CGameMgr>.Inst.m_IsAccessFailed = false;
				return;
			}
			else
			{
				CSingletonObj<CGameMgr>.Inst.m_IsAccessFailed = true;
			}
			
		}
        catch (Exception e)
        {
            Debug.LogException(e);
            CSingleton<CServerConn>.Inst.ReleaseEvent(OnResponse_PetBuy);
            return;
        }

		CSingleton<CServerConn>.Inst.ReleaseEvent(OnResponse_PetBuy);
	}
	
	/// <summary>
	/// Applies the server's numbers directly. resultprice replaces m_nCash rather than being
	/// subtracted, petid is appended to the owned pets, and selectid becomes the selected pet.
	/// ReleaseEvent runs only after all three are applied; the catch just logs.
	/// </summary>
	void SetInitBuyPetInfo(JsonData json)
	{
		try 
		{
      
            String sUserCash = json["resultprice"].ToString();
            String sPetId = json["petid"].ToString();
			String sSelectId = json["selectid"].ToString();

			int nUserCash = Convert.ToInt32(sUserCash);
			int iPetId = Convert.ToInt32(sPetId);
			int iSelectedPetId = Convert.ToInt32(sSelectId);
			
			CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nCash = nUserCash;
			CSingletonObj<CGameMgr>.Inst.SaveInfo.m_listPet.Add(iPetId);
            CSingletonObj<CGameMgr>.Inst.SaveInfo.SetSelectedPetId(iSelectedPetId);
						
			CSingleton<CServerConn>.Inst.ReleaseEvent(OnResponse_PetBuy);			

            Debug.Log("[ACK] BuyItem --> success.");
		}
		catch( Exception e )
		{
			Debug.LogException(e);
		}		
	}
	#endregion

    #region 상점에서 아이템,돈 구매시.

    public void RequestToServer_BuyShop(int buyType, int iItemId, int nPrice)
    {
        // Only buyType 1 or 3 adds a price field, and 3 sends it as cash. Any other value posts
        // only the key, shoptype, shopobjid and itemid. iItemId is sent twice, as shopobjid and as
        // itemid.
        CSaveInfo info = CSingletonObj<CGameMgr>.Inst.SaveInfo;

        string sWebPage = "http://game.server.example/game_mine/set/shop/itembuyinshop.php";
        // 이벤트 함수 등록..
        CSingleton<CServerConn>.Inst.OnHttpRequest += new CServerConn.HttpRequestDelegate(OnResponse_BuyShop);

        System.Collections.Generic.Dictionary<string, string> dicPostData = new System.Collections.Generic.Dictionary<string, string>();
        dicPostData.Add("key", info.SessionKey);
        int iShopType = (int)ESHOPLOG.eStore;
        
        dicPostData.Add("shoptype", iShopType.ToString());
        dicPostData.Add("shopobjid", iItemId.ToString());

        if (buyType == 1)
        {
            dicPostData.Add("", nPrice.ToString());
        }
        else if (buyType == 3)
        {
            dicPostData.Add("cash", nPrice.ToString());
        }
        dicPostData.Add("itemid", iItemId.ToString());

        // 웹 접근..
        CSingleton<CServerConn>.Inst.post(200, sWebPage, dicPostData);
    }
    
    public void OnResponse_BuyShop(int id, WWW www, string data)
    {
        if (!OnResponse_SetCommon(id, www, data, OnResponse_BuyShop))
            return;

        CSingleton<CServerConn>.Inst.ReleaseEvent(OnResponse_BuyShop);
    }
    #endregion

    #region 아이템 구매
	public void SendToServer_BuyItemInfo( int iItemId, int nBuyType, int nBuyPrice, int nAddValue)
	{
        // Both flags are cleared before posting. The handler later sets m_IsReceived once a result
        // parses, and m_IsAccessFailed to match that result. This posts to the same page as
        // RequestToServer_BuyShop but with buytype, price and addvalue fields.
        CSingletonObj<CGameMgr>.Inst.m_IsReceived = false;
        CSingletonObj<CGameMgr>.Inst.m_IsAccessFailed = false;
		
		CSaveInfo info = CSingletonObj<CGameMgr>.Inst.SaveInfo;
		
		string sWebPage = "http://game.server.example/game_mine/set/shop/itembuyinshop.php";
		// 이벤트 함수 등록..
		CSingleton<CServerConn>.Inst.OnHttpRequest += new CServerConn.HttpRequestDelegate(OnHttpResponse_BuyItemInfo);
		
		System.Collections.Generic.Dictionary<string, string> dicPostData = new System.Collections.Generic.Dictionary<string, string>();
		dicPostData.Add("key",          info.SessionKey);
		dicPostData.Add("itemid",    iItemId.ToString());
        dicPostData.Add("buytype", nBuyType.ToString());
        dicPostData.Add("price", nBuyPrice.ToString());
        dicPostData.Add("addvalue", nAddValue.ToString());
        // 금액을 더해줄 값. 새로 금액을 갱신하지 않는다. 
		
		// 웹 접근..
		CSingleton<CServerConn>.Inst.post(210, sWebPage, dicPostData);
	}

    /// <summary>
    /// Same flow as OnResponse_PetBuy. On success SetInitBuyItemInfo applies the reply and performs
    /// the release.
    /// </summary>
    private void OnHttpResponse_BuyItemInfo(int id, WWW www, string data)
	{
		// 네트워크 문제
		if (www.error != null)
        {
            string strMsg = "아이템 구매에 실패하였습니다.";
            _DEF.MsgBox(_MsgBoxUI.EMBTYPE.MB_OK, strMsg, m_kParentUI.transform);

            Debug.Log("[Error] " + www.error);
            CSingleton<CServerConn>.Inst.ReleaseEvent(OnHttpResponse_BuyItemInfo);
            return;			
		}
		
		// 웹페이지를 확인할수 없을 경우
		if (www.text == string.Empty)
        {
			Debug.Log("[Error] ID = " + id.ToString() + ": www is empty!!!!!");
            CSingleton<CServerConn>.Inst.ReleaseEvent(OnHttpResponse_BuyItemInfo);
			return;
		}
		
		Debug.Log("< " + id.ToString()  +"> " + data);
		
		int nResult = 0;
		
		try
		{
			JsonData json = JsonMapper.ToObject(data);
			
			// 결과
			string sResult = json["result"].ToString();
			nResult = Convert.ToInt32(sResult);
			
            CSingletonObj<CGameMgr>.Inst.m_IsReceived = true;

			// 정상
			if (nResult == 0)
			{

				SetInitBuyItemInfo( json );

                CSingletonObj<CGameMgr>.Inst.m_IsAccessFailed = false;
                return;

			}
			else
			{
				CSingletonObj<CGameMgr>.Inst.m_IsAccessFailed = true;

			}			

		}
        catch (Exception e)
        {
            Debug.LogException(e);
            CSingleton<CServerConn>.Inst.ReleaseEvent(OnHttpResponse_BuyItemInfo);
            return;
        }

		CSingleton<CServerConn>.Inst.ReleaseEvent(OnHttpResponse_BuyItemInfo);
		
	}
	
	/// <summary>
	/// Example: buytype 3 with resultprice 80, addvalue 500 and gold at 1000 leaves gold 1500 and
	/// cash 80. Cash always takes the server's resultprice, and gold or AP grow by addvalue. A
	/// buytype outside 1 to 4 changes nothing but still releases the handler.
	/// </summary>
	void SetInitBuyItemInfo(JsonData json)
	{
		try 
		{
            int iBuyType = Convert.ToInt32(json["buytype"].ToString());
			int nResultPrice = Convert.ToInt32(json["resultprice"].ToString());
			int nAddValue = Convert.ToInt32(json["addvalue"].ToString());

            switch( iBuyType )
            {
                // 캐쉬 갱신 (구입한 캐쉬는 InAppSuccess에서 이미 더해졌다).
                case 1:
                    CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nCash = nResultPrice;
                    break;

                // 게임 골드 갱신.
                case 2:
                    CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nGameMoney = nResultPrice;
                    break;
                // 게임 골드 증가 + 캐쉬 갱신.
                case 3:
                    CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nGameMoney += nAddValue;
                    CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nCash = nResultPrice;
                    break;

                // AP 증가 캐쉬 갱신.
                case 4:
                    CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nAp += nAddValue;
                    CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nCash = nResultPrice;
                    break;
            }

			
			CSingleton<CServerConn>.Inst.ReleaseEvent(OnHttpResponse_BuyItemInfo);			

            Debug.Log("[ACK] BuyItem --> success.");
		}
		catch( Exception e )
		{
			Debug.LogException(e);
		}		
	}
	#endregion

    #region AP 구입

	public void SendToServer_BuyApInfo(int iItemId, int nBuyPrice, int nAddValue)
	{
		// Same flag reset as SendToServer_BuyItemInfo, but to its own page and with no buytype
		// field.
		CSingletonObj<CGameMgr>.Inst.m_IsReceived = false;
		CSingletonObj<CGameMgr>.Inst.m_IsAccessFailed = false;
		
		CSaveInfo info = CSingletonObj<CGameMgr>.Inst.SaveInfo;
		
		string sWebPage = "http://game.server.example/game_mine/set/shop/itembuyap.php";
		// 이벤트 함수 등록..
		CSingleton<CServerConn>.Inst.OnHttpRequest += new CServerConn.HttpRequestDelegate(OnHttpResponse_BuyApInfo);
		
		System.Collections.Generic.Dictionary<string, string> dicPostData = new System.Collections.Generic.Dictionary<string, string>();
		dicPostData.Add("key",          info.SessionKey);
		dicPostData.Add("itemid",    iItemId.ToString());
        dicPostData.Add("price", nBuyPrice.ToString());
        dicPostData.Add("addvalue", nAddValue.ToString());
		// 웹 접근..
		CSingleton<CServerConn>.Inst.post(211, sWebPage, dicPostData);
	}
	
    private void OnHttpResponse_BuyApInfo(int id, WWW www, string data)
	{
		// 네트워크 문제
		if (www.error != null)
        {
            string strMsg = "AP 구매에 실패하였습니다.";
            _DEF.MsgBox(_MsgBoxUI.EMBTYPE.MB_OK, strMsg, m_kParentUI.transform);

            Debug.Log("[Error] " + www.error);
            CSingleton<CServerConn>.Inst.ReleaseEvent(OnHttpResponse_BuyApInfo);
            return;
		}
		
		// 웹페이지를 확인할수 없을 경우
		if (www.text == string.Empty)
        {
			Debug.Log("[Error] ID = " + id.ToString() + ": www is empty!!!!!");
            CSingleton<CServerConn>.Inst.ReleaseEvent(OnHttpResponse_BuyApInfo);
			return;
		}
		
		Debug.Log("< " + id.ToString()  +"> " + data);
		
		int nResult = 0;
		
		try
		{
			JsonData json = JsonMapper.ToObject(data);
			
			// 결과
			string sResult = json["result"].ToString();
			nResult = Convert.ToInt32(sResult);
			
			CSingletonObj<CGameMgr>.Inst.m_IsReceived = true;
			
			// 정상
			if (nResult == 0)
			{
				SetInitApInfo( json );
				CSingletonObj<CGameMgr>.Inst.m_IsAccessFailed = false;
				return;
			}
			else
			{
				CSingletonObj<CGameMgr>.Inst.m_IsAccessFailed = true;
			}			
			
		}
        catch (Exception e)
        {
            Debug.LogException(e);
            CSingleton<CServerConn>.Inst.ReleaseEvent(OnHttpResponse_BuyApInfo);
            return;
        }

		CSingleton<CServerConn>.Inst.ReleaseEvent(OnHttpResponse_BuyApInfo);		
	}
	
	/// <summary>
	/// Example: with AP at 5, addvalue 10 and resultprice 90, AP becomes 15 and cash becomes 90.
	/// The server's figure replaces cash rather than the client subtracting a price.
	/// </summary>
	void SetInitApInfo( JsonData json )
	{
		try 
		{

            int nResultPrice = Convert.ToInt32(json["resultprice"].ToString());
            int nAddValue = Convert.ToInt32(json["addvalue"].ToString());

            CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nAp += nAddValue;
            CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nCash = nResultPrice;
						
			CSingleton<CServerConn>.Inst.ReleaseEvent(OnHttpResponse_BuyApInfo);			

            Debug.Log("[ACK] BuyAp --> success.");
		}
		catch( Exception e )
		{
			Debug.LogException(e);
		}		
	}
	#endregion

	#region 다음 월드 이동
	public void RequestToServer_MoveToNextWorld(int iWorldIdx, int nCash)
	{
		// Flags are cleared for the handler to set. iWorldIdx is sent as lastworld, and the
		// client's world fields do not change until a successful reply.
		CSingletonObj<CGameMgr>.Inst.m_IsReceived = false;
		CSingletonObj<CGameMgr>.Inst.m_IsAccessFailed = false;
		
		CSaveInfo info = CSingletonObj<CGameMgr>.Inst.SaveInfo;
		
		string sWebPage = "http://game.server.example/game_mine/set/nextworld/index.php";
		
		CSingleton<CServerConn>.Inst.OnHttpRequest += new CServerConn.HttpRequestDelegate(OnHttpResponse_MoveToNextWorld);
		
		System.Collections.Generic.Dictionary<string, string> dicPostData = new System.Collections.Generic.Dictionary<string, string>();
		dicPostData.Add("key",          info.SessionKey);
		dicPostData.Add("lastworld",    iWorldIdx.ToString());
		dicPostData.Add("cash",         nCash.ToString());
		
		// 웹 접근..
		CSingleton<CServerConn>.Inst.post(204, sWebPage, dicPostData);
	}

	private void OnHttpResponse_MoveToNextWorld(int id, WWW www, string data)
	{
		// 네트워크 문제
		if (www.error != null)
		{
			string strMsg = "월드이동에 실패하였습니다.";
			_DEF.MsgBox(_MsgBoxUI.EMBTYPE.MB_OK, strMsg, m_kParentUI.transform);

			Debug.Log("[Error] " + www.error);
			CSingleton<CServerConn>.Inst.ReleaseEvent(OnHttpResponse_MoveToNextWorld);
			return;
		}
		
		// 웹페이지를 확인할수 없을 경우
		if (www.text == string.Empty)
		{
			Debug.Log("[Error] ID = " + id.ToString() + ": www is empty!!!!!");
			CSingleton<CServerConn>.Inst.ReleaseEvent(OnHttpResponse_MoveToNextWorld);
			// 복귀함.
			return;
		}
		
		Debug.Log("< " + id.ToString()  +"> " + data);
		
		int nResult = 0;
		
		try
		{
			JsonData json = JsonMapper.ToObject(data);
			
			// 결과
			string sResult = json["result"].ToString();
			nResult = Convert.ToInt32(sResult);
			
			CSingletonObj<CGameMgr>.Inst.m_IsReceived = true;
			
			// 정상
			if (nResult == 0)
			{
				SetInitWorldIdx( json );
				CSingletonObj<CGameMgr>.Inst.m_IsAccessFailed = false;
				return;
			}
			else
			{
				CSingletonObj<CGameMgr>.Inst.m_IsAccessFailed = true;
			}
			
		}
		catch( Exception e )
		{
			Debug.LogException(e);
			CSingleton<CServerConn>.Inst.ReleaseEvent(OnHttpResponse_MoveToNextWorld);
			return;
		}
		
		CSingleton<CServerConn>.Inst.ReleaseEvent(OnHttpResponse_MoveToNextWorld);
	}
	
	/// <summary>
	/// The reply's cash and lastworld overwrite the client's values, and the current world is moved
	/// to match the last world, as at login.
	/// </summary>
	public void SetInitWorldIdx( JsonData json )
	{
		CSaveInfo info = CSingletonObj<CGameMgr>.Inst.SaveInfo;
		
		try 
		{
			int nUserCash = Convert.ToInt32(json["cash"].ToString());
			int iWorld = Convert.ToInt32(json["lastworld"].ToString());

			info.m_nCash = nUserCash;
			info.m_iLastWorld = iWorld;
			info.m_iNowWorld = info.m_iLastWorld;
						
			CSingleton<CServerConn>.Inst.ReleaseEvent(OnHttpResponse_MoveToNextWorld);			

			Debug.Log("[ACK] Cash NextWorld --> success.");
		}
		catch( Exception e )
		{
			Debug.LogException(e);
		}		
	}
	#endregion

	#region 광고시청 이후 보상 처리
	public void RequestToServer_SuccessAD(int nType, int nReward)
	{
		// Reports the ad type and reward amount. The reply is only checked for result 0; nothing
		// in SaveInfo changes here.
		CSaveInfo info = CSingletonObj<CGameMgr>.Inst.SaveInfo;
		
		string sWebPage = "http://game.server.example/game_mine/set/ad/index.php";
		
		CSingleton<CServerConn>.Inst.OnHttpRequest += new CServerConn.HttpRequestDelegate(OnResponse_SuccessAD);
		
		System.Collections.Generic.Dictionary<string, string> dicPostData = new System.Collections.Generic.Dictionary<string, string>();
		dicPostData.Add("key",          info.SessionKey);
		
		dicPostData.Add("type",    nType.ToString());
		dicPostData.Add("reward",    nReward.ToString());
		
		// 웹 접근..
		CSingleton<CServerConn>.Inst.post(205, sWebPage, dicPostData);
	}
	
	public void OnResponse_SuccessAD(int id, WWW www, string data)
	{
		if (!OnResponse_SetCommon(id, www, data, OnResponse_SuccessAD))
			return;
		
		CSingleton<CServerConn>.Inst.ReleaseEvent(OnResponse_SuccessAD);
	}	
	#endregion
	#region 자동 AP 충전때를 장시간 미접속했을때, retain 됐던 AP를 db에 저장하기 위해서 호출.
	public void RequestToServer_SaveAp()
	{

		// Sends the client's m_nAp as it stands, and the reply is only checked for result 0.
		CSaveInfo info = CSingletonObj<CGameMgr>.Inst.SaveInfo;
		
		string sWebPage = "http://game.server.example/game_mine/set/ap/chargeap.php";
		
		CSingleton<CServerConn>.Inst.OnHttpRequest += new CServerConn.HttpRequestDelegate(OnResponse_SaveAp);
		
		System.Collections.Generic.Dictionary<string, string> dicPostData = new System.Collections.Generic.Dictionary<string, string>();
		dicPostData.Add("key",          info.SessionKey);
		
		int nAp = CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nAp;
		dicPostData.Add("ap",    nAp.ToString());
		
		// 웹 접근..
		CSingleton<CServerConn>.Inst.post(206, sWebPage, dicPostData);
	}
	
	public void OnResponse_SaveAp(int id, WWW www, string data)
	{
		if (!OnResponse_SetCommon(id, www, data, OnResponse_SaveAp))
			return;
		
		CSingleton<CServerConn>.Inst.ReleaseEvent(OnResponse_SaveAp);
	}
	#endregion

    #region 랭킹용 리스트 얻기.
    public void RequestToServer_Rank()
    {

        // Flags are cleared for the handler to set, and only the session key is sent. The whole
        // list comes back in one reply for SetInitRank.
        CSingletonObj<CGameMgr>.Inst.m_IsReceived = false;
        CSingletonObj<CGameMgr>.Inst.m_IsAccessFailed = false;

        CSaveInfo info = CSingletonObj<CGameMgr>.Inst.SaveInfo;

        string sWebPage = "http://game.server.example/game_mine/set/rank/index.php";

        CSingleton<CServerConn>.Inst.OnHttpRequest += new CServerConn.HttpRequestDelegate(OnHttpResponse_RankList);

        System.Collections.Generic.Dictionary<string, string> dicPostData = new System.Collections.Generic.Dictionary<string, string>();
        dicPostData.Add("key", info.SessionKey);

        // 웹 접근..
        CSingleton<CServerConn>.Inst.post(207, sWebPage, dicPostData);
    }

    private void OnHttpResponse_RankList(int id, WWW www, string data)
    {
        // 네트워크 문제
        if (www.error != null)
        {
            string strMsg = "Rank error.";
            _DEF.MsgBox(_MsgBoxUI.EMBTYPE.MB_OK, strMsg, m_kParentUI.transform);

            Debug.Log("[Error] " + www.error);
            CSingleton<CServerConn>.Inst.ReleaseEvent(OnHttpResponse_RankList);
            return;
        }

        // 웹페이지를 확인할수 없을 경우
        if (www.text == string.Empty)
        {
            Debug.Log("[Error] ID = " + id.ToString() + ": www is empty!!!!!");
            CSingleton<CServerConn>.Inst.ReleaseEvent(OnHttpResponse_RankList);
            return;
        }

        Debug.Log("< " + id.ToString() + "> " + data);

        int nResult = 0;

        try
        {
            JsonData json = JsonMapper.ToObject(data);

            // 결과
            string sResult = json["result"].ToString();
            nResult = Convert.ToInt32(sResult);

            CSingletonObj<CGameMgr>.Inst.m_IsReceived = true;
			
            // 정상
            if (nResult == 0)
            {
                SetInitRank(json);
                CSingletonObj<CGameMgr>.Inst.m_IsAccessFailed = false;
                return;
            }
            else
            {
                CSingletonObj<CGameMgr>.Inst.m_IsAccessFailed = true;
            }

        }
        catch (Exception e)
        {
            Debug.LogException(e);
            CSingleton<CServerConn>.Inst.ReleaseEvent(OnHttpResponse_RankList);
            return;
        }

        CSingleton<CServerConn>.Inst.ReleaseEvent(OnHttpResponse_RankList);
	}

    /// <summary>
    /// allname and allscore are single strings split on '%', and count says how many entries to
    /// read; position i gets rank i+1. Example: count 2, allname "a%b", allscore "900%700" give
    /// ranks "1" a 900 and "2" b 700. The player's own rank and score are stored as the server's
    /// strings.
    /// </summary>
    public void SetInitRank(JsonData json)
    {
        CSaveInfo info = CSingletonObj<CGameMgr>.Inst.SaveInfo;

        try 
        {
            string sCount = json["count"].ToString();
            string sAllName = json["allname"].ToString();
            string sAllScore = json["allscore"].ToString();

            int count = Convert.ToInt32(sCount);
            char delimiter = '%'; 
            string []names = sAllName.Split(delimiter);
            string []scores = sAllScore.Split(delimiter);

            CSingletonObj<CGameMgr>.Inst.SaveInfo.m_MyRank.sRank = json["myrank"].ToString();
            CSingletonObj<CGameMgr>.Inst.SaveInfo.m_MyRank.sScore = json["myscore"].ToString();

            // Cleared before refilling. If count exceeds the number of split pieces, indexing
            // throws partway through the loop and the catch logs it, leaving the entries added up
            // to that point.
            info.m_listRank.Clear();
            for (int i = 0; i < count; i++) {
                CSaveInfo.SRank rank = new CSaveInfo.SRank((i + 1).ToString(), scores[i], names[i]);
                info.m_listRank.Add(rank);
            }

            CSingleton<CServerConn>.Inst.ReleaseEvent(OnHttpResponse_RankList);			

            Debug.Log("[ACK] Get Rank List --> success.");
        }
        catch( Exception e )
        {
            Debug.LogException(e);
        }		
	}

    #endregion
}
