/*
 * Plays a three-page epilogue inside a popup. Open hides the scene loader's loading UI and starts
 * OnCrtProcess, which closes the global loading door, creates the epilogue prefab as a child,
 * opens the door again, and fades three sprite pages in and out with one TweenAlpha. At the end of
 * the sequence, or when Skip or Escape interrupts it while skipping is allowed, OnCrtClose closes
 * the door, destroys the epilogue object, reopens the door and calls Close. m_canSkip, set through
 * canSkip, decides whether the skip marker is visible and how long each page is held.
 */
using System.Collections;
using UnityEngine;

namespace Corgi.UI
{
    public class EpiloguePopupS2 : PopupBase
    {
        [SerializeField]
        GameObject m_prefabEpilogue;

        [SerializeField]
        GameObject m_goSkip;

        GameObject m_goEpilogue;

        /// <summary>
        /// Awake resets this to false, so canSkip must be set after Awake and before OnCrtProcess
        /// reads it once the door has closed.
        /// </summary>
        bool m_canSkip = false;
        public bool canSkip { set { m_canSkip = value; } }

        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.EpiloguePopup;
            base.Awake();

            if (null != m_goEpilogue)
            {
                m_goEpilogue.SetActive(false);
            }

            canSkip = false;
        }

        public override void Open()
        {
            base.Open();

            // 로딩 도어 끄기
            GameSceneLoader o = GameObject.FindObjectOfType<GameSceneLoader>();
            if (o != null)
            {
                o.loadingUI.gameObject.SetActive(false);
            }

            StartCoroutine(OnCrtProcess());
        }

        public override void Close()
        {
            base.Close();

            if(null != m_goEpilogue)
            {
                Destroy(m_goEpilogue);
                m_goEpilogue = null;
            }
        }

        IEnumerator OnCrtProcess()
        {
            // The skip marker stays transparent while the door closes and is revealed only
            // afterwards, and only if skipping is allowed.
            if (null != m_goSkip)
            {
                UISprite sp = m_goSkip.GetComponentInChildren<UISprite>();

                if (null != sp)
                {
                    sp.alpha = 0f;
                }
            }

            if (null != MonoSingleton<GlobalUI>.instance && null != MonoSingleton<GlobalUI>.instance.uiLoadingDoor)
            {
                MonoSingleton<GlobalUI>.instance.uiLoadingDoor.CloseDoor();

                // Polls once per frame; if the door never reports closed, the sequence waits here.
                while (false == MonoSingleton<GlobalUI>.instance.uiLoadingDoor.IsClose)
                {
                    yield return 0;
                }
            }

            if (null != m_goSkip)
            {
                UISprite sp = m_goSkip.GetComponentInChildren<UISprite>();

                if (null != sp)
                {
                    sp.alpha = (m_canSkip == false) ? 0f : 1f;
                }
            }

            // An existing instance is reused; Close and OnCrtClose destroy it and set it to null,
            // so a later Open builds a fresh one.
            if (null == m_goEpilogue)
            {
                m_goEpilogue = Instantiate(m_prefabEpilogue, Vector3.zero, Quaternion.identity) as GameObject;
                m_goEpilogue.transform.parent = transform;
                m_goEpilogue.transform.localScale = Vector3.one;
                m_goEpilogue.transform.localPosition = Vector3.zero;
            }

            // Kept hidden while the door opens so no page shows before its sprite name is set.
            m_goEpilogue.SetActive(false);

            UISprite sprite = m_goEpilogue.GetComponent<UISprite>();
            TweenAlpha tween = m_goEpilogue.GetComponent<TweenAlpha>();

            // If the prefab lacks a UISprite or a TweenAlpha, no pages are shown and the popup
            // closes after the final 2-second pause.
            if (null != sprite && null != tween && null != m_goEpilogue)
            {
                if (null != MonoSingleton<GlobalUI>.instance && null != MonoSingleton<GlobalUI>.instance.uiLoadingDoor)
                {
                    MonoSingleton<GlobalUI>.instance.uiLoadingDoor.OpenDoor();

                    while (true == MonoSingleton<GlobalUI>.instance.uiLoadingDoor.IsClose)
                    {
                        yield return 0;
                    }
                }

                // Per-page time is BLANK + fade in + VIEW + fade out; with a 1-second tween that
                // is 2+1+20+1 = 24 s, or 14 s when skipping is allowed.
                float VIEW = 20f;

                if (m_canSkip == true)
                {
                    VIEW = 10f;
                }

                float BLANK = 2f;

                yield return new WaitForSeconds(BLANK);

                sprite.spriteName = "name_txt_layer1";
                m_goEpilogue.SetActive(true);

                // The tween fades the page in over tween.duration; PlayReverse later fades it back
                // out before the object is hidden.
                tween.PlayForward();
                tween.enabled = true;

                yield return new WaitForSeconds(tween.duration);
                yield return new WaitForSeconds(VIEW);

                tween.PlayReverse();

                yield return new WaitForSeconds(tween.duration);

                m_goEpilogue.SetActive(false);

                yield return new WaitForSeconds(BLANK);

                sprite.spriteName = "name_txt_layer2";
                m_goEpilogue.SetActive(true);

                tween.PlayForward();
                tween.enabled = true;

                yield return new WaitForSeconds(tween.duration);
                yield return new WaitForSeconds(VIEW);

                tween.PlayReverse();

                yield return new WaitForSeconds(tween.duration);

                m_goEpilogue.SetActive(false);

                yield return new WaitForSeconds(BLANK);

                sprite.spriteName = "name_txt_layer3";
                m_goEpilogue.SetActive(true);

                tween.PlayForward();
                tween.enabled = true;

                yield return new WaitForSeconds(tween.duration);
                yield return new WaitForSeconds(VIEW);

                tween.PlayReverse();

                yield return new WaitForSeconds(tween.duration);

                m_goEpilogue.SetActive(false);
            }

            // After the last page, a 2-second pause comes before the closing door sequence.
            yield return new WaitForSeconds(2f);
            yield return StartCoroutine(OnCrtClose());
        }


