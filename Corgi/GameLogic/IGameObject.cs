
/*
 * Lifecycle contract for a game object that is built from JSON, loaded from JSON or a numeric
 * code, reset with InitState and released with OnDestroy.
 */
namespace Corgi.GameLogic
{
    public interface IGameObject
    {
        bool    InitObject(JSONObject json);
        bool    Load(JSONObject json);
        bool    Load(long code);
        bool    InitState();

        string  Id { get; }
        long    Code { get; }

        void    OnDestroy();
    }
}
