/*
 * Exposes a write-only debug text for a serialized UILabel on the MonoSingleton-based DebugUI.
 */
using UnityEngine;
using Corgi;

namespace Corgi
{
    public class DebugUI : MonoSingleton<DebugUI>
    {
        [SerializeField]
        UILabel m_labelDebug;

        public string LabelDebug
        {
            set
            {
                // An unassigned label makes setting the text do nothing.
                if (m_labelDebug != null)
                {
                    m_labelDebug.text = value;
                    
                }
            }
        }
    }
}
