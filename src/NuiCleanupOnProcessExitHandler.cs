using System;
using System.Collections;
using System.Security;
using System.Security.Permissions;
using System.Runtime.ConstrainedExecution;
/// <summary>
/// A single stack of shutdown callbacks; because it is a stack, the last handler registered runs
/// first.
/// </summary>
internal class NuiCleanupOnProcessExitHandler : Stack
{
    static object lockObject;

    [SecurityCritical]
    static NuiCleanupOnProcessExitHandler()
    {
        lockObject = new object();
        // Created in the static constructor so the unload hooks are registered exactly once for
        // each AppDomain.
        Instance = new NuiCleanupOnProcessExitHandler();
    }

    [SecuritySafeCritical]
    private NuiCleanupOnProcessExitHandler()
    {
        // The recommended way to register for cleaup is to register for DomainUnload
        EventHandler handler = new EventHandler(EventHandler);
        AppDomain.CurrentDomain.DomainUnload += handler;
        // only the DefaultAppDomain is really guaranteed to get UnLoad event, so we will register for process exit as well, indicating an unconventional exit path
        AppDomain.CurrentDomain.ProcessExit += handler;
    }

    [SecurityCritical]
    [PrePrepareMethod]
    private void EventHandler(object sender, EventArgs e)
    {
        // The lock keeps Push from changing the stack while it is being enumerated, which would
        // throw.
        lock (lockObject)
        {
            foreach (EventHandler h in this)
            {
                h(sender, e);
            }
        }
    }

    static internal NuiCleanupOnProcessExitHandler Instance;

    [SecuritySafeCritical]
    internal void RegisterShutdownHandler(EventHandler h)
    {
        lock (lockObject)
        {
            // The delegate is prepared now, so running it at shutdown does not need JIT work.
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareDelegate(h);
            this.Push(h);
        }
    }
}
