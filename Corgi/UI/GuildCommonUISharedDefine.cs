/*
 * Shared guild UI definitions: delegates for the confirm, next and previous buttons, a raid open
 * state and the member management modes.
 */
namespace Corgi.UI
{
    public delegate void OnClickConfirmButtonDelegate();
    /// <summary>
    /// The next-button callback passes the selected grade and skill type back to its subscriber.
    /// </summary>
    public delegate void OnClickNextButtonDelegate(int selectGrade, SkillType selectType);
    public delegate void OnClickPrevButtonDelegate();

    public enum RaidStatus
    {
        NotOpen = 0,
        /// <summary>
        /// Opened takes the implicit value 1.
        /// </summary>
        Opened
    }

    #region new_pick

    /// <summary>
    /// 길드 내부 인원 관리 타입임
    /// </summary>
    public enum ManageType
    {
        Manage = 0,
        Appoint,
        Authorize,
        Demotion
    }
    #endregion new_pick
}
