using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does, on a PlayerPrefs file of its own, and runs the example's commands.
public sealed class Play : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly string prefs = Path.GetTempFileName();

	public Play(params string[] savedPrefs)
	{
		File.WriteAllLines(prefs, savedPrefs);
		Game.Start(prefs, output);
	}

	// The game closes, keeping its PlayerPrefs, and starts again.
	public void Restart()
	{
		PlayerPrefs.Save();
		Game.Start(prefs, output);
	}

	public string Run(params string[] commands)
	{
		int from = output.ToString().Length;
		foreach (string command in commands) Game.Command(command);
		string printed = output.ToString().Substring(from);
		Assert.DoesNotContain("error:", printed);
		Assert.DoesNotContain("no active object", printed);
		return printed;
	}

	public static string Int(string key, int value) => key + "\tint\t" + value;
	public static string Text(string key, string value) => key + "\tstring\t" + value;
	public static GameObject Find(string name) => GameObject.Find(name);
	public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
	public static int Count(string name) => Host.ActiveObjects().Count(o => o.name == name);
	public static int Count(string text, string part) => text.Split('\n').Count(line => line.Trim() == part);

	public void Dispose() => File.Delete(prefs);
}