        /// <summary>
        /// Fades forward, swaps the sprite to the page for index (for example 2 gives
        /// "name_txt_layer2") once that fade has finished, then starts the reverse fade without
        /// waiting for it.
        /// </summary>
        IEnumerator OnEpilogueNotify(int index)
        {
            UISprite sprite = m_goEpilogue.GetComponent<UISprite>();
            TweenAlpha tween = m_goEpilogue.GetComponent<TweenAlpha>();

            if (null != tween)
            {
                tween.ResetToBeginning();
                tween.PlayForward();

                yield return new WaitForSeconds(tween.duration);
            }

            if (null != sprite)
            {
                sprite.spriteName = "name_txt_layer" + index;
            }

            if (null != tween)
            {
                tween.PlayReverse();
            }
        }

        /// <summary>
        /// StopAllCoroutines halts OnCrtProcess wherever it is, so that coroutine cannot go on to
        /// start OnCrtClose itself as well.
        /// </summary>
        public void Skip()
        {
            if (m_canSkip == false)
            {
                return;
            }

            StopAllCoroutines();
            StartCoroutine(OnCrtClose());
        }

        /// <summary>
        /// The door is closed before the epilogue object is destroyed, so the removal happens
        /// behind it; OpenDoor is not awaited before Close runs.
        /// </summary>
        IEnumerator OnCrtClose()
        {
            if (null != MonoSingleton<GlobalUI>.instance && null != MonoSingleton<GlobalUI>.instance.uiLoadingDoor)
            {
                MonoSingleton<GlobalUI>.instance.uiLoadingDoor.CloseDoor();

                while (false == MonoSingleton<GlobalUI>.instance.uiLoadingDoor.IsClose)
                {
                    yield return 0;
                }
            }

            if (null != m_goEpilogue)
            {
                Destroy(m_goEpilogue);
                m_goEpilogue = null;
            }

            if (null != MonoSingleton<GlobalUI>.instance && null != MonoSingleton<GlobalUI>.instance.uiLoadingDoor)
            {
                MonoSingleton<GlobalUI>.instance.uiLoadingDoor.OpenDoor();
            }
            Close();
        }

        /// <summary>
        /// Takes the same path as Skip; pressing Escape again while OnCrtClose waits for the door
        /// stops it and starts it over.
        /// </summary>
        void Update()
        {
            if (m_canSkip != false && Input.GetKeyDown(KeyCode.Escape))
            {
                StopAllCoroutines();
                StartCoroutine(OnCrtClose());
            }
        }

        /// <summary>
        /// Lets Open be run from the component's context menu in the Unity editor.
        /// </summary>
        [ContextMenu("Execute")]
        void Test()
        {
            Open();
        }
    }
}
