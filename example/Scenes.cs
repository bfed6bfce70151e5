using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The build list, as Unity's build settings would list it, and each scene built in code as its
/// scene file would hold it: objects, components, inspector values, placeholder art and sounds.
/// </summary>
public static class Scenes
{
	public static void Register ()
	{
		Engine.Reset();
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("Loading", Loading);
		Engine.AddScene("Game", () => { });
	}

	static GameObject Make (string name, Transform parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static Texture2D Art (string name)
	{
		return new Texture2D(1, 1) { name = name };
	}

	static AudioClip Sound (string name)
	{
		return new AudioClip { name = name };
	}

	static Text Label (string name)
	{
		return new GameObject(name).AddComponent<Text>();
	}

	static void MainMenu ()
	{
		GameObject menu = new GameObject("MainMenu");
		menu.AddComponent<AudioSource>();
		HTC_MainMenu script = menu.AddComponent<HTC_MainMenu>();
		script.screenBG = Art("screenBG");
		script.messageBG = Art("messageBG");
		script.clickFX = Sound("click");
		script.backFX = Sound("back");
		new GameObject("AdCallerObject").AddComponent<AdCallerScript>();
		new GameObject("GAv3").AddComponent<GoogleAnalyticsV3>();
	}

	static void Loading ()
	{
		HTC_LoadingScreen loading = new GameObject("LoadingScreen").AddComponent<HTC_LoadingScreen>();
		loading.missionText = Label("MissionText").gameObject;
		loading.timeLimit = Label("TimeLimit");
		loading.missionObjectives = Label("MissionObjectives");
	}
}
