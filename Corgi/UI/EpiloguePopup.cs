/*
 * Plays an epilogue behind a loading-door transition. Open starts a coroutine that closes the
 * door, creates the epilogue object under GlobalUI, reopens the door and, after 27 seconds, runs
 * the closing sequence. That sequence closes the door, destroys the epilogue object, reopens the
 * door and closes the popup. Pressing Escape starts it early. Setting m_notClose after Open keeps
 * the epilogue up, because both the timed close and Escape check it.
 */
using UnityEngine;
using System.Collections;

namespace Corgi.UI
{
    public class EpiloguePopup : PopupBase
    {
        [SerializeField]
        private GameObject m_prefabEpilogue;
        private GameObject m_goEpilogue;

        public bool m_notClose;

        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.Undefined;

            base.Awake();

            if (null != m_goEpilogue)
            {
                m_goEpilogue.SetActive(false);
            }
        }

        public override void Open()
        {
            // Reset on every Open, so a flag from a previous showing does not carry over.
            m_notClose = false;
            base.Open();

            GameSceneLoader sceneLoader = GameObject.FindObjectOfType<GameSceneLoader>();
            if (sceneLoader != null)
            {
                sceneLoader.loadingUI.gameObject.SetActive(false);
            }

            StartCoroutine(OnCrtProcess());
        }

        public override void Close()
        {
            base.Close();

            if (null != m_goEpilogue)
            {
                Destroy(m_goEpilogue);
                m_goEpilogue = null;
            }
        }

        private IEnumerator OnCrtProcess()
        {
            GlobalUI.instance.uiLoadingDoor.CloseDoor();

            // Waits one frame at a time until the door reports closed, so the epilogue appears
            // behind it.
            while (!GlobalUI.instance.uiLoadingDoor.IsClose)
            {
                yield return 0;
            }

            if (null == m_goEpilogue)
            {
                // Created only when no instance exists, then placed under GlobalUI at a fixed
                // local offset.
                m_goEpilogue = Instantiate(m_prefabEpilogue) as GameObject;
                m_goEpilogue.transform.parent = GlobalUI.instance.transform;
                m_goEpilogue.transform.localPosition = new Vector3(0f, 2.5f, 0);
            }

            if (null != m_goEpilogue)
            {
                m_goEpilogue.SetActive(true);
            }

            GlobalUI.instance.uiLoadingDoor.OpenDoor();

            while (GlobalUI.instance.uiLoadingDoor.IsClose)
            {
                yield return 0;
            }

            // Checked once the door has opened, so setting it before this point skips the timed
            // close.
            if (m_notClose)
                yield break;

            yield return new WaitForSeconds(27);

            yield return StartCoroutine(OnCrtClose());
        }

        private IEnumerator OnCrtClose()
        {
            GlobalUI.instance.uiLoadingDoor.CloseDoor();

            while (!GlobalUI.instance.uiLoadingDoor.IsClose)
            {
                yield return 0;
            }

            if (null != m_goEpilogue)
            {
                GameObject.Destroy(m_goEpilogue);
                m_goEpilogue = null;
            }

            GlobalUI.instance.uiLoadingDoor.OpenDoor();

            this.Close();
        }

        void Update()
        {
            if (!m_notClose)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    // Stopping all coroutines cancels the 27-second wait, so the closing sequence
                    // does not run twice.
                    StopAllCoroutines();
                    StartCoroutine(OnCrtClose());
                }
            }
        }

        /// <summary>
        /// Adds an inspector context-menu entry that calls Open in the editor.
        /// </summary>
        [ContextMenu("Execute")]
        void Test()
        {
            Open();
        }
    }
}
