// Stand-in for the BenchyInject profiler runtime: Begin/End (and the injected forms) time each
// section, nested ones too, and log the section, its caller and its time; plus the example types
// that the game's profiling examples use.
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace BenchyInject
{
	public static class Benchy
	{
		class Section { public string name, caller; public Stopwatch watch; }
		static Stack<Section> open = new Stack<Section>();

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void Begin(string name)
		{
			System.Reflection.MethodBase m = new StackFrame(1).GetMethod();
			BeginInjected(string.IsNullOrEmpty(name) ? m.Name : name, m.DeclaringType.Name);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void End(string name)
		{
			System.Reflection.MethodBase m = new StackFrame(1).GetMethod();
			EndInjected(string.IsNullOrEmpty(name) ? m.Name : name, m.DeclaringType.Name);
		}

		public static void BeginInjected(string methodName, string caller)
		{
			open.Push(new Section { name = methodName, caller = caller, watch = Stopwatch.StartNew() });
		}

		public static void EndInjected(string methodName, string caller)
		{
			if (open.Count == 0 || open.Peek().name != methodName || open.Peek().caller != caller)
			{
				Debug.LogError("Benchy: End of " + caller + "." + methodName + " without its Begin");
				return;
			}
			Section s = open.Pop();
			Debug.Log("Benchy: " + new string(' ', open.Count * 2) + s.caller + "." + s.name + " " + s.watch.Elapsed.TotalMilliseconds.ToString("0.000") + " ms");
		}
	}
}

public class TestMethod : MonoBehaviour
{
	public void PublicMethod() { }
}

[System.Flags]
public enum JustAnEnum
{
	Red = 1,
	Yellow = 2,
	Orange = 4,
	Blue = 8,
	RedOrBlue = Red | Blue,
	AnythingButYellow = Red | Orange | Blue
}
