using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts each test from a new game: the stand-in cleared, the game's and the SDKs' static state as at
// launch, and the scenes and prefabs registered as play registers them.
static class Play
{
	/// <summary>
	/// Host.Reset runs before the statics are put back, and World.Register runs after them, so the
	/// registration is not overwritten by the restored launch values.
	/// </summary>
	public static void Fresh(bool threeD = false)
	{
		Host.Reset();
		Relaunch(typeof(Car).Assembly);
		Relaunch(typeof(GoogleIAB).Assembly);
		World.Register(threeD);
	}

	static Dictionary<FieldInfo, object> launch;

	// The first call keeps every static field as the game launched with it; later calls put that back,
	// with new copies of the collections.
	static void Relaunch(Assembly assembly)
	{
		if (launch == null) launch = new Dictionary<FieldInfo, object>();
		foreach (Type type in assembly.GetTypes())
		{
			// GetValue cannot read a static field of an open generic type, so such types are
			// skipped.
			if (type.ContainsGenericParameters) continue;
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				// A const cannot be set, so consts and readonly statics are left as they are.
				if (field.IsLiteral || field.IsInitOnly) continue;
				object value;
				if (!launch.TryGetValue(field, out value))
					launch[field] = value = field.GetValue(null);
				// Collections get a clone and other objects get a new instance, so one test's
				// changes never reach the kept launch value. Strings and value types are set back
				// as kept.
				if (value is ICloneable && !(value is string)) value = ((ICloneable)value).Clone();
				else if (value != null && !value.GetType().IsValueType && !(value is string)) value = Activator.CreateInstance(value.GetType());
				field.SetValue(null, value);
			}
		}
	}

	public static void Menu()
	{
		Fresh();
		Application.LoadLevel("Meniu");
		Host.Run(0.04f);
	}

	// A world as play starts it; returns the car that Teren placed, after its first frame.
	public static GameObject Start(string world = "Mountain", int car = 0, bool threeD = false)
	{
		Fresh(threeD);
		// World.Start returns null when the start succeeds.
		Assert.Null(global::World.Start(world, car));
		Host.Run(0.04f);
		return GameObject.FindGameObjectWithTag("Car");
	}

	public static void Hold(string key, float seconds)
	{
		Host.keys.Add(key);
		Host.Run(seconds);
		// This clears every held key, not only the one added here.
		Host.keys.Clear();
	}

	public static bool Shows(string text)
	{
		return Host.drawn.Exists(d => d.text != null && d.text.Contains(text));
	}
}
