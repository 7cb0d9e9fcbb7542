/*
 * Fills one friend row with name, state text, guild name and login time, shows a guild rank mark,
 * and sets a guild mark icon on a given sprite.
 */
using UnityEngine;
using Corgi.GameLogic;
using Corgi.UI;
namespace Corgi.UI
{
    public class FriendGuildObject : MonoBehaviour
    {
        public UILabel Guild_FriendNameLabel = null;
        public UILabel Guild_StateDescLabel = null;
        public UILabel Guild_GuildNameLabel = null;
        public UISprite Guild_GuildMarkSprite = null;
        public UISprite Guild_GuildTopMark = null;
        public UILabel LoginTimeLabel = null;

        /// <summary>
        /// Activates the row, then sets only the labels that are assigned.
        /// </summary>
        public void Set(string friendName, string descText, string guildName, string loginTime)
        {
            gameObject.SetActive(true);
            if (Guild_FriendNameLabel != null)
            {
                Guild_FriendNameLabel.text = friendName;
            }
            if (Guild_StateDescLabel != null)
            {
                Guild_StateDescLabel.text = descText;
            }
            if (Guild_GuildNameLabel != null)
            {
                Guild_GuildNameLabel.text = guildName;
            }
            if (LoginTimeLabel != null)
            {
                LoginTimeLabel.text = loginTime;
            }
        }
        /// <summary>
        /// The sprite name is the rank appended to a fixed prefix, so rank 2 selects
        /// "icon_guild_rank2".
        /// </summary>
        public void SetTopMark(int rank)
        {
            if (Guild_GuildTopMark != null)
            {
                Guild_GuildTopMark.spriteName = "icon_guild_rank" + rank;
            }
        }

        /// <summary>
        /// Applies the icon to the sprite passed in, not to Guild_GuildMarkSprite. The icon name
        /// comes from the guild manager and the sprite is taken from the guild mark atlas.
        /// </summary>
        public void OnSetIcon(int i_iconCode, UISprite sprite)
        {
            
            string iconName = GuildManager.Instance.GetGuildMarkIconName(i_iconCode);
            UIAtlasManager.Instance.SetUISprite(sprite, CorgiConst.UI_GUILD_MARK, iconName);
        }
    }
}
