/*
 * Sends game requests to the selected server and holds the server list. Callers queue a request
 * through Request into a CorgiProcessor; Tick takes the current one, POSTs its parameters as JSON
 * to the server address plus the request URL, optionally adds a signed Authentication header, and
 * stores the text reply or an error back in the processor. Requests whose URL contains
 * data/getEncrypted go through CorgiAsyncWebRequest with download progress instead of a plain
 * GetResponse. Finished requests are collected with Response.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Text;
using System.Text.RegularExpressions;
using Corgi;
using UnityEngine;

/// <summary>
/// 서버와 통신하기 위한 패킷 클라이언트 클래스이다.
/// </summary>
public class CorgiClient : Singleton<CorgiClient>
{
    // JSON Requeest 에서 사용하는 값.
    private const string GAME_ID = "valkyrie";
    /// <summary>
    /// Auth field names: the same keys appear quoted in the header and unquoted in the signed
    /// parameter string.
    /// </summary>
    private const string CORGI_AUTH_HEADER_PREFIX = "CorgiAuth";
    private const string CORGI_AUTH_GAME_ID = "CorgiGameId";
    private const string CORGI_AUTH_USER_ID = "CorgiUserId";
    private const string CORGI_AUTH_TIMESTAMP = "CorgiTimestamp";
    private const string CORGI_AUTH_NONCE = "CorgiNonce";
    private const string CORGI_AUTH_SIGNATURE = "signature";
    /// <summary>
    /// Prefixed to the user's auth token to form the HMAC secret in makeAuthHeader.
    /// </summary>
    private const string SIGINING_KEY = "SIGNING_KEY_PLACEHOLDER";

    /// <summary>
    /// Created in the constructor; most members read it without a null check.
    /// </summary>
    Corgi.CorgiServerConnectInfo m_cConnectInfo = null;

    /// <summary>server order has Error or not Logic</summary>
    public List<CodeType> PostProcessErrorTypeList = new List<CodeType>();

	/// <summary>
	/// Milliseconds from DateTime.Now, set only in makeAuthHeader, so only authenticated requests
	/// start the cool-down that IsRequestReady checks.
	/// </summary>
	long prevRequestTimestamp = 0;

    /// <summary>
    /// Prefix joined with each request's Url in Tick; set by SetForceCurrServerAddress or the
    /// CurrServerIndex setter.
    /// </summary>
    string serverAddress = string.Empty;

    CorgiProcessor _processor;

    public CorgiClient()
    {
        _processor = new CorgiProcessor();

        PostProcessErrorTypeList.Add(CodeType.CODE_TYPE_RC_ERROR_RETURN_TO_TITLE);
        PostProcessErrorTypeList.Add(CodeType.CODE_TYPE_RC_ERROR_USER_IS_BANNED);
        PostProcessErrorTypeList.Add(CodeType.CODE_TYPE_RC_ERROR_USER_IS_BLOCKED);
        PostProcessErrorTypeList.Add(CodeType.CODE_TYPE_RC_ERROR_USER_IS_MUTED);
        PostProcessErrorTypeList.Add(CodeType.CODE_TYPE_RC_ERROR_USER_ALREADY_EXISTS_USER_ID);

        if (m_cConnectInfo == null)
        {
            m_cConnectInfo = new Corgi.CorgiServerConnectInfo();
        }
          // ServicePointManager is process-wide, so this callback applies to every request made
          // through it, and each constructed client adds another handler.
          ServicePointManager.ServerCertificateValidationCallback += ServerCertificateCallback;        
    }

    public string CurrServerAddress
    {
        get
        {
            return serverAddress;
        }
    }

    /// <summary>
    /// Changes only the address, not CURRENT_SERVER_INDEX, so CurrServerName can name a different
    /// server afterwards.
    /// </summary>
    public void SetForceCurrServerAddress(string i_serverAddress)
    {
        serverAddress = i_serverAddress;
    }

    /// <summary>server list 에서 선택된 서버 인덱스(0 ~)</summary>
    public int CurrServerIndex
    {
        get 
        { 
            return m_cConnectInfo.CURRENT_SERVER_INDEX; 
        }
        set
        {
            // Out-of-range values are ignored; a valid one updates index and address together.
            if(m_cConnectInfo.COUNT > value 
                && value >= 0)
            {
                m_cConnectInfo.CURRENT_SERVER_INDEX = value;
                serverAddress = m_cConnectInfo.GetElements()[value].strURL;
            }
        }
    }
	
    public bool IsAsiaServer
    {
        // Substring match on the English name; with an empty list the name is "N/A" and both
        // checks are false.
        get { return CurrServerName != null && CurrServerName.Contains("ASIA") ? true : false; }
    }
    public bool IsGlobalServer
    {
        get { return CurrServerName != null && CurrServerName.Contains("GLOBAL") ? true : false; }
    }

    public int GetServerIndexFromCurrentServerFile()
    {
        int index = 0;
        if( m_cConnectInfo != null )
        {
            index = m_cConnectInfo.CURRENT_SERVER_INDEX;
            // Clamps an invalid index to 0; 0 is also returned when there is no connect info.
            if (index >= m_cConnectInfo.COUNT || index < 0)
            {
                index = 0;
            }
        }
        return index;
    }

    /// <summary>server list 에서 선택된 서버 네임</summary>
    public string CurrServerName
    {
        get
        {
            int index = m_cConnectInfo.CURRENT_SERVER_INDEX;
            if (m_cConnectInfo.COUNT > index && m_cConnectInfo.COUNT > 0)
            {
				// -1 falls back to the first entry; an empty list or an index past the end gives
				// "N/A".
				if(index == -1)
					index = 0;
                Corgi.CorgiServerConnectInfo.Element e = m_cConnectInfo.GetElements()[index];
                return e.strNameEnglish;
            }
            return "N/A";
        }
    }

    public int GetServerIndexByServerName(string serverName)
    {
        Corgi.CorgiServerConnectInfo.Element[] elements = GetServerInfoArray();
        if (elements.Length > 0)
        {
            foreach (Corgi.CorgiServerConnectInfo.Element e in elements)
            {
                if (e.strNameEnglish.Equals(serverName))
                {
                    // Returns the first exact English-name match; no match returns 0, the same as
                    // a match at index 0.
                    return e.nIndex;
                }
            }
        }

        return 0;
    }

    /// <summary>user ID</summary>
    public string CurrUserID
    {
        get 
        { 
            return m_cConnectInfo.CURRENT_ID; 
        }
        set
        {
            m_cConnectInfo.CURRENT_ID = value;
        }
    }

    /// <summary>
    /// 서버 인증서 검증 콜백
    /// </summary>
    public bool ServerCertificateCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
    {
        // A certificate is accepted only when the SSL policy check reported no errors.
        return sslPolicyErrors == SslPolicyErrors.None;
    }

    /// <summary>server list 에서 선택된 서버 인덱스 (0 ~) 로 변경</summary>
    public bool SetCurrServerIndexByUrl(string i_strUrl)
    {
        if (m_cConnectInfo == null)
        {
            return false;
        }
        Corgi.CorgiServerConnectInfo.Element e = m_cConnectInfo.FindElement(i_strUrl);
        // The setter ignores an nIndex outside the list, so true only means connect info exists,
        // not that the index changed.
        CurrServerIndex = e.nIndex;
        return true;
    }

    /// <summary>해당 url 이 있는 지 체크</summary>
    public bool HasServerUrl(string i_strUrl)
    {
        if (m_cConnectInfo == null)
        {
            return false;
        }
        return m_cConnectInfo.HasElement(i_strUrl);
    }

    /// <summary>
    /// xml 파일 로드 에러 스트링
    /// </summary>
    public string strConnectInfoErr
    {
        get
        {
            return m_cConnectInfo.strErr;
        }
    }

    /// <summary>ConnectInfo.xml 파일 다운 및 리스트 생성</summary>
    public IEnumerator CrtLoadConnectInfo()
    {
        string strConnectInfoUrl = CorgiVersion.GetConnectXmlUrlByVersion();
        // The URL is chosen by the app version; the caller receives the enumerator from the
        // connect info object.
        return m_cConnectInfo.CrtLoadConnectInfo(strConnectInfoUrl);
    }

    /// <summary> 서버 정보 리스트 </summary>
    public Corgi.CorgiServerConnectInfo.Element[] GetServerInfoArray()
    {
        if (m_cConnectInfo == null)
        {
            return null;
        }
        return m_cConnectInfo.GetElements();
    }

    /// <summary>
    /// Position Server list 전달
    /// </summary>
    /// <returns></returns>
    public List<string> GetServerList()
    {
        List<string> rtStrs = new List<string>();
        // One name per server in list order, in the current language; languages not listed fall
        // back to the English name.
        foreach (Corgi.CorgiServerConnectInfo.Element e in m_cConnectInfo.GetElements())
        {
            if (Singleton<CorgiStaticStringData>.Instance.Lang == LangType.ko)
            {
                rtStrs.Add(e.strNameKorea);
            }
            else if (Singleton<CorgiStaticStringData>.Instance.Lang == LangType.ja)
            {
                rtStrs.Add(e.strNameJapan);
            }
            else if (Singleton<CorgiStaticStringData>.Instance.Lang == LangType.zh)
            {
                rtStrs.Add(e.strNameChina);
            }
            else if (Singleton<CorgiStaticStringData>.Instance.Lang == LangType.tw)
            {
                rtStrs.Add(e.strNameChinaTw);
            }
            else if (Singleton<CorgiStaticStringData>.Instance.Lang == LangType.es)
            {
                rtStrs.Add(e.strNameSpanish);
            }
            else if (Singleton<CorgiStaticStringData>.Instance.Lang == LangType.fr)
            {
                rtStrs.Add(e.strNameFrench);
            }
            else if (Singleton<CorgiStaticStringData>.Instance.Lang == LangType.de)
            {
                rtStrs.Add(e.strNameGerman);
            }
            else if (Singleton<CorgiStaticStringData>.Instance.Lang == LangType.it)
            {
                rtStrs.Add(e.strNameItalian);
            }
            else if (Singleton<CorgiStaticStringData>.Instance.Lang == LangType.ru)
            {
                rtStrs.Add(e.strNameRussian);
            }
            else if (Singleton<CorgiStaticStringData>.Instance.Lang == LangType.pt)
            {
                rtStrs.Add(e.strNamePortuguese);
            }
            else
            {
                rtStrs.Add(e.strNameEnglish);
            }
        }
        return rtStrs;
    }

    /// <summary>
    /// 서버에 보낼 Request 패킷을 추가한다.
    /// </summary>
    public bool Request(CorgiRequest req )
    {
        // InitRequest runs before queueing; false means the request waits behind the active one,
        // not that it was dropped.
        req.InitRequest();
        return _processor.Enqueue(req);
    }

    /// <summary>
    /// 서버에서 받은 Response 패킷을 리턴한다.
    /// </summary>
    /// <returns></returns>
    public CorgiRequest Response()
    {
        // Null until the active request has a response or error recorded.
        return _processor.Dequeue();
    }

    /// <summary>
    /// 100ms cool time
    /// </summary>
    /// <returns></returns>
    public bool IsRequestReady()
    {
        long elapsed = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        // Example: a last timestamp of 1000 ms and a current one of 1050 ms give 50, below 100, so
        // not ready.
        if (elapsed - prevRequestTimestamp < 100)
        {
            return false;
        }
        return true;
    }

    string RandomString(int size)
    {
        var builder = new StringBuilder();
        char c;
        using (var random = RandomNumberGenerator.Create())
        {
            byte[] randomBytes = new byte[4];
            for (int i = 0; i < size; i++)
            {
                random.GetBytes(randomBytes);
                uint value = BitConverter.ToUInt32(randomBytes, 0);
                // Maps each random 32-bit value to 'A'..'Z'; a value of 27 gives 27 % 26 = 1, 1 +
                // 65 = 66, 'B'.
                c = Convert.ToChar((int)(value % 26) + 65);
                builder.Append(c);
            }
        }
        return builder.ToString();
    }

    //ENCORDE Reqeust Parameter
    string EscapeUnicodeString(string value)
    {
        StringBuilder builder = new StringBuilder();
        foreach (char _char in value)
        {
            if (_char > 127)
            {
                int i = (int)_char;
                string r = "\\u" + i.ToString("x4");
                builder.Append(r);
            }
            else
            {
                builder.Append(_char);
            }
        }   
        // After escaping, every literal "%257E" is turned into "~".
        string pattern = "%257E";
        string replace = "~";
        var regex      = new Regex(pattern);
        return regex.Replace(builder.ToString(), replace);
    }

    string Signing(string message, string secret)
    {
        // A null secret is treated as an empty key.
        secret = secret ?? "";
        var encoding = new System.Text.UTF8Encoding();
        byte[] keyByte = encoding.GetBytes(secret);
        byte[] messageBytes = encoding.GetBytes(message);
        using (var hmacsha1 = new HMACSHA1(keyByte))
        {
            byte[] hashmessage = hmacsha1.ComputeHash(messageBytes);
            StringBuilder sb = new StringBuilder(hashmessage.Length * 2);
            foreach (byte b in hashmessage)
            {
                // Two lowercase hex digits per byte, so the 20-byte HMAC-SHA1 result becomes 40
                // characters.
                sb.AppendFormat("{0:x2}", b);
            }
            return sb.ToString();
        }
    }


    string makeAuthHeader(string userId, string authToken, JSONObject reqParams)
    {
        // Keys are kept sorted without regard to case, which fixes the order of both the header
        // fields and the signed string.
        SortedList headerParam = new SortedList(new CaseInsensitiveComparer());

        // This timestamp goes into the header and also restarts the IsRequestReady cool-down.
        prevRequestTimestamp = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        string timestamp = Convert.ToString(prevRequestTimestamp);
        string nonce     = RandomString(10);

        headerParam.Add(CORGI_AUTH_GAME_ID, GAME_ID);
        headerParam.Add(CORGI_AUTH_USER_ID, userId);
        headerParam.Add(CORGI_AUTH_TIMESTAMP, timestamp);
        headerParam.Add(CORGI_AUTH_NONCE, nonce);

        // Built before request parameters are added, so the header lists only the four Corgi
        // fields, quoted, in the order CorgiGameId, CorgiNonce, CorgiTimestamp, CorgiUserId.
        string[] tempList = new string[headerParam.Count];
        for (int i = 0; i < headerParam.Count; i++)
        {
            tempList[i] = headerParam.GetKey(i) + "=\"" + headerParam.GetByIndex(i) + "\"";
        }

        for (int i = 0; i < reqParams.keys.Count; i++)
        {
            string paramKey    = reqParams.keys[i];
            string paramValue  = string.Empty;

            // Keys containing "liver" or "studio" are left out of the signed string.
            if (paramKey.Contains("liver") || paramKey.Contains("studio"))
                continue;

            paramValue  = reqParams.list[i].ToAuthString();

            // SortedList.Add throws on a key already present, compared without case; Tick's first
            // catch turns that into a request error.
            headerParam.Add(paramKey, paramValue);
        }

        // The signed string is every entry in sorted order as key=value without quotes, escaped,
        // then joined with "&", so request parameters fall between the Corgi fields by name.
        string[] array = new string[headerParam.Count];
        for (int i = 0; i < headerParam.Count; i++)
        {
            string strTemp = headerParam.GetKey(i) + "=" + headerParam.GetByIndex(i);
            string encoeded = EscapeUnicodeString(strTemp);
            array[i] = encoeded;
        }

        string headerParamStrings = string.Join(",", tempList);
        string paramsStrings      = string.Join("&", array);
        // The HMAC covers the auth fields and the parameters, but only the auth fields and the
        // signature are sent in the header.
        string signature          = Signing(paramsStrings, SIGINING_KEY + authToken);
        // Result: CorgiAuth
        // CorgiGameId="…",CorgiNonce="…",CorgiTimestamp="…",CorgiUserId="…",signature="hex".
        string authHeader         = CORGI_AUTH_HEADER_PREFIX + " " + headerParamStrings + ",signature=\"" + signature + "\"";
        return authHeader;
    }

    public bool UseProgress
    {
        set
        {
            // Turning progress off also clears any text already shown.
            _useProgress = value;
            if (!value)
                progressDesc = string.Empty;
        }
    }

    private bool _useProgress = true;
    /// <summary>
    /// Set by ProgressHandler while downloading and to "Done." by the async request on the gzip
    /// path.
    /// </summary>
    public string progressDesc = string.Empty;
    CorgiAsyncWebRequest _asyncRequest = new CorgiAsyncWebRequest();

    public void Tick()
    {
        // GetCurReq hands each request out once and marks it Wait; each exit below reports back
        // through SetResponse or SetError, which moves it on so Response can return it.
        CorgiRequest req = _processor.GetCurReq();
        if (req != null)
        {
            string serverURL = serverAddress + req.Url;

            HttpWebRequest request;
            try
            {
            request = (HttpWebRequest)WebRequest.Create(serverURL);
            // The same millisecond limit covers getting the response and each stream read or
            // write.
            request.Timeout = req.Timeout;
            request.ReadWriteTimeout = req.Timeout;
            request.Method = "POST";
            request.ContentType = "application/json; charset=utf-8";
            // Only getEncrypted requests ask for compressed bodies, which CorgiAsyncWebRequest
            // gunzips when no Content-Length is sent.
            if (req.Url.Contains("data/getEncrypted")) request.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip, deflate");
            request.KeepAlive = false;

            if (req.isAuth == true)
            {
                // Without both a user id and a token the request fails here and nothing is sent.
                if (Singleton<CorgiUserInfo>.Instance.userId == null || Singleton<CorgiUserInfo>.Instance.authToken == null)
                {
                    _processor.SetError("no auth token");
                    return;
                }

                string UID = Singleton<CorgiUserInfo>.Instance.userId;
                string AID = Singleton<CorgiUserInfo>.Instance.authToken;

                string headerStrings = makeAuthHeader(UID, AID, req.Params);
                request.Headers.Add("Authentication", headerStrings);         // parameter sign
            }
            }
            catch (Exception e) { _processor.SetError(e.Message); return; }

            try
            {
                // The body is the JSON text of the request parameters, written by StreamWriter in
                // its default UTF-8.
                using (var stream = request.GetRequestStream())
                {
                    using (var writer = new StreamWriter(stream))
                    {
                        try
                        {
                            string reqString = req.ParamToJson();
                            writer.Write(reqString);
                        }
                        catch (Exception e) { throw e; }
                        finally { writer.Close(); }
                    }

                    stream.Close();
                }
            }
            catch (Exception e)
            {
                _processor.SetError(e.Message);

                // Abort releases the connection before leaving on a write failure.
                request.Abort();
                request = null;
                return;
            }

            HttpWebResponse response = null;
            try
            {
                if (req.Url.Contains("data/getEncrypted"))
                {
                    string text = String.Empty;

                    // Blocks this thread until the download ends; progress is reported only when
                    // enabled.
                    if (_useProgress)
                        text = _asyncRequest.Request(request, new CorgiAsyncWebRequest.DownloadProgressHandler(ProgressHandler));
                    else
                        text = _asyncRequest.Request(request, null);

                    // An empty body counts as an error rather than a response.
                    if (text.Length > 0)
                        _processor.SetResponse(text);
                    else
                        _processor.SetError("empty response");
                }
                else
                {
                    // Other URLs are read synchronously as a single text body.
                    using (var wr = request.GetResponse())
                    {
                        response = wr as HttpWebResponse;

                        using (var reader = new StreamReader(response.GetResponseStream()))
                        {
                            try
                            {
                                string response_message = reader.ReadToEnd();
                                _processor.SetResponse(response_message);
                            }
                            catch (Exception e) { throw e; }
                            finally { reader.Close(); }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _processor.SetError(e.Message);
            }
            finally
            {
                if (response != null)
                    response.Close();

                // Runs on every path after the body was sent, including success.
                request.Abort();
                request = null;
            }
        }
    }

    private void ProgressHandler(int read, int total)
    {

        if (_useProgress)
        {
            // total is -1 when the server sent no Content-Length, so only the amount read is
            // shown.
            if (total > 0)
                progressDesc = CorgiString.Format("Downloading... {0:###,###,###} KB / {1:###,###,###} KB", read, total);
            else                                                              
                progressDesc = CorgiString.Format("Downloading... {0:###,###,###} KB", read);
        }
    }
}
