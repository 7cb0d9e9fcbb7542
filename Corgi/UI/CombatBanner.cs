/*
 * Writes one message to both the front and back labels, skipping any label left unassigned.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class CombatBanner : MonoBehaviour
    {
        public UILabel frontLabel;
        public UILabel backLabel;
        
        public void SetLabel(string message)
        {
            if(frontLabel != null)
            {
                frontLabel.text = message;
            }
            
            if(backLabel != null)
            {
                backLabel.text = message;
            }
        }
    }
}
