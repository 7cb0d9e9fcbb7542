/*
 * Lists social, login, in-app purchase, push, promotion and tracking calls, with two callback
 * types; ResultDelegate also receives the Api value, so one handler can tell which call answered.
 */
using UnityEngine;

namespace VelraRia
{
	public enum Api
	{
		/// <summary>
		/// Members have no explicit values, so each counts up from zero; inserting or reordering
		/// shifts every later number.
		/// </summary>
		Social_Initialize,
		Social_Show,
		Sns_Session,
		Sns_Login,
		Sns_Logout,
		Sns_Unregister,
		Sns_User,
		Sns_Friends,
		Sns_Message,
		Sns_Post,
		Sns_Show,
		Inapp_Prepare,
		Inapp_Restore,
		Inapp_Purchase,
		Inapp_Finish,
		Inapp_Description,
		Push_Register,
		Push_Unregister,
		Push_Description,
		Promotion_Show,
		Inapp_Updated,
		Sns_PGSLoginProc,
		Inapp_RequestBalance,
		Tracking_SendEvent,
		Tracking_SetEnable,
		Promotion_Info,
	    Sns_Connect,
		Interwork_Start,
		Interwork_Delegate,
		Sns_Auth,
		Social_LogEvent,
	
	};	
	public delegate void CompletionHandler(Parameter arg, Error error);
	public delegate void ResultDelegate(Api api, Parameter arg, Error error);
}
