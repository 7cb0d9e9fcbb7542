/*
 * Plays one join banner. SetJoinInfo fills in the portrait, skill icon and name, marks the banner
 * busy and starts StartEvent. StartEvent fades the banner in and slides it to DestX, holds it,
 * then slides it to OriX while fading it out. Finally Reset moves it back to its starting position
 * and marks it ready again.
 */
using UnityEngine;
using System.Collections;

namespace Corgi.UI
{
    public class GuildRaidJoinPrefab : MonoBehaviour
    {
        public GuildRaidJoinManager Owner;

        public UISprite Portrait;
        public UISprite SkillIcon;
        public UILabel Name;

        bool IsReady;

        float OriX = -500.0f;
        float DestX = -230.0f;
        float removeY = -170.0f;

        Vector3 OriginPos = new Vector3();

        float delayTime = 1.0f;
        /// <summary>
        /// Reused for all three waits. The banner stays busy for about 4.5 s: the 1 s slide-in
        /// overlaps two 1.5 s holds, then the 0.7 s slide-out overlaps the last 1.5 s wait.
        /// </summary>
        WaitForSeconds delay = new WaitForSeconds(1.5f);

        void Awake()
        {
            // The position captured here is where Reset puts the banner back.
            OriginPos = this.transform.localPosition;
            IsReady = true;

        }

        public void SetJoinInfo(JoinMember memberInfo, GuildRaidJoinManager owner)
        {
            Owner = owner;
            Singleton<UIAtlasManager>.Instance.SetUISprite(Portrait, CorgiConst.UNIT_PORTRAIT, memberInfo.portRaitName);
            Singleton<UIAtlasManager>.Instance.SetIconSprite(SkillIcon, memberInfo.skillIcon); 
            Name.text = memberInfo.nickName;

            IsReady = false;
            StartCoroutine(StartEvent());
        }

        public void Reset()
        {
            this.transform.localPosition = OriginPos;
            IsReady = true;
        }

        IEnumerator StartEvent()
        {
            TweenAlpha.Begin(this.gameObject, 0.0f, 1.0f);

            LeanTween.moveLocalX(this.gameObject, DestX, delayTime).setEase(LeanTweenType.easeOutBack);

            yield return delay;

            yield return delay;

            LeanTween.moveLocalX(this.gameObject, OriX, 0.7f);

            TweenAlpha.Begin(this.gameObject, delayTime, 0.0f);

            yield return delay;

            Reset();

        }

        public bool IsCheckReady()
        {
            return IsReady;
        }

    }
}
