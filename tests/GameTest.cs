using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from empty PlayerPrefs at full speed, and drives the game as the host's commands do.</summary>
public abstract class GameTest {
	protected readonly StringWriter screen = new StringWriter();

	protected GameTest() {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Engine.quit = false;
		Console.SetOut(screen);
	}

	protected static void Do(params string[] commands) {
		foreach (string command in commands) Host.Run(command);
	}

	protected static bool Shown(string name) {
		return GameObject.Find(name) != null;
	}

	protected static bool Flag(string name, string flag) {
		return GameObject.Find(name).GetComponent<Animator>().GetBool(flag);
	}
}
