/*
 * Runs the Google Play Games button, whose sprite shows half alpha while signed out and full alpha
 * while signed in. A click does nothing when onClick is false. Otherwise it refreshes the cached
 * sign-in flag from GooglePlayManager. It then shows the achievement board if signed in, or
 * initialises and connects the service if not.
 */
using UnityEngine;

namespace Corgi.UI 
{
	public class ClickPGS : MonoBehaviour {
		private UISprite spritePGS;
        public bool onClick = true;

        void Awake()
		{		
			spritePGS = GetComponentInChildren<UISprite>();
			spritePGS.alpha = 0.5f;
		}
		
		void Start()
		{	
    		// Polls the cached flag every second from the first frame instead of reacting to
    		// sign-in events.
    		InvokeRepeating("ProcessPgsConnectState",0.0f,1.0f);//Google Play Center method cost time.
		}
		
		void ProcessPgsConnectState()
		{
			if(CorgiUserInfo.Instance.isPgsLogined)
			{
				if(spritePGS != null)
				{
					spritePGS.alpha = 1.0f;
				}
			}else{
				if(spritePGS != null)
				{
					spritePGS.alpha = 0.5f;
				}
			}			
		}
		
		void OnClick()
		{
            if (!onClick) return;
			Debug.Log("ClickPGS : OnClick");
			
			CorgiUserInfo.Instance.isPgsLogined = GooglePlayManager.Instance.getGooglePlayServiceSigned();
			
			if(CorgiUserInfo.Instance.isPgsLogined)
			{					
				GooglePlayManager.Instance.showGooglePlayServiceBoard(GooglePlayManager.BOARD_TYPE_ACHIEVEMENT, string.Empty);
			}else{
				if(GooglePlayManager.Instance.IsInit==false)
					GooglePlayManager.Instance.InitGooglePlayServiceActivity();
				GooglePlayManager.Instance.setGooglePlayServiceConnect();
			}
		}		
	}
}
