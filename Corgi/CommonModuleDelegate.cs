using System;
using System.Collections.Generic;
using Corgi;
using UnityEngine;
using MiniJSON;
using Corgi.UI;

public static class CommonModuleDelegate
{
    //
    // Static Fields
    //
    public static string authType       = null;
    public static string _cachedInAppPid;

    public static string did                  = null;
    public static string vid                  = null;
    public static string uid                  = null;
    public static string sessionKey           = null;
    public static string currentVid                  = null;
    public static string usedVid                  = null;

    public static bool isInitilized           = false;
    public static bool isAuthorized           = false;
    public static bool isAutoLogin            = false;
    public static bool isLogined              = false;
    public static bool isSelectMode              = false;

    public static int offerwallState = 0;

    public static bool IsActiveOfferwall
    {
        get
        {
            if (offerwallState == -14) return true;

            return false;
        }
    }

    public static string InAppMarket
    {
        get
        {
            return "google";
        }
    }

    public static string InAppCurrencyCode
    {
        get
        {
            foreach (var info in _inAppInfoList)
            {

                if (_cachedInAppPid == info.pid)
                {
                    Debug.Log("Get CurrencyCode : " + info.currencyCode);
                    return info.currencyCode;
                }
            }

            return "N/A";
        }
    }

    public static string InAppProductPrice
    {
        get
        {
            foreach (var info in _inAppInfoList)
            {
                if (_cachedInAppPid == info.pid)
                {
                    return info.formattedString;
                }
            }

            return "N/A";
        }
    }

    private static InAppInfo GetInappInfo(string pid)
    {
        foreach (InAppInfo info in _inAppInfoList)
        {
            if (_cachedInAppPid == info.pid)
            {
                return info;
            }
        }
        return null;
    }

    public static AppInfo appInfo = new AppInfo();
    public static List<InAppInfo> _inAppInfoList = new List<InAppInfo>();

    public static bool isLoadedAppInfo        = false;

#if UNITY_IOS
    public static string DeviceInfo
    {
        get { return "ios"; }
    }
#elif UNITY_ANDROID
    public static string DeviceInfo
    {
        get { return "android"; }
    }
#else
    public static string DeviceInfo
    {
        get { return "standalone"; }
    }
#endif
    public static bool isStaging
    {
        get
        {
            return false;
        }
    }

    public static bool isShowLog
    {
        get
        {
            return false;
        }
    }

    //
    // Static Methods
    //
    
    public struct AppInfo
    {
        public string deviceModel;
        public string osVersion;
        public string country;
        public string language;
        public string platform;
        public string androidDID;
        public string macAdress;
        public string mcc;
    };

    public class InAppInfo
    {
        public string pid;
        public string formattedString;
        public string localizedTitle;
        public string localizedDescription;
        public string currencyCode;
        public long amountMicros;
    };

    //
    // info core delegate
    //
    public static void Reset()
    {
        did                  = string.Empty;
        vid                  = string.Empty;
        uid                  = string.Empty;
        sessionKey           = string.Empty;
        authType             = string.Empty;
        currentVid           = string.Empty;
        usedVid              = string.Empty;

        isInitilized         = false;
        isLogined            = false;
        isAutoLogin          = false;
        isAuthorized         = false;
        isSelectMode         = false;
    }

    public static string GetInAppItemFormatedString(string pid)
    {
        foreach (var info in _inAppInfoList)
        {
            if (info.pid == pid)
            {
                return info.formattedString;
            }
        }
        return null;
    }

    public static void Log(string str)
    {
    }

    public static void Log(VelraRia.Error error)
    {
        if (null == error) return;

        string str = "error log( " + error.code + " ) : " + error.message;

        Debug.Log(str);
    }

    private static void LoadAppInfo()
    {
        AppInfoBridge info = new AppInfoBridge();
        if (null != info)
        {
            Debug.Log("Loaded AppInfo");
            appInfo.deviceModel = info.getDeviceModel();
            appInfo.country = info.getCountry();
            appInfo.language = info.getLanguage();
            appInfo.osVersion = SystemInfo.operatingSystem;
            appInfo.macAdress = info.getMacAddress();
            appInfo.androidDID = info.getAndroidId();
            appInfo.mcc = info.getMobileCountryCode();

            Debug.Log(appInfo.deviceModel + "\n" + appInfo.country + "\n" + appInfo.language + "\n" + appInfo.osVersion);

            isLoadedAppInfo = true;
        }
    }

