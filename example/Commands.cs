// Turns typed commands into what the player and the game world do on a phone: button clicks, game
// events and the passing of time. See the README for the commands.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Commands {
	const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
	// Methods may be private too, as the engine sends its messages (OnTriggerEnter) by name.
	const BindingFlags Methods = Members | BindingFlags.NonPublic;

	public static void Run (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		if (words [0] == "wait") {
			Engine.Run (float.Parse (words [1]));
			return;
		}
		if (words [0] == "show") {
			Show ();
			return;
		}
		int dot = words [0].IndexOf ('.');
		string name = words [0].Substring (dot + 1);
		object target = Target (words [0].Substring (0, dot), name);
		Type type = target as Type ?? target.GetType ();
		object instance = target is Type ? null : target;
		FieldInfo field = type.GetField (name, Members);
		PropertyInfo property = type.GetProperty (name, Members);
		if (words.Length > 2 && words [1] == "=") {
			string value = string.Join (" ", words.Skip (2));
			if (field != null) {
				field.SetValue (instance, Parse (value, field.FieldType));
			} else {
				property.SetValue (instance, Parse (value, property.PropertyType));
			}
		} else if (field != null || property != null) {
			Console.WriteLine (Format (field != null ? field.GetValue (instance) : property.GetValue (instance)));
		} else {
			string[] args = words.Skip (1).ToArray ();
			MethodInfo method = type.GetMethods (Methods).FirstOrDefault (m => m.Name == name && m.GetParameters ().Count (p => !p.IsOptional) <= args.Length && args.Length <= m.GetParameters ().Length) ?? throw new ArgumentException (type.Name + " has no " + name + " for " + args.Length + " arguments");
			object result = method.Invoke (instance, method.GetParameters ().Select (p => p.Position < args.Length ? Parse (args [p.Position], p.ParameterType) : p.DefaultValue).ToArray ());
			if (method.ReturnType != typeof (void)) {
				Console.WriteLine (Format (result));
			}
		}
	}

	// The scene's object of that name, active or not.
	public static GameObject Find (string name) {
		return Engine.objects.Find (o => o.name == name) ?? throw new ArgumentException ("nothing named " + name);
	}

	// A type's static member or its active component; else the named object, or its first component
	// that has the member.
	static object Target (string name, string member) {
		Type type = typeof (GameManager).Assembly.GetTypes ().FirstOrDefault (t => t.Name == name);
		if (type != null && type.GetMember (member, BindingFlags.Public | BindingFlags.Static).Length > 0) {
			return type;
		}
		if (type != null) {
			return Engine.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).FirstOrDefault (type.IsInstanceOfType) ?? throw new ArgumentException ("no active " + name);
		}
		GameObject obj = Find (name);
		if (obj.GetType ().GetMember (member, Methods).Length > 0) {
			return obj;
		}
		return obj.components.FirstOrDefault (c => c.GetType ().GetMember (member, Methods).Length > 0) ?? throw new ArgumentException (name + " has no " + member);
	}

	// A component is the named object's component of that type; a struct is its numbers joined by commas.
	static object Parse (string text, Type type) {
		if (typeof (Component).IsAssignableFrom (type)) {
			return Find (text).components.First (type.IsInstanceOfType);
		}
		if (type == typeof (GameObject)) {
			return Find (text);
		}
		if (type.IsValueType && !type.IsPrimitive) {
			object value = Activator.CreateInstance (type);
			string[] numbers = text.Split (',');
			for (int i = 0; i < numbers.Length; i++) {
				type.GetFields () [i].SetValue (value, float.Parse (numbers [i]));
			}
			return value;
		}
		return Convert.ChangeType (text, type);
	}

	static string Format (object value) {
		if (value is Transform) {
			return ((Transform)value).position + " " + ((Transform)value).rotation;
		}
		if (value is Component) {
			return ((Component)value).gameObject.name;
		}
		if (value is UnityEngine.Object) {
			return ((UnityEngine.Object)value).name;
		}
		return value == null ? "null" : value.ToString ();
	}

	// Each active object that has a UI part, with its text, fill, value or whether it can be pressed.
	static void Show () {
		foreach (GameObject o in Engine.objects.Where (o => o.activeInHierarchy)) {
			foreach (Component c in o.components) {
				string shown = c is Text ? ((Text)c).text : c is Slider ? "value " + ((Slider)c).value : null;
				if (c is Image) {
					shown = "fill " + ((Image)c).fillAmount + (((Image)c).sprite ? ", " + ((Image)c).sprite.name : "");
				}
				if (c is Button) {
					shown = ((Button)c).interactable ? "can be pressed" : "can't be pressed";
				}
				if (shown != null) {
					Console.WriteLine (o.name + ": " + shown.Replace ("\n", " "));
				}
			}
		}
	}
}
