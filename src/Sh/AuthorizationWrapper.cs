/*
 * Calls a native Android Java authorization class statically, creating a new class handle on every
 * call. Logout and CallStateChanged raise AuthorizationStateChanged. Authenticate does not raise
 * it and leaves state updates to later callbacks.
 */
using UnityEngine;

namespace Sh
{
	public static class AuthorizationWrapper
	{
		public static event System.Action AuthorizationStateChanged;
		
		public static void Logout()
		{
			AndroidJavaClass gmsAuthorization = new AndroidJavaClass("com.my.hustlecastle.GmsAuthorization");
			gmsAuthorization.CallStatic("logout");
			CallStateChanged();
		}
		
		public static void Authenticate(AuthorizationReason authorizationReason, bool suppressDialog = false, bool resetUserRefusedLogin = false)
		{
			AndroidJavaClass gmsAuthorization = new AndroidJavaClass("com.my.hustlecastle.GmsAuthorization");
			if (resetUserRefusedLogin)
				gmsAuthorization.CallStatic("resetUserRefusedLogin");
			// Passes whether the reason is a user action, along with the dialog-suppression flag.
			gmsAuthorization.CallStatic("authenticate", authorizationReason == AuthorizationReason.UserAction, suppressDialog);
		}

		public static bool IsAuthorized()
		{
			bool result = false;
			AndroidJavaClass gmsAuthorization = new AndroidJavaClass("com.my.hustlecastle.GmsAuthorization");
			result = gmsAuthorization.CallStatic<bool>("isAuthorized");
			return result;
		}

		public static void CallStateChanged()
		{
			if (AuthorizationStateChanged != null)
				AuthorizationStateChanged();
		}
	}
}
