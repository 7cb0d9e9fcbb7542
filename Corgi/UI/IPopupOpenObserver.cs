/*
 * Observer interface notified with a flag that tells whether a popup is open.
 */
namespace Corgi.UI
{
    public interface IPopupOpenObserver
    {
        void OnUpdatePopupOpen(bool isOpend);
    }
}
