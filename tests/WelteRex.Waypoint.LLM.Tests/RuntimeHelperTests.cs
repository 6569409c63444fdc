/*
 * Covers two helpers in hv: the process-exit handler list and the exception that carries a nested
 * exception. The first test registers two handlers on the shared Instance and calls its private
 * EventHandler by reflection. The second checks the ToString layout and a round trip through
 * SerializationInfo using the non-public serialization constructor.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using hv;
using Xunit;

namespace WelteRex.Waypoint.LLM.Tests
{
    public class RuntimeHelperTests
    {
        [Fact]
        public void ShutdownHandlersRunLastRegisteredFirst()
        {
            List<string> order = new List<string>();
            NuiCleanupOnProcessExitHandler handlers = NuiCleanupOnProcessExitHandler.Instance;
            handlers.RegisterShutdownHandler((sender, e) => order.Add("first"));
            handlers.RegisterShutdownHandler((sender, e) => order.Add("second"));

            // ProcessExit cannot be raised from a test, so the handler it is wired to runs directly.
            MethodInfo onExit = typeof(NuiCleanupOnProcessExitHandler).GetMethod("EventHandler", BindingFlags.NonPublic | BindingFlags.Instance);
            onExit.Invoke(handlers, new object[] { null, EventArgs.Empty });

            Assert.Equal(new[] { "second", "first" }, order);
        }

        [Fact]
        public void ModuleLoadHandlerExceptionReportsAndKeepsBothExceptions()
        {
            Exception primary = new InvalidOperationException("primary failure");
            Exception nested = new ArgumentException("nested failure");
            ModuleLoadExceptionHandlerException error = new ModuleLoadExceptionHandlerException("load failed", primary, nested);

            // ToString starts with a newline, the type name and the message, then wraps each
            // exception's own ToString in start and end markers. A null nested exception leaves an
            // empty line between its markers, as the next assert shows.
            Assert.Equal("\nhv.ModuleLoadExceptionHandlerException: load failed\n--- Start of primary exception ---\n" + primary
                + "\n--- End of primary exception ---\n\n--- Start of nested exception ---\n" + nested + "\n--- End of nested exception ---\n", error.ToString());
            Assert.Contains("--- Start of nested exception ---\n\n--- End", new ModuleLoadExceptionHandlerException("load failed", primary, null).ToString());

            SerializationInfo info = new SerializationInfo(typeof(ModuleLoadExceptionHandlerException), new FormatterConverter());
            error.GetObjectData(info, new StreamingContext());
            // Rebuilding from the data GetObjectData wrote must bring back the same nested
            // exception object and the original message.
            ModuleLoadExceptionHandlerException copy = (ModuleLoadExceptionHandlerException)Activator.CreateInstance(typeof(ModuleLoadExceptionHandlerException),
                BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { info, new StreamingContext() }, null);

            Assert.Same(nested, copy.NestedException);
            Assert.Equal("load failed", copy.Message);
        }
    }
}
