// The Unity player's part: loads scene 0, then passes on each command of standard input (a button's
// call, an Inspector field, the back key, a trigger, a wait), runs frames and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Loads scene 0 and prints it, then reads standard input until it ends or Engine.Quit is set.
	/// Each line is echoed, run, followed by about 0.05 s of frames and printed again.
	/// </summary>
	public static void Main()
	{
		Scenes.Load(0);
		Print();
		string line;
		while (!Engine.Quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			try
			{
				// An empty or all-space line gives no words, so Do fails on words[0] and the line
				// is reported as not doable.
				Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e)
			{
				// Method.Invoke wraps a called method's exception in another one, so the inner
				// message is the one worth showing.
				Console.WriteLine("cannot do \"" + line + "\": " + (e.InnerException ?? e).Message);
			}
			// After a quit, no further frames run and nothing is printed.
			if (!Engine.Quit)
			{
				Wait(0.05);
				Print();
			}
		}
	}

	static void Do(string[] words)
	{
		if (words[0] == "Escape")
			Escape();
		else if (words[0] == "Touch")
			Touch(words[1], words[2]);
		else if (words[0] == "Wait")
			Wait(double.Parse(words[1], CultureInfo.InvariantCulture));
		else
		{
			// The word has the form "Type.Member". Any following words are the values, read in
			// order.
			string[] member = words[0].Split('.');
			// The type is looked up by its full name in the assembly holding MainMenuManager, and
			// only that assembly.
			Type type = typeof(MainMenuManager).Assembly.GetType(member[0]) ?? throw new Exception("no component " + member[0]);
			object target = UnityEngine.Object.FindObjectOfType(type) ?? throw new Exception("no live " + member[0]);
			// A public field of that name wins over a method of the same name.
			FieldInfo field = type.GetField(member[1]);
			if (field != null)
			{
				// Convert.ChangeType with the invariant culture reads "0.5" with a dot. A field
				// type that is not IConvertible cannot be set this way.
				field.SetValue(target, Convert.ChangeType(words[1], field.FieldType, CultureInfo.InvariantCulture));
				return;
			}
			// GetMethod by name alone throws AmbiguousMatchException when the name is overloaded.
			MethodInfo method = type.GetMethod(member[1]) ?? throw new Exception("no method or field " + member[1]);
			// Each parameter takes the next word. Too few words throw, and extra words are
			// ignored.
			method.Invoke(target, method.GetParameters().Select((p, i) => Convert.ChangeType(words[i + 1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
		}
	}

	/// <summary>
	/// The key is down for one frame and released on the next, so the press and the release fall on
	/// separate frames.
	/// </summary>
	public static void Escape()
	{
		Engine.Down = KeyCode.Escape;
		Engine.Frame();
		Engine.Up = KeyCode.Escape;
		Engine.Frame();
	}

	/// <summary>
	/// Each object gets OnTriggerEnter with the other's collider, so both sides react as in a real
	/// contact.
	/// </summary>
	public static void Touch(string a, string b)
	{
		GameObject first = GameObject.Find(a) ?? throw new Exception("no object " + a);
		GameObject second = GameObject.Find(b) ?? throw new Exception("no object " + b);
		first.SendMessage("OnTriggerEnter", second.GetComponent<Collider>());
		second.SendMessage("OnTriggerEnter", first.GetComponent<Collider>());
	}

	/// <summary>
	/// The do-while always runs at least one frame, even for zero or negative seconds. With 10 ms
	/// sleeps, 0.05 s gives roughly five frames.
	/// </summary>
	public static void Wait(double seconds)
	{
		DateTime end = DateTime.UtcNow.AddSeconds(seconds);
		do
		{
			Engine.Frame();
			Thread.Sleep(10);
		}
		while (DateTime.UtcNow < end);
	}

	/// <summary>
	/// The HUD line is added only when an FPSPlayer exists. A weapon marked with "*" is the active
	/// one.
	/// </summary>
	static void Print()
	{
		Console.WriteLine("--- screen ---");
		Print(null, "");
		FPSPlayer player = UnityEngine.Object.FindObjectOfType<FPSPlayer>();
		if (player == null)
			return;
		string hud = "HUD: health " + player.hitPoints;
		foreach (GameObject weapon in UnityEngine.Object.FindObjectOfType<PlayerWeapons>().weaponOrder)
		{
			WeaponBehavior w = weapon.GetComponent<WeaponBehavior>();
			hud += " | " + (weapon.activeSelf ? "*" : "") + w.name + " " + w.ammo + "/" + w.maxAmmo + (w.haveWeapon ? "" : " (not had)");
		}
		Console.WriteLine(hud);
	}

	/// <summary>
	/// A null parent lists the root objects. Inactive objects are skipped together with their whole
	/// subtree, and each level is indented two more spaces.
	/// </summary>
	static void Print(Transform parent, string indent)
	{
		// ToList takes a snapshot of the matching objects before the loop walks them.
		foreach (GameObject o in Engine.Objects.Where(o => o.transform.parent == parent && o.activeSelf).ToList())
		{
			string line = indent + o.name;
			if (o.GetComponent<Text>() is Text text)
				line += " \"" + text.text + "\"";
			if (o.GetComponent<Image>() is Image image)
				line += " [" + image.sprite?.name + "]";
			if (o.GetComponent<Button>() is Button button)
				line += button.interactable ? " (on)" : " (off)";
			if (o.GetComponent<Slider>() is Slider slider)
				line += " slider " + slider.value + "/" + slider.maxValue;
			if (o.GetComponent<AudioSource>()?.mute == true)
				line += " muted";
			Console.WriteLine(line);
			Print(o.transform, indent + "  ");
		}
	}
}
