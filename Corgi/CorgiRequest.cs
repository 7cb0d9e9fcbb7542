/*
 * Wraps one client request (its URL, JSON parameters, auth flag and callback) and turns the
 * server's reply into either a callback or an error dialog. ProcessResponse reads the reply's
 * "status" object. On success it syncs the shared CorgiTime clock offset and invokes the callback.
 * On a non-Ok code, or when an error message was already set, it hands off to ProcessError, which
 * maps the message text or CodeType to a localized dialog whose answer handler retries, restarts
 * the game phase, opens the gem shop or quits. Static start and end events bracket each request
 * for outside listeners, and most dialog handlers clear the RequestError guide condition that a
 * failed reply adds. Subclasses hook in through PostProcess, ProcessError, IgnoreTimeout and
 * NoAuth.
 */
using UnityEngine;
using System;
using System.Text;
using Corgi;
using Corgi.UI;
using Corgi.GameLogic;

/// <summary>
/// Each instance is also the unit that gets resent: RetryProtocol passes this same object back to
/// CorgiClient.Request, so Url, Params, Callback and retryNum carry over from one attempt to the
/// next.
/// </summary>
public class CorgiRequest 
{
    /// <summary>
    /// Number of counted Retry dialogs already shown for this request. RetryRequest raises it. It
    /// returns to 0 after a reply passes ProcessResponse's checks, or when the limit switches the
    /// user to a Reconnect dialog.
    /// </summary>
    private int retryNum = 0;
    /// <summary>
    /// With 3, a run of counted errors shows three Retry dialogs in a row, and the fourth failure
    /// offers Reconnect instead.
    /// </summary>
    private const int maxRetryNum = 3;

    /// <summary>
    /// Shared signature of both static events; the argument is the request that started or ended.
    /// </summary>
    public delegate void DelegateNotify(CorgiRequest i_req);
    /// <summary>
    /// Static, so one subscriber list sees every request of every subclass. It is raised in the
    /// constructor and again when RetryProtocol resends successfully.
    /// </summary>
    public static event DelegateNotify EventStartNotify = null;
    /// <summary>
    /// Raised at the top of ProcessError on failure and by PostProcess on the success path. For an
    /// error code that CorgiClient lists for post-processing, both run, so listeners get it twice
    /// for that request.
    /// </summary>
    public static event DelegateNotify EventEndNotify = null;

    /// <summary>
    /// The constructor sets this to true; a subclass turns it off by calling NoAuth in its own
    /// constructor body.
    /// </summary>
    public bool isAuth;                                // 헤더에 auth 값을 셋팅할 여부 기본은 true
    public string Url;                                // url
    public int Timeout;                                // 타임아웃
    /// <summary>
    /// Starts as a NULL-type JSONObject. ParamToJson and ParamToBytes treat that placeholder, or
    /// null, as "no parameters" and fill in a single studio field before printing.
    /// </summary>
    public JSONObject Params = new JSONObject(JSONObject.Type.NULL);                                // 파라미터
    /// <summary>
    /// ProcessResponse reads status.code, status.msg and status.timestamp from this object, and
    /// rejects a null Response or one without a "status" field.
    /// </summary>
    public JSONObject Response;                        // 응답
    public CorgiRequestCallback Callback;                        // 콜백 
    /// <summary>
    /// Non-null means the request failed; IsOk, ProcessResponse and ProcessError all branch on it.
    /// </summary>
    private string _errorMsg;                            // 실패시 에러메시지
    /// <summary>
    /// Set only by InitRequest and ProcessResponse; the switch in ProcessError reads it to choose
    /// the dialog.
    /// </summary>
    protected CodeType _resultCode;                    // 리턴 코드

    /// <summary>
    /// True until SetError runs. For error codes in CorgiClient's PostProcessErrorTypeList the
    /// callback still runs with this false, so callbacks have to check it.
    /// </summary>
    public bool IsOk { get { return _errorMsg == null; } }

    /// <summary>
    /// EventStartNotify fires before any assignment below, so listeners get a request whose
    /// Timeout, isAuth and Callback are still 0, false and null. Subclass constructor bodies run
    /// after this one, so a NoAuth call there overrides the isAuth = true set here.
    /// </summary>
    public CorgiRequest(CorgiRequestCallback callback) 
    {
        OnNtyStart(this);

        Timeout = 10000;
        isAuth = true;
        Callback = callback;
    }

    /// <summary>
    /// Reads UnknownError after InitRequest, Ok after a successful parse, or the server's own code
    /// when that code is not Ok.
    /// </summary>
    public Corgi.CodeType ResultCode { get { return _resultCode; } }

    /// <summary>
    /// Clears failure state: IsOk becomes true and ResultCode reads UnknownError until a reply is
    /// processed. ProcessError relies on UnknownError to tell a transport-level "CONNECTFAILURE"
    /// message apart from a server-reported code.
    /// </summary>
    public void InitRequest()
    {
        _errorMsg = null;
        _resultCode = CodeType.UnknownError;
    }

