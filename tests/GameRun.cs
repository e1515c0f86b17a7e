using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the start (host/) as README does: a new process with a command script, a player id for
/// the sign-in stand-in and its own PlayerPrefs file; returns what the game printed.
/// </summary>
public class GameRun
{
	public readonly string User = "p" + Guid.NewGuid().ToString("N").Substring(0, 10);
	public readonly string Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

	/// <summary>Runs the script; the sign-in answers as User unless signedIn is false.</summary>
	public string Run(string script, bool signedIn = true, string proxy = null)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"));
		info.RedirectStandardInput = true;
		info.RedirectStandardOutput = true;
		info.RedirectStandardError = true;
		info.Environment["PLAY_GAMES_USER"] = signedIn ? User : "";
		info.Environment["UNITY_PLAYERPREFS"] = Prefs;
		if (proxy != null)
			info.Environment["http_proxy"] = proxy;
		using (Process process = Process.Start(info))
		{
			System.Threading.Tasks.Task<string> error = process.StandardError.ReadToEndAsync();
			System.Text.StringBuilder output = new System.Text.StringBuilder();
			int nSent = 0, nEchoed = 0;
			process.OutputDataReceived += (sender, e) =>
			{
				lock (output)
				{
					output.AppendLine(e.Data);
					if (e.Data != null && e.Data.StartsWith("> "))
						nEchoed++;
				}
			};
			process.BeginOutputReadLine();
			// "sleep N" is real time passing with the game waiting for input, as when it is away;
			// it starts once the game has taken every command before it
			foreach (string line in (script + "\nquit").Split('\n'))
			{
				if (line.StartsWith("sleep "))
				{
					while (System.Threading.Volatile.Read(ref nEchoed) < nSent && !process.HasExited)
						System.Threading.Thread.Sleep(20);
					System.Threading.Thread.Sleep(int.Parse(line.Substring(6)) * 1000);
				}
				else
				{
					process.StandardInput.WriteLine(line);
					if (line.Trim().Length > 0 && !line.Trim().StartsWith("#"))
						nSent++;
				}
				process.StandardInput.Flush();
			}
			process.StandardInput.Close();
			Assert.True(process.WaitForExit(120000), "the game did not end");
			process.WaitForExit();
			return output.ToString() + error.Result;
		}
	}

	/// <summary>Signs in from the title and waits in the main scene.</summary>
	public const string ToMain = "wait 3\nclick BtnStart\nwait 3\n";
}
