/*
 * Defines two exception types for reporting a module load failure, and a process-wide stack of
 * cleanup callbacks. ModuleLoadExceptionHandlerException carries two failures: the primary one in
 * InnerException and a later one in NestedException. It writes both out in ToString and keeps both
 * through serialization. ModuleUninitializer is a single instance created by its static
 * constructor. It pushes handlers under a shared lock and runs them when the AppDomain unloads or
 * the process exits. The msclr helper struct exposes a non-null string and a null string.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Serialization;
using System.Security;
using System.Threading;

namespace ModuleLoading
{
    [Serializable]
    internal class ModuleLoadException : Exception
    {
        public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

        protected ModuleLoadException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public ModuleLoadException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public ModuleLoadException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Keeps the primary failure in InnerException and a second failure in NestedException, so that
    /// neither one hides the other.
    /// </summary>
    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        /// <summary>
        /// Placeholders in order: 0 is the exception type, 1 the message, 2 the primary exception
        /// text and 3 the nested exception text.
        /// </summary>
        private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";

        private Exception nestedException;

        protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The key must match the one written in GetObjectData, or deserialization cannot find
            // the nested exception.
            NestedException = (Exception)info.GetValue("NestedException", typeof(Exception));
        }

        public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }

        public Exception NestedException
        {
            get { return nestedException; }
            set { nestedException = value; }
        }

        /// <summary>
        /// A null inner exception, nested exception or message becomes an empty string, so the full
        /// layout is always printed. For example, with no nested exception the nested section still
        /// appears, with an empty body.
        /// </summary>
        public override string ToString()
        {
            string inner = InnerException != null ? InnerException.ToString() : String.Empty;
            string nested = NestedException != null ? NestedException.ToString() : String.Empty;
            object[] args = new object[4];
            args[0] = GetType();
            args[1] = Message ?? String.Empty;
            args[2] = inner ?? String.Empty;
            args[3] = nested ?? String.Empty;
            return String.Format(formatString, args);
        }

        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("NestedException", NestedException, typeof(Exception));
        }
    }

    /// <summary>
    /// Handlers are kept on a Stack, so they run newest first: if A is pushed and then B, unloading
    /// calls B and then A.
    /// </summary>
    internal sealed class ModuleUninitializer : Stack
    {
        internal static ModuleUninitializer _ModuleUninitializer;
        private static object @lock;
        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            bool lockTaken = false;
            // Marks the following try as a constrained execution region, so the finally block is
            // prepared in advance and the lock release cannot be stopped by a late compilation
            // failure.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                // lockTaken becomes true only once the monitor is actually held, so the finally
                // block releases only a lock this call owns.
                Monitor.Enter(@lock, ref lockTaken);
                // Prepares the handler ahead of time, so that it can run during unload without
                // needing compilation.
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

        [SecurityCritical]
        static ModuleUninitializer()
        {
            // The lock is created before the singleton, so it is never null once code can reach
            // AddHandler through _ModuleUninitializer.
            @lock = new object();
            _ModuleUninitializer = new ModuleUninitializer();
        }

        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            // One delegate is attached to both DomainUnload and ProcessExit, and the same stack of
            // handlers serves both events.
            EventHandler value = new EventHandler(SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += value;
            AppDomain.CurrentDomain.ProcessExit += value;
        }

        /// <summary>Runs the registered handlers when the AppDomain/process is going away.</summary>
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
                // The lock is held for the whole loop. A handler that calls AddHandler on this
                // thread re-enters the monitor and changes the stack during enumeration, which
                // makes the Stack enumerator throw InvalidOperationException.
                foreach (EventHandler handler in this)
                {
                    handler(source, arguments);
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
namespace msclr
{
    internal struct _detail_class
    {
        public static string _safe_true = _detail_class.dummy_struct.dummy_string;
        public static string _safe_false = null;
        public struct dummy_struct { public static readonly string dummy_string = ""; }
    }
}
