using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityStandIn;

// Base of every test: a fresh engine, a fresh save file, and the game's statics as they were when
// the program started (the scripts keep their state in statics, as they would across one launch).
public abstract class GameTest : IDisposable
{
	static Dictionary<FieldInfo, object> firstStatics;
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	protected GameTest()
	{
		if (firstStatics == null)
		{
			firstStatics = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(GlobalManager).Assembly.GetTypes())
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!field.IsLiteral && !field.IsInitOnly) firstStatics[field] = field.GetValue(null);
			}
		}
		foreach (var pair in firstStatics) pair.Key.SetValue(null, pair.Value);
		Host.Reset();
		Host.SetPlayerPrefsFile(prefsFile);
		Host.SetRandomSeed(1);
	}

	public virtual void Dispose()
	{
		Host.Reset();
		File.Delete(prefsFile);
	}

	// The persistent global object of the Init scene and LoadLanguage, built by the start.
	// Call it inside a scene builder (Host.RegisterScene / Host.Build).
	protected static GameObject BuildGlobalObjects() { return Program.BuildGlobalObjects(); }
}
