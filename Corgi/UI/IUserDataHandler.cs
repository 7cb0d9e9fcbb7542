/*
 * Handles one part of the user data: it is initialized, filled from JSON, read back as JSON and
 * then told whether parsing succeeded.
 */
namespace Corgi.UI
{
    public interface IUserDataHandler
    {
        void InitUserDataHandler();

        bool ParseUserData(global::JSONObject json);
        global::JSONObject GetUserData();

        void OnParseFinished(bool success);
    }
}
