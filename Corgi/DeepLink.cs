/*
 * Redeems a coupon code that arrives through OnCallbackDeepLink and reports the server's result.
 * The callback clears any earlier result, stores the coupon without dashes and raises hasCoupon.
 * CrtExcuteDeepLink only proceeds once that flag is set, so the callback must run first. The
 * coroutine then waits for login, posts the coupon with app and device details, and stores the
 * "code" and "msg" fields of the JSON reply. Callers poll loaded, which is set only after the
 * reply is stored, and then read code.
 */
using System.Collections;
using UnityEngine;

namespace Corgi 
{
	public class DeepLink : MonoSingleton<DeepLink>
	{
		[SerializeField]	string		m_strCoupon		=	"Coupon Nothing"	;
		[SerializeField]	string		m_strRespones	=	"Response Nothing"	;


		const 				string		DEFAULT_CODE	=	"0"					;
		string							m_code			=	DEFAULT_CODE		;
		string							m_msg			=	string.Empty		;

		string							m_jsonServer	=	string.Empty		;
		JSONObject						m_jsonResponse							;


		bool							m_hasCoupon		=	false				;
		bool							m_loaded		=	false				;


		
		/// <summary>
		/// Turns the stored string into a number, giving 0 when it does not parse: "200" gives 200,
		/// "abc" or an empty string gives 0.
		/// </summary>
		public int 									code
		{
			get
			{
				int intCode = 0;
				
				if ( int.TryParse( m_code, out intCode ) )
				{
					intCode =  int.Parse( m_code );
				}
				
				return 	intCode;
			}
		}

		public string 								coupon
		{
			get
			{
				return 						m_strCoupon;
			}
		}	

		public 	bool 								hasCoupon
		{
			get
			{
				return						m_hasCoupon;
			}
		}

	
		public 	bool 								loaded
		{
			get
			{
				return 						m_loaded;
			}
		}

		public void									print								(  )
		{
			Debug.Log( "[DeepLink] hasCoupon : "   +   hasCoupon   );	
			Debug.Log( "[DeepLink] loaded : "   +   loaded   );		
		}

		public void Clear(  )
		{
			m_hasCoupon 					= false;
			m_loaded  						= false;

			m_code    						= DEFAULT_CODE;
			m_msg	  						= string.Empty;
		}
		

		void OnCallbackDeepLink ( string strCoupon )
		{
			Debug.Log( "[DeepLink] OnCallbackDeepLink" );

			// Resets the code and message first, so a new coupon never shows the result of an
			// earlier redemption.
			Clear();
			
			m_strCoupon						= strCoupon;
			// For example, "AB-12-CD" is stored as "AB12CD".
			m_strCoupon						= m_strCoupon.Replace ( "-", string.Empty );//문자 '-' 제거.
			m_hasCoupon						= true;
		}
		



		public IEnumerator  						CrtExcuteDeepLink					(
											 	string jsonServer  						)
		{
			// Without a coupon the coroutine ends on its first step and loaded stays false.
			if ( m_hasCoupon is false )
			{
				yield break;
			}
			
			m_jsonServer					=	jsonServer;

			
			// Yields one frame per check until login completes.
			while ( CommonModuleDelegate.isLogined is false )
			{
				yield return 				0;
			}	

			




			Debug.Log("[DeepLink] sendCoupon : " + coupon );



			AppInfoBridge 	  aib		  =		new AppInfoBridge ();



			HttpPost		  http		  =		new HttpPost((System.Environment.GetEnvironmentVariable("CORGI_COUPON_URL") ?? "https://coupon.example") + "/ci/coupon_page/version2/submit");
			string			  lang		  =		aib.getLanguage();
							
			if (string.IsNullOrEmpty(lang)) 
			{
							  lang		  =		"en";
			}

			http .append ( "lang"		,		lang.ToLower()					);
			http .append ( "coupon"     ,		coupon							);
			http .append ( "platform"   ,		"k"   							);
			http .append ( "h"          ,		string.Empty   					);
			http .append ( "k"          ,		CommonModuleDelegate.vid 	 	);
			http .append ( "appid"      ,		aib.getAppId()        			);
			http .append ( "did"        ,		aib.getDeviceId()     			);
			http .append ( "etc"        ,		m_jsonServer  					);
			http .append ( "dummy"      ,		CorgiTime.GetUtcNowMillisOffset().ToString() );


			// Blocks the current frame until the reply arrives. An exception here ends the
			// coroutine before loaded is set.
			m_strRespones		 =	http.execute();
			m_jsonResponse		 =	new JSONObject(m_strRespones) ;

			// A reply without "code" falls back to "0", so the code property reads 0. A reply
			// without "msg" is shown as "N/A".
			if (CorgiJson.IsValid(m_jsonResponse, "code"))
			{
				m_code = CorgiJson.ParseString(m_jsonResponse, "code");
			}
			else 
			{
				m_code = DEFAULT_CODE;
			}

			if (CorgiJson.IsValid(m_jsonResponse, "msg"))
			{
				m_msg = CorgiJson.ParseString(m_jsonResponse, "msg");
			}
			else
			{
				m_msg = "N/A";
			}

			
			m_loaded						=	true;

			Debug.Log("[DeepLink] code : "		+	m_code  );
			Debug.Log("[DeepLink] msg : "		+	m_msg   );
		}
	}
}
