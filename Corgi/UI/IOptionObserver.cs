/*
 * Observer interface whose single method is called to react to a change of options.
 */
namespace Corgi.UI
{
    public interface IOptionObserver
    {
        void UpdateOptionChange();
    }
}
