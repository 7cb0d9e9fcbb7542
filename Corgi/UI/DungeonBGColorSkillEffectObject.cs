/*
 * Tints the dungeon background overlay for the effect's lifetime. Fade-in sets the overlay to the
 * spec color with zero alpha and tweens the alpha up to the spec's alpha over FadeIn seconds.
 * Fade-out tweens the alpha back to 0 over FadeOut seconds. Hide clears any leftover alpha, and
 * every tweened alpha change passes through BGOverlayAlphaUpdate.
 */
using UnityEngine;
using System.Collections;


namespace Corgi.UI
{
    public class DungeonBGColorSkillEffectObject : SkillEffectObject
    {
        protected DungeonBGOverlay _dungeonBGOverlay;
        protected Color _targetBGColor;
        protected float _targetBGAlpha;

		public DungeonBGColorSkillEffectObject()
            : base()
        {

        }

        /// <summary>
        /// Reads the spec from static data directly rather than through base.Load. A missing spec
        /// is logged and fails the load.
        /// </summary>
        public override bool Load(long code)
        {
            _spec = Singleton<CorgiStaticData>.Instance.GetSkillEffectObjectList(code);
            if (_spec == null)
            {
                Debug.LogError("An invalid DungeonBGColorSkillEffectObject spec : " + code);
                return false;
            }
            return true;
        }

        protected override void Hide()
        {
            HideDungeonBGOverlay();
            base.Hide();
        }


        /// <summary>
        /// There is no effect object to place, so positioning always succeeds.
        /// </summary>
        protected override bool SetTransform()
        {
            return true;
        }

        protected override IEnumerator FadeInPhase()
        {
            // The spec color's alpha becomes the tween goal, and the overlay starts transparent.
            // For example, a color with alpha 0.6 fades from 0 to 0.6.
            _targetBGColor = CorgiTools.ConvertToColor(_spec.Color);
            _targetBGAlpha = _targetBGColor.a;
            _targetBGColor.a = 0;
            _dungeonBGOverlay = Singleton<GamePhaseManager>.Instance.GetRegisteredWidget(UIWidgetType.DungeonBGOverlay) as DungeonBGOverlay;
            if (_dungeonBGOverlay != null)
            {
                _dungeonBGOverlay.OverlayColor = _targetBGColor;
                // Cancels any running overlay tween so it cannot compete with this fade.
                LeanTween.cancel(_dungeonBGOverlay.gameObject);
                LeanTween.value(_dungeonBGOverlay.gameObject, BGOverlayAlphaUpdate, 0f, _targetBGAlpha, (float)_spec.FadeIn);
            }
            yield return StartCoroutine(base.FadeInPhase());
        }

        protected override IEnumerator FadeOutPhase()
        {
            if (_dungeonBGOverlay != null)
            {
                LeanTween.cancel(_dungeonBGOverlay.gameObject);
                LeanTween.value(_dungeonBGOverlay.gameObject, BGOverlayAlphaUpdate, _targetBGAlpha, 0f, (float)_spec.FadeOut);
            }
            yield return StartCoroutine(base.FadeOutPhase());
        }

        private void BGOverlayAlphaUpdate(float alpha)
        {
            if (_dungeonBGOverlay != null)
            {
                _dungeonBGOverlay.OverlayAlpha = alpha;
            }
        }

        /// <summary>
        /// Alpha is forced to 0 only when no tween is running, so an active fade is left to finish.
        /// </summary>
        private void HideDungeonBGOverlay()
        {
            if (_dungeonBGOverlay != null && _dungeonBGOverlay.OverlayAlpha > 0 && LeanTween.isTweening(_dungeonBGOverlay.gameObject) == false)
            {
                _dungeonBGOverlay.OverlayAlpha = 0f;
            }
        }
    }
}
