/*
 * Captures Unity log messages into a capped in-memory list while the component is enabled; Clear
 * empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.UI
{
    /// <summary>
    /// In-game log console (a developer aid): keeps the latest log lines while enabled.
    /// </summary>
    public class Console : MonoBehaviour
    {
        struct Log
        {
            public string message;
            public string stackTrace;
            public LogType type;
        }

        public int maxLogCount = 500;

        List<Log> logs = new List<Log>();

        void OnEnable()
        {
            // Subscribing here and unsubscribing in OnDisable keeps exactly one handler for each
            // enabled period, so a disabled console stops collecting.
            Application.logMessageReceived += HandleLog;
        }

        void OnDisable()
        {
            Application.logMessageReceived -= HandleLog;
        }

        void HandleLog(string message, string stackTrace, LogType type)
        {
            logs.Add(new Log { message = message, stackTrace = stackTrace, type = type });

            // One entry is dropped per new message, oldest first. If maxLogCount is lowered at
            // runtime, the list shrinks by one per message rather than all at once.
            if (logs.Count > maxLogCount)
                logs.RemoveAt(0);
        }

        public void Clear()
        {
            logs.Clear();
        }
    }
}
