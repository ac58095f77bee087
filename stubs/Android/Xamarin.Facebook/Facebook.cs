// Stands in for Xamarin.Facebook and Xamarin.Facebook.Login (Xamarin.Facebook.Login.Android): the
// Facebook login service is not rebuilt here. LoginManager keeps the registered callback and the
// asked permissions; no login takes place, so no callback is called and there is no access token.
using System.Collections.Generic;

namespace Xamarin.Facebook
{
    public partial interface IFacebookCallback
    {
        void OnCancel();

        void OnError(FacebookException error);

        void OnSuccess(Java.Lang.Object result);
    }

    public partial interface ICallbackManager
    {
        bool OnActivityResult(int requestCode, int resultCode, Android.Content.Intent data);
    }

    public static partial class CallbackManagerFactory
    {
        public static ICallbackManager Create()
        {
            return new CallbackManager();
        }

        private class CallbackManager : Java.Lang.Object, ICallbackManager
        {
            public bool OnActivityResult(int requestCode, int resultCode, Android.Content.Intent data)
            {
                // This handles no request here, whereas Facebook's callback manager returns true
                // when a registered callback takes the result.
                return false;
            }
        }
    }

    public partial class FacebookException : Java.Lang.RuntimeException
    {
        public FacebookException(string message)
            : base(message)
        {
        }
    }

    public partial class FacebookRequestError : Java.Lang.Object
    {
        public int ErrorCode { get; set; }

        public string ErrorMessage { get; set; }
    }

    public partial class AccessToken : Java.Lang.Object
    {
        public static AccessToken CurrentAccessToken { get; set; }

        public ICollection<string> Permissions { get; set; }
    }

    public partial class GraphResponse : Java.Lang.Object
    {
        public FacebookRequestError Error { get; set; }

        public Org.Json.JSONObject JSONObject { get; set; }
    }

    public partial class GraphRequest : Java.Lang.Object
    {
        public partial interface IGraphJSONObjectCallback
        {
            void OnCompleted(Org.Json.JSONObject p0, GraphResponse p1);
        }

        public partial interface ICallback
        {
            void OnCompleted(GraphResponse response);
        }

        public static GraphRequest NewMeRequest(AccessToken accessToken, IGraphJSONObjectCallback callback)
        {
            // The callback is dropped and never called, whereas Facebook's request keeps it and
            // calls it when the response arrives.
            return new GraphRequest();
        }

        public Android.OS.Bundle Parameters { get; set; }

        /// <summary>
        /// Sends the request to the Graph API, which is not reached from here: nothing answers.
        /// </summary>
        public void ExecuteAsync()
        {
        }
    }
}

namespace Xamarin.Facebook.Login
{
    public partial class LoginResult : Java.Lang.Object
    {
    }

    public partial class LoginManager : Java.Lang.Object
    {
        private static readonly LoginManager s_instance = new LoginManager();

        public static LoginManager Instance
        {
            get { return s_instance; }
        }

        public IFacebookCallback Callback { get; private set; }

        public ICollection<string> RequestedPermissions { get; private set; }

        public void RegisterCallback(ICallbackManager callbackManager, IFacebookCallback callback)
        {
            // The callback manager is ignored here, whereas Facebook registers the callback with
            // it so OnActivityResult can deliver the login.
            Callback = callback;
        }

        public void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }

        public void LogInWithReadPermissions(Android.App.Activity activity, ICollection<string> permissions)
        {
            RequestedPermissions = permissions;
        }
    }
}
