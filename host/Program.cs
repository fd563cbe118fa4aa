// The start: registers the scenes with the engine stand-in's loop, loads the menu, then turns each
// typed line into a button press, a static value set from outside this code, or passing game time.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

class Program {

	static void Main () {
		Scenes.Register ();
		SceneManager.LoadSceneAsync ("menuScene");
		EngineLoop.Run (EngineLoop.frame);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Console.WriteLine ("> " + line);
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			try {
				if (words.Length == 0)
					continue;
				if (words[0] == "wait")
					EngineLoop.Run (float.Parse (words[1], CultureInfo.InvariantCulture));
				else if (words[0] == "set")
					Set (words[1], words[2]);
				else
					Press (words[0], words.Length > 1 ? words[1] : null);
			} catch (Exception e) {
				Console.WriteLine ("  could not: " + (e.InnerException ?? e).Message);
			}
		}
	}

	/// <summary>What a button wired to Method on the active object does.</summary>
	static void Press (string target, string arg) {
		int dot = target.LastIndexOf ('.');
		GameObject obj = dot < 0 ? null : GameObject.Find (target.Substring (0, dot));
		if (obj == null) {
			Console.WriteLine ("  unknown object: " + target);
			return;
		}
		foreach (MonoBehaviour script in obj.components.OfType<MonoBehaviour> ()) {
			MethodInfo method = script.GetType ().GetMethod (target.Substring (dot + 1));
			if (method != null) {
				method.Invoke (script, arg == null ? null : new[] { Convert.ChangeType (arg, method.GetParameters ()[0].ParameterType, CultureInfo.InvariantCulture) });
				return;
			}
		}
		Console.WriteLine ("  unknown method: " + target);
	}

	/// <summary>Sets a static field: the parts of the game outside this code.</summary>
	static void Set (string target, string value) {
		int dot = target.LastIndexOf ('.');
		Type type = dot < 0 ? null : typeof (Program).Assembly.GetTypes ().FirstOrDefault (t => t.Name == target.Substring (0, dot));
		FieldInfo field = type?.GetField (target.Substring (dot + 1), BindingFlags.Public | BindingFlags.Static);
		if (field == null)
			Console.WriteLine ("  unknown type or field: " + target);
		else
			field.SetValue (null, Convert.ChangeType (value, field.FieldType, CultureInfo.InvariantCulture));
	}
}
