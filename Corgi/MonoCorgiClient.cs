using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MonoCorgiClient : MonoSingleton<MonoCorgiClient>
{
    public string CurrServerAddress { get { return Singleton<CorgiClient>.Instance.CurrServerAddress; } }

    private const string GAME_ID = "valkyrie";

    private const string CORGI_AUTH_HEADER_PREFIX = "CorgiAuth";
    private const string CORGI_AUTH_GAME_ID = "CorgiGameId";
    private const string CORGI_AUTH_USER_ID = "CorgiUserId";
    private const string CORGI_AUTH_TIMESTAMP = "CorgiTimestamp";
    private const string CORGI_AUTH_NONCE = "CorgiNonce";
    private const string CORGI_AUTH_SIGNATURE = "signature";

    private const string SIGINING_KEY = "SIGNING_KEY_PLACEHOLDER";

    CorgiProcessor _processor;

    WWW www = null;

    long prevRequestTimestamp = 0;

    /// <summary>
    /// Create returns early once this static flag is set, so repeated calls make one GameObject.
    /// </summary>
    public static bool _isCreated = false;

    float requestTime;
    float callbackTime;

    float wwwProcess;

    public static void Create()
    {
        if( true == _isCreated )
        {
            return;
        }
        _isCreated = true;

        GameObject _stubObject = new GameObject( "monoCorgiCli", typeof ( MonoCorgiClient ) );
    }

    public override void Init()
    {
        base.Init();

        _processor = new CorgiProcessor();
    }

    void Update()
    {
        // The current request stays at the front until RequestWWW dequeues it, and the null www
        // check keeps a second coroutine from starting for it.
        CorgiRequest req = _processor.GetCurReq();
        if( null != req )
        {
            if (null == www)
            {
                StartCoroutine("RequestWWW", req);
            }
        }
    }

    public bool Request( CorgiRequest req)
    {
        if( false == _processor.Enqueue( req ) )
        {
            Debug.LogError( "error Request : _processor.Enqueue (req) == false" );
            return false;
        }
        return true;
    }
    public CorgiRequest Response()
    {
        return _processor.Dequeue();
    }

    private string RandomString(int size)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        byte[] randomBytes = new byte[Math.Max(size, 0)];
        using (System.Security.Cryptography.RandomNumberGenerator random = System.Security.Cryptography.RandomNumberGenerator.Create())
        {
            random.GetBytes(randomBytes);
        }
        char ch;
        for (int i = 0; i < size; i++)
        {
            // Each random byte mod 26, plus 65, gives an uppercase letter A–Z, e.g. byte 200 → 18
            // → 83 → 'S'.
            ch = Convert.ToChar(65 + randomBytes[i] % 26);
            builder.Append(ch);
        }
        return builder.ToString();
    }

    string EscapeUnicodeString(string value)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (char c in value)
        {
            if (c > 127) sb.Append(@"\u" + ((int)c).ToString("x4"));
            else sb.Append(c);
        }

        string pattern = "%257E";
        string replacement = "~";

        System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex(pattern);
        string result = rgx.Replace(sb.ToString(), replacement);

        return result;
    }

    private string Signing(string message, string secret)
    {
        // A null secret is treated as empty. The HMAC-SHA1 result is returned as 40 lowercase hex
        // characters.
        secret = secret ?? "";

        System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();

        byte[] keyByte = encoding.GetBytes( secret );
        byte[] messageBytes = encoding.GetBytes( message );

        using ( var hmacsha1 = new System.Security.Cryptography.HMACSHA1( keyByte ) )
        {
            byte[] hashMessage = hmacsha1.ComputeHash ( messageBytes );
            System.Text.StringBuilder result = new System.Text.StringBuilder( hashMessage.Length * 2 );
            foreach ( byte b in hashMessage )
            {
                result.AppendFormat( "{0:x2}", b );
            }

            return result.ToString();
        }
    }

    string makeAuthHeader(string userId, string authToken, JSONObject reqParams)
    {
        // Keys sort alphabetically ignoring case. Add throws ArgumentException on a duplicate, so
        // a request parameter whose name matches an auth field in any casing throws.
        System.Collections.SortedList headerParamSortedList = new System.Collections.SortedList(new System.Collections.CaseInsensitiveComparer());

        //Timestamp //Nonce
        prevRequestTimestamp = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;
        // Ticks count from DateTime.MinValue in local time, so this is a millisecond count from
        // that point, not Unix time.
        string t = Convert.ToString(prevRequestTimestamp);
        string n = RandomString(10);
        
        //Game ID
        headerParamSortedList.Add(CORGI_AUTH_GAME_ID, GAME_ID);
		
		//UserId
		headerParamSortedList.Add(CORGI_AUTH_USER_ID, userId);
		
        //Timestamp
        headerParamSortedList.Add(CORGI_AUTH_TIMESTAMP, t);

        //Nonce
        headerParamSortedList.Add(CORGI_AUTH_NONCE, n);

        // This copy is taken before request parameters are added, so the header carries only the
        // four auth fields, each as key="value".
        string[] headerParameters = new string[headerParamSortedList.Count];
        for (int j = 0; j < headerParamSortedList.Count; ++j)
        {
            headerParameters[j] =
                "" + headerParamSortedList.GetKey(j) + "=" +
                "\"" + headerParamSortedList.GetByIndex(j) + "\"";
        }

        // keys and list are read as parallel lists. Request values are merged into the same sorted
        // list, so the signed message mixes auth fields and parameters in one alphabetical order.
        for (int i = 0; i < reqParams.keys.Count; ++i)
        {
            //header에 request message도 추가

            string key = (string)reqParams.keys[i];

            string val = string.Empty;
            val = reqParams.list[i].ToAuthString(0);

            headerParamSortedList.Add(key, val);
        }

        string[] messageParameters = new string[headerParamSortedList.Count];

        for (int k = 0; k < headerParamSortedList.Count; ++k)
        {
            // Message pairs are unquoted key=value, escaped, and later joined with "&".
            string messageString = "" + headerParamSortedList.GetKey(k) + "=" + headerParamSortedList.GetByIndex(k) + "";

            messageParameters[k] = EscapeUnicodeString(messageString);
        }


        //Message Normalize
        string normalizedHeaderParameters = string.Join(",", headerParameters);
        string normalizedMessageParameters = string.Join("&", messageParameters);

        //Signing
        string signature = Signing(normalizedMessageParameters, SIGINING_KEY + authToken);

        // The header is the prefix, a space, the comma-joined quoted fields, then signature="hex".
        // The signing secret is the constant followed by the user's authToken.
        string authHeader = CORGI_AUTH_HEADER_PREFIX + " " +
            normalizedHeaderParameters + "," + CORGI_AUTH_SIGNATURE +
             "=\"" + signature + "\"";

        return authHeader;
    }

    IEnumerator RequestWWW( CorgiRequest req )
    {
        // The URL's first character is dropped, so "/login" becomes "login" appended directly to
        // the server address.
        string func = req.Url.Substring(1);
        string strUri = CurrServerAddress + func;

        string param = req.ParamToJson();

        Dictionary<string, string> header = new Dictionary<string, string>();
        header.Add("Content-Type","application/json");
        header.Add("Content-Length", Convert.ToString(System.Text.Encoding.UTF8.GetByteCount(param)));
        header.Add("Expect", "100-continue");
        header.Add("Connection", "close");

        if(true == req.isAuth)
        {
            // An auth request without a user id or token ends here without sending, as an error, and
            // www stays null.
            if( null == Singleton<CorgiUserInfo>.Instance.userId || null == Singleton<CorgiUserInfo>.Instance.authToken )
            {                
                _processor.SetError("no auth token");
                _processor.Dequeue();
                req.ProcessResponse();
                StopCoroutine("RequestWWW");
                yield break;
            }

            string userId = Singleton<CorgiUserInfo>.Instance.userId;
            string authToken = Singleton<CorgiUserInfo>.Instance.authToken;

            string authHeader = this.makeAuthHeader(userId, authToken, req.Params);
            header.Add("Authentication", authHeader);
        }

        // wwwProcess follows download progress from 0 to 1 and is set to 1 when the post is done.
        wwwProcess = 0.0f;
        www = new WWW(strUri, System.Text.Encoding.UTF8.GetBytes(param), header );

        while (false == www.isDone)
        {
            wwwProcess = www.progress;
            yield return 0;
        }
        wwwProcess = 1.0f;

        callbackTime = (Time.realtimeSinceStartup - requestTime);

        yield return 0;
        _processor.SetResponse(www.text);

        _processor.Dequeue();

        // www is cleared only after Dequeue, so Update cannot start the next request before this
        // one leaves the queue. ProcessResponse runs after www is cleared.
        www.Dispose();
        www = null;

        req.ProcessResponse();
    }
}
