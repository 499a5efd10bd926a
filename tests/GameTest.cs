using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Each test: a fresh engine, the game's static state as at start-up, its own profile folder, and
// the example's host when it drives scenes.
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter Output = new StringWriter();
	protected readonly string ProfileDir = Path.Combine(Path.GetTempPath(), "susan-test-" + Guid.NewGuid().ToString("N"));
	protected readonly GameHost Game;

	protected GameTest()
	{
		Directory.CreateDirectory(ProfileDir);
		// Set before ResetStatics so static initializers that read these variables see this test's
		// values.
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", ProfileDir);
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("SUSAN_DB_HOST")))
			Environment.SetEnvironmentVariable("SUSAN_DB_HOST", "127.0.0.1");
		Host.Reset();
		Host.Output = line => Output.WriteLine(line);
		ResetStatics(typeof(UserProperty).Assembly);
		Game = new GameHost(Output);
	}

	// Static fields back to their defaults, then each type's static initializer again.
	protected static void ResetStatics(Assembly assembly)
	{
		// Static fields of open generic types cannot be read or set through reflection.
		foreach (Type t in assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (t.TypeInitializer != null) RerunInitializer(t.TypeInitializer);
		}
	}

	// ConstructorInfo.Invoke runs a type initializer only once per process: call its body directly.
	static void RerunInitializer(ConstructorInfo cctor)
	{
		// skipVisibility true lets this method call the type's private static constructor.
		System.Reflection.Emit.DynamicMethod m = new System.Reflection.Emit.DynamicMethod("rerun", null, Type.EmptyTypes, cctor.DeclaringType.Module, true);
		System.Reflection.Emit.ILGenerator il = m.GetILGenerator();
		il.Emit(System.Reflection.Emit.OpCodes.Call, cctor);
		il.Emit(System.Reflection.Emit.OpCodes.Ret);
		m.Invoke(null, null);
	}

	/// <summary>Starts the host on the menu and runs the commands; returns what they printed.</summary>
	protected string Play(params string[] commands)
	{
		if (Application.loadedLevelName == "") Game.Start();
		// Only output after this point is returned, so start-up text is left out.
		int from = Output.GetStringBuilder().Length;
		foreach (string c in commands) Game.Execute(c);
		return Output.ToString().Substring(from);
	}

	public virtual void Dispose()
	{
		Host.Output = Console.WriteLine;
		try { Directory.Delete(ProfileDir, true); } catch (IOException) { }
	}
}
