// The start: builds the scene and plays Unity's part, one command a line from standard input (see README.md).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Set and Print reach private as well as public instance members through these flags.
const BindingFlags members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
// Invariant culture makes float.Parse and Convert.ChangeType read "0.5" with a dot, whatever the
// machine's locale.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scene.Build();
// One frame before the first command, so behaviours in play have had Start.
EngineHost.Frame(1 / 60f);

string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
	Console.WriteLine("> " + line);
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	try
	{
		switch (words.FirstOrDefault())
		{
			case null:
				break;
			case "wait":
				// Seconds become 60 frames each, rounded: "wait 0.5" runs 30 frames and "wait
				// 0.005" runs none.
				for (int frames = (int)Math.Round(float.Parse(words[1]) * 60); frames > 0; frames--)
				{
					EngineHost.Frame(1 / 60f);
				}
				break;
			case "hold":
			case "release":
				Input.SetKey(Enum.Parse<KeyCode>(words[1]), words[0] == "hold");
				break;
			case "fly":
				// Only the position is copied; the car's rotation is left as it was.
				PlayerCar.Instance.transform.position = Named(words[1]).transform.position;
				break;
			case "show":
				Show(Named("UI").transform, "");
				break;
			case "print":
				Print(Named(words[1]));
				break;
			case "set":
				Set(Named(words[1]), words[2], words[3]);
				break;
			default:
				// Any other first word names an object and the second a method on it or its
				// components, e.g. "GameController engineClick".
				Call(Named(words[0]), words[1], words.Skip(2).ToArray());
				break;
		}
	}
	catch (Exception e)
	{
		// A missing word, a bad value or an exception from the game prints here, and the loop goes
		// on.
		Console.WriteLine("error: " + e.Message);
	}
}
// Sends OnApplicationQuit to the behaviours, so LocalDataManager saves the profile.
Application.Quit();

GameObject Named(string name)
{
	// With duplicate names, the first object in EngineHost.objects wins.
	return EngineHost.objects.FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no object " + name);
}

object[] Targets(GameObject target)
{
	// The GameObject comes first, then its components in order, so the first of these that has the
	// member is used.
	return new object[] { target }.Concat(target.GetComponents<Component>()).ToArray();
}

object Parse(string text, Type type)
{
	if (type.IsEnum) return Enum.Parse(type, text);
	if (type == typeof(GameObject)) return Named(text);
	// A component argument is the first component of that type on the named object; if there is
	// none, this throws.
	if (typeof(Component).IsAssignableFrom(type)) return Named(text).GetComponents<Component>().First(type.IsInstanceOfType);
	return Convert.ChangeType(text, type);
}

void Call(GameObject target, string name, string[] args)
{
	foreach (object component in Targets(target))
	{
		MethodInfo method = EngineHost.FindMethod(component.GetType(), name, args.Length);
		if (method == null) continue;
		// Missing arguments take the parameter's default, or else zero for value types and null
		// otherwise, since FindMethod also accepts methods with more parameters than were given.
		object[] values = method.GetParameters().Select((p, i) => i < args.Length ? Parse(args[i], p.ParameterType)
			: p.HasDefaultValue ? p.DefaultValue : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
		// DoNotWrapExceptions lets the error line show the method's own message instead of a
		// TargetInvocationException's.
		object result = method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, values, null);
		if (method.ReturnType != typeof(void)) Console.WriteLine(result);
		return;
	}
	throw new ArgumentException("no method " + name + " on " + target);
}

void Set(GameObject target, string name, string text)
{
	foreach (object component in Targets(target))
	{
		FieldInfo field = component.GetType().GetField(name, members);
		PropertyInfo property = component.GetType().GetProperty(name, members);
		if (field != null) field.SetValue(component, Parse(text, field.FieldType));
		else if (property != null) property.SetValue(component, Parse(text, property.PropertyType));
		else continue;
		return;
	}
	throw new ArgumentException("no member " + name + " on " + target);
}

void Show(Transform node, string indent)
{
	if (!node.gameObject.activeInHierarchy) return;
	Text label = node.GetComponent<Text>();
	Console.WriteLine(indent + node.name + (label == null ? "" : ": " + label.text));
	foreach (Transform child in node)
	{
		Show(child, indent + "  ");
	}
}

bool IsPlain(Type type)
{
	return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(Vector3) || type == typeof(Vector2)
		|| type.IsArray && IsPlain(type.GetElementType());
}

void Print(GameObject target)
{
	Transform t = target.transform;
	Console.WriteLine($"{target} active={target.activeInHierarchy} position={t.position} forward={t.forward} scale={t.localScale}");
	foreach (Component component in target.GetComponents<Component>().Where(c => !(c is Transform)))
	{
		// Fields declared on MonoBehaviour or its bases are left out, as are types IsPlain
		// rejects, so only the components' own plain settings print.
		var fields = component.GetType().GetFields(members).Where(f => IsPlain(f.FieldType) && !f.DeclaringType.IsAssignableFrom(typeof(MonoBehaviour))).Select(f =>
		{
			object value = f.GetValue(component);
			// Arrays print as [a, b]; strings, though enumerable, print as themselves.
			return f.Name + "=" + (value is IEnumerable list && !(value is string) ? "[" + string.Join(", ", list.Cast<object>()) + "]" : value);
		});
		Console.WriteLine("  " + component.GetType().Name + ": " + string.Join(" ", fields));
	}
}