    public static void Initialize()
    {
        string currServerName = CorgiClient.Instance.CurrServerName;

        bool staging = true;
        if (currServerName.Contains("QA"))
        {
            staging = true;
            Debug.Log("hive : staging");
        }
        else
        {
            staging = false;
            Debug.Log("hive : production");
        }

        VelraRia.Social.SetCommonResultDelegate(ResultDelegate);

        CorgiHiveHelper.Instance.MakeInappProudctList();


        VelraRia.Parameter arg_social_init_param = new VelraRia.Parameter();

        // 최초 실행일때만 체크
        if (!GameLauncher.isStarted) arg_social_init_param["checkAgreement"] = CheckAgreement();
        else arg_social_init_param["checkAgreement"] = false;

        arg_social_init_param["showLog"] = isShowLog;
        arg_social_init_param["useStaging"] = staging;
        arg_social_init_param["appId"] = CorgiHiveHelper.Instance.GetAppID();
        
        arg_social_init_param["permissionWriteExternalStorage"] = false;

        string[] tokens = currServerName.Split('_');
        if (tokens.Length > 0)
        {
            arg_social_init_param["serverId"] = tokens[0]; // 서버 번호를 알고 있을 때만 사용 가능.
        }

        VelraRia.Parameter arg_sns_param = new VelraRia.Parameter();
        arg_sns_param["useStaging"] = isStaging;
        arg_sns_param["showLog"] = isShowLog;
        arg_sns_param["useStaging"] = isStaging;
        arg_social_init_param["Sns"] = arg_sns_param;


        // 부분 유료화에서 사용
        VelraRia.Parameter arg_inapp_param = new VelraRia.Parameter();
        List<string> pidList = new List<string>();
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.monthsubscription");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.30gems");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.50gems");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.105gems");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.330gems");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.660gems");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.1300gems");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.special1_1");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.special1_2");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.special1_3");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.special2_1");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.special2_2");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.special2_3");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.special3_1");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.special3_2");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.special3_3");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.special4_1");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.special4_2");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.special4_3");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.special5_1");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.special5_2");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.special5_3");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.special6_1");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.special6_2");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.special6_3");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.dailypackage1_1");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.dailypackage1_2");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.dailypackage1_3");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.dailypackage1_4");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.dailypackage1_5");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.monthlypackage_1_1");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.monthlypackage_1_2");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.monthlypackage_1_3");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.beginnerpackage_1_1");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.beginnerpackage_1_2");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.beginnerpackage_1_3");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.beginnerpackage_1_4");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.beginnerpackage_1_5");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.beginnerpackage_1_6");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.staminapackage_1_1");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.staminapackage_1_2");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.staminapackage_1_3");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.staminapackage_1_4");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.staminapackage_1_5");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.staminapackage_1_6");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.staminapackage_1_7");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.staminapackage_1_8");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.specialpackage_1_1");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.specialpackage_1_2");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.specialpackage_1_3");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.specialpackage_1_4");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.specialpackage_1_5");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.specialpackage_1_6");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.skillpackage1_1");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.skillpackage1_2");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.skillpackage1_3");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.skillpackage1_4");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.equippackage1_1");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.equippackage1_2");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.equippackage1_3");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.equippackage1_4");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.equippackage1_5");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.equippackage1_6");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.dailypackage2_1");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.dailypackage2_2");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.dailypackage2_3");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.dailypackage2_4");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.scarlet_package1");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.scarlet_package2");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.miena_package1");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.miena_package2");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.limited_package1");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.limited_package2");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.limited_package3");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.exp_package1");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.exp_package2");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.exp_package3");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.relic_package1");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.relic_package2");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.relic_package3");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.relic_package4");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.monthlypackage_2");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.luxury_package1");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.luxury_package2");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.luxury_package3");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.char_vanessa_pacakge1");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.char_vanessa_pacakge2");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.eventpackage_099");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.eventpackage_299");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.eventpackage_499");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.eventpackage_499_2");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.eventpackage_999");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.eventpackage_2999");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.eventpackage_4999");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.eventpackage_9999");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.char_cain_package1");
        pidList.Add("com.ralratia.valkyrie.android.google.global.normal.char_cain_package2");

        arg_inapp_param["pidList"] = pidList;
        arg_inapp_param["useStaging"] = isStaging;
