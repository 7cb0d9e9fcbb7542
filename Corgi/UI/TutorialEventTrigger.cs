/*
 * Holds a delegate list for each UI event and runs the matching list when a hover, press, select,
 * click, double-click or drag message arrives. The static current field is shared by every
 * instance. It names the trigger whose delegates are running and also blocks nested dispatch, so
 * an event raised from inside a handler on any trigger is dropped.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.UI
{
    public class TutorialEventTrigger : MonoBehaviour
    {
        /// <summary>
        /// Non-null only while some trigger is running its delegates, so handlers can read it to
        /// find which object fired them.
        /// </summary>
        public static TutorialEventTrigger current;                 // Useful for getting custom arguments
        
        public List<EventDelegate> onHoverOver = new List<EventDelegate>();
        public List<EventDelegate> onHoverOut = new List<EventDelegate>();
        public List<EventDelegate> onPress = new List<EventDelegate>();
        public List<EventDelegate> onRelease = new List<EventDelegate>();
        public List<EventDelegate> onSelect = new List<EventDelegate>();
        public List<EventDelegate> onDeselect = new List<EventDelegate>();
        public List<EventDelegate> onClick = new List<EventDelegate>();
        public List<EventDelegate> onDoubleClick = new List<EventDelegate>();
        public List<EventDelegate> onDragOver = new List<EventDelegate>();
        public List<EventDelegate> onDragOut = new List<EventDelegate>();

        /// <summary>
        /// Clear all events.
        /// </summary>
        
        public void ClearAll()
        {
            onHoverOver.Clear();
            onHoverOut.Clear();
            onPress.Clear();
            onRelease.Clear();
            onSelect.Clear();
            onDeselect.Clear();
            onClick.Clear();
            onDoubleClick.Clear();
            onDragOver.Clear();
            onDragOut.Clear();
        }

        /// <summary>
        /// Messages that carry a bool map to a pair of lists: true runs onHoverOver and false runs
        /// onHoverOut. OnPress and OnSelect follow the same rule.
        /// </summary>
        void OnHover(bool isOver)
        {
            if (current != null) return;
            current = this;
            if (isOver) EventDelegate.Execute(onHoverOver);
            else EventDelegate.Execute(onHoverOut);
            // Resetting here lets the next event through; without it every later event on every
            // trigger would be ignored.
            current = null;
        }

        void OnPress(bool pressed)
        {
            if (current != null) return;
            current = this;
            if (pressed) EventDelegate.Execute(onPress);
            else EventDelegate.Execute(onRelease);
            current = null;
        }

        void OnSelect(bool selected)
        {
            if (current != null) return;
            current = this;
            if (selected) EventDelegate.Execute(onSelect);
            else EventDelegate.Execute(onDeselect);
            current = null;
        }

        void OnClick()
        {
            if (current != null)
                return;

            current = this;
            EventDelegate.Execute(onClick);
            current = null;
        }

        void OnDoubleClick()
        {
            if (current != null)
                return;

            current = this;
            EventDelegate.Execute(onDoubleClick);
            current = null;
        }

        void OnDragOver(GameObject go)
        {
            if (current != null) return;
            current = this;
            EventDelegate.Execute(onDragOver);
            current = null;
        }

        void OnDragOut(GameObject go)
        {
            if (current != null) return;
            current = this;
            EventDelegate.Execute(onDragOut);
            current = null;
        }
    }
}
