// The host's scene list: what each scene of the game holds, built when SceneManager loads it.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class SceneList
{
	public static void Register()
	{
		foreach (string scene in new[] { "Title", "MainMenu", "StageSelect", "Shop", "Game", "Demo" })
		{
			if (!SceneManager.Builders.ContainsKey(scene)) SceneManager.Builders[scene] = () => { };
		}
	}
}
