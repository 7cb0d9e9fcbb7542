/*
 * Shows one soul stone stat line with a lock icon. Reset hides the lock by zero alpha and clears
 * the text. SetSkillSlot shows the lock and builds a level prefix from the "soulStoneLvFront"
 * format and needlevel. It picks the unlock sprite and yellow text when curlevel reaches
 * needlevel, otherwise the lock sprite and light grey.
 */
using Corgi.UI;
using UnityEngine;

namespace Corgi.UI
{
    public class SoulStoneStatSlot : MonoBehaviour
    {
        public UISprite lockSprite;
        public UILabel Desc;

        private string LOCK = "icon_lock_passive";
        private string UNLOCK = "icon_unlock_passive";

        public void Reset()
        {
            if (lockSprite != null)
            {
                lockSprite.spriteName = LOCK;
                lockSprite.alpha = 0f;
            }

            if (Desc != null)
            {
                Desc.text = string.Empty;
            }
        }

        public void SetSkillSlot(string desc, int curlevel, int needlevel)
        {

            lockSprite.alpha = 1f;

            string soulstone_text = GameDataString.GetString("soulStoneLvFront");
            string lvStringText = CorgiString.Format(soulstone_text, needlevel);
            // Equal levels unlock: curlevel 5 with needlevel 5 is unlocked, while 4 stays locked.
            if (curlevel >= needlevel)
            {
                lockSprite.spriteName = UNLOCK;
                Desc.text = CorgiString.Format("{0}{1} {2}", CorgiColor.BBC_COLOR_YELLOW, lvStringText, desc);
            }
            else
            {
                lockSprite.spriteName = LOCK;
                Desc.text = CorgiString.Format("{0}{1} {2}", CorgiColor.BBC_COLOR_LIGHT_GREY, lvStringText, desc);
            }
        }
    }
}
