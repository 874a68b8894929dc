using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

// Runs the built program as a user does: commands on its standard input, in a working directory
// of its own.
static class GameRun
{
	public static string Program = Path.Combine(AppContext.BaseDirectory, "Game.dll");

	public static string NewDir()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	// Runs the program in dir with the given commands and gives what it printed; locale, when
	// given, is the device's locale.
	public static string Run(string dir, string commands, string program = null, bool offline = false, string locale = null)
	{
		program = program ?? Program;
		ProcessStartInfo info = offline ? new ProcessStartInfo("unshare", "-n dotnet " + program) : new ProcessStartInfo("dotnet", program);
		if(locale != null) info.Environment["LC_ALL"] = locale;
		info.WorkingDirectory = dir;
		info.RedirectStandardInput = true;
		info.RedirectStandardOutput = true;
		info.RedirectStandardError = true;
		info.StandardOutputEncoding = Encoding.UTF8;
		using(Process process = Process.Start(info))
		{
			Task<string> error = process.StandardError.ReadToEndAsync();
			process.StandardInput.Write(commands);
			process.StandardInput.Close();
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			Assert.True(process.ExitCode == 0, error.Result);
			return output;
		}
	}

	// A new working directory holding the save of a first run.
	public static string NewSave()
	{
		string dir = NewDir();
		Run(dir, "");
		return dir;
	}

	// Changes one value of the save in dir.
	public static void SetPref(string dir, string key, string value)
	{
		string file = Path.Combine(dir, "PlayerPrefs.txt");
		File.WriteAllText(file, Regex.Replace(File.ReadAllText(file), "(?m)^(\\w+ " + Regex.Escape(key) + ")=.*$", "${1}=" + value));
	}

	// The PlayerPrefs.txt that a run left in dir, key to value.
	public static Dictionary<string, string> Prefs(string dir)
	{
		Dictionary<string, string> prefs = new Dictionary<string, string>();
		foreach(string line in File.ReadAllLines(Path.Combine(dir, "PlayerPrefs.txt")))
		{
			string[] pair = line.Substring(line.IndexOf(' ') + 1).Split('=');
			prefs[pair[0]] = pair[1];
		}
		return prefs;
	}
}
