/*
 * A TCP client that exchanges UTF-8 JSON messages ending in "\r\n" with a server and reports
 * events through static delegates. Connect, disconnect and receive completions arrive on socket
 * callback threads. Those callbacks set flags and push their outcome into locked queues. Update,
 * which the owner calls repeatedly, drains those queues, fires the connect and disconnect events,
 * sends queued packets and processes received bytes. Each complete message is parsed and routed by
 * its type field to RECV_CHATLIST, RECV_CHAT or RECV_ERROR. Every error reported through OnError
 * also starts a disconnect.
 */
namespace Corgi
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Sockets;

    /// <summary> 최상위 단위 정의 </summary>
    public class CorgiSocketClient 
    {
        #region .. class ..

        /// <summary> 연결정보 </summary>
        public struct ConnectInfo {
            /// <summary>
            /// Host and port from the latest Connect call. Reconnect reuses them, and
            /// ClearConnectInfo empties them.
            /// </summary>
            public string   m_strHost;
            public int      m_nPort;
        }
        #endregion
        
        #region .. consts  ..
        /// <summary> 패킷 수신 버퍼 크기 </summary>
        const int MAX_BUFFER        = 1024*128;
        #endregion
        
        #region .. delegate ..

        #region .. logging ..
        /// <summary> 로깅용 콜백 정의 </summary>
        public delegate void OnLogCallback(string i_strLog);
        /// <summary>
        /// The logging events are static, so subscribers get messages from every client instance,
        /// each prefixed with [CorgiSocketClient].
        /// </summary>
        static private OnLogCallback s_cbOnLogHandler;
        static public event OnLogCallback OnLogHandler
        {
            add { s_cbOnLogHandler += value; }
            remove { s_cbOnLogHandler -= value; }
        }

        static private OnLogCallback s_cbOnWarringHandler;
        static public event OnLogCallback OnWarringHandler
        {
            add { s_cbOnWarringHandler += value; }
            remove { s_cbOnWarringHandler -= value; }
        }

        static private OnLogCallback s_cbOnErrorHandler;
        static public event OnLogCallback OnErrorHandler
        {
            add { s_cbOnErrorHandler += value; }
            remove { s_cbOnErrorHandler -= value; }
        }
        #endregion
        
        #region .. connect ..
        /// <summary> 연결처리 완료를 통보하는 콜백 정의 </summary>
        public delegate void CB_TRY_CONNECT_CALLBACK (bool isTryConnecting);
        /// <summary>
        /// Raised on every assignment to IsTryConnecting, including from the socket's connect
        /// callback thread.
        /// </summary>
        static private CB_TRY_CONNECT_CALLBACK s_cbTryConnectCallback;
        static public event CB_TRY_CONNECT_CALLBACK TRY_CONNECT_CALLBACK
        {
            add { s_cbTryConnectCallback += value; }
            remove { s_cbTryConnectCallback -= value; }
        }
        
        /// <summary> 연결 수립을 통보하는 콜백 정의 </summary>
        public delegate void CB_OnConnectCallback();
        /// <summary>
        /// Raised only from Update, after OnConnectCallback has queued a true entry.
        /// H_OnDisconnectCallback works the same way for false entries.
        /// </summary>
        static private CB_OnConnectCallback s_cbOnConnectCallback;
        static public event CB_OnConnectCallback H_OnConnectCallback
        {
            add { s_cbOnConnectCallback += value; }
            remove { s_cbOnConnectCallback -= value; }
        }
        
        #region .. disconnect ..
        /// <summary> 연결끊기를 통보하는 콜백 정의 </summary>
        public delegate void CB_OnDisconnectCallback();
        static private CB_OnDisconnectCallback s_cbOnDisconnectCallback;
        static public event CB_OnDisconnectCallback H_OnDisconnectCallback
        {
            add { s_cbOnDisconnectCallback += value; }
            remove { s_cbOnDisconnectCallback -= value; }
        }
        #endregion
        #endregion 

        #region .. recv packet ..
        /// <summary>
        /// Receive events are raised from OnReceive inside Update, with the parsed JSON of one
        /// message.
        /// </summary>
        public delegate void CB_RECV_CHATLIST(JSONObject i_json);
        private static CB_RECV_CHATLIST s_cbRecvChatList;
        static public event CB_RECV_CHATLIST RECV_CHATLIST
        {
            add { s_cbRecvChatList += value; }
            remove { s_cbRecvChatList -= value; }
        }

        public delegate void CB_RECV_CHAT(JSONObject i_json);
        private static CB_RECV_CHAT s_cbRecvChat;
        static public event CB_RECV_CHAT RECV_CHAT
        {
            add { s_cbRecvChat += value; }
            remove { s_cbRecvChat -= value; }
        }

        public delegate void CB_RECV_ERROR(JSONObject i_json);
        private static CB_RECV_ERROR s_cbRecvError;
        static public event CB_RECV_ERROR RECV_ERROR
        {
            add { s_cbRecvError += value; }
            remove { s_cbRecvError -= value; }
        }

        #endregion
        #endregion

        #region .. member ..
        System.Text.UTF8Encoding m_encoder = new System.Text.UTF8Encoding();
        
        /// <summary>
        /// Created once in the constructor and reused for every Begin call.
        /// </summary>
        private AsyncCallback m_fnConnectHandler;
        private AsyncCallback m_fnDisconnectHandler;
        private AsyncCallback m_fnSendHandler;
        private AsyncCallback m_fnReceiveHandler;

        /// <summary> 서버 접근 정보 </summary>
        private ConnectInfo m_currentConnectInfo = new ConnectInfo();

        /// <summary> 연결 소켓 </summary>
        private Socket m_socket = null;

        /// <summary>
        /// Send adds to this queue, and only Update removes from it, sending only while connected.
        /// </summary>
        private Queue<PacketSend> m_queuePaketSend = new Queue<PacketSend>();
        
        /// <summary> 연결소켓 수립 목적패킷 </summary>
        private CorgiPacket m_ReceivePacket = new PacketReceive();

        /// <summary> 수신 패킷 버퍼 </summary>
        private byte[]          m_aReceiveBuffer    = new byte[MAX_BUFFER];
        /// <summary>
        /// Number of bytes held in m_aReceiveBuffer, which is also the index where the next byte
        /// goes. OnClearBuffer resets it.
        /// </summary>
        private int             m_nReceiveBufferCusor = 0;
        
        /// <summary> 버퍼 종료 판단 줄바꿈 문자열 </summary>
        private byte[]          m_aEndBytes     = System.Text.Encoding.UTF8.GetBytes("\r\n");
        /// <summary>
        /// How many bytes of the "\r\n" terminator have been matched for the current message.
        /// </summary>
        private int             m_nEndBytesCusor = 0;
        /// <summary>
        /// Receive completions handed from socket threads to Update. Both sides use it under lock.
        /// </summary>
        private Queue<IAsyncResult> m_queueRecieve = new Queue<IAsyncResult>();

        /// <summary> 연결/끊김 처리용 큐</summary>
        private Queue<bool> m_queueConnect = new Queue<bool>();

        /// <summary> 연결 유지 여부 판단 flag </summary>
        private bool            m_isConnected = false;
        
        /// <summary> 재접속 기능 처리 </summary>
        private bool          m_disableReconnect = false;
        
        /// <summary> 접속 시도 중 flag </summary>
        private bool            m_isTryConnecting = false;
        #endregion
        
        #region .. constructor ..
        public CorgiSocketClient()
        {
            m_fnConnectHandler      = new AsyncCallback(OnConnectCallback);
            m_fnDisconnectHandler   = new AsyncCallback(OnDisconnectCallback);
            m_fnSendHandler         = new AsyncCallback(OnSendCallback);
            m_fnReceiveHandler      = new AsyncCallback(OnReceiveCallback);
        }
        #endregion
        
        #region .. logging ..
        /// <summary> 로깅 </summary>
        private void OnLog(string i_strLog)
        {
            if (null != s_cbOnLogHandler) s_cbOnLogHandler(string.Concat("[CorgiSocketClient]", i_strLog));
        }
        
        /// <summary> 경고 로깅 </summary>
        private void OnWarring(string i_strLog)
        {
            if (null != s_cbOnWarringHandler) s_cbOnWarringHandler(string.Concat("[CorgiSocketClient]", i_strLog));
        }
        
        /// <summary> 오류 로깅 </summary>
        private void OnError(string i_strLog)
        {
            if (null != s_cbOnErrorHandler) s_cbOnErrorHandler(string.Concat("[CorgiSocketClient]", i_strLog));
            
            // Every error report also tries to disconnect. Disconnect returns at once when not
            // connected, so a failed connect only logs.
            Disconnect();
        }
        #endregion
        
        #region .. 연결상태값 ..

        /// <summary> 연결상태 </summary>
        public bool IsConnected
        {
            get {
                // Needs a socket as well as the flag, so this is false once OnDisconnectCallback
                // has cleared m_socket.
                if (null == m_socket)
                {
                    return false;
                }
                return m_isConnected;
            }
        }
        /// <summary> 재연결 차단 여부 </summary>
        public bool IsReconnectDisabled {
            get {
                return m_disableReconnect;
            }
        }

        /// <summary> 연결 시도 상태 세팅 후 알림 </summary>
        private bool IsTryConnecting
        {
            get { return m_isTryConnecting; }
            set { 
                m_isTryConnecting = value; 
                if (null != s_cbTryConnectCallback) s_cbTryConnectCallback(m_isTryConnecting);
            }
        }
        
        /// <summary> 재연결 가능 상태 </summary>
        public bool IsCanReconnect
        {
            get
            {
                // Reconnecting is refused while disabled, connected or mid-connect, and after
                // ClearConnectInfo has emptied the host.
                if (m_disableReconnect)
                {
                    return false;
                }

                if (true == IsConnected)
                {
                    return false;
                }

                if (true == IsTryConnecting)
                {
                    return false;
                }

                if (string.IsNullOrEmpty(m_currentConnectInfo.m_strHost))
                {
                    return false;
                }
                
                return true;
            }
        }
        #endregion
        
        #region .. buffer 조작 ..
        /// <summary> 전송/수신 버퍼 초기화 </summary>
        private void OnClearBuffer()
        {
            // Zeroes only the bytes in use, or the whole 131072-byte buffer when the cursor is 0.
            // Example: after a 40-byte message, bytes 0 to 39 are zeroed and both cursors go back
            // to 0.
            int nCount = (0 == m_nReceiveBufferCusor) ? MAX_BUFFER : (m_nReceiveBufferCusor);
            for(int i = 0; i < nCount; ++i)
            {
                m_aReceiveBuffer[i] = 0;
            }
            
            m_nReceiveBufferCusor = 0;
            m_nEndBytesCusor = 0; 
        }
        #endregion
        
        #region .. Address ..
        /// <summary>
        /// Resolves the host through DNS, blocking the caller, and logs each address. IsIP4 is set
        /// when any address is IPv6, and the method returns its inverse. Example: a host that
        /// resolves only to IPv4 addresses returns true.
        /// </summary>
        public bool CheckIP4Address(string hostname) {
            bool IsIP4 = false;
            IPAddress[] IPA = System.Net.Dns.GetHostAddresses(hostname);
            foreach(var address in IPA) 
            {
                System.Net.Sockets.AddressFamily family = address.AddressFamily;
                
                if (System.Net.Sockets.AddressFamily.InterNetwork == family)
                {
                    OnLog("IPV4 : " + address.ToString());
                }
                else if (System.Net.Sockets.AddressFamily.InterNetworkV6 == family)
                {
                    OnLog("IPV6 : " + address.ToString());
                    IsIP4 = true;
                }
            }
            if (false == IsIP4)
            {
                return true;
            }
            return false;
        }
        /// <summary> 연결 시도 </summary>
        public void Connect(string i_strHost, int i_nPort)
        {
            // Returns quietly for an empty host or while a connect is in flight, so overlapping
            // calls don't open a second socket.
            if (string.IsNullOrEmpty(i_strHost))
            {
                return;
            }

            if (IsTryConnecting)
            {
                return;
            }

            try
            {   
                // 연결 시도 상태 플래그 
                IsTryConnecting = true;
                
                // Stored before the connected check, so Reconnect uses these values even if this
                // call ends early.
                m_currentConnectInfo.m_strHost = i_strHost;
                m_currentConnectInfo.m_nPort = i_nPort;
                OnLog("Connect : " + i_strHost + ":" + i_nPort);
                
                if (true == IsConnected)
                {       
                    IsTryConnecting = false;
                    return;
                }
                
                // Blocking DNS lookup, and only the first address is tried. An empty result makes
                // the index throw into the catch below.
                IPAddress[] IPA = System.Net.Dns.GetHostAddresses(i_strHost);
                IPEndPoint endPoint = new IPEndPoint(IPA[0], i_nPort);
                OnLog("Socket Server : " + endPoint.Address.ToString() + "(" + endPoint.AddressFamily + ")");
                
                Socket socket   = new Socket(endPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                // The socket travels as the async state and becomes m_socket only in
                // OnConnectCallback.
                socket.BeginConnect(endPoint, m_fnConnectHandler, socket);
                
            }
            catch(Exception e)
            {
                OnError("[Connect]" + e.Message);
                IsTryConnecting = false;
            }
        }
        /// <summary> 재연결  시도 </summary>
        public void Reconnect()
        {            
            OnLog("Reconnect");
    	    if (true == IsCanReconnect)
    	    {
        	    Connect(m_currentConnectInfo.m_strHost, m_currentConnectInfo.m_nPort);
    	    }
        }
        /// <summary> 연결 정보 초기화 </summary>
        public void ClearConnectInfo()
        {
            m_currentConnectInfo.m_strHost = null;
            m_currentConnectInfo.m_nPort = 0;
        }
        
        #region .. connect callback ..
        /// <summary>
        /// EndConnect throws when the connection failed, which reports the error and clears the
        /// in-flight flag. On success, m_isConnected must be set before OnListen, which returns
        /// early when not connected. The buffer is cleared before the first receive is posted, and
        /// the connect event is deferred to Update.
        /// </summary>
        private void OnConnectCallback(IAsyncResult i_ar)
        {            
            OnLog("OnConnectCallback");
            if (null == i_ar) return;
            
            try 
            {
                m_socket = (Socket)i_ar.AsyncState;
                m_socket.EndConnect(i_ar);

                IPEndPoint cTargetSocket = (IPEndPoint)m_socket.RemoteEndPoint; 
                if (null != cTargetSocket)
                {   
                    OnLog("[Connect]" + cTargetSocket.Address + ":" + cTargetSocket.Port);
                }
                
                m_isConnected = true;
                
                IsTryConnecting = false;
                OnClearBuffer();
                OnListen();
                
                lock (m_queueConnect) m_queueConnect.Enqueue(true);
            }
            catch(Exception e)
            {
                OnError("[Connect]" + e.Message);
                IsTryConnecting = false;
            }
        }
        private void OnConnectCallback()
        {
            if (null != s_cbOnConnectCallback) s_cbOnConnectCallback();         
        }
        #endregion
        
        #endregion
        
        #region .. 연결끊기 ..
        /// <summary> 연결 해제 시도 </summary>
        public void Disconnect()
        {
            OnLog("Disconnect");
    	    // Only asks the socket to disconnect. All cleanup happens in OnDisconnectCallback.
    	    if (false == IsConnected)
    	    {
    		    return;
    	    }
            
            try 
            {
                if ((null != m_socket) && (m_isConnected))
                {
                    m_socket.BeginDisconnect(true, m_fnDisconnectHandler, m_socket);
                }
            }
            catch(Exception e)
            {
                OnWarring("[Disconnect]" + e.Message);
            }
        }
        
        #region .. disconnect callback ..
        /// <summary>
        /// When already marked disconnected it returns before the try, so no cleanup runs.
        /// Otherwise the finally block closes the socket, clears m_socket and the flags, and
        /// empties the buffer. The disconnect event is queued only when EndDisconnect succeeds.
        /// </summary>
        private void OnDisconnectCallback(IAsyncResult i_ar)
        {                                                             
            OnLog("OnDisconnectCallback");
            if (false == IsConnected)
            {
                return;
            } 
            if (null == i_ar) return;

            try
            {
                m_socket = (Socket)i_ar.AsyncState;
                m_socket.EndDisconnect(i_ar);

                lock (m_queueConnect) m_queueConnect.Enqueue(false);
            }
            catch(Exception e)
            {
                OnWarring("[Disconnect]" + e.Message);
            }
            finally
            {
                if (null != m_socket)
                {
                    m_socket.Close();
                }  
                m_socket = null;
                m_isConnected = false;
                
                IsTryConnecting = false;
                OnClearBuffer();
            }
        }
        private void OnDisconnectCallback()
        {
            if (null != s_cbOnDisconnectCallback) s_cbOnDisconnectCallback();
        }
        #endregion
        #endregion
        
        #region .. 전송 ..
        /// <summary>
        /// Packets are only queued here, even when not connected, which just logs a warning. Update
        /// sends them once a connection exists.
        /// </summary>
        public void Send(PacketSend i_packet)
        {
            if (true == m_disableReconnect)
            {
                return;
            }
            
            if (null == m_queuePaketSend)
            {
                return;
            }

            if (null == i_packet)
            {
                return;
            }
            
            if (false == IsConnected)
            {
                OnWarring("Not Connect");
            }

            m_queuePaketSend.Enqueue(i_packet);
        }

        /// <summary> 패킷 전송 </summary>
        private void OnSend(PacketSend i_packet)
        {
            // Called only from Update. Not being connected counts as an error here and so triggers
            // Disconnect.
            OnLog("Send");
            if (true == m_disableReconnect)
            {
                return;
            }
            
            if (false == IsConnected)
            {
                OnError("Not Connect");
                return;
            }
            
            try
            {
                if (null == i_packet)
                {
                    return;
                }
                
                // The packet is given m_socket and passed as state, so OnSendCallback ends the
                // send through the packet's WorkingSocket.
                i_packet.Init(m_socket);
                
                m_socket.BeginSend(i_packet.Buffer, 0, i_packet.Buffer.Length, SocketFlags.None, m_fnSendHandler, i_packet);
            }
            catch (Exception e)
            {
                OnError("[Send]" + e.Message + "\n" + i_packet.PrintBuffer);
            }
        }

        #region .. send callback ..
        /// <summary>
        /// Runs on a socket callback thread. A failed EndSend goes to OnError, which starts a
        /// disconnect.
        /// </summary>
        private void OnSendCallback(IAsyncResult i_ar)
        {
            OnLog("OnSendCallback");
    	    if (null == i_ar) return;

            try
            {
                CorgiPacket packet = (CorgiPacket)i_ar.AsyncState;
                if (null == packet)
                {
                    return;
                }
                
                packet.Init(m_socket);
                int nSendedBytes = 0;
                nSendedBytes = packet.WorkingSocket.EndSend(i_ar);
                OnLog("[Send]" + packet.PrintBuffer);
            }
            catch (Exception e)
            {
                CorgiPacket cReceivePacket = i_ar.AsyncState as CorgiPacket;
                if (null != cReceivePacket)
                {
                    OnError("[Send]" + e.Message + "\n" + cReceivePacket.PrintBuffer);
                }
                else
                {
                    OnError("[Send]" + e.Message);
                }
            }
        }
        #endregion
        #endregion
        
        #region .. 패킷 수신 ..
        /// <summary> 패킷 수신 대기 시도 </summary>
        private void OnListen()
        {
            // Posts one asynchronous receive into the shared receive packet's buffer.
            // OnQueueReceiveCallback posts the next one after scanning the previous chunk.
            OnLog("OnListen");

            if (false == IsConnected)
            {
                return;
            }
            
            try
            {
                if (null == m_ReceivePacket)
                {
                    return;
                }

                m_ReceivePacket.Init(m_socket);
                
                m_socket.BeginReceive(m_ReceivePacket.Buffer, 0, m_ReceivePacket.Buffer.Length, 
                                  SocketFlags.None, m_fnReceiveHandler, m_ReceivePacket);
            }
            catch (Exception e)
            {
                OnError("[Listen]" + e.Message);
            }
        }

        private string OnGetReceiveFunctionName(JSONObject i_json)
        {
            if (false == CorgiJson.IsValidString(i_json, "type"))
            {
                throw new Exception("Can not Find Protocal Key");
            }

            string receiveFunctionName = CorgiJson.ParseString(i_json, "type");
            if (null == receiveFunctionName)
            {
                throw new Exception("Can not Find Protocal Key 2");
            }

            // Maps the JSON "type" to a handler key: "chat" becomes "RECV_CHAT" and "chat list"
            // (or "chatList") becomes "RECV_CHATLIST". A missing type throws, which reaches
            // OnQueueReceiveCallback's catch and disconnects.
            receiveFunctionName = "RECV_" + receiveFunctionName.ToUpper();
            receiveFunctionName = receiveFunctionName.Replace(" ", string.Empty);
            
            return receiveFunctionName;
        }

        /// <summary>
        /// The CHATLIST check must come first because "RECV_CHATLIST" also contains "RECV_CHAT".
        /// With no RECV_CHATLIST subscriber, a chat list message goes to the RECV_CHAT handlers.
        /// Messages with no matching subscriber are dropped.
        /// </summary>
        private void OnReceive(string i_strReceive)
        {        
            OnLog("[Recv]" + i_strReceive);
            
            if (false == IsConnected)
            {
                return;
            }

            JSONObject json = new JSONObject(i_strReceive);

            string strFunctionName = OnGetReceiveFunctionName(json);
            
            if (strFunctionName.Contains("RECV_CHATLIST") && null != s_cbRecvChatList)
            {
                s_cbRecvChatList(json);
            }
            else if (strFunctionName.Contains("RECV_CHAT") && null != s_cbRecvChat)
            {
                s_cbRecvChat(json);
            }
            else if (strFunctionName.Contains("RECV_ERROR") && null != s_cbRecvError)
            {
                s_cbRecvError(json);
            }

            OnClearBuffer();
        }

        #region .. receive callback ..
        /// <summary>
        /// Only queues the result. EndReceive and all buffer work happen in Update through
        /// OnQueueReceiveCallback.
        /// </summary>
        private void OnReceiveCallback(IAsyncResult i_ar)
        {
            OnLog("OnReceiveCallback");
            
    	    if (null == i_ar) return;
    	    
            if (false == IsConnected)
            {
                return;
            }
    	    
    	    lock (m_queueRecieve) m_queueRecieve.Enqueue(i_ar);
        }
	
	    private void OnQueueReceiveCallback(IAsyncResult i_ar)
	    {
            OnLog("OnQueueReceiveCallback");
		    if (false == IsConnected)
		    {
			    return;
		    }
		
		    int nRecvBytes = 0;
		    int nIndex = 0;
            try
            {
                CorgiPacket cReceivePacket = i_ar.AsyncState as CorgiPacket;
                if (null == cReceivePacket)
                {                    
                    return;
                }

                nRecvBytes = cReceivePacket.WorkingSocket.EndReceive(i_ar);
                // A zero-byte read means the peer closed the stream: the session is ended with
                // Disconnect and no new receive is posted.
                if (0 == nRecvBytes)
                {
                    OnWarring("[Recv]0==nRecvBytes");
                    Disconnect();
                    return;
                }
                OnLog("[Recv]nRecvBytes : " + nRecvBytes + " -> " + cReceivePacket.PrintBuffer);

                if (MAX_BUFFER < nRecvBytes)
                {
                    OnWarring("[Recv]nRecvBytes>MAX_BUFFER : " + nRecvBytes);
                    return;
                }

		        int nEndBytesCount = m_aEndBytes.Length;
		        for(nIndex=0; nIndex<nRecvBytes; ++nIndex)
		        {
		    	    Byte tByte = cReceivePacket.Buffer[nIndex];
		    	    // If 131072 bytes arrive without a terminator, the error path stops the scan
		    	    // and disconnects.
		    	    if (m_aReceiveBuffer.Length <= m_nReceiveBufferCusor)
		    	    {
		    	        OnError("[Recv]ReceiveBuffer>MAX_BUFFER : " + m_nReceiveBufferCusor);
		    	        return;
		    	    }
		    	    m_aReceiveBuffer[m_nReceiveBufferCusor] = tByte;
		    	    ++m_nReceiveBufferCusor;
		    		
		            // A byte equal to the next expected terminator byte advances the match count.
		            // Example: for a message ending in "}\r\n", '\r' moves the count to 1 and '\n'
		            // moves it to 2, which equals the terminator length and triggers dispatch.
		            if(m_nEndBytesCusor < nEndBytesCount && tByte == m_aEndBytes[m_nEndBytesCusor])
		            {
		            	++m_nEndBytesCusor;
		            }
		            
                    if(nEndBytesCount <= m_nEndBytesCusor)
		            {                    
                        // Decodes everything accumulated so far, terminator included. OnReceive
                        // clears the buffer after dispatching, so the rest of this chunk starts a
                        // new message.
                        string strReceive = m_encoder.GetString(m_aReceiveBuffer, 0, m_nReceiveBufferCusor);
                        OnReceive(strReceive);
                    }
		        }
		
		        // Posted only after the whole chunk is scanned, so the shared packet buffer isn't
		        // refilled while it is being read.
		        OnListen();
            }
            catch (Exception e)
            {   
                CorgiPacket cReceivePacket = i_ar.AsyncState as CorgiPacket;
                if (null != cReceivePacket)
                {
                    OnError("[Recv]" + e.Message + "\n" + cReceivePacket.PrintBuffer);
                    OnError("[Recv]" + e.StackTrace);
                }
                else
                {
                    OnError("[Recv]" + e.Message);
                }
            }
	    }
        #endregion
        #endregion

        #region .. Update ..
        /// <summary>
        /// The only place connect and disconnect events fire, queued packets are sent and received
        /// data is processed. Each call handles connection changes first, then sends while
        /// connected, then queued receives.
        /// </summary>
        public void Update()
        {
            while(0 != m_queueConnect.Count)
            {
                bool isConnect;
                // Dequeues under the same lock the socket callbacks use to enqueue.
                lock (m_queueConnect) isConnect = m_queueConnect.Dequeue();
                if (isConnect)
                {
                    OnConnectCallback();
                }
                else
                {
                    OnDisconnectCallback();
                }
            }
            
            if (null != m_queuePaketSend)
            {
                if (true == IsConnected)
                { 
                    // Drains the whole send queue in one call, with one BeginSend per packet.
                    while(0 < m_queuePaketSend.Count)
                    {
                        PacketSend packet = m_queuePaketSend.Dequeue();
                        if (null != packet)
                        {
                            OnSend(packet);
                        }
                    }
                }
            }

            // Finishing each completion here may raise receive events and post the next receive.
            while (0 != m_queueRecieve.Count)
            {
                IAsyncResult aynRET;
                lock (m_queueRecieve) aynRET = m_queueRecieve.Dequeue();
                OnQueueReceiveCallback(aynRET);
            }
        }
        #endregion
    }
}
