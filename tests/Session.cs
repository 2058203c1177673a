using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game as the start makes it, in an empty save folder of its own: what a new
/// process would reset is reset, the scene of example/ is loaded, and it is unloaded at the end so
/// no listener outlives it. Awards raised and what the program prints are recorded.
/// </summary>
sealed class Session : IDisposable
{
	public readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	public readonly List<string> awards = new List<string>();
	public Scene scene;
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	/// <param name="seed">Writes save files before the first start.</param>
	public Session(Action<Session> seed = null)
	{
		Console.SetOut(output);
		EventManager.OnAchievement += Record;
		Application.persistentDataPath = folder;
		if (seed != null)
		{
			seed(this);
		}
		Start();
	}

	void Record(AchievementType achievement, BusinessType business, int anyValue)
	{
		awards.Add(achievement + " " + business + " " + anyValue);
	}

	void Start()
	{
		DataManager.gameStates.Clear();
		DataManager.upgradeMultiplier = 1;
		DataManager.isApplicationPlay = true;
		scene = new Scene();
		scene.Start();
	}

	/// <summary>The app loses focus and closes, as at the end of the start's input, then starts again.</summary>
	public void Restart(Action<Session> seed = null)
	{
		PlayerLoop.Focus(false);
		PlayerLoop.Unload();
		if (seed != null)
		{
			seed(this);
		}
		Start();
	}

	public void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Assert.Equal(string.Empty, scene.Do(command));
		}
	}

	public string Show()
	{
		return scene.Show();
	}

	/// <summary>The text of the label at that path as show prints it, or null when it is not shown.</summary>
	public string Line(string path)
	{
		string line = Show().Split('\n').FirstOrDefault(shown => shown.StartsWith(path + ": "));
		return line == null ? null : line.Substring(path.Length + 2);
	}

	public string Output { get { return output.ToString(); } }

	public string File(string id)
	{
		return ES2.Load<string>(id);
	}

	public void Save<T>(string id, T value)
	{
		ES2.Save(value, id);
	}

	public void SaveTime(string id, DateTime time)
	{
		ES2.Save(time.ToBinary().ToString(), id);
	}

	public void Dispose()
	{
		PlayerLoop.Unload();
		EventManager.OnAchievement -= Record;
		Console.SetOut(console);
		Directory.Delete(folder, true);
	}
}
