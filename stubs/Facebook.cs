// Stand-in for the Facebook SDK: a local session that Login opens and Logout closes.
namespace Facebook {
	public delegate void FacebookDelegate(FBResult result);
	public class FBResult { public string Error, Text; }
	public static class FB {
		public static bool IsLoggedIn { get; private set; }
		public static void Login(string scope, FacebookDelegate callback) { IsLoggedIn = true; callback(new FBResult { Text = "Logged in, scope: " + scope }); }
		public static void Logout() { IsLoggedIn = false; }
	}
}
public class SA_Singleton<T> where T : new() { public static readonly T instance = new T(); }
public class SPFacebook { public bool IsLoggedIn { get { return Facebook.FB.IsLoggedIn; } } }