    /// <summary>
    /// Called once a reply or a transport failure is known. The order is: a preset error goes to
    /// ProcessError only. A malformed reply is recorded as "invalid protocol". A non-Ok server code
    /// goes to ProcessError and continues only if CorgiClient lists it. Only then come the clock
    /// sync, the retry counter reset, PostProcess and finally the callback.
    /// </summary>
    public void ProcessResponse() 
    {
        // A message already set through SetError means there is no usable Response, so only the
        // dialog path runs and the callback is skipped. _resultCode keeps its current value,
        // normally UnknownError from InitRequest.
        if (_errorMsg != null) 
        {
            ProcessError(_errorMsg);

            return;
        }

        // Guards every Response["status"] lookup below.
        if (Response == null || !Response.HasField("status"))
        {
            // The message is stored first so IsOk turns false. _resultCode is left as it was, and
            // "INVALID PROTOCOL" matches no text rule, so with UnknownError from InitRequest this
            // ends in the switch's default branch, a Reconnect dialog.
            SetError("invalid protocol");
            ProcessError("invalid protocol");
            return;
        }

        // The code arrives as a string inside status and is turned into CodeType through
        // ParseEnum. The raw string is kept for the guide condition below.
        string codeValue = CorgiJson.ParseString(Response["status"], "code");
        CodeType code = (CodeType)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(CodeType), codeValue);
        // Set to Ok first so the success path leaves ResultCode as Ok; the branch below overwrites
        // it for any other code.
        _resultCode = CodeType.Ok;

        if (code != CodeType.Ok) 
        {
            _resultCode = code;

            // This fallback text covers both a missing msg field and a msg that parses to null.
            string msg = "no message error";
            if(CorgiJson.IsValid(Response["status"], "msg")) 
            {
                msg = CorgiJson.ParseString(Response["status"], "msg");
                if (msg == null) 
                {
                    msg = "no message error";
                }
            }

            // Records the raw server code under the RequestError guide condition. RetryProtocol,
            // OKHandler, ReInapFinishHandler and the reconnect handlers remove it when the user
            // answers the dialog.
            Singleton<GuideManager>.Instance.AddGuideCondition(GuideConditionType.RequestError, 
                                                                new string[] { codeValue });

            // Storing the message before ProcessError makes IsOk false for any callback that still
            // runs further down.
            SetError(msg);

            ProcessError(msg); //콜백안불리네.

            // Most error codes stop here, so their callback never runs. Only codes in
            // CorgiClient's PostProcessErrorTypeList fall through to the clock sync, PostProcess
            // and the callback, which then sees IsOk false and ResultCode equal to that code.
            if (Singleton<CorgiClient>.Instance.PostProcessErrorTypeList.Contains(_resultCode) == false)
                return;
        }
            
        // Every reply that gets this far, whether successful or a listed error, resynchronizes the
        // client clock to status.timestamp, on the same millisecond scale as GetUtcNowMillis.
        long server = CorgiJson.ParseLong(Response["status"], "timestamp");
        // The local time is taken when the reply is processed, not when the request was sent, so
        // network delay is folded into the offset.
        long kstNowTimestamp = CorgiTime.GetUtcNowMillis() ;
        // Offset is server minus local. For example, a server stamp of 1,000,500 against a local
        // 1,000,000 stores +500, and the guild countdowns below read adjusted time through
        // GetUtcNowMillisOffset.
        CorgiTime.offsetTimestamp = server - kstNowTimestamp;
        CorgiTime.lastRequestTimestamp = server;

        // A reply that got through ends any run of counted retries, so the next failure of this
        // object again starts with three Retry dialogs.
        retryNum = 0;
        // EventEndNotify fires inside PostProcess, and any subclass override of PostProcess runs,
        // before Callback is invoked.
        PostProcess(this);

