/*
 * Defines the arithmetic surface of a 16-byte number type. Each operator and Math-style helper
 * takes copies of its arguments and passes them by reference to the ref/out overload of the same
 * name, then returns the filled result. Static flags held in Module1 decide whether the private
 * Overflow, Underflow, DivideByZero, Invalid and Inexact signals throw or just return. A helper
 * class in namespace d keeps a lock-guarded stack of event handlers and runs them when the
 * application domain unloads or the process exits.
 */
using d;
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Threading;

namespace System
{
	[DebuggerDisplay("{ToString()}")]
	[Serializable]
	[StructLayout(LayoutKind.Explicit, Pack = 8)]
	public partial struct Quadruple
	{
		/// <summary>
		/// The value's bytes live in this block at offset 0.
		/// </summary>
		[FieldOffset(0)]
		private QuadStorage storage;

		/// <summary>
		/// Debugger aid that shows the value through its explicit conversion to double.
		/// </summary>
		private double DebugView => (double)this;

		/// <summary>
		/// Backed by a static field on Module1 rather than by per-value state, so a change applies
		/// to every later operation that reads it.
		/// </summary>
		public static bool EnableOverflowException
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return Module1.enableOverflowException;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				Module1.enableOverflowException = value;
			}
		}

		/// <summary>
		/// When the flag is off this returns quietly and the calling arithmetic code carries on
		/// with its own result.
		/// </summary>
		private static void Overflow()
		{
			if (Module1.enableOverflowException)
			{
				throw new OverflowException();
			}
		}

		public static bool EnableUnderflowException
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return Module1.enableUnderflowException;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				Module1.enableUnderflowException = value;
			}
		}

		/// <summary>
		/// Same pattern as Overflow: it throws only while EnableUnderflowException is true.
		/// </summary>
		private static void Underflow()
		{
			if (Module1.enableUnderflowException)
			{
				throw new UnderflowException();
			}
		}

		public static bool EnableDivideByZeroException
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return Module1.enableDivideByZeroException;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				Module1.enableDivideByZeroException = value;
			}
		}

		private static void DivideByZero()
		{
			if (Module1.enableDivideByZeroException)
			{
				throw new DivideByZeroException();
			}
		}

		public static bool EnableInvalidException
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return Module1.enableInvalidException;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				Module1.enableInvalidException = value;
			}
		}

		private static void Invalid()
		{
			if (Module1.enableInvalidException)
			{
				throw new InvalidException();
			}
		}

		public static bool EnableInexactException
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return Module1.enableInexactException;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				Module1.enableInexactException = value;
			}
		}

		private static void Inexact()
		{
			if (Module1.enableInexactException)
			{
				throw new InexactException();
			}
		}

		/// <summary>
		/// Operands arrive as copies, so the ref helper cannot alter the caller's variables.
		/// </summary>
		public static Quadruple operator -(Quadruple a, Quadruple b)
		{
			Quadruple result = default(Quadruple);
			Sub(ref a, ref b, out result);
			return result;
		}

		public static Quadruple operator +(Quadruple a, Quadruple b)
		{
			Quadruple result = default(Quadruple);
			Add(ref a, ref b, out result);
			return result;
		}

		/// <summary>
		/// Unary plus returns the copy unchanged.
		/// </summary>
		public static Quadruple operator +(Quadruple a)
		{
			return a;
		}

		public static Quadruple operator *(Quadruple a, Quadruple b)
		{
			Quadruple result = default(Quadruple);
			Mul(ref a, ref b, out result);
			return result;
		}

		public static Quadruple operator /(Quadruple a, Quadruple b)
		{
			Quadruple result = default(Quadruple);
			Div(ref a, ref b, out result);
			return result;
		}

		/// <summary>
		/// Built from == and then &gt;, so the two must agree on ordering; equal operands return
		/// before &gt; is called.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator >=(Quadruple a, Quadruple b)
		{
			if (a == b)
			{
				return true;
			}
			return a > b;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator <=(Quadruple a, Quadruple b)
		{
			if (a == b)
			{
				return true;
			}
			return a < b;
		}

		/// <summary>
		/// Abs, Max and Min follow the same copy-then-forward pattern as the operators.
		/// </summary>
		public static Quadruple Abs(Quadruple v)
		{
			Quadruple result = default(Quadruple);
			Abs(ref v, out result);
			return result;
		}

		public static Quadruple Max(Quadruple a, Quadruple b)
		{
			Quadruple result = default(Quadruple);
			Max(ref a, ref b, out result);
			return result;
		}

		public static Quadruple Min(Quadruple a, Quadruple b)
		{
			Quadruple result = default(Quadruple);
			Min(ref a, ref b, out result);
			return result;
		}

		/// <summary>
		/// Here ^ means power, not bitwise XOR; C# still gives ^ its low precedence, so a + b ^ c
		/// parses as (a + b) ^ c, and comparisons bind tighter than ^.
		/// </summary>
		public static Quadruple operator ^(Quadruple a, Quadruple b)
		{
			return Pow(a, b);
		}

		public static Quadruple Ceiling(Quadruple v)
		{
			Quadruple result = default(Quadruple);
			Ceiling(ref v, out result);
			return result;
		}

		public static Quadruple Floor(Quadruple v)
		{
			Quadruple result = default(Quadruple);
			Floor(ref v, out result);
			return result;
		}

		public static Quadruple Round(Quadruple v)
		{
			Quadruple result = default(Quadruple);
			Round(ref v, out result);
			return result;
		}

		/// <summary>
		/// Unlike Floor and Ceiling, the result is an unsigned 64-bit integer, not a Quadruple.
		/// </summary>
		public static ulong Truncate(Quadruple v)
		{
			Truncate(ref v, out var result);
			return result;
		}

		public static Quadruple Fraction(Quadruple v)
		{
			Quadruple result = default(Quadruple);
			Fraction(ref v, out result);
			return result;
		}

		/// <summary>
		/// Every formatting overload ignores format and provider and returns the plain ToString
		/// text.
		/// </summary>
		public string ToString(string format, IFormatProvider provider)
		{
			return ToString();
		}

		public string ToString(IFormatProvider provider)
		{
			return ToString();
		}

		public string ToString(string format)
		{
			return ToString();
		}
	}
}
namespace d
{
	/// <summary>
	/// Handlers pushed by AddHandler run in last-in, first-out order, because Stack enumerates from
	/// the top.
	/// </summary>
	internal class ModuleUninitializer : Stack
	{
		private static object @lock;

