using System.Linq;
using UnityEngine;
using Xunit;

// The engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts with nothing saved; the persistent object lives on across tests, as in one run of the game.
public abstract class GameTest
{
	protected GameTest()
	{
		Scenes.Register();
		PlayerPrefs.DeleteAll();
		Engine.Urls.Clear();
		Engine.Exceptions.Clear();
		Engine.Quit = false;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Input.deviceOrientation = DeviceOrientation.Unknown;
		Screen.orientation = ScreenOrientation.Portrait;
		Vungle.noAds = false;
		Vungle.skip = false;
	}

	// Loads the scene and runs its first frame (Start).
	protected static void Load(string scene)
	{
		Engine.LoadNow(scene);
		Engine.Frame();
	}

	protected static T Find<T>() where T : Component { return (T)Engine.Find(typeof(T)); }

	protected static GameObject Obj(string name) { return Engine.Objects.First(o => o.name == name && o.activeInHierarchy); }

	protected static void Wait(float seconds) { Engine.Run(seconds); }
}
