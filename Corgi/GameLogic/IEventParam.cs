/*
 * Event payload given to combat event handlers, carrying the skill output tied to the event.
 */
namespace Corgi.GameLogic
{
    public interface IEventParam
    {
        ISkillOutput Output { get; }
    }
}
