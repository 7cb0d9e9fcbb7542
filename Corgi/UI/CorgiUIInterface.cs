/*
 * Declares two UI contracts: a widget with a settable widget type and a callback for when
 * preloading completes, and a friend-list container that repositions its table and sends a method
 * name as a message.
 */
namespace Corgi.UI
{
    public interface ICorgiRegistableWidget
    {
        UIWidgetType CorgiWidgetType { get; set; }
        void OnPreLoadComplete();
    }

    public interface ISlotItemFriendContainer
    {
        void RepositionTable();
        void SendMessage(string methodName);
    }
}
