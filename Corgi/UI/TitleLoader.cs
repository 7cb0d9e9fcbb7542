/*
 * Runs the title intro and hands off to the login scene. Awake sets a 1280-high resolution at the
 * screen's aspect ratio, picks the logo objects for the current language, and keeps the camera,
 * door and logos alive across scene loads. Start runs ProcessIntro, which plays the camera move,
 * the guardian animation and the logo while a touch can skip ahead, waits for the door to close,
 * and then chains ProcessLogin. ProcessLogin loads the asset-bundle scene and then the login
 * scene, waits on the login popup until a player id exists and the game phase settles, opens the
 * door, and tears down the kept objects.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Corgi.UI;

namespace Corgi.UI
{
	public class TitleLoader : MonoBehaviour
	{
		public UnityEngine.Animator titleCameraAnimator;
	    public Animator titleDoor;
	    public GameObject titleBGObject;
	    public GameObject titleTextGo;
	    public GameObject titleTextGo2;
	    public Animator guardianAnimator;

	    /// <summary>
	    /// isSkip is set once by SkipIntro and never cleared; isActiveSkip is true only during
	    /// ProcessIntro's skippable window, and Update checks it before acting on touches.
	    /// </summary>
	    bool isSkip = false;
	    bool isActiveSkip = false;

	    [System.Serializable]
		public class TitleLogoPrefab
		{
			public LangType langType;
			public GameObject titleTextGo;
			public GameObject titleTextGo2;
		}

	    /// <summary>
	    /// Per-language logo pairs. SetTitleLogo hides every pair and then points titleTextGo and
	    /// titleTextGo2 at the first pair matching the current language, keeping the inspector
	    /// values when none matches.
	    /// </summary>
	    public List<TitleLogoPrefab> titleLogoList = new List<TitleLogoPrefab> ();

	    void Awake()
	    {
	        OptionManager.Instance.CheckInstance();
			
			int width = Screen.width;
			int statusBarHeight = CorgiMobileNativeHelper.GetStatusBarHeight();
			int height = Screen.height;
			float xy = (float)width / (float)height;

			Debug.Log("[TitleLoader] width  : " + width);
			Debug.Log("[TitleLoader] height : " + height);
			Debug.Log("[TitleLoader] statusBarHeight : " + statusBarHeight);

			// Worked example: 1080x2340 gives xy ≈ 0.4615 and (int)(1280 × 0.4615) = 590, so the
			// resolution becomes 590x1280 windowed. statusBarHeight is only logged.
			int result =  (int)(1280f * xy);
			Debug.Log("[TitleLoader] result x : " + result);

	        Screen.SetResolution((int)( 1280f * xy ), 1280, false );
			
	        // This runs before the null checks below, so the hidden and preserved logo objects are
	        // the ones chosen for the language.
	        SetTitleLogo();
	        // The camera animation stays frozen until ProcessIntro sets its speed to 1.
	        titleCameraAnimator.speed = 0f;
	        DontDestroyOnLoad(gameObject);
	        if (titleCameraAnimator != null )
	            DontDestroyOnLoad(titleCameraAnimator.gameObject);

			if (titleTextGo != null )
			{
				titleTextGo.SetActive(false);
             	DontDestroyOnLoad(titleTextGo);
			}

			if (titleTextGo2 != null )
			{
				titleTextGo2.SetActive(false);
             	DontDestroyOnLoad( titleTextGo2 );
			}

			if (titleDoor != null )
			{
	            titleDoor.gameObject.SetActive(false);
	            DontDestroyOnLoad(titleDoor.gameObject);
			}
		}

		void SetTitleLogo()
		{
			foreach( var item in titleLogoList )
			{
				if( item != null )
				{
					if( item.titleTextGo != null )
						item.titleTextGo.gameObject.SetActive( false );

					if( item.titleTextGo2 != null )
						item.titleTextGo2.gameObject.SetActive( false );
				}
			}

			foreach( var item in titleLogoList )
			{
				if( item != null && item.langType == CorgiStaticStringData.Instance.Lang )
				{
					titleTextGo = item.titleTextGo;
					titleTextGo2 = item.titleTextGo2;
					break;
				}
			}
		}

		void Start()
		{			
	        StartCoroutine("ProcessIntro");
		}

	    void Update()
		{			
			// Only the first touch counts, and only on the frame it begins.
			if( Input.touchCount > 0 && isActiveSkip )
			{
				if( Input.GetTouch(0).phase == TouchPhase.Began )
				{
					SkipIntro();
				}
			}
		}

	    void SkipIntro()
		{
	        // Repeated touches after the first skip do nothing.
	        if (isSkip)
	            return;

	        isSkip = true;

			if(titleCameraAnimator!=null)
			{
				// A normalized time of 1 jumps to the end of the camera move, and speed 0 holds
				// that last frame. The door and guardian then run at double speed.
				titleCameraAnimator.Play("fx_camMove_opening_01_3",0,1f);
	            titleCameraAnimator.speed = 0;
			}

	        if (titleDoor != null)
	            titleDoor.speed = 2;

	        if (guardianAnimator != null)
	            guardianAnimator.speed = 2;
		}

	    void ShowTitleLogo()
		{
			if (titleTextGo != null)
				titleTextGo.SetActive(true);

			SoundHelper.PlayUISound("sound_ui_title_logo");
	    }

	    void OnClickTouchTheScreenButton()
		{
			SoundHelper.PlayUISound("sound_ui_title_logo2");

			if( titleTextGo2 != null )
				titleTextGo2.SetActive(true);
	    }

	    IEnumerator ProcessIntro()
		{
	        isActiveSkip = true;

			SoundHelper.PlayUISound("sound_ui_title_zoomout");

	        titleCameraAnimator.speed = 1f;
	        titleCameraAnimator.Play("fx_camMove_opening_01_3");

	        // There are two timed waits, 1.6 s before the guardian plays and 1.8 s after it.
	        // Either one ends early once isSkip is set.
	        float time = 0;
	        while (true)
	        {
	            if (isSkip)
	                break;

	            time += Time.deltaTime;
	            if (time > 1.6f)
	                break;

	            yield return 0;
	        }

	        if (guardianAnimator != null)
	            guardianAnimator.Play("char_guadian0_special");

	        time = 0;
	        while (true)
	        {
	            if (isSkip)
	                break;

	            time += Time.deltaTime;
	            if (time > 1.8f)
	                break;

	            yield return 0;
	        }

	        // A skipped intro shows the logo at once. Otherwise it appears after 0.4 s.
	        if (isSkip)
	            ShowTitleLogo();
	        else
	            Invoke("ShowTitleLogo", 0.4f);

	        if (titleDoor != null )
			{
	            titleDoor.gameObject.SetActive(true);
	            // The wait polls the TitleDoor component's isClosed every frame, so the door
	            // object needs that component.
	            while (titleDoor.GetComponent<TitleDoor>().isClosed == false)
	                yield return 0;
	        }

	        // The skip window closes only after the door has closed.
	        isActiveSkip = false;
	        titleCameraAnimator.speed = 0;

	        yield return new WaitForSeconds(0.3f);

	        Destroy(titleBGObject);
	        Destroy(guardianAnimator.gameObject);

	        StartCoroutine(ProcessLogin());
	        yield return 0;
	    }

	    IEnumerator ProcessLogin()
		{
	        // The asset-bundle scene loads in its own coroutine, and this one polls
	        // isLoadedAssetbundleScene to know when it has finished.
	        StartCoroutine(ResourcePatch.Instance.CrtLoadAssetbundleScene());
	        while (ResourcePatch.Instance.isLoadedAssetbundleScene == false)
	            yield return 0;

	        SoundHelper.SetSceneBgmPlay(EGamePhase.Login);

	        // The blank level finishes loading before the login scene starts loading.
	        yield return StartCoroutine(GamePhaseManager.Instance.CrtLoadBlankLevel());
	        AsyncOperation op = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("scene0_login");

	        while (op.isDone == false)
	            yield return 0;

	        ResourcePatch.Instance.UnloadAssetbundleScene();
	        yield return new WaitForSeconds(0f);

	        LoginPopup loginPopup = GamePhaseManager.Instance.GetLoginPopup();
	        if (loginPopup != null)
			{
	            loginPopup.Open();
	            yield return 0;

	            // Static data is loaded by the popup's coroutine, and completion is read from
	            // StaticDataManager, not from the coroutine.
	            loginPopup.StartCoroutine("LoadStaticDataFromServer");
	            while (StaticDataManager.Instance.IsLoadCompleted == false)
	                yield return 0;

	            yield return loginPopup.StartCoroutine("PrepareHiveLogin");

				loginPopup.ShowTouchTheScreen(true);                

	            // The code waits for a player id, then for the phase to reach MainMenu,
	            // AccountCreation or Login, before the intro leaves.
	            while (Corgi.GameLogic.Player.Instance.Id == null)
	                yield return 0;

				while( GamePhaseManager.Instance.GamePhase != EGamePhase.MainMenu && GamePhaseManager.Instance.GamePhase != EGamePhase.AccountCreation && GamePhaseManager.Instance.GamePhase != EGamePhase.Login )
					yield return 0;

	            GameObject loginScene = GameObject.Find("LoginScene");
	            if (loginScene != null )
				{
	                loginScene.SetActive( false );
	                Destroy( loginScene );
	            }

				if( titleDoor != null )
	            {
		            // Opening the door hides the first logo. The 2 s wait then lets the door play
		            // before teardown.
		            titleDoor.SetBool( "open", true );
		            titleTextGo.SetActive( false );
				}

	            yield return new WaitForSeconds( 2f );

	            OnDestroyDontDestroyInstance();
	            yield return 0;
	        }
	    }

	    /// <summary>
	    /// The kept objects are torn down first, and then the intro scene is loaded again.
	    /// </summary>
	    void OnReloadScene()
		{
	        OnDestroyDontDestroyInstance();
	        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("scene0_intro");
	    }

	    /// <summary>
	    /// This destroys the objects kept by DontDestroyOnLoad and then this loader. The null
	    /// checks skip objects that are already gone, such as titleBGObject after ProcessIntro.
	    /// </summary>
	    void OnDestroyDontDestroyInstance()
		{
	        if(titleDoor!=null)
	            Destroy( titleDoor.gameObject );

	        if(titleBGObject!=null)
	            Destroy(titleBGObject);

	        if(titleTextGo!=null)
	            Destroy(titleTextGo);
			
			if( titleTextGo2!=null )
	            Destroy( titleTextGo2 );

	        if(titleCameraAnimator!=null)
	            Destroy(titleCameraAnimator.gameObject);

	        Destroy(gameObject);
	    }
	}
}
