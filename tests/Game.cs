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
		using Process p = Start(args);
		// Reads the errors while stdout is read, so the game cannot stall on a full error pipe
		// while this side waits for output.
		var errors = p.StandardError.ReadToEndAsync();
		p.StandardInput.Write(string.Join("\n", lines) + "\n");
		// Closing input ends the commands, so ReadToEnd can see the game finish.
		p.StandardInput.Close();
		string output = p.StandardOutput.ReadToEnd();
		p.WaitForExit();
		// Errors come after the output, so a stack trace is found at the end.
		return output + errors.Result;
	}

	static Process Start(string args)
	{
		return Process.Start(new ProcessStartInfo("dotnet", "example.dll " + args)
		{
			WorkingDirectory = System.AppContext.BaseDirectory,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
		});
	}

	// A game played a few commands at a time, for a player who looks at the screen before the next move.
	public sealed class Session : System.IDisposable
	{
		readonly Process p;
		public Session(string args)
		{
			p = Start(args);
			// The errors are drained and dropped, so their pipe never fills and blocks the game.
			p.ErrorDataReceived += (sender, e) => { };
			p.BeginErrorReadLine();
		}

		// What the commands printed, up to the prefs that end each turn.
		public string Run(params string[] commands)
		{
			// The added prefs marks the end of the turn. Reading stops at its pref wave= line, or
			// at the end of output if the game exits.
			p.StandardInput.Write(string.Join("\n", commands) + "\nprefs\n");
			// Input stays open between turns, so it has to be flushed.
			p.StandardInput.Flush();
			System.Text.StringBuilder output = new System.Text.StringBuilder();
			for (string line = p.StandardOutput.ReadLine(); line != null; line = p.StandardOutput.ReadLine())
			{
				output.Append(line).Append('\n');
				if (line.StartsWith("pref wave=")) break;
			}
			return output.ToString();
		}

		public void Dispose()
		{
			p.StandardInput.Close();
			p.WaitForExit();
			p.Dispose();
		}
	}

	// A player of the mobile build who holds the shoot button (finger 1), turns to face the target (or
	// an enemy of the near kinds that comes within 10) each half second with finger 2, and, with pickups,
	// walks to each weapon and power-up that shows (finger 3), until done says so. Returns what was seen.
	public static string Fight(Session game, System.Func<string, bool> done, string target, string[] near = null, bool pickups = false)
	{
		// Finger 2 goes down at 800 400, the anchor for turning by dragging.
		string seen = game.Run("touch 2 800 400");
		double yaw = 0;
		int aim = 800;
		// 900 turns of at least 0.5 s each, so a fight lasts at most about 450 s of game time.
		for (int turn = 0; turn < 900 && !done(seen); turn++)
		{
			List<string> looks = new List<string> { "look " + target, "look hands", "show" };
			foreach (string kind in near ?? new string[0]) looks.Add("look " + kind);
			if (pickups) looks.AddRange(new[] { "look weapon", "look Health", "look Shield", "look Damage" });
			string o = game.Run(looks.ToArray());
			seen += o;
			double[] me = Where(o, "hands"), aimAt = Where(o, target);
			if (me == null) { seen += game.Run("wait 0.5"); continue; }
			foreach (string kind in near ?? new string[0])
			{
				double[] e = Where(o, kind);
				// A near enemy within 10 overrides the target. When several are in range, the last
				// kind listed wins.
				if (e != null && double.Hypot(e[0] - me[0], e[1] - me[1]) < 10) aimAt = e;
			}
			List<string> moves = new List<string>();
			if (aimAt != null)
			{
				// Bearing minus yaw, wrapped into -180 to 180: bearing 170 from yaw -170 gives
				// (340 + 540) % 360 - 180 = -20. The 540 keeps the remainder positive.
				double turnBy = (System.Math.Atan2(aimAt[0] - me[0], aimAt[1] - me[1]) * 180 / System.Math.PI - yaw + 540) % 360 - 180;
				// Counts 0.315° per pixel and moves at most 200 px a turn, which is 63°.
				int dx = (int)System.Math.Round(System.Math.Clamp(turnBy / 0.315, -200, 200));
				// The finger stays between 600 and 1000. Past that it is lifted and put down again
				// at 800, which does not turn.
				if (aim + dx < 600 || aim + dx > 1000) { aim = 800; moves.Add("lift 2"); moves.Add("touch 2 800 400"); }
				aim += dx;
				// Yaw is tracked from the drags sent and never read back from the game.
				yaw += dx * 0.315;
				moves.Add("touch 2 " + aim + " 400");
			}
			double[] go = pickups ? Where(o, "weapon") ?? Where(o, "Health") ?? Where(o, "Shield") ?? Where(o, "Damage") : null;
			// When no pickup shows and the player is more than 3 from (0, 2), it walks back there.
			if (pickups && go == null && double.Hypot(me[0], me[1] - 2) > 3) go = new[] { 0.0, 2.0 };
			double r = yaw * System.Math.PI / 180, wx = go == null ? 0 : go[0] - me[0], wz = go == null ? 0 : go[1] - me[1];
			// Rotates the world offset by yaw into the player's own axes.
			double lx = wx * System.Math.Cos(r) - wz * System.Math.Sin(r), lz = wx * System.Math.Sin(r) + wz * System.Math.Cos(r), n = double.Hypot(lx, lz);
			// The stick is dragged 100 px from 200 200 toward the goal. Under 0.3 away, the finger
			// lifts and the player stands.
			if (n > 0.3) moves.AddRange(new[] { "touch 3 200 200", "touch 3 " + (int)(200 + 100 * lx / n) + " " + (int)(200 + 100 * lz / n) });
			else moves.Add("lift 3");
			moves.Add("wait 0.5");
			seen += game.Run(moves.ToArray());
		}
		return seen;
	}

	// A shown model of that name: its x and z are the groups 1 and 2.
	static string Model(string name) { return "obj " + name + "[^ ]* (-?[0-9.]+) -?[0-9.]+ (-?[0-9.]+)"; }

	// Where the first shown model of that name stands: x and z.
	public static double[] Where(string output, string name)
	{
		Match m = Regex.Match(output, Model(name));
		return m.Success ? new[] { double.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture), double.Parse(m.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture) } : null;
	}

	// "X Z" of each shown model of that name, in order.
	public static List<string> Places(string output, string name)
	{
		List<string> all = new List<string>();
		foreach (Match m in Regex.Matches(output, Model(name))) all.Add(m.Groups[1].Value + " " + m.Groups[2].Value);
		return all;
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
		// Seed 1 makes spawns and random waits repeat from run to run.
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
