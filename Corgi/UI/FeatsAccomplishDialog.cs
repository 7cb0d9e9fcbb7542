/*
 * Shows accomplished feats one at a time from an UpdateAccomplishFeats queue. Each Set removes one
 * feat and fills the title and description from localized strings. Set then shows Next while more
 * feats remain and OK on the last one. Next reloads from the player's current queue and reopens
 * the dialog. The effect object is active only while the dialog is open.
 */
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
	public class FeatsAccomplishDialog : DialogBase
	{
        [SerializeField]
        private UILabel             m_lbTitle               = null;

        [SerializeField]
        private UILabel             m_lbDesc                = null;

        [SerializeField]
        private GameObject          m_goEffect              = null;
        
        [SerializeField]
        private GameObject          OkButton                = null;

        [SerializeField]
        private GameObject          NextButton              = null;

        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.FeatsAccomplishDialog;
            base.Awake();

            if (m_goEffect != null)
            {
                m_goEffect.SetActive(false);
            }
        }

        public override void Open()
        {
            base.Open();
            if (m_goEffect != null)
            {
                m_goEffect.SetActive(true);
            }
        }

        public override void Close()
        {
            base.Close();
            if (m_goEffect != null)
            {
                m_goEffect.SetActive(false);
            }
        }

        /// <summary>
        /// Pop removes the shown feat from the queue, so each call shows a new entry. An empty
        /// queue closes the dialog instead.
        /// </summary>
        public void Set(UpdateAccomplishFeats i_data)
        {
            FeatInfo oInfo = i_data.Pop();
            if (oInfo == null)
            {
                Close();
                return;
            }
            
            SpecFeatInfo oSpec = CorgiLogicHelper.GetFeatInfo(oInfo.featCode);
            string strCode = oInfo.featCode.ToString();
            string strTitle = CorgiStaticStringData.Instance.GetString(LangStringType.featInfo, "title", oInfo.featCode, -1);
            string strName = CorgiStaticStringData.Instance.GetString(LangStringType.featInfo, "name", oInfo.featCode, -1);
            string strDesc = CorgiStaticStringData.Instance.GetString(LangStringType.featInfo, "desc", oInfo.featCode, -1);
            string strTextDesc1 = GameDataString.GetString("DialogTextFeatResult1");
            string strTextDesc2 = GameDataString.GetString("DialogTextFeatResult2");

            if (null != m_lbTitle && null != strTextDesc1)
            {
                // The title format takes the feat name; the description format takes the
                // description, then the feat title.
                m_lbTitle.text = CorgiString.Format(strTextDesc1, strName);
            }
            if (null != m_lbDesc && null != strTextDesc2)
            {
                m_lbDesc.text = CorgiString.Format(strTextDesc2, strDesc, strTitle);
            }

            // Checked after Pop, so it reflects only the feats still waiting behind the one shown.
            if (i_data.HasFeats)
            {
                if (OkButton != null)
                {
                    OkButton.SetActive(false);
                }
                if(NextButton != null)
                {
                    NextButton.SetActive(true);
                }
            }
            else
            {
                if (OkButton != null)
                {
                    OkButton.SetActive(true);
                }
                if (NextButton != null)
                {
                    NextButton.SetActive(false);
                }
            }
        }
        
        /// <summary>
        /// Reads the player's queue rather than the one passed to Set. If feats remain it fills the
        /// dialog with the next one and opens it again; otherwise it closes.
        /// </summary>
        private void SetNextFeat()
        {
            UpdateAccomplishFeats oFeats = Player.Instance.UpdateAccomplishFeats;
            if (null != oFeats && oFeats.HasFeats)
            {
                Set(oFeats);
                Open();
            }
            else
            {
                Close();
            }
        }

        public void OnClickOkButton()
        {
            Close();
        }

        public void OnClickNextButton()
        {
            SetNextFeat();
        }
    }
}
