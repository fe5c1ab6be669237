using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>
/// `Player fishing|escape [scene]`: starts the game at its first scene (or the one named) and runs
/// frames, reading commands from stdin: tap | drag x1 y1 x2 y2 ... | send &lt;object&gt;[#n] &lt;method&gt; [arg] | show &lt;object&gt; |
/// frames &lt;n&gt; | quit. Random is seeded from the clock.
/// Unless STANDIN_HOSTS is set, it starts the server stand-in in-process on 127.0.0.1:5080 and
/// points the game's hosts (STANDIN_HOSTS, http_proxy) at it. STANDIN_DATA defaults to ./data.
/// </summary>
public static class Program
{
	const string Address = "127.0.0.1:5080";

	public static int Main(string[] args)
	{
		string game = args.Length > 0 ? args[0] : "";
		if (game != "fishing" && game != "escape")
		{
			Console.Error.WriteLine("usage: Player fishing|escape [scene]");
			return 2;
		}
		if (Environment.GetEnvironmentVariable("STANDIN_DATA") == null) Environment.SetEnvironmentVariable("STANDIN_DATA", Path.GetFullPath("data"));
		Directory.CreateDirectory(Environment.GetEnvironmentVariable("STANDIN_DATA"));
		if (Environment.GetEnvironmentVariable("STANDIN_HOSTS") == null)
		{
			GameServer.GameServerApp.Start("http://" + Address, dataDir: Environment.GetEnvironmentVariable("STANDIN_DATA"));
			Environment.SetEnvironmentVariable("STANDIN_HOSTS", "app.example=" + Address + ",content.example=" + Address + ",api.example=" + Address);
			Environment.SetEnvironmentVariable("http_proxy", "http://" + Address);
		}

		Host.Reset();
		UnityEngine.Random.InitState(Environment.TickCount);
		Scenes.Install(game, args.Length > 1 ? args[1] : null);
		Host.Frame();
		Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);

		// Typed commands are read on their own thread; frames run here. Typed at a terminal, the
		// game also runs 60 frames a second between commands; from a file or pipe, only the
		// frames the commands ask for run, so a script repeats exactly.
		var lines = new BlockingCollection<string>();
		new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
		bool live = !Console.IsInputRedirected;
		while (!Host.QuitRequested)
		{
			string line;
			try
			{
				if (!lines.TryTake(out line, live ? 16 : Timeout.Infinite))
				{
					if (lines.IsCompleted) break;
					Host.Frame();
					continue;
				}
			}
			catch (InvalidOperationException) { break; }
			var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "quit") break;
			try { Run(words); }
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException) { Console.WriteLine("? " + e.Message); }
			Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
		}
		return 0;
	}

	static void Run(string[] words)
	{
		switch (words[0])
		{
		case "tap":
			// Held for one frame, released on the next, at the centre of the screen.
			Host.Tap(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f));
			Frames(2);
			break;
		case "drag":
			if (words.Length < 3 || words.Length % 2 == 0) throw new ArgumentException("drag x1 y1 x2 y2 ...");
			var points = new Vector3[words.Length / 2];
			for (int i = 0; i < points.Length; i++)
				points[i] = new Vector3(float.Parse(words[2 * i + 1], CultureInfo.InvariantCulture), float.Parse(words[2 * i + 2], CultureInfo.InvariantCulture), 0f);
			Drag(points);
			break;
		case "send":
			// The object's name may hold spaces ("Main Camera"): the shortest leading words that name
			// an active object.
			for (int k = 2; k < words.Length; k++)
			{
				var target = Find(string.Join(" ", words, 1, k - 1));
				if (target == null) continue;
				// What a Button's onClick does: call the method by name, with its one argument if any.
				if (k + 1 < words.Length) target.SendMessage(words[k], Arg(target, words[k], string.Join(" ", words, k + 1, words.Length - k - 1).Replace("\\n", "\n")));
				else target.SendMessage(words[k]);
				Frames(1);
				return;
			}
			throw new ArgumentException("send <object>[#n] <method> [arg]: no such active object");
		case "show":
			// The screen as text: what the texts, fields and sliders hold and whether each button can be pressed.
			var shown = Find(string.Join(" ", words, 1, words.Length - 1)) ?? throw new ArgumentException("show <object>: no such active object");
			foreach (var t in Tree(shown.transform).Where(t => t.gameObject.activeInHierarchy))
				foreach (var c in t.gameObject.GetComponents<Component>())
				{
					string value = c is Text text ? text.text : c is InputField field ? field.text : c is Slider slider ? slider.value.ToString(CultureInfo.InvariantCulture)
						: c is Button button ? "interactable " + button.interactable : null;
					if (value != null) Console.WriteLine(PathOf(t) + " " + c.GetType().Name + ": " + value.Replace("\n", "\\n"));
				}
			break;
		case "frames":
			Frames(words.Length > 1 ? int.Parse(words[1], CultureInfo.InvariantCulture) : 1);
			break;
		default:
			throw new ArgumentException("commands: tap | drag x1 y1 x2 y2 ... | send <object>[#n] <method> [arg] | show <object> | frames <n> | quit");
		}
	}

	/// <summary>The active object of that name or path; with "#n", the n-th of them (from 1) in scene order.</summary>
	static GameObject Find(string name)
	{
		int hash = name.LastIndexOf('#');
		if (hash < 0) return GameObject.Find(name);
		string path = name.Substring(0, hash);
		return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).SelectMany(Tree)
			.Where(t => t.gameObject.activeInHierarchy && ("/" + PathOf(t)).EndsWith("/" + path))
			.ElementAtOrDefault(int.Parse(name.Substring(hash + 1), CultureInfo.InvariantCulture) - 1)?.gameObject;
	}

	/// <summary>The object and everything under it, in scene order.</summary>
	static IEnumerable<Transform> Tree(Transform t) => new[] { t }.Concat(t.Cast<Transform>().SelectMany(Tree));

	static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

	/// <summary>The argument converted to the parameter type of the method the object's scripts have (an enum by name or number).</summary>
	static object Arg(GameObject target, string method, string s)
	{
		foreach (var c in target.GetComponents<Component>())
			for (var t = c.GetType(); t != null; t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != method || m.GetParameters().Length != 1) continue;
					var p = m.GetParameters()[0].ParameterType;
					if (p.IsEnum) return Enum.Parse(p, s);
					if (p == typeof(string) || p == typeof(object)) return s;
					return Convert.ChangeType(s, p, CultureInfo.InvariantCulture);
				}
		return s;
	}

	/// <summary>The pointer held down across the screen points, one frame a point, then released; a touch as well, which the game reads on Android.</summary>
	public static void Drag(params Vector3[] points)
	{
		foreach (var p in points)
		{
			Host.SetMouse(p, true);
			Host.SetTouches(new Touch { position = p });
			Frames(1);
		}
		Host.SetMouse(points[points.Length - 1], false);
		Host.SetTouches();
		Frames(1);
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n && !Host.QuitRequested; i++) Host.Frame();
	}
}
