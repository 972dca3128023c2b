// The start: the stand-in for the engine's player. Loads the first scene (Title, or the one named on the
// command line), runs frames and reads one command a line from standard input until quit or its end, then
// closes the application (EngineLoop.Quit: OnApplicationPause(true) and OnApplicationQuit to the running scripts).
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static int Main(string[] args)
	{
		SceneList.Register();
		SceneManager.LoadScene(args.Length > 0 ? args[0] : "Title");
		EngineLoop.Step();
		Commands commands = new Commands(Console.Out);
		string line;
		while ((line = Console.In.ReadLine()) != null)
		{
			try
			{
				if (!commands.Execute(line)) break;
			}
			catch (CommandException e)
			{
				Console.Out.WriteLine(e.Message);
			}
		}
		EngineLoop.Quit();
		return 0;
	}
}
