using System;
using System.Collections.Generic;
using System.IO;
using Privador.UI;
using UnityEngine;

/// <summary>
/// Starts the console host on a fresh save file and collects every Debug line.
/// </summary>
public abstract class HostTest : IDisposable
{
	protected readonly List<string> Log = new List<string>();
	protected GameHost Host;
	readonly string _prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

	protected HostTest()
	{
		EngineHost.PlayerPrefsPath = _prefs;
		EngineHost.Log = Log.Add;
		Host = GameHost.Start();
	}

	/// <summary>Runs the commands as typed at the console; returns what they printed.</summary>
	protected string Run(params string[] commands)
	{
		string shown = "";
		foreach (string command in commands)
			shown += Host.Execute(command) + "\n";
		return shown;
	}

	protected bool Logged(string text)
	{
		return Log.Exists(line => line.Contains(text));
	}

	protected static UIEnums.UIScreenID Screen
	{
		get { return UIScreenManager.Instance.currentScreen; }
	}

	public void Dispose()
	{
		EngineHost.Log = Console.WriteLine;
		File.Delete(_prefs);
	}
}
