using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The tests share the engine's static state, so they run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Boots the host in MainMenu, runs its commands and keeps what they print.
public abstract class HostTest {
	readonly List<string> printed = new List<string> ();
	protected readonly string booted;

	protected HostTest () {
		Engine.Output = printed.Add;
		Host.Boot ();
		booted = string.Join ("\n", printed);
	}

	protected string Run (params string[] commands) {
		printed.Clear ();
		foreach (string command in commands) {
			Host.Exec (command);
		}
		Engine.Flush ();
		return string.Join ("\n", printed);
	}

	protected static GameObject Find (string path) { return Engine.Find (path); }

	protected static T Get<T> (string path) where T : class { return Engine.Find (path).GetComponent<T> (); }
}
