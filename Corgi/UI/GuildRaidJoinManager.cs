/*
 * Queues guild raid join notices and plays each one on the first free slot of a fixed set of
 * banners. AddJoinEvent appends a member and starts a coroutine for it. The coroutine polls every
 * frame until some banner reports ready, then hands that banner the member at memberIndex. Members
 * are therefore shown in arrival order as banners free up.
 */
using Corgi.GameLogic;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.UI
{
    public class JoinMember
    {
        public string portRaitName;
        public string nickName;
        public string skillIcon;


        public JoinMember()
        {

        }

        public void Set(string portrait, string name, string Icon)
        {
            portRaitName = portrait;
            nickName = name;
            skillIcon = Icon;
        }
    }

    public class GuildRaidJoinManager : MonoBehaviour
    {
        public GuildRaidJoinPrefab[] JoinPrefabs = new GuildRaidJoinPrefab[3];


        List<JoinMember> joinMemberList = new List<JoinMember>();

        /// <summary>
        /// Members before this index have already been shown. The list is only cleared by Reset.
        /// </summary>
        int memberIndex = 0;

        bool IsRun;

        void Awake()
        {
            Reset();    
        }

        void Reset()
        {
            IsRun = false;
            memberIndex = 0;
            joinMemberList.Clear();
        }

        public void AddJoinEvent(string portrait, string name, string skillIcon)
        {
            var mem = new JoinMember();
            mem.Set(portrait, name, skillIcon);
            joinMemberList.Add(mem);
            StartCoroutine(JoinEvent());
        }

        IEnumerator<YieldInstruction> JoinEvent()
        {
            // Waits frame by frame while every banner is busy.
            while (CheckReady() == -1) {yield return null; }


            if(joinMemberList.Count <= memberIndex) { yield break; }
            JoinPrefabs[CheckReady()].SetJoinInfo(joinMemberList[memberIndex], this);

            memberIndex++;

        }

        int CheckReady()
        {
            int index = -1;
            for(int i =0; i < JoinPrefabs.Length; i++)
            {
                if(JoinPrefabs[i].IsCheckReady())
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        public void EventCallBack()
        {
            IsRun = false;
        }
    }
}
