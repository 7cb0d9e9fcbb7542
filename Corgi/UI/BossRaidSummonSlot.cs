/*
 * A raid-summon slot that loads boss data for a dungeon code and level, shows the boss portrait
 * and level, and locks itself when summoning is not allowed. A click sends
 * SelectBossRaidSummonSlot up the hierarchy with this slot as the argument, and a parent component
 * handles the selection.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class BossRaidSummonSlot : InventorySlot
    {
        [SerializeField]
        private UISprite				m_spBossIcon;				// 보스 아이콘
        [SerializeField]
        private UILabel					m_lbBossLevel;				// 보스 레벨
        [SerializeField]
        private UISprite				m_spBossRaidSelect;			// 보스 레이드 선택 표시

        private Corgi.GameLogic.BossRaidSummonInfo m_BossRaidSummonInfo = new Corgi.GameLogic.BossRaidSummonInfo();  // 보스 소환 정보

        public Corgi.GameLogic.BossRaidSummonInfo bossRaidSummonInfo                // 보스 소환 정보
        {
            get { return m_BossRaidSummonInfo; }
        }

        public bool bossRaidSelect
        {
            set
            {
                if (null != m_spBossRaidSelect)
                    m_spBossRaidSelect.enabled = value;
            }
        }

        /// <summary>
        /// The selection marker starts hidden.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            bossRaidSelect = false;
        }
        public override void OnClickSlot(int buttonId)
        {
            SendMessageUpwards("SelectBossRaidSummonSlot", this);
        }
        /// <summary>
        /// Init runs first, so an empty slot is cleared before filling and the later Start does not
        /// clear it again.
        /// </summary>
        public void SetBossRaidSummonSlot(long specRaidDungeonInfoCode, int level, bool canSummon)
        {
            Init();

            // Recreated here because a failed load below leaves the field null.
            if (null == m_BossRaidSummonInfo)
                m_BossRaidSummonInfo = new Corgi.GameLogic.BossRaidSummonInfo();

            // On a failed load, the info is set to null and nothing else changes.
            // bossRaidSummonInfo then returns null until a later load succeeds.
            if (false == m_BossRaidSummonInfo.Load(specRaidDungeonInfoCode, level))
            {
                m_BossRaidSummonInfo = null;
                return;
            }
            // 보스 아이콘
            if(null != m_spBossIcon)
                UIAtlasManager.Instance.SetUISprite(m_spBossIcon, CorgiConst.UNIT_PORTRAIT, m_BossRaidSummonInfo.specRaidDungeonInfo.bossIcon);
            // 보스 레벨
            if (null != m_lbBossLevel)
            {
                string lvText = CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "lvText");
                // Writes the localized "lvText" label, a dot, then the level.
                m_lbBossLevel.text = CorgiString.Format("{0}.{1}", lvText, m_BossRaidSummonInfo.level);
            }
            // The disable cover below follows the same flag, shown exactly when summoning is not
            // allowed.
            IsLocked = !canSummon;

            if (DisableCoverSprite != null)
            {
                DisableCoverSprite.gameObject.SetActive(!canSummon);
            }
        }
    }
}
