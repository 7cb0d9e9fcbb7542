/*
 * Drives a chat client from a scene component. On Awake it sends the socket client's and invoke
 * listener's log events to Unity's console, starts the ChatingManager singleton and connects it to
 * a local port. Each frame it sends a fixed chat line when Space is released and then pumps the
 * manager. OnDestroy disconnects and detaches the same handlers.
 */
using UnityEngine;
using Corgi.GameLogic;
using Corgi;
public class SocketClientTest : MonoBehaviour
{
    void Awake()
    {
        // The -= lines in OnDestroy can detach these handlers because delegates built from the
        // same instance method on the same object compare equal.
        CorgiSocketClient.OnLogHandler += new CorgiSocketClient.OnLogCallback(OnLog);
        CorgiSocketClient.OnWarringHandler += new CorgiSocketClient.OnLogCallback(OnWarning);
        CorgiSocketClient.OnErrorHandler += new CorgiSocketClient.OnLogCallback(OnError);
        
        // Invoke-listener log lines are routed to OnWarning, so they show as warnings, not plain
        // logs.
        InvokeListener.OnLogHandler += new InvokeListener.OnLogCallback(OnWarning);
        
        // The manager's own Awake and Start are called by hand, in that order, before Connect.
        Singleton<ChatingManager>.Instance.Awake();
        Singleton<ChatingManager>.Instance.Start();
        
        Singleton<ChatingManager>.Instance.Connect( "127.0.0.1", 4000);
        
    }

    void OnDestroy()
    {
        Singleton<ChatingManager>.Instance.Disconnect();
        
        CorgiSocketClient.OnLogHandler -= new CorgiSocketClient.OnLogCallback(OnLog);
        CorgiSocketClient.OnWarringHandler -= new CorgiSocketClient.OnLogCallback(OnWarning);
        CorgiSocketClient.OnErrorHandler -= new CorgiSocketClient.OnLogCallback(OnError);

        InvokeListener.OnLogHandler -= new InvokeListener.OnLogCallback(OnWarning);
    }
    
    void Update()
    {
        if(Input.GetKeyUp(KeyCode.Space))
        {
            Singleton<ChatingManager>.Instance.SendChat( "Hello Corgi World");
        }
        
        // The manager is pumped after the Space check, so a chat sent this frame comes before that
        // frame's pump.
        Singleton<ChatingManager>.Instance.Update();
    }
    
    void RECV_CHAT( ChatInfo i_info )
    {
        // Prints one warning line in the form "nick : msg : timestamp".
        Debug.LogWarning( i_info.nickName + " : " + i_info.msg + " : " + i_info.timeStamp);
    }
    
    void OnLog( string i_strLog )
    {
        Debug.Log( i_strLog );
    }
    void OnWarning( string i_strLog )
    {
        Debug.LogWarning( i_strLog );
    }
    void OnError( string i_strLog )
    {
        Debug.LogError( i_strLog );
    }
    
}