        if (Callback != null)
        {
            Callback(this);
        }
        else
        {
            // A request built with a null callback trips a debug assertion here rather than
            // throwing.
            DebugUtils.Assert(false);
        }
    }

    /// <summary>
    /// Stores the message only and shows nothing. Calling it before ProcessResponse sends the
    /// request down the error-only path.
    /// </summary>
    public void SetError(string msg) 
    {
        _errorMsg = msg;
    }

    /// <summary>
    /// Offers only a Reconnect dialog, whose handler restarts the game phase. Without a dialog UI
    /// nothing is shown.
    /// </summary>
    private void ReconnectRequest(string errorMsg)
    {
        Dialog dialogUI = Singleton<GamePhaseManager>.Instance.GetDialogUI();
        if (dialogUI != null)
        {
            dialogUI.ShowDialog(errorMsg, DialogType.Reconnect, ReconnectHandler);
        }
    }

    /// <summary>
    /// Counted retry. With maxRetryNum 3, retryNum goes 0→1, 1→2 and 2→3 across three Retry
    /// dialogs; the fourth call sees 3, shows Reconnect and resets the count to 0. Without a dialog
    /// UI, neither a dialog appears nor the count changes.
    /// </summary>
    private void RetryRequest(string errorMsg)
    {
        Dialog dialogUI = Singleton<GamePhaseManager>.Instance.GetDialogUI();
        if (dialogUI != null)
        {
            if (retryNum < maxRetryNum)
            {     
                dialogUI.ShowDialog(errorMsg, DialogType.Retry,  RetryProtocol);
                retryNum++;
            }
            else
            {
                dialogUI.ShowDialog(errorMsg, DialogType.Reconnect,  ReconnectHandler);
                retryNum = 0;
            }
        }
    }

    /// <summary>
    /// Retry dialog with no counter; used for timeouts and connection failures, so the user can
    /// retry as often as they choose.
    /// </summary>
    private void UnlimitedRetryRequest(string errorMsg)
    {
        Dialog dialogUI = Singleton<GamePhaseManager>.Instance.GetDialogUI();
        if (dialogUI != null)
        {
            dialogUI.ShowDialog(errorMsg, DialogType.Retry,  RetryProtocol);
        }
    }

    /// <summary>
    /// Handles every failure. EventEndNotify is raised first, so even the early returns below have
    /// signalled the end of the request. Rules on the message text (gem shortage, timeout,
    /// connection failure) are checked before the switch on _resultCode and take precedence over
    /// it. Virtual, so a subclass can replace this whole mapping.
    /// </summary>
    public virtual void ProcessError(string msg)
    { 
        OnNtyEnd(this);

        string errorString = null;

        // A request whose result is Ok gets no dialog, though EventEndNotify has already been
        // raised.
        if (_resultCode == CodeType.Ok)
            return;

		// Upper-casing makes the text comparisons below case-insensitive. A null msg skips every
		// text rule and goes straight to the code switch.
		string errorMsgUpper = (msg != null) ? msg.ToUpper() : null;

        if (errorMsgUpper != null)
        {
            #region exception user gem
            // Two spellings of the gem-shortage message open the gem shop instead of an error
            // dialog, and the return skips the code switch. If the gem shop dialog is unavailable,
            // nothing is shown.
            if (errorMsgUpper == "[CORGIERROR] NOTENOUGHGEM" || errorMsgUpper == "[CORGIERROR] NOT ENOUGH GEM")
            {
                GemShopDialog gemShopDialog = Singleton<GamePhaseManager>.Instance.GetGemShopDialog();
                if (gemShopDialog != null)
                {
                    gemShopDialog.Title = GameDataString.GetString("GemShopDialogTitle");
                    gemShopDialog.Open();
                }

                return;
            }
            #endregion

            #region exception timeout

            // Exact match on the timeout text. A subclass returning true from IgnoreTimeout gets
            // no dialog, yet still returns here without its callback.
            if (errorMsgUpper == "THE REQUEST TIMED OUT")
            {
                if (IgnoreTimeout() == false)
                {
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "requestTimeout");

                    // Gem purchases are split by product: productCode 1 gets a Reconnect dialog
                    // instead of the endless Retry. Any other product code, a missing productCode
                    // field, or any other URL gets the uncounted Retry dialog.
                    if (Url.Contains("/store/buyGemProduct") &&
                        Params.HasField("productCode"))
                    {
                        int productCode = CorgiJson.ParseInt(Params.GetField("productCode"));
                        if (productCode == 1)
                        {
                            ReconnectRequest(errorString);
                        }
                        else
                        {
                            UnlimitedRetryRequest(errorString);
                        }
                    }
                    else
                    {
                        UnlimitedRetryRequest(errorString);
                    }
                }
                return;
            }
            else if (errorMsgUpper.Contains("CONNECTFAILURE") && _resultCode == CodeType.UnknownError)
            {
                if (IgnoreTimeout() == false)
                {
                    errorString = GameDataString.GetNetworkConnectionErrorText();
                    UnlimitedRetryRequest(errorString);
                }
                
                return;
            }
            #endregion
        }

		// Every case of the switch below, NotEnoughGem included, sits inside this null check:
		// without a dialog UI nothing is shown for any code.
		Dialog dialogUI = Singleton<GamePhaseManager>.Instance.GetDialogUI();
        if (dialogUI != null)
        {
            // Codes lead to one of four outcomes: a counted Retry, a Reconnect that restarts the
            // game phase, an OK-only notice that just clears the guide condition, or a special
            // action (gem shop, combat scene, purchase finish, app quit). Codes without a case
            // fall to default, a Reconnect dialog.
            switch (_resultCode)
            {
                #region basic error code
                // These server-side failures share one text and use the counted retry, so after
                // three Retry dialogs the user is moved on to Reconnect.
                case CodeType.Error: // 디비 또는 Redis 문제
                case CodeType.Exception:
                case CodeType.REQUEST_FAIL_RECONNECT:
                case CodeType.BACK_REQUEST_ERROR:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode001");
                    RetryRequest(errorString);
                    break;
                #endregion

                #region request header error
                // InvalidAuth and NonceError offer only Reconnect, while TimestampError between
                // them uses the counted retry.
                case  CodeType.InvalidAuth:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCodeInvalidAuth");
                    dialogUI.ShowDialog(errorString, DialogType.Reconnect, ReconnectHandler);
                    break;
                    
                 case CodeType.TimestampError:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCodeTimestampError");
                    RetryRequest(errorString);
                    break;
                    
                case CodeType.NonceError:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCodeNonceError");
                    dialogUI.ShowDialog(errorString, DialogType.Reconnect, ReconnectHandler);
                    break;

                    
                // Unlike the other header errors, its handler also resets CommonModuleDelegate
                // before restarting.
                case CodeType.NoAuthToken:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCodeNoAuthToken");
                    dialogUI.ShowDialog(errorString, DialogType.Reconnect, ReconnectAndHiveInitHandler);
                    break;
                #endregion
                
                #region game error code
                case CodeType.ACCESS_DENIED:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode025");
                    dialogUI.ShowDialog(errorString, DialogType.Reconnect, ReconnectHandler);
                    break;

                case CodeType.TERMINATED_GAME_MASTER:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode003");
                    dialogUI.ShowDialog(errorString, DialogType.Reconnect, ReconnectHandler);
                    break;
                    
                case CodeType.BAD_USER: //차단 계정
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode004");
                    dialogUI.ShowDialog(errorString, DialogType.Reconnect, ReconnectHandler);
                    break;

                #endregion

                #region etc
                // Each OK-only case from here on shows a notice and leaves the game running;
                // OKHandler only clears the guide condition.
                case CodeType.CHECK_UPDATE_ERR_INVAL_PRODUCT: // 없는 상품
                case CodeType.InvalidParameter:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode005");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;

                case CodeType.UserNotExists: // 없는 유저
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode006");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;

                case CodeType.INVALID_FRIENDNO: // 없는 친구
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode007");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;

                case CodeType.AlreadyFriend:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode008");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;

                case CodeType.NOT_FRIEND_STATUS:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode009");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;

                case CodeType.AlreadyRequest:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode010");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;

                case CodeType.FriendRequestedMax:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode011");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;

                case CodeType.FriendMax:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode012");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;

                case CodeType.FRIEND_STRING_SEND_ADD_LIMIT:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode013");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;

                case CodeType.DB_ERROR_INSERT_PROTO:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode014");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;

                case CodeType.INVALID_EXCHANGE_ITEM:  //없는 교환 아이템 => 교환 테이블에 정보가 없는 경우
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode015");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;

                case CodeType.LIMIT_EXCHANGE_ITEM:  //갯수 제한 아이템 => 상품테이블 info1(거래기능) -1이면 교환 불가
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode016");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;

                case CodeType.PARAMS_REQUIRE_NOTNULL:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode017");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;


                case CodeType.USER_AIRBITLIMIT_EXCHANGE:       // AIr Bit,UserNo정보가 모자를 때
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode018");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;

                case CodeType.INVALID_EXCHANGE_CONDITION:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode019");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;

                case CodeType.FAIL_IAP_VERIFYR_RECEIPT_NOT_FOUND:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode027");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
					break;

                case CodeType.HIVE_INVALID_RECEIPT:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode020");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
					break;


                case CodeType.FAIL_IAP_INAPP_NOT_BUY:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode021");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
					break;

                case CodeType.FAIL_IAP_INAPP_ALREADY_BUY:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode022");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;
                    
                case CodeType.MaxUserForRaid:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "maxUserForRaid");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;
                    
                // When the current scene manager is a CombatSceneManager, it handles the
                // already-cleared dungeon itself and no dialog appears. The `as` cast gives null
                // for any other scene manager, and the user gets an OK notice instead.
                case CodeType.CANNOT_CHALENGE_CLEARED_DUNGEON:
                    CombatSceneManager sceneManager = Singleton<GamePhaseManager>.Instance.GetSceneManager() as CombatSceneManager;
                    if (sceneManager != null)
                    {
                        sceneManager.OnRaidClearedBySomeone();
                    }
                    else
                    {
                        errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode024");
                        dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    }
                    break;
                    
                // Same gem-shop handling as the text rule above, reached when the server reports
                // the code rather than the message. Unlike that rule, it runs only when the dialog
                // UI exists.
                case CodeType.NotEnoughGem:
                    GemShopDialog gemShopDialog = Singleton<GamePhaseManager>.Instance.GetGemShopDialog();
                    if (gemShopDialog != null)
                    {
                        gemShopDialog.Title = GameDataString.GetString("GemShopDialogTitle");
                        gemShopDialog.Open();
                    }
                    break;
                    
                case CodeType.INVALID_CONTENT: // 잘못된 콘텐츠(대표로 던젼 라이브러리의 컨텐츠)
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode026");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;
                    
                // Any answer to this dialog quits the application through ForceExitHandler.
                case CodeType.RepackageDetect: // 잘못된 레이드 버전
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "repackageDetect");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, ForceExitHandler, true, 0f);
                    break;

                case CodeType.AlreadyBuy: //이미 패키지 상품 구매
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "alreadyBuy");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;
                
                case CodeType.CANNOT_CONNECT_HIVE_SERVER: //하이브 서버에 묶힌 번들 디비 초기화시 오류
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode028");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
					break;

                case CodeType.HIVE_EXCEPTION_REQUEST: //하이브 사이드에서 Request Exception
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode029");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;

                // Both timeout variants share one text and a Reconnect dialog.
                case CodeType.HIVE_REQUEST_TIMEOUT:
                case CodeType.HIVE_REQUEST_TIMEOUT_OVER:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode030");
                    dialogUI.ShowDialog(errorString, DialogType.Reconnect, ReconnectHandler);
                    break;

				// The answer runs ReInapFinishHandler, which calls InAppFinish on CorgiHiveHelper.
				case CodeType.NOT_VERIFIED_PURCHASE:
					errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode031");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, ReInapFinishHandler, true, 0f);
					break;

                case CodeType.HIVE_CANNOT_SENDGIFT_NOFRIEND:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode032");
                    dialogUI.ShowDialog(errorString, DialogType.Reconnect, ReconnectHandler);
                    break;

                case CodeType.INVALID_NICKNAME:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode033");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;

				// GuildJoinTimestamp supplies the text, filled in with the time left before the
				// user can rejoin.
				case CodeType.CANNOT_JOIN_FOR_SOMETIME:
					errorString = GuildJoinTimestamp();

					dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
					break;
				case CodeType.CANNOT_JOIN_BUSINESS_HOUR:
					errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode035");

					dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
					break;
				case CodeType.CANNOT_JOIN_DAY_OF_WEEK:
					errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode036");

					dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
					break;
				case CodeType.DB_CANNOT_JOIN_ONE_HOUR:
					errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode037");

					dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
					break;

				case CodeType.INVALID_TOKEN:		// reconnect 메뉴도 없이 연결시도하여 invalid token 발생할 경우 reconnect 시도
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "reconnectErrorCode000");
                    dialogUI.ShowDialog(errorString, DialogType.Reconnect, this.ReconnectHandler);
					break;

                case CodeType.INVALID_ACCESSTOKEN:     // 내 토큰 변경 브로드캐스트시 reconnect, battleserver 연결을 위해서도 사용
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "reconnectErrorCode001");
                    dialogUI.ShowDialog(errorString, DialogType.Reconnect, this.ReconnectHandler);
					break;

				case CodeType.INVALID_BATTLE_TOKEN:		// battleserver 에서 사용, battleserver 의 반응이 없다.
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "reconnectErrorCode002");
					dialogUI.ShowDialog(errorString, DialogType.Reconnect, this.ReconnectHandler);
					break;

				case CodeType.HIVE_ADD_GUILD_MEMBER_EXCEPTION:
					errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "reconnectErrorCode003");
					dialogUI.ShowDialog(errorString, DialogType.Reconnect, this.ReconnectHandler );
					break;

				case CodeType.TIME_ADJUST_ERROR:		// 하이브 서버에서 verify 결과 timestamp 가 1시간 넘게 차이날 경우 나는 에러. 					
					errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "reconnectErrorCode004");
					dialogUI.ShowDialog(errorString, DialogType.Reconnect, this.ReconnectHandler );
					break;

				case CodeType.AlreadyHasGuild:
					errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "alreadyHasGuild");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
					break;
               
                // GuildExitTimestamp supplies the text, filled in with the days, hours and minutes
                // still to wait.
                case CodeType.MustSomeDayPassedForGuild:
                    errorString=GuildExitTimestamp();
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
                    break;

                case CodeType.MustClearNormalDungeonForGuild:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "mustClearNormalDungeonForGuild");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
					break;
                case CodeType.InvalidGuildName:
					errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "invalidGuildName");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
					break;                       
                case CodeType.DuplicateGuildName:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "duplicateGuildName");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
					break;

				case CodeType.GuildAlreadyRequest:
					errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "guildAlreadyRequest");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
					break;
				case CodeType.AlreadyJoinedGuild:
					errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "alreadyJoinedGuild");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
                    break;
                                             

				case CodeType.GuildAlreadyInvite:
					errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "guildAlreadyInvite");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
					break;
				case CodeType.GuildMaxMember:
					errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "guildMaxMember");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
					break;
				case CodeType.GuildMaxMemberInvite:
					errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "guildMaxMemberInvite");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
					break;
				case CodeType.GuildNotExists:
					errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "guildNotExists");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
					break;
                case CodeType.NoGuildAuth:
					errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "noGuildAuth");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
                    break;
                
                case CodeType.NoMoreOfficer:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "noMoreOfficer");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
                    break;
                
                case CodeType.MaxTryCount:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "maxTryCount");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
                    break;                                               
                
                case CodeType.GuildQueryInvalid:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "guildQueryInvalid");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
                    break;
                
                case CodeType.CannotExitCaption:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "cannotExitCaption");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
                    break;

                case CodeType.CannotExitCosRaid:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "cannotExitCosRaid");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
                    break;
                
                case CodeType.GuildRaidAlreadyDeclare:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "guildRaidAlreadyDeclare");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
                    break;
                
                case CodeType.GuildRaidIsGiveUp:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "guildRaidIsGiveUp");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
                    break;
                
                case CodeType.GuildRaidIsSuccess:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "guildRaidIsSuccess");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
                    break;
                
                case CodeType.GuildRaidIsFailed:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "guildRaidIsFailed");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
                    break;
                
                case CodeType.NoGuildMember:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "noGuildMember");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
                    break;

                case CodeType.GuildMaxStoreCount:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "guildMaxStoreCount");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
                    break;

                case CodeType.AlreadyGotGuildReward:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "alreadyGotGuildReward");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
                    break;
                
                case CodeType.NotAccomplishedMission:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "notAccomplishedMission");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
                    break;

                case CodeType.ProductNotYet:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "productNotYet");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
                    break;

                case CodeType.ProductFinished:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "productFinished");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
                    break;

                case CodeType.NoProductInfo:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "noProductInfo");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
                    break;

                case CodeType.GuildRaidMaxSuccess:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "guildRaidMaxSuccess");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
                    break;

                case CodeType.NoAuthChangeNickname:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "noAuthChangeNickname");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
                    break;

                case CodeType.OverVipLimit:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "overVipLimit");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, this.OKHandler, true, 0f);
                    break;

                //-------------------------------------------
                // BossRaid 관련
                //-------------------------------------------
                case CodeType.CanJoinTwice:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "canJoinTwice");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;

                case CodeType.BossRaidIsDone:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "bossRaidIsDone");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;                        

                case CodeType.CanOpenBossRaid:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "canOpenBossRaid");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;

                case CodeType.BossRaidSummonCount:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "bossRaidSummonCount");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;

                case CodeType.BossRaidParticipateCount:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "bossRaidParticipateCount");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;

                // Unlike the neighbouring boss raid codes, this one shows a Reconnect dialog
                // rather than an OK notice.
                case CodeType.BossRaidChargeCount:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "bossRaidChargeCount");
                    dialogUI.ShowDialog(errorString, DialogType.Reconnect, ReconnectHandler);
                    break;

                case CodeType.BossRaidSummonNoGuild:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "bossRaidSummonNoGuild");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;

                case CodeType.RaidMaxMemberError:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "bossRaidMaxMemberError");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;

                #region temp error
                // Each numbered temp code maps to the string key with the same number. The
                // ReconnectTempError group restarts the game phase; the OKOnlyTempError group
                // further down only notifies.
                case CodeType.ReconnectTempError0:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "reconnectTempErrorCode000");
                    dialogUI.ShowDialog(errorString, DialogType.Reconnect, ReconnectHandler);
                    break;

                case CodeType.ReconnectTempError1:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "reconnectTempErrorCode001");
                    dialogUI.ShowDialog(errorString, DialogType.Reconnect, ReconnectHandler);
                    break;

                case CodeType.ReconnectTempError2:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "reconnectTempErrorCode002");
                    dialogUI.ShowDialog(errorString, DialogType.Reconnect, ReconnectHandler);
                    break;

                case CodeType.ReconnectTempError3:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "reconnectTempErrorCode003");
                    dialogUI.ShowDialog(errorString, DialogType.Reconnect, ReconnectHandler);
                    break;

                case CodeType.ReconnectTempError4:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "reconnectTempErrorCode004");
                    dialogUI.ShowDialog(errorString, DialogType.Reconnect, ReconnectHandler);
					break;

				case CodeType.ReconnectTempError5:
					errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "reconnectTempErrorCode005");
					dialogUI.ShowDialog(errorString, DialogType.Reconnect, ReconnectHandler);
					break;

				case CodeType.ReconnectTempError6:
					errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "reconnectTempErrorCode006");
					dialogUI.ShowDialog(errorString, DialogType.Reconnect, ReconnectHandler);
					break;

				case CodeType.ReconnectTempError7:
					errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "reconnectTempErrorCode007");
					dialogUI.ShowDialog(errorString, DialogType.Reconnect, ReconnectHandler);
					break;

				case CodeType.ReconnectTempError8:
					errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "reconnectTempErrorCode008");
					dialogUI.ShowDialog(errorString, DialogType.Reconnect, ReconnectHandler);
					break;

				case CodeType.ReconnectTempError9:
					errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "reconnectTempErrorCode009");
					dialogUI.ShowDialog(errorString, DialogType.Reconnect, ReconnectHandler);
					break;

                //-------------------------------------------
                case CodeType.OKOnlyTempError0:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "OKOnlyTempErrorCode000");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;
                    
                case CodeType.OKOnlyTempError1:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "OKOnlyTempErrorCode001");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;
                    
                case CodeType.OKOnlyTempError2:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "OKOnlyTempErrorCode002");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;                      

                case CodeType.OKOnlyTempError3:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "OKOnlyTempErrorCode003");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;

                case CodeType.OKOnlyTempError4:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "OKOnlyTempErrorCode004");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;

                case CodeType.OKOnlyTempError5:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "OKOnlyTempErrorCode005");
                    dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
                    break;

				case CodeType.OKOnlyTempError6:
					errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "OKOnlyTempErrorCode006");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
					break;

				case CodeType.OKOnlyTempError7:
					errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "OKOnlyTempErrorCode007");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
					break;

				case CodeType.OKOnlyTempError8:
					errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "OKOnlyTempErrorCode008");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
					break;

				case CodeType.OKOnlyTempError9:
					errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "OKOnlyTempErrorCode009");
					dialogUI.ShowDialog(errorString, DialogType.OKOnly, OKHandler, true, 0f);
					break;                        

                #endregion
                #endregion

                // No dialog is shown for this code, so no handler runs and the RequestError guide
                // condition is not cleared here.
                case CodeType.REQUEST_FAIL_GOTOTITLE:
                    break;

                // Any code without its own case ends up here as a Reconnect dialog, including
                // UnknownError from the invalid-protocol path and a preset error that matched no
                // text rule.
                default:
                    errorString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode001");
                    dialogUI.ShowDialog(errorString, DialogType.Reconnect, ReconnectHandler);
                    break;
            }
        }
    }


    /// <summary>
    /// Builds the leave-guild wait message. It loads the template, and when MyGuildInfo has an exit
    /// timestamp above 0 it formats the time left until that stamp plus guildFoundResetTime hours,
    /// measured from server-adjusted now. With a stamp of 0 or below, the template is returned
    /// unformatted.
    /// </summary>
    private string GuildExitTimestamp()
    {
        string kickedMsg = string.Empty;

        kickedMsg = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "mustSomeDayPassedForGuild");
        //"길드 가입 후 [XXX]일 이내에 탈퇴 할 수 없습니다. 가입 후 [XXX]일, [XXX]시간, [XXX]분이 지나야 재참여할 수 있습니다."

        GuildInfo info = Singleton<GuildManager>.Instance.MyGuildInfo;
        if (info.guildExitTimestamp > 0)
        {
            //현재 시간
            System.DateTime now = CorgiTime.ConvertToDatetime(CorgiTime.GetUtcNowMillisOffset());  //서버과 스마트폰 시간 오차만큼 더한다

            //정책인 시간
            int guildExitResetTime = Singleton<GuildManager>.Instance.GetGuildConfig("guildFoundResetTime");

            //멤버가 탈퇴한 시간
            System.DateTime kickedTime = CorgiTime.ConvertToDatetime(Singleton<GuildManager>.Instance.MyGuildInfo.guildExitTimestamp);
            string remainTimeFmt = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "guildShopBlessTime");
            // Here the config value is added as hours. Example: exit at 10:00 with 24 gives a
            // deadline of 10:00 the next day.
            System.DateTime currTime = kickedTime.AddHours(guildExitResetTime);
            // Continuing the example, at 15:30 on the exit day the span is 18 h 30 min. If now is
            // already past the deadline, the span is negative and so are its parts.
            System.TimeSpan remainTime = currTime - now;
            // Days, Hours and Minutes are components, not totals: 30 hours left formats as 1 day,
            // 6 hours, 0 minutes.
            kickedMsg = CorgiString.Format(kickedMsg, remainTime.Days, remainTime.Hours, remainTime.Minutes);
        }
        

        return kickedMsg;
    }


    /// <summary>
    /// Same calculation for the rejoin wait, but guildRejoinResetTime is added as minutes. Exit at
    /// 10:00 with 90 and now 10:20 leaves 70 minutes, formatted as 0 days, 1 hour, 10 minutes. A
    /// stamp of 0 or below returns the raw template.
    /// </summary>
    private string GuildJoinTimestamp()
    {
        string kickedMsg = string.Empty;

        kickedMsg = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "errorCode034");
        //"길드 가입입니다. 최소XX일 [XXX]시간, [XXX]분이 지나야 재참여할 수 있습니다."

        GuildInfo info = Singleton<GuildManager>.Instance.MyGuildInfo;
        if (info.guildExitTimestamp > 0)
        {
            //현재 시간
            System.DateTime now = CorgiTime.ConvertToDatetime(CorgiTime.GetUtcNowMillisOffset());  //서버과 스마트폰 시간 오차만큼 더한다


            //정책인 시간
            int guildExitRecruit = Singleton<GuildManager>.Instance.GetGuildConfig("guildRejoinResetTime");

            //멤버가 탈퇴한 시간
            System.DateTime kickedTime = CorgiTime.ConvertToDatetime(Singleton<GuildManager>.Instance.MyGuildInfo.guildExitTimestamp);
            string remainTimeFmt = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.NETWORK, "guildShopBlessTime");
            System.DateTime currTime = kickedTime.AddMinutes(guildExitRecruit);
            System.TimeSpan remainTime = currTime - now;
            kickedMsg = CorgiString.Format(kickedMsg, remainTime.Days, remainTime.Hours, remainTime.Minutes);

        }
        
        return kickedMsg;
    }

    /// <summary>
    /// Answer handler for Retry dialogs. Any answer clears the guide condition. On Retry it resends
    /// this same object through CorgiClient.Request, and only if that call returns true it raises
    /// EventStartNotify again, pairing with the EventEndNotify that ProcessError already raised.
    /// </summary>
    public void RetryProtocol(DialogAnswerType dialogAnswer)
    {
        Singleton<GuideManager>.Instance.RemoveGuideCondition(GuideConditionType.RequestError);

        switch (dialogAnswer)
        {
            case DialogAnswerType.Retry:
                if (Singleton<CorgiClient>.Instance.Request(this))
                {
                    OnNtyStart(this);
                }
                break;
        }
    }

    /// <summary>
    /// A Reconnect answer restarts the game phase; any other answer only clears the guide
    /// condition.
    /// </summary>
    protected void ReconnectHandler(DialogAnswerType dialogAnser)
    {
        Singleton<GuideManager>.Instance.RemoveGuideCondition(GuideConditionType.RequestError);

        switch (dialogAnser)
        {
            case DialogAnswerType.Reconnect:
                {
                    Singleton<GamePhaseManager>.Instance.Restart();
                }
                break;
        }
    }

    /// <summary>
    /// Same as ReconnectHandler, except that CommonModuleDelegate.Reset runs before Restart; used
    /// for NoAuthToken.
    /// </summary>
    protected void ReconnectAndHiveInitHandler(DialogAnswerType dialogAnser)
    {
        Singleton<GuideManager>.Instance.RemoveGuideCondition(GuideConditionType.RequestError);

        switch (dialogAnser)
        {
            case DialogAnswerType.Reconnect:
                {
                    CommonModuleDelegate.Reset();
                    Singleton<GamePhaseManager>.Instance.Restart();
                }
                break;
        }
    }

    /// <summary>
    /// Does not look at the answer: any dismissal clears the guide condition and calls InAppFinish.
    /// </summary>
    protected void ReInapFinishHandler(DialogAnswerType dialogAnser)
    {
        Singleton<GuideManager>.Instance.RemoveGuideCondition(GuideConditionType.RequestError);

        Singleton<CorgiHiveHelper>.Instance.InAppFinish();
    }

    /// <summary>
    /// On OK, a guest user gets a restart of the game phase and anyone else a Logout with a null
    /// argument. Unlike most handlers here, it does not remove the RequestError guide condition.
    /// </summary>
    protected void HiveLogoutHandler(DialogAnswerType dialogAnser)
    {
        switch (dialogAnser)
        {
            case DialogAnswerType.OK:
            {
                if (Singleton<CorgiUserInfo>.Instance.isGuset)         //user가 게스트일 때, 
                {
                    Singleton<GamePhaseManager>.Instance.Restart();
                    return;
                }

                Singleton<CorgiHiveHelper>.Instance.Logout(null);
            }
            break;
        }
    }
    

    /// <summary>
    /// Quits whatever the answer. Application.Quit is ignored in the Unity Editor, so only the log
    /// line appears there.
    /// </summary>
    protected void ForceExitHandler(DialogAnswerType dialogAnser)
    {
        UnityEngine.Debug.Log("ForceExitHandler");
        Application.Quit();
    }

    /// <summary>
    /// Acknowledgement only: removes the RequestError condition that ProcessResponse added.
    /// </summary>
    protected void OKHandler(DialogAnswerType dialogAnser)
    {
        Singleton<GuideManager>.Instance.RemoveGuideCondition(GuideConditionType.RequestError);
    }

    /// <summary>
    /// Runs just before the callback, on success and for listed error codes. Overrides should call
    /// the base so EventEndNotify still fires; otherwise listeners never see a successful request
    /// end.
    /// </summary>
    protected virtual void PostProcess(CorgiRequest req) 
    {
        OnNtyEnd(this);
    }
	
    public virtual bool IsBackground { get { return false; }} // true : 화면이 전환될때
    
    /// <summary>
    /// Overriding this to return true silences both the timeout and the CONNECTFAILURE dialogs in
    /// ProcessError; the request still ends without its callback.
    /// </summary>
    public virtual bool IgnoreTimeout() { return false; }

    /// <summary>
    /// Call it from the subclass constructor body, which runs after the base constructor has set
    /// isAuth to true.
    /// </summary>
    protected void NoAuth() 
    {
        isAuth = false;
    }

    /// <summary>
    /// Lower-cases only the first character: "UserInfo" becomes "userInfo" and "A" becomes "a". An
    /// empty string makes Substring(0, 1) throw ArgumentOutOfRangeException, and null throws
    /// NullReferenceException.
    /// </summary>
    public string ConvertEnumString(string inputStr)
    {
        string firstWord = inputStr.Substring(0, 1).ToLower() + inputStr.Substring(1);

        return firstWord;
    }

    /// <summary>
    /// Prints Params with JSONObject.print. With no parameters (null or the NULL-type placeholder)
    /// it first adds "studio": "corgi", so the text is an object holding just that field. The
    /// change stays in Params, so a later call finds an object and does not add the field again.
    /// </summary>
    public string ParamToJson()
    {
        if (this.Params == null || this.Params.type == JSONObject.Type.NULL)
        {
            if (this.Params == null)
                this.Params = new JSONObject(JSONObject.Type.NULL);
            this.Params.AddField("studio", "corgi");
        }

        string param = this.Params.print();

        return param;
    }

    /// <summary>
    /// Uses the same defaulting as ParamToJson, then encodes the text as UTF-8; non-ASCII
    /// characters such as Hangul take three bytes each. Whichever of the two methods runs first
    /// fills in the default.
    /// </summary>
    public byte[] ParamToBytes()
    {
        if (this.Params == null || this.Params.type == JSONObject.Type.NULL)
        {
            if (this.Params == null)
                this.Params = new JSONObject(JSONObject.Type.NULL);
            this.Params.AddField("studio", "corgi");
        }

        string param = this.Params.print();

        return UTF8Encoding.UTF8.GetBytes(param);
    }

    public void PrintDebug() 
    {
        if(this.Params!=null)
        {
            
        }
    }

    public bool validateParams(JSONObject reqParams)
    {    
        return true;
    }

    #region EvnetTrigger
    /// <summary>
    /// Private, so only the constructor and a successful resend in RetryProtocol raise the start
    /// event.
    /// </summary>
    private void OnNtyStart(CorgiRequest i_req)
    {
        if (EventStartNotify != null)
        {
            EventStartNotify(i_req);
        }
    }

    /// <summary>
    /// Protected so subclasses that override PostProcess or ProcessError can still raise the end
    /// event themselves.
    /// </summary>
    protected void OnNtyEnd(CorgiRequest i_req)
    {
        if (EventEndNotify != null)
        {
            EventEndNotify(i_req);
        }
    }
    #endregion
}
