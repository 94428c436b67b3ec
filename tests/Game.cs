using System.Diagnostics;
using System.IO;

// Plays the example program, the Unity player's part, as a player would: typed commands in, its output back.
static class Game
{
	public static string Play(string args, params string[] commands)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "example.dll " + args)
		{
			WorkingDirectory = System.AppContext.BaseDirectory,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
		};
		using Process p = Process.Start(start);
		var errors = p.StandardError.ReadToEndAsync();
		p.StandardInput.Write(string.Join("\n", commands) + "\n");
		p.StandardInput.Close();
		string output = p.StandardOutput.ReadToEnd();
		p.WaitForExit();
		return output + errors.Result;
	}

	// A PlayerPrefs file holding these KEY=VALUE lines, as a saved game leaves it.
	public static string Prefs(params string[] lines)
	{
		string file = Path.GetTempFileName();
		File.WriteAllLines(file, lines);
		return file;
	}
}
