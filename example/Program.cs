/*
 * Runs the game from the console. Main registers the scene builders, loads the first scene, then
 * reads one command per line and passes it to Run. Run hands each command to a helper: one finds
 * objects by name, one fakes touches, one sends messages, one reads or writes members by
 * reflection, and one prints the active hierarchy. Any exception from a command is printed, and
 * the loop goes on until end of input or "quit".
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the game's scripts: loads the scenes, runs the frames and passes on what
/// a player does, typed one command a line on standard input (see README.md).
/// </summary>
public static class Program
{
	/// <summary>
	/// Lets get and set reach private and static members as well as public instance ones.
	/// </summary>
	const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

	public static void Main()
	{
		Scenes.Register();
		Application.LoadLevel("LanguageSelection");
		Console.WriteLine("Scene LanguageSelection loaded; type 'show' to see it, 'quit' to leave.");
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "quit") break;
			try {
				// A missing argument surfaces here as an index error and a bad number as a format
				// error; both are printed after "error:".
				Run(words);
			} catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	static void Run(string[] w)
	{
		switch (w[0]) {
		case "load": Application.LoadLevel(w[1]); break;
		case "frames": Host.Frames(int.Parse(w[1])); break;
		case "touch": Touch(w); break;
		case "send":
			// The words after the method name become one string argument, rejoined with single
			// spaces, so "send Bus M a   b" passes "a b".
			if (w.Length > 3) Find(w[1]).SendMessage(w[2], string.Join(" ", w.Skip(3)));
			else Find(w[1]).SendMessage(w[2]);
			break;
		// The message goes to the first object, with the second object's collider as its argument.
		case "trigger": Find(w[1]).SendMessage("OnTriggerEnter", Find(w[2]).collider); break;
		case "untrigger": Find(w[1]).SendMessage("OnTriggerExit", Find(w[2]).collider); break;
		case "collide": Find(w[1]).SendMessage("OnCollisionEnter", new Collision(Find(w[2]))); break;
		case "set": Access(w, true); break;
		case "get": Access(w, false); break;
		case "show": Show(); break;
		default: throw new ArgumentException("unknown command " + w[0]);
		}
	}

	static GameObject Find(string name)
	{
		// Names repeat: both end panels have a Home and a PlayAgain button, so this takes
		// whichever comes first in Host.Hierarchy().
		GameObject g = Host.Hierarchy().FirstOrDefault(o => o.name == name);
		if (g == null) throw new ArgumentException("no object " + name);
		return g;
	}

	/// <summary>touch F began|moved|ended X Y, or OBJECT [DX DY] where it shows on the screen.</summary>
	static void Touch(string[] w)
	{
		TouchPhase phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), w[2], true);
		float x, y;
		// A number in the third argument means explicit X Y; anything else is read as an object
		// name.
		if (float.TryParse(w[3], NumberStyles.Float, CultureInfo.InvariantCulture, out x)) {
			y = Number(w[4]);
		} else {
			Vector3 p = Scenes.ScreenPoint(Find(w[3]));
			// The offset applies only when both DX and DY are given: "touch 0 began GasPad 1" has
			// five words and uses the bare point.
			x = p.x + (w.Length > 5 ? Number(w[4]) : 0);
			y = p.y + (w.Length > 5 ? Number(w[5]) : 0);
		}
		Host.Touch(int.Parse(w[1]), phase, new Vector2(x, y));
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>set|get OBJECT COMPONENT MEMBER [VALUE], or set|get TYPE MEMBER [VALUE] for a static.</summary>
	static void Access(string[] w, bool write)
	{
		GameObject g = Host.Hierarchy().FirstOrDefault(o => o.name == w[1]);
		// If the object exists but lacks that component, the first word is then looked up as a
		// type name instead.
		Component c = g != null && w.Length > 2 ? g.GetComponent(w[2]) : null;
		object target = c;
		Type type = c != null ? c.GetType() : FindType(w[1]);
		// The member name follows OBJECT COMPONENT, or follows TYPE for a static, where target
		// stays null.
		int at = c != null ? 3 : 2;
		MemberInfo member = type.GetMember(w[at], Members).FirstOrDefault();
		if (member == null) throw new ArgumentException("no member " + w[at] + " in " + type.Name);
		FieldInfo field = member as FieldInfo;
		PropertyInfo property = member as PropertyInfo;
		Type valueType = field != null ? field.FieldType : property.PropertyType;
		if (!write) {
			Console.WriteLine(field != null ? field.GetValue(target) : property.GetValue(target));
			return;
		}
		object value = Parse(string.Join(" ", w.Skip(at + 1)), valueType);
		if (field != null) field.SetValue(target, value);
		else property.SetValue(target, value);
	}

	static Type FindType(string name)
	{
		// The game's assembly is searched before the engine's, matching only the simple name, so
		// namespaces are ignored.
		foreach (Assembly a in new[] { typeof(BusMovement).Assembly, typeof(GameObject).Assembly }) {
			Type t = a.GetTypes().FirstOrDefault(x => x.Name == name);
			if (t != null) return t;
		}
		throw new ArgumentException("no object or type " + name);
	}

	static object Parse(string text, Type type)
	{
		if (type == typeof(string)) return text;
		if (type == typeof(Vector3)) {
			// A Vector3 is written as three comma-separated numbers, such as 0,1.5,-2; fewer than
			// three gives an index error.
			float[] v = text.Split(',').Select(Number).ToArray();
			return new Vector3(v[0], v[1], v[2]);
		}
		// Other types go through Convert.ChangeType, e.g. "3" to an int or "true" to a bool.
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	/// <summary>The screen: the scene's name, then each active object with what it shows.</summary>
	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (GameObject g in Host.Hierarchy()) {
			if (!g.activeInHierarchy) continue;
			int depth = 0;
			for (Transform t = g.transform.parent; t != null; t = t.parent) depth++;
			string line = new string(' ', depth * 2) + g.name + " at " + g.transform.position;
			string scale = g.transform.localScale.ToString();
			// Scales are compared as printed text, so a scale is listed only when its text differs
			// from that of Vector3.one.
			if (scale != Vector3.one.ToString()) line += " scale " + scale;
			Text text = g.GetComponent<Text>();
			if (text != null) line += " text \"" + text.text + "\"";
			Image image = g.GetComponent<Image>();
			if (image != null) line += " fill " + image.fillAmount.ToString("0.###", CultureInfo.InvariantCulture);
			Toggle toggle = g.GetComponent<Toggle>();
			if (toggle != null) line += " toggle " + (toggle.isOn ? "on" : "off");
			SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
			if (sprite != null && sprite.enabled && sprite.sprite != null) line += " sprite " + sprite.sprite.name;
			Renderer renderer = g.GetComponent<Renderer>();
			if (renderer != null && renderer.material.mainTexture != null) line += " texture " + renderer.material.mainTexture.name;
			AudioSource audio = g.GetComponent<AudioSource>();
			if (audio != null && audio.clip != null) line += " audio " + audio.clip.name + (audio.isPlaying ? " playing" : "");
			// lastOneShot keeps the last clip given to PlayOneShot until another replaces it, so
			// it stays in later "show" output.
			if (audio != null && audio.lastOneShot != null) line += " one-shot " + audio.lastOneShot.name;
			Console.WriteLine(line);
		}
	}
}
