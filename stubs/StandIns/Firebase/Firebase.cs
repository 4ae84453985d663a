// Stand-ins for Firebase (a sign-in service and a server, not rebuilt): the app, Auth (anonymous
// sign-in always succeeds with a generated user id) and Crashlytics (its Log goes to the log).
using Android.Content;

namespace Firebase
{
    public class FirebaseApp : Java.Lang.Object
    {
        public static FirebaseApp? Instance { get; private set; }

        public static FirebaseApp InitializeApp(Context context, FirebaseOptions options) => Instance ??= new FirebaseApp();
    }

    public class FirebaseOptions : Java.Lang.Object
    {
        public string? ApiKey { get; private init; }

        public class Builder : Java.Lang.Object
        {
            string? apiKey;

            public Builder SetApiKey(string value)
            {
                apiKey = value;
                return this;
            }

            public FirebaseOptions Build() => new() { ApiKey = apiKey };
        }
    }
}

namespace Firebase.Auth
{
    public class FirebaseUser : Java.Lang.Object
    {
        public string Uid { get; init; } = "";
    }

    public interface IAuthResult
    {
        FirebaseUser User { get; }
    }

    public class FirebaseAuth : Java.Lang.Object
    {
        public static FirebaseAuth Instance { get; } = new();

        public FirebaseUser? CurrentUser { get; private set; }

        public Task<IAuthResult> SignInAnonymouslyAsync()
        {
            // The user is kept only in memory, so each run signs in with a new id, unlike
            // Firebase, which keeps the signed-in user across restarts.
            CurrentUser ??= new FirebaseUser { Uid = Guid.NewGuid().ToString("N") };
            return Task.FromResult<IAuthResult>(new AuthResult(CurrentUser));
        }

        class AuthResult : Java.Lang.Object, IAuthResult
        {
            public AuthResult(FirebaseUser user)
            {
                User = user;
            }

            public FirebaseUser User { get; }
        }
    }
}

namespace Firebase.Crashlytics
{
    public class FirebaseCrashlytics : Java.Lang.Object
    {
        public static FirebaseCrashlytics Instance { get; } = new();

        public void Log(string message) => System.Console.WriteLine("Crashlytics: " + message);
    }
}
