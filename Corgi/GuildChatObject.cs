using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;

/// <summary>
/// Guild chat button showing the guild name and the unread notification count.
/// </summary>
public class GuildChatObject : MonoBehaviour {

    private TweenPosition tp;
    public UILabel GuildName;

    [SerializeField]
    private UILabel m_lbCntNotify = null;       // 채팅창의 알림 표시 개수

    [SerializeField]
    private GameObject m_goNotifyBG = null;

    /// <summary>
    /// The current count is shown at once because the handlers fire only on later changes. The
    /// handlers are static events, so OnDestroy must remove each one, or the destroyed object stays
    /// referenced.
    /// </summary>
    private void Awake() {
        Singleton<GuildManager>.Instance.ConnectChaitng();

        OnChatingNotify(Singleton<ChatingManager>.Instance.CntChatingNotify);

        ChatingManager.H_TRY_CONNECT_CALLBACK += TRY_CONNECT_CALLBACK;                  // 채팅서버 연결 콜백 핸들러
        ChatingManager.H_OnConnectCallback += OnConnectCallback;                        // 채팅서버 재연결 콜백 핸들러
        ChatingManager.H_OnChatingNotify += OnChatingNotify;                            // 알림램프 핸들러
    }

    private void OnDestroy() {
        ChatingManager.H_TRY_CONNECT_CALLBACK -= TRY_CONNECT_CALLBACK;
        ChatingManager.H_OnConnectCallback -= OnConnectCallback;
        ChatingManager.H_OnChatingNotify -= OnChatingNotify;
    }

    void OnConnectCallback() {
        OnChatingNotify(Singleton<ChatingManager>.Instance.CntChatingNotify);
    }

    void OnChatingNotify(int i_cntNotify) {

        if (null != m_lbCntNotify) {
            // Counts above 99 read "+99", e.g. 150 shows "+99".
            string strCntNotify = (i_cntNotify <= 99) ? i_cntNotify.ToString() : "+99";
            m_lbCntNotify.text = strCntNotify;
        }

        // A nonzero count that arrives while the chat popup is open is cleared right away.
        if (0 != i_cntNotify) {
            ChatingPopup popupChating = Singleton<GamePhaseManager>.Instance.GetChatingPopup();
            if (null != popupChating && popupChating.IsOpen) {
                Singleton<ChatingManager>.Instance.ClearChatingNotify();
            }
        }
        
    }

    void TRY_CONNECT_CALLBACK(bool i_flag) {
        Debug.Log("TRY_CONNECT_CALLBACK : " + i_flag);
    }
    
    public void SetGuildName(string name) {
        GuildName.text = name;
    }

    public void PlayTween() {
        tp.PlayForward();
    }

    public void PlayReverse() {
        tp.PlayReverse();
    }
}
