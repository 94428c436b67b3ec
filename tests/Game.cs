using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

// Plays the example program, the Unity player's part, as a player would: typed commands in, its output back.
static class Game
{
	// Commands are lines, or arrays of lines such as Watch gives.
	public static string Play(string args, params object[] commands)
	{
		List<string> lines = new List<string>();
		foreach (object c in commands) if (c is string[]) lines.AddRange((string[])c); else lines.Add((string)c);
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "example.dll " + args)
		{
			WorkingDirectory = System.AppContext.BaseDirectory,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
		};
		using Process p = Process.Start(start);
		var errors = p.StandardError.ReadToEndAsync();
		p.StandardInput.Write(string.Join("\n", lines) + "\n");
		p.StandardInput.Close();
		string output = p.StandardOutput.ReadToEnd();
		p.WaitForExit();
		return output + errors.Result;
	}

	// The screen once a second for so many seconds.
	public static string[] Watch(int seconds)
	{
		List<string> lines = new List<string>();
		for (int i = 0; i < seconds; i++) lines.AddRange(new[] { "wait 1", "show" });
		return lines.ToArray();
	}

	// A saved game at a wave, with a fixed random seed: the arguments for Play.
	public static string AtWave(int wave, string more = "")
	{
		return "--seed 1 --prefs " + Prefs("music=1", "wave=" + wave) + " " + more;
	}

	// The numbers that a GUI text showed, in order: "life" gives 100, 97...
	public static List<int> Shown(string output, string text)
	{
		List<int> all = new List<int>();
		foreach (Match m in Regex.Matches(output, "text " + text + ": [^0-9]*([0-9]+)")) all.Add(int.Parse(m.Groups[1].Value));
		return all;
	}

	// A PlayerPrefs file holding these KEY=VALUE lines, as a saved game leaves it.
	public static string Prefs(params string[] lines)
	{
		string file = Path.GetTempFileName();
		File.WriteAllLines(file, lines);
		return file;
	}
}
