/*
 * A singleton class with no members of its own.
 */
namespace Corgi.UI
{
    public class CorgiHUDTextManager : global::Singleton<CorgiHUDTextManager>
    {
    }
}
