using System;
using System.Diagnostics;

namespace BenchyInject
{
	public class Profiler
	{
		/// <summary>
		/// Frame 1 is the method that called Enter; its declaring type names static callers, where
		/// caller is null.
		/// </summary>
		public static void Enter(string methodName, object caller)
		{
			string caller_name;
			// Find the calling method of Enter, and use the type
			// of that function's declaring type as the display name
			StackFrame caller_frame = new StackFrame(1);
			caller_name = caller_frame.GetMethod().DeclaringType.Name;
			
			if(caller == null)
			{
				Benchy.BeginInjected(methodName, caller_name);
			}
			else
			{
				// A Type formats as its full name, so instance calls show the runtime subclass
				// with its namespace.
				Benchy.BeginInjected(methodName, String.Format("{0}", caller.GetType()));
			}
		}
		
		public static void Exit(string methodName, object caller)
		{
			string caller_name;
			// Find the calling method of Exit, and use the type
			// of that function's declaring type as the display name
			StackFrame caller_frame = new StackFrame(1);
			caller_name = caller_frame.GetMethod().DeclaringType.Name;
			
			if(caller == null)
			{
				Benchy.EndInjected(methodName, caller_name);
			}
			else
			{
				Benchy.EndInjected(methodName, String.Format("{0}", caller.GetType()));
			}
		}
	}
}
