/*
 * Shows up to nine smelt blocks for one sub-stat as filled sprites, with curLevel counting the lit
 * blocks. SetLevel and AddLevel extend the bar from curLevel, colouring blocks by stat value.
 * ReSmeltEffect empties the lit blocks and refills them with effects and sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Corgi.UI {
	/// <summary>
	/// 장비 인챈트 블럭 바
	/// </summary>
	public class EquipSmeltBar : MonoBehaviour {
		private int curLevel = 0;

		public UISprite[] smeltSpriteList = new UISprite[9];
		public GameObject[] smeltEffectList = new GameObject[9];

		private float disableTime = 0.02f;
		private float effectTime = 0.1f;

		private string badColor = "smelt_block_color_bad";
		private string goodColor = "smelt_block_color_good";
		private string normalColor = "smelt_block_color";

		private void Awake() {
			EffectReset();
			Reset();
		}

		public void Reset() {
			curLevel = 0;

			for (int i = 0; i < smeltSpriteList.Length; i++) {
				smeltSpriteList[i].fillAmount = 0f;
			}
		}

		public void EffectReset() {
			// An unassigned first effect slot is taken to mean the bar has no effect objects.
			if (smeltEffectList[0] == null) return;

			for (int i = 0; i < smeltEffectList.Length; i++) {
				smeltEffectList[i].SetActive(false);
			}
		}

		public void ReSmelt(int level) {
			StartCoroutine(ReSmeltEffect(level));
		}

		public IEnumerator ReSmeltEffect(int level) {
			EffectReset();

			// Empties from the top down; for example, curLevel 3 clears indices 2, 1 and 0.
			for (int i = curLevel; i > 0; i--) {
				smeltSpriteList[i - 1].fillAmount = 0f;

				yield return new WaitForSeconds(disableTime);
			}

			curLevel = level;

			for (int i = 0; i < curLevel; i++) {
				smeltSpriteList[i].fillAmount = 1f;
				smeltEffectList[i].SetActive(true);
				MonoSingleton<SoundManager>.instance.PlaySound(SoundType.UI, "sound_ui_equip_resmelt", false);

				yield return new WaitForSeconds(effectTime);
			}

			EffectReset();
		}

		public void SetLevel(List<int> statList) {
			if (statList == null) return;

			StartCoroutine(SetLevelEffect(statList));
		}

		private IEnumerator SetLevelEffect(List<int> statList) {
			// Draws only the blocks past curLevel, so Reset is needed to redraw from the start.
			// curLevel is updated only once the animation ends.
			for (int i = curLevel; i < statList.Count; i++) {
				SetBlock(smeltSpriteList[i], statList[i]);
				smeltSpriteList[i].fillAmount = 1f;

				yield return new WaitForSeconds(effectTime);
			}

			curLevel = statList.Count;
		}

		public void AddLevel(int stat) {
			EffectReset();
			// Lights the block at index curLevel at once, with its effect and no delay.
			int tmpLevel = curLevel;
			tmpLevel++;

			SetBlock(smeltSpriteList[tmpLevel - 1], stat);
			smeltSpriteList[tmpLevel - 1].fillAmount = 1f;
			smeltEffectList[tmpLevel - 1].SetActive(true);

			curLevel = tmpLevel;
		}

		private void SetBlock(UISprite block, int stat) {
			block.spriteName = normalColor;

			// Above 97 gets the good sprite and below 97 the bad one; exactly 97 keeps the normal
			// sprite.
			if (stat > 97) block.spriteName = goodColor;
			else if (stat < 97) block.spriteName = badColor;
		}
	}
}
