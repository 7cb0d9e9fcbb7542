/*
 * Shows an on-screen profiler in debug builds, with an FPS readout and per-asset-type memory
 * listings. Update polls for an activation gesture and counts frames for the FPS text. OnGUI draws
 * a column of buttons while profiling is on; each asset button rebuilds the shared report text
 * through UpdateAssetMemoryInfo. The two AppendMemorySize overloads format byte counts into that
 * text.
 */
using UnityEngine;
using System.Text;
using System.Linq;

namespace Corgi
{
    public class DebugProfiler : MonoBehaviour
    {
        /// <summary>
        /// Frames counted in the current FPS window of at least one second; UpdateFPS restarts it
        /// at 1 rather than 0.
        /// </summary>
        private float _frameCount = 0;
        private float _fpsTime;
        private StringBuilder _fpsSB = new StringBuilder();

        private StringBuilder _sb = new StringBuilder();
        /// <summary>
        /// Selects the GUI text colour: 0 white, 1 red, and any other value green; the Color button
        /// cycles it through 0–2.
        /// </summary>
        private int _contentColorType = 0;

        // Use this for initialization
        private void Awake()
        {
            // In non-debug builds the object destroys itself. In debug builds it is kept across
            // scene loads.
            if (Debug.isDebugBuild)
            {
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        private void Start()
        {
            _frameCount = 0;
            _fpsTime = Time.realtimeSinceStartup;
        }

        private bool _isProfile;

        // Update is called once per frame
        private void Update()
        {
            UpdateInput();
            UpdateFPS();
        }

        private void UpdateInput()
        {
		    // Five or more simultaneous touches or F1 only turn profiling on; turning it off is
		    // left to the Exit button in OnGUI.
		    if(Input.touchCount >= 5 || Input.GetKeyDown(KeyCode.F1))
            {
                _isProfile = true;
                // Mirrors the profiling state into UICamera.InputStopping, and the Exit button
                // resets it the same way.
                UICamera.InputStopping = _isProfile;
            }
        }

        private void UpdateFPS()
        {
            float diffTime = Time.realtimeSinceStartup - _fpsTime;
            // For example, 60 frames counted over 1.2 seconds gives 50.0 FPS. Frames keep being
            // counted until a full second has passed.
            if (diffTime >= 1)
            {
                float fps = _frameCount / diffTime;

                _fpsSB.Length = 0;
                _fpsSB.AppendFormat("FPS: {0:0.0}", fps);

                _fpsTime = Time.realtimeSinceStartup;
                _frameCount = 1;
            }
            else
            {
                _frameCount++;
            }
        }

        private void OnGUI()
        {
            int y = 0;
            int w = 100;
            int h = 100;
            int offsetY = 10;

            // Runs before the profiling check, so the chosen colour applies to everything drawn in
            // this OnGUI pass.
            switch (_contentColorType)
            {
                case 0:
                    GUI.contentColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                    break;
                case 1:
                    GUI.contentColor = new Color(1.0f, 0f, 0f, 1.0f);
                    break;
                default:
                    GUI.contentColor = new Color(0.0f, 1.0f, 0f, 1.0f);
                    break;
            }

            if (_isProfile)
            {
                // The Exit button sits in the bottom-right corner. The other buttons stack down
                // the right edge from the top, 110 pixels apart (h plus offsetY), so "Color" lands
                // at y = 660.
                if (GUI.Button(new Rect(Screen.width - w, Screen.height - h, w, h), "Exit"))
                {
                    _isProfile = false;
                    UICamera.InputStopping = _isProfile;
                }

                if (GUI.Button(new Rect(Screen.width - w, y, w, h), "Texture"))
                {
                    UpdateAssetMemoryInfo(typeof(Texture2D));
                }
                y = y + h + offsetY;

                if (GUI.Button(new Rect(Screen.width - w, y, w, h), "Animation"))
                {
                    UpdateAssetMemoryInfo(typeof(AnimationClip));
                }
                y = y + h + offsetY;

                if (GUI.Button(new Rect(Screen.width - w, y, w, h), "Mesh"))
                {
                    UpdateAssetMemoryInfo(typeof(Mesh));
                }
                y = y + h + offsetY;

                if (GUI.Button(new Rect(Screen.width - w, y, w, h), "Sound"))
                {
                    UpdateAssetMemoryInfo(typeof(AudioClip));
                }
                y = y + h + offsetY;

                if (GUI.Button(new Rect(Screen.width - w, y, w, h), "Shader"))
                {
                    UpdateAssetMemoryInfo(typeof(Shader));
                }
                y = y + h + offsetY;

                if (GUI.Button(new Rect(Screen.width - w, y, w, h), "Clear"))
                {
                    _sb.Length = 0;
                }
                y = y + h + offsetY;

                if (GUI.Button(new Rect(Screen.width - w, y, w, h), "Color"))
                {
                    _contentColorType++;
                    _contentColorType %= 3;
                }
                y = y + h + offsetY;

                GUI.Label(new Rect(0, 0, 720, 20), _fpsSB.ToString());
                if (_sb.Length > 0)
                {
                    // Changes the shared skin's box alignment, not a per-call style, so other
                    // boxes drawn afterwards are affected too.
                    GUI.skin.box.alignment = TextAnchor.UpperLeft;
                    GUI.Box(new Rect(0, 20, 720, 1280), _sb.ToString());
                }
            }
        }

        private void UpdateAssetMemoryInfo(System.Type assetType)
        {
            int totalCount = 0;
            int totalMemorySize = 0;

            // Sorts ascending by runtime size, so the loops below walk from the end and list the
            // largest assets first.
            var list = Resources.FindObjectsOfTypeAll(assetType).OrderBy(go => Profiler.GetRuntimeMemorySize(go)).ToList();

            // Each call discards the previous report. The global profiler totals are written
            // first, followed by the per-type summary and the listing.
            _sb.Length = 0;
            uint totalAllocatedMemory = Profiler.GetTotalAllocatedMemory();
            uint totalReservedMemory = Profiler.GetTotalReservedMemory();
            uint totalUnusedReservedMemory = Profiler.GetTotalUnusedReservedMemory();

            uint monoHeapSize = Profiler.GetMonoHeapSize();
            uint monoUsedSize = Profiler.GetMonoUsedSize();

            AppendMemorySize(_sb, "TotalAllocatedMemory", totalAllocatedMemory);
            AppendMemorySize(_sb, "TotalUnusedReservedMemory", totalUnusedReservedMemory);
            AppendMemorySize(_sb, "TotalReservedMemory", totalReservedMemory);

            AppendMemorySize(_sb, "MonoHeapSize", monoHeapSize);
            AppendMemorySize(_sb, "MonoUsedSize", monoUsedSize);

            int memorySize = 0;
            for (int i = list.Count - 1; i >= 0; --i)
            {
                // Names starting with "d_" are left out of both the count and the size total. The
                // listing loop below skips the same names.
                if (list[i].name.StartsWith("d_"))
                {
                    continue;
                }
				
                ++totalCount;

                memorySize = Profiler.GetRuntimeMemorySize(list[i]);
                totalMemorySize += memorySize;
            }

            _sb.Append("\n");
            _sb.Append("Total ");
            _sb.Append(assetType.Name);
            _sb.Append(" : ");
            _sb.Append(totalCount);
            _sb.Append(" / ");
            AppendMemorySize(_sb, (uint)totalMemorySize);            
            _sb.Append("\n");

            for (int i = list.Count - 1; i >= 0; --i)
            {
                if (list[i].name.StartsWith("d_"))
                {
                    continue;
                }

                memorySize = Profiler.GetRuntimeMemorySize(list[i]);
                
                // The number shown is the item's rank in the sorted list, counted from the largest
                // as 1. Skipped "d_" entries still use up a rank, so gaps can appear.
                _sb.Append(list.Count - i);
                _sb.Append(" : ");
                _sb.Append(list[i].name);
                _sb.Append(" : ");
                AppendMemorySize(_sb, (uint)memorySize);
                _sb.Append("\n");
            }
        }

        private void AppendMemorySize(StringBuilder sb, string fieldName, uint size)
        {
            sb.Append(fieldName);
            sb.Append(" : ");
            AppendMemorySize(sb, size);
            sb.Append("\n");
        }

        private void AppendMemorySize(StringBuilder sb, uint size)
        {
            float s;
            string unit;
            // The comparisons are strict, so exactly 1024 bytes prints as "1024.0B". For example,
            // 2048 gives "2.0KB" and 1572864 gives "1.5MB".
            if (size > 1024 * 1024)
            {
                s = size / (1024.0f * 1024.0f);
                unit = "MB";
            }
            else if (size > 1024)
            {
                s = size / 1024.0f;
                unit = "KB";
            }
            else
            {
                s = size;
                unit = "B";
            }

            sb.AppendFormat("{0:0.0}{1}", s, unit);
        }
    }
}
