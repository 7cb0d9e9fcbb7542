/*
 * Sets m_spIcon to a guild mark sprite, starting in Awake from the player's own guild icon when
 * GuildManager is ready.
 */
using Corgi.GameLogic;
using UnityEngine;

namespace Corgi.UI
{
    public class GuildMarkIcon : MonoBehaviour
    {
        [SerializeField] private UISprite m_spIcon;

        void Awake()
        {
            if (Singleton<GuildManager>.Instance.isReady)
            {
                SetIcon(Singleton<GuildManager>.Instance.MyGuildInfo.iconCode);
            }
        }

        private void OnDestroy()
        {
        }

        public void SetIcon(int i_iconCode)
        {
            string iconName = Singleton<GuildManager>.Instance.GetGuildMarkIconName(i_iconCode);
            Singleton<UIAtlasManager>.Instance.SetUISprite(m_spIcon, CorgiConst.UI_GUILD_MARK, iconName);
        }
    }
}