		internal static ModuleUninitializer _ModuleUninitializer;

		/// <summary>
		/// The lock is created before the singleton so AddHandler and the unload callback always
		/// find it set.
		/// </summary>
		[SecurityCritical]
		static ModuleUninitializer()
		{
			@lock = new object();
			_ModuleUninitializer = new ModuleUninitializer();
		}

		[SecuritySafeCritical]
		internal void AddHandler(EventHandler handler)
		{
			bool lockTaken = false;
			// Marks a constrained region so the finally that releases the lock runs even under
			// resource pressure; lockTaken makes Exit run only if Enter succeeded.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				RuntimeHelpers.PrepareConstrainedRegions();
				Monitor.Enter(@lock, ref lockTaken);
				// Prepares the handler ahead of time so it can run during unload without being
				// compiled then.
				RuntimeHelpers.PrepareDelegate(handler);
				Push(handler);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(@lock);
				}
			}
		}

		[SecuritySafeCritical]
		private ModuleUninitializer()
		{
			// One delegate serves both events, so the same handler stack runs whichever event
			// fires.
			EventHandler handler = SingletonDomainUnload;
			AppDomain.CurrentDomain.DomainUnload += handler;
			AppDomain.CurrentDomain.ProcessExit += handler;
		}

		[SecurityCritical]
		[PrePrepareMethod]
		private void SingletonDomainUnload(object source, EventArgs arguments)
		{
			bool lockTaken = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				RuntimeHelpers.PrepareConstrainedRegions();
				Monitor.Enter(@lock, ref lockTaken);
				// Handlers run under the lock and are not popped; a handler must not call
				// AddHandler, since the lock is reentrant for this thread and the push would
				// change the stack, making the next MoveNext throw.
				IEnumerator enumerator = GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						((EventHandler)enumerator.Current)(source, arguments);
					}
				}
				finally
				{
					(enumerator as IDisposable)?.Dispose();
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(@lock);
				}
			}
		}
	}
}