#if UNITY_IOS
        arg_inapp_param["useStaging"] = false;
#endif
        arg_inapp_param["showLog"] = isShowLog;
        arg_inapp_param["autoVerify"] = false;
        arg_social_init_param["Inapp"] = arg_inapp_param;

        // 푸시에서 사용함.
        VelraRia.Parameter arg_push_param = new VelraRia.Parameter();
        arg_push_param["useStaging"] = isStaging;
        arg_push_param["showLog"] = isShowLog;
        arg_social_init_param["Push"] = arg_push_param;

        VelraRia.Parameter arg_promotion_param = new VelraRia.Parameter();
        arg_promotion_param["useStaging"] = currServerName.Contains("QA");
        arg_promotion_param["showLog"] = isShowLog;
        arg_social_init_param["Promotion"] = arg_promotion_param;

        VelraRia.Error error;
        if (false == VelraRia.Social.Initialize(arg_social_init_param, out error))
        {
            Log(error);
        }
    }

    private static void LoadHiveUserInfo(string vid)
    {
        Debug.LogWarning("LoadHiveUserInfo() : " + vid);

        VelraRia.Parameter arg = new VelraRia.Parameter();
        if (vid.Length > 0) arg["vid"] = vid;
        VelraRia.Error error;
        userInfoHandler = new VelraRia.CompletionHandler((VelraRia.Parameter resultArg, VelraRia.Error resultError) =>
        {
            if (null == resultError)
            {
                var list = resultArg["list"] as List<object>;
                var d = list[0] as Dictionary<string, object>;
                string nick = d["nickName"] as string;
                CorgiUserInfo.Instance.hiveNickname = nick;

                Debug.Log(Json.Serialize(resultArg));
            }
            else
            {
                Log(resultError);
            }
            return ;
        });
        if (false == VelraRia.Sns.User(arg, out error, userInfoHandler))
        {
            Log(error);
        }
    }

    static bool CheckAgreement()
    {
        if (SystemLanguage.Korean == Application.systemLanguage)
        {
            return true;
        }

        return false;
    }

    private static VelraRia.CompletionHandler userInfoHandler;
    private static void ResultDelegate(VelraRia.Api api, VelraRia.Parameter arg, VelraRia.Error error)
    {
        Log("api => " + api.ToString());
        Log(error);

        switch (api)
        {
            case VelraRia.Api.Promotion_Show:
                {
                    // 예외 처리만 한 것으로, 원하는 동작을 처리합니다.
                    if (null != error)
                    {
                        Log(error);
                        break;
                    }

                    UnityEngine.Debug.Log("Api.Promotion_Show");

                    if(!CorgiHiveHelper.Instance.isStartShowNotice)
                    {
                        CorgiHiveHelper.Instance.ShowNotice(false);
                    }

                    if (null != arg && arg.Count > 0)
                    {
                        offerwallState = (int)(Int64)arg["offerwallState"];
                    }
                    else
                    {
                        UnityEngine.Debug.Log("Closed Promotion_Show");
                    }               

                }
                break;
            case VelraRia.Api.Social_Initialize:
                {
                    if (null != error)
                    {
                        string str = "error log( " + error.code + " ) : " + error.message;
                        Debug.Log("Error Api.Social_Initialize " + str);
                        return;
                    }

                    if (0 == arg.Count)
                    {
                        Debug.Log("Api.Social_Initialize arg.Count == 0");
                        break;
                    }

                    isAuthorized = (bool)arg["isAuthorized"];
                    did = arg["did"] as string;
                    Debug.Log("Social_Initialize : " + did);

                    // VelraRia 초기화시 로그인까지 시도된 상태만 응답이 옴
                    // autoLoginType 이있으면 로그인까지 시도된 상태이며 각 플랫폼 사용자정보 연동 절차는 사용자 책임입니다.
                    // authorized == 인증된 상태로 isAutoLogin = false
                    // 기타 == 공통 인증되지 않은 상황에서 자동 로그인이 시도된 상태이므로 자동 로그인은 true
                    if (arg.ContainsKey("autoLoginType"))
                    {
                        authType = arg["autoLoginType"] as string;
                        Debug.Log("autoLoginType : " + authType);

                        if (authType.Equals("authorized"))
                        {
                            isAutoLogin = false;
                        }
                        else if (authType.Length > 0)
                        {
                            isAutoLogin = true;
                            Debug.Log("isAutoLogin = true");
                        }
                        else
                        {
                            isAutoLogin = false;
                            Debug.Log("isAutoLogin = false");
                        }
                    }
                    else
                    {
                        isAutoLogin = false;
                        authType = null;
                        Debug.Log("isAutoLogin = false");
                    }

                    LoadAppInfo();

                    isInitilized = true;
                }
                break;
            case VelraRia.Api.Sns_Login:
                {

                    if (null != arg && arg.Count > 0)
                    {
                        var logArg = new Dictionary<string, object>(arg);
                        logArg.Remove("sessionToken");
                        Debug.Log(Json.Serialize(logArg));
                    }

                    if (null != error)
                    {
                        // 발생할 수 있는 일반적인 경우는 취소(에러코드 : -3)하였을 때입니다.
                        if ((int)VelraRia.ApiError.Canceled == error.code && isAutoLogin)
                        { 
                            Debug.Log("Retry Autologin... : " + authType);
                            CorgiHiveHelper.Instance.AutoLogin(authType);
                        }                        
                        break;
                    }

                    Debug.Log("Api.Sns_Login");

                    isLogined = false;
                    isSelectMode = false;

                    currentVid = string.Empty;
                    usedVid = string.Empty;

                    if (arg.ContainsKey("type"))
                    {
                        string type = arg["type"] as string;
                        if (type != null && type.Equals("select"))
                        {
                            Debug.Log("Api.Sns_Login---Select");

                            isSelectMode = true;

                            currentVid = arg["currentVid"] as string;
                            usedVid = arg["usedVid"] as string;

                            CorgiHiveHelper.Instance.StartHiveSelectMode();
                        }
                        else
                        {
                            isLogined = true;
                            isAutoLogin = true;

                            Debug.Log("Api.Sns_Login---noSelect");

                            vid = arg["vid"] as string;

                            if (arg.ContainsKey("uid"))
                            {
                                uid = arg["uid"] as string;
                            }
                            sessionKey = arg["sessionToken"] as string;
                        }
                    }
                    else
                    {
                        isLogined = true;
                        isAutoLogin = true;

                        Debug.Log("Api.Sns_Login---platform");

                        vid = arg["vid"] as string;
                        uid = arg["uid"] as string;
                        sessionKey = arg["sessionToken"] as string;
                        LoadHiveUserInfo(string.Empty);
                    }

                    if (arg.ContainsKey("type"))
                    {
                        string type = arg["type"] as string;
                        if (type != null && type.Equals("guest"))
                        {
                            CorgiUserInfo.Instance.isGuset = true;
                            Debug.Log("hive guest : true");
                        }
                        else
                        {
                            CorgiUserInfo.Instance.isGuset = false;
                            Debug.Log("hive guest : false");
                        }
                    }
                }
                break;
            case VelraRia.Api.Sns_Logout:
                {
                    if (null != error)
                    {
                        // 발생할 수 있는 일반적인 경우는 취소(에러코드 : -3)하였을 때입니다.
                        break;
                    }

                    CorgiUserInfo.Instance.isHiveAuthGameServerLoginOk = false;

                    Debug.Log("VelraRia.Sns.Logout");

                    Reset();

                    GamePhaseManager.Instance.Restart();
                }
                break;
            case VelraRia.Api.Sns_Auth:
                {
                    if (null != error)
                    {
                        Log(error);
                        break;
                    }
                }
                break;
            case VelraRia.Api.Inapp_Description:
                {
                    if (null != error)
                    {
                        Debug.LogWarning("error Inapp_Description");
                        break;
                    }

                    Debug.Log("Inapp_Description");

                    if (null != arg && arg.Count > 0)
                    {
                        var list = arg["list"] as List<object>;
                        _inAppInfoList.Clear();
                        foreach (Dictionary<string, object> d in list)
                        {
                            InAppInfo info = new InAppInfo();
                            info.pid = d["pid"] as string;
                            info.localizedTitle = d["localizedTitle"] as string;
					        info.formattedString = d["formattedString"] as string;
                            info.currencyCode = d["currencyCode"] as string;
                            info.amountMicros = Convert.ToInt64(d["amountMicros"]);

                            if (info.currencyCode.Equals("KRW"))
                            {
                                double price = info.amountMicros * 0.000001;
                                price = price + (price * 0.1);
                                int priceInt = (int)(price);
                                info.formattedString = string.Format("₩{0:#,###}", priceInt);
                                Debug.Log("[INAPP KRW] : " + info.formattedString);
                            }
                            else if (info.currencyCode.Equals("RUB"))
                            {
                                double price = info.amountMicros * 0.000001;
                                price = price + (price * 0.18);
                                int priceInt = (int)(price);
                                info.formattedString = string.Format("{0:#,###}₽", priceInt);
                                Debug.Log("[INAPP RUB] : " + info.formattedString);
                            }

                            Debug.Log(string.Format("[ADD INAPP] : {0} {1} {2}", info.pid, info.formattedString, info.amountMicros));
                            _inAppInfoList.Add(info);
                        }
                    }
                }
                break;
            case VelraRia.Api.Social_LogEvent:
                // 기본 로그 이벤트 기능 사용 안함
                break;
            case VelraRia.Api.Push_Description:
                {
                    if (null != error)
                    {
                        Debug.Log("error VelraRia.Push_Description");
                        break;
                    }

                    Debug.Log("VelraRia.Push_Description");
                }
                break;
            case VelraRia.Api.Inapp_Restore:
                {
                    if (null != error)
                    {
                        Debug.Log("error VelraRia.Inapp_Restore");
                        break;
                    }

                    Debug.Log("VelraRia.Inapp_Restore");
                    if (null != arg && arg.Count > 0)
                    {
                        _cachedInAppPid = arg["pid"] as string;
                        CorgiHiveHelper.Instance._processingInAppReceipt = Json.Serialize(arg);
                    
                        CorgiHiveHelper.Instance.StartInappRestoreMode();
                    }
                    else
                    {
                        Debug.Log("not found inapp resotre history");
                    }

                    CorgiHiveHelper.Instance._isInAppResotreOk = true;
                }
                break;
            case VelraRia.Api.Inapp_Finish:
                {
                    if (null != error)
                    {
                        Debug.Log("error VelraRia.Inapp_Finish");
                        break;
                    }

                    var cachedInappInfo = GetInappInfo(_cachedInAppPid);
                    if(cachedInappInfo != null)
                    {
                        double amountMicros = cachedInappInfo.amountMicros * 0.000001;
                        CorgiAnalyticsSdkHelper.SetEventPurchased(cachedInappInfo.localizedTitle, amountMicros, cachedInappInfo.currencyCode);
                    }
                    else
                    {
                        Debug.Log("cachedInappInfo == null : " + _cachedInAppPid);
                    }

                    Debug.Log("VelraRia.Inapp_Finish");
                }
                break;
            case VelraRia.Api.Inapp_Purchase:
                {
                    if (null != error)
                    {
                        Debug.Log("error VelraRia.Inapp_Purchase");
                        CorgiHiveHelper.Instance._isProcessingInAppPurchase = false;
                        break;
                    }

                    Debug.Log("VelraRia.Inapp_Purchase");
                    if (null != arg && arg.Count > 0)
                    {
                        _cachedInAppPid = arg["pid"] as string;
                        Debug.Log("_cachedInAppPid : " + _cachedInAppPid);
                        CorgiHiveHelper.Instance._processingInAppReceipt = Json.Serialize(arg);
                    }
                    else
                    {
                        Debug.Log("arg.Count == 0");
                    }
                    
                    CorgiHiveHelper.Instance._isProcessingInAppPurchase = false;
                }
                break;
        }
    }

    private static void OnHiveUserInfo(VelraRia.Parameter resultArg, VelraRia.Error resultError)
    {
        if (null == resultError)
        {
            var list = resultArg["list"] as List<object>;
            var d = list[0] as Dictionary<string, object>;
            string nick = d["nickName"] as string;
            CorgiUserInfo.Instance.hiveNickname = nick;

            Debug.Log(Json.Serialize(resultArg));
        }
        else
        {
            Log(resultError);
        }
    }
}
