/*
 * One option row of EquipReSmeltDialog: shows an option text, reports its index to the owner when
 * selected, and plays a short change effect. SetDesc stores the index that Select and ChangeEffect
 * use later.
 */
using UnityEngine;
using System.Collections;

namespace Corgi.UI
{
    public class SmeltOptionChangeSlot : MonoBehaviour
    {
        public EquipReSmeltDialog owner;
        public UIToggle select;
        public UILabel optionDesc;
        public GameObject selectEffect;
        public GameObject changeEffect;

        /// <summary>
        /// Stays -1 until SetDesc assigns the option index.
        /// </summary>
        private int _index = -1;

        public void Reset()
        {
            select.value = false;
            if(selectEffect != null) selectEffect.SetActive(false);
            if(changeEffect != null) changeEffect.SetActive(false);
        }

        /// <summary>
        /// isColor picks the yellow color prefix over the white one.
        /// </summary>
        public void SetDesc(string desc,int index , bool isColor)
        {
            if(isColor)
            {
                optionDesc.text = CorgiString.Format("{0}{1}", CorgiColor.BBC_COLOR_YELLOW, desc);
            }
            else
            {
                optionDesc.text = CorgiString.Format("{0}{1}", CorgiColor.BBC_COLOR_WHITE, desc);
            }

            this._index = index;
        }

        public void Select()
        {
            if (this.owner == null)
            {
                return;
            }

            // The toggle is switched on before the owner is told; with no owner nothing changes.
            this.select.value = true;
            this.owner.SelectOption(this._index);
        }

        /// <summary>
        /// Shows the change effect for 0.9 seconds and redraws the new text in yellow with the same
        /// index.
        /// </summary>
        public IEnumerator ChangeEffect(string desc)
        {
            changeEffect.SetActive(true);
            MonoSingleton<SoundManager>.instance.PlaySound(SoundType.UI, "sound_ui_equip_smelt_option" , false , 0.0f);
            SetDesc(desc, this._index , true);
            yield return new WaitForSeconds(0.9f);
            changeEffect.SetActive(false);
        }
    }
}
