/*
 * Wraps an Android Java plugin singleton for Google Play game services. Each method loads the
 * plugin class by name, gets its instance through the static getInstance, makes one call and then
 * disposes both Java references as it leaves the using blocks, so no Java object is kept between
 * calls. InitGooglePlayServiceActivity passes Unity's current activity to the plugin and is
 * guarded by _isInit so it runs once. The status, connect, sign-out, submit and board calls all go
 * through the same instance. AndroidJavaClass only works in an Android player.
 */
using UnityEngine;

public class GooglePlayManager : Singleton<GooglePlayManager>
{
    private bool _isInit = false;

    static string strClassName = "com.ralratia.valkyrie.android.google.global.normal.GooglePlayServicePlugin";

    /// <summary>
    /// These type codes are passed as nType to the submit and board calls; PGSHelper uses
    /// BOARD_TYPE_ACHIEVEMENT.
    /// </summary>
    public static readonly int BOARD_TYPE_LEADERBOARD     = 1;
    public static readonly int BOARD_TYPE_ACHIEVEMENT     = 2;

    public bool IsInit
    {
        get
        {
            return _isInit;
        }
    }

    // 구글플레이 서비스 로그인 상태 반환
    public int getGooglePlayServiceStatus()
    {
        int nStatus = 0;
        using (AndroidJavaClass cls = new AndroidJavaClass(strClassName))
        {
            using (AndroidJavaObject obj = cls.CallStatic<AndroidJavaObject>("getInstance"))
            {
                nStatus = obj.Call<int>("getGooglePlayServiceStatus");
            }
        }
        return nStatus;
    }

    // 구글플레이 Connect 결과 코드 반환(에러 처리 용)
    public int getGooglePlayServiceConnectResultCode()
    {
        int nResultCode = 0;
        using (AndroidJavaClass cls = new AndroidJavaClass(strClassName))
        {
            using (AndroidJavaObject obj = cls.CallStatic<AndroidJavaObject>("getInstance"))
            {
                nResultCode = obj.Call<int>("getGooglePlayServiceConnectResultCode");
            }
        }
        return nResultCode;
    }

    // 구글플레이 서비스 Siginin 여부 반환
    public bool getGooglePlayServiceSigned()
    {
        bool bSigned = false;
        using (AndroidJavaClass cls = new AndroidJavaClass(strClassName))
        {
            using (AndroidJavaObject obj = cls.CallStatic<AndroidJavaObject>("getInstance"))
            {
                bSigned = obj.Call<bool>("getGooglePlayServiceSigned");
            }
        }
        return bSigned;
    }

    // 구글플레이 서비스 플러그인 Curution Activity 초기화
    public void InitGooglePlayServiceActivity()
    {
        if (_isInit)
            return;

        // The flag is set before the Java calls, so any later call returns early even if these
        // calls throw.
        _isInit = true;

        using (AndroidJavaClass cls = new AndroidJavaClass(strClassName))
        {
            using (AndroidJavaObject obj = cls.CallStatic<AndroidJavaObject>("getInstance"))
            {
                using (AndroidJavaClass cls2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject obj2 = cls2.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        // The array expands into two Java arguments: the activity, and null as the
                        // second argument.
                        object[] param = { obj2, null };
                        obj.Call("InitGooglePlayServiceActivity", param);
                    }
                }
            }
        }
    }

    // 구글플레이 서비스 Connect
    public void setGooglePlayServiceConnect()
    {
        Debug.Log("setGooglePlayServiceConnect()");
        using (AndroidJavaClass cls = new AndroidJavaClass(strClassName))
        {
            using (AndroidJavaObject obj = cls.CallStatic<AndroidJavaObject>("getInstance"))
            {
                obj.Call("setGooglePlayServiceConnect");
            }
        }
    }

    // 구글플레이 서비스 Disconncect. 실제 로그아웃은 이쪽을 호출. 이후 자동 로그인을 막기 위해
    public void setGooglePlayServiceDisconnect()
    {
        using (AndroidJavaClass cls = new AndroidJavaClass(strClassName))
        {
            using (AndroidJavaObject obj = cls.CallStatic<AndroidJavaObject>("getInstance"))
            {
                obj.Call("setGooglePlayServiceDisconnect");
            }
        }
    }

    // 구글플레이 GmsCore signout 뿐 아니라 본인앱의 Disconncect 처리.(velkyrie)
    public void setGooglePlayServiceSignOut()
    {
        using (AndroidJavaClass cls = new AndroidJavaClass(strClassName))
        {
            using (AndroidJavaObject obj = cls.CallStatic<AndroidJavaObject>("getInstance"))
            {
                obj.Call("setGooglePlayServiceSignOut");
            }
        }
    }

    // 구글플레이 서비스에 점수, 업적 데이터 등록
    public void setGooglePlayServiceSubmit(int nType, string strID, long value)
    {
        using (AndroidJavaClass cls = new AndroidJavaClass(strClassName))
        {
            using (AndroidJavaObject obj = cls.CallStatic<AndroidJavaObject>("getInstance"))
            {
                // The three values go to the plugin in this order. PGSHelper passes -1 as the
                // value when submitting achievements.
                object[] param = { nType, strID, value };
                obj.Call("setGooglePlayServiceSubmit", param);
            }
        }
    }

    // 구글플레이 서비스게임에 리더보드(랭킹)정보 확인(업적정보 nType 2 전달해도 확인 불가 : 플러그인서버오류)
    public void showGooglePlayServiceBoard(int nType, string strID)
    {
        using (AndroidJavaClass cls = new AndroidJavaClass(strClassName))
        {
            using (AndroidJavaObject obj = cls.CallStatic<AndroidJavaObject>("getInstance"))
            {
                // The type code and ID go to the plugin in this order, which selects which board
                // it shows.
                object[] param = { nType, strID };
                obj.Call("showGooglePlayServiceBoard", param);
            }
        }
    }

}
