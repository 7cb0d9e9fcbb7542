/// <summary>
/// The signed-in player's session and device state. userId and authToken come with the sign-in
/// reply; CorgiClient signs every authenticated request with them.
/// </summary>
public class CorgiUserInfo : Singleton<CorgiUserInfo>
{
	public string userId = null;
	public string authToken = null;

	public string deviceLang = null;
	public bool isBad = false;
	public string xigncodeCookie = null;
	public bool isPgsLogined = false;

	public bool isGuset = false;
	public bool isHiveAuthGameServerLoginOk = false;
	public string hiveNickname = null;

	public bool isNicknameOk = false;
	public string useNickname = null;

	/// <summary>
	/// Forgets the account of this session (on restart or exit). The device's state stays.
	/// </summary>
	public void Reset()
	{
		userId = null;
		authToken = null;
		isGuset = false;
		isHiveAuthGameServerLoginOk = false;
		hiveNickname = null;
		isNicknameOk = false;
		useNickname = null;
	}
}
