using UnityEngine;
using Corgi.GameLogic;

/// <summary>
/// Data holder pairing a user name with a guild point value.
/// </summary>
public class UI_GuildMember {
    public string userName;
    public int guildPoint;
}
