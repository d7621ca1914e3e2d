/*
 * Module-level support code: sized native allocations for arrays of axes, sections, members,
 * elements and nodes, plus load and unload handling for the C++ module. A GC handle in an 8-byte
 * slot holds the current failure text; LoadNativeModule counts the load in awy, runs cht and, on
 * failure, unwinds through ExitOnFailure before throwing ModuleLoadException with that text. A
 * counted lock object from cij guards set-up of the encoded exit lists.
 */
using b;
using Eigen.@internal;
using GsaAPI;
using msclr.interop.details;
using Pellenex.Data;
using std;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Threading;

internal partial class Module1
{
    internal static unsafe CAxis* AllocateAxes(rs* m, ulong _Count)
    {
        void* x;
        if (_Count > 69874030582233150UL)
        {
            ayc();
        }
        ulong t = _Count * 0x108L;
        if (t < 0x1000L)
        {
            if (t != 0L)
            {
                x = @new(t);
            }
            else
            {
                x = null;
            }
        }
        else
        {
            x = azv(t);
        }
        return (CAxis*) x;
    }

    internal static unsafe CSecAnalysis* AllocateSecAnalyses(rt* m, ulong _Count)
    {
        void* x;
        if (_Count > 92233720368547758UL)
        {
            ayc();
        }
        ulong t = _Count * 200L;
        if (t < 0x1000L)
        {
            if (t != 0L)
            {
                x = @new(t);
            }
            else
            {
                x = null;
            }
        }
        else
        {
            x = azv(t);
        }
        return (CSecAnalysis*) x;
    }

    internal static unsafe CSection* AllocateSections(ru* m, ulong _Count)
    {
        void* x;
        if (_Count > 36028797018963967UL)
        {
            ayc();
        }
        ulong t = _Count * 0x200L;
        if (t < 0x1000L)
        {
            if (t != 0L)
            {
                x = @new(t);
            }
            else
            {
                x = null;
            }
        }
        else
        {
            x = azv(t);
        }
        return (CSection*) x;
    }

    internal static unsafe CMember* AllocateMembers(rv* m, ulong _Count)
    {
        void* x;
        if (_Count > 6822020737318621UL)
        {
            ayc();
        }
        ulong t = _Count * 0xa90L;
        if (t < 0x1000L)
        {
            if (t != 0L)
            {
                x = @new(t);
            }
            else
            {
                x = null;
            }
        }
        else
        {
            x = azv(t);
        }
        return (CMember*) x;
    }

    internal static unsafe CElement* AllocateElements(rw* m, ulong _Count)
    {
        void* x;
        if (_Count > 44343134792571037UL)
        {
            ayc();
        }
        ulong t = _Count * 0x1a0L;
        if (t < 0x1000L)
        {
            if (t != 0L)
            {
                x = @new(t);
            }
            else
            {
                x = null;
            }
        }
        else
        {
            x = azv(t);
        }
        return (CElement*) x;
    }

    internal static unsafe CNode* AllocateNodes(rx* m, ulong _Count)
    {
        void* x;
        if (_Count > 50127021939428129UL)
        {
            ayc();
        }
        ulong t = _Count * 0x170L;
        if (t < 0x1000L)
        {
            if (t != 0L)
            {
                x = @new(t);
            }
            else
            {
                x = null;
            }
        }
        else
        {
            x = azv(t);
        }
        return (CNode*) x;
    }

    internal static unsafe void delete(void* A_0, void* A_1, f.__clr_placement_new_t A_2)
    {
    }

    internal static unsafe void ReleaseNativeHandle(yc* m)
    {
        cjl(*(long*) m);
    }

    internal static unsafe void ReleaseEigenYd(OpaqueBlock16B* m)
    {
    }

    internal static unsafe void ReleaseEigenYf(yf* m)
    {
    }

    internal static unsafe void ResetDefaultState()
    {
        awk = aba;
    }

    /// <summary>
    /// Reads the slot as a pointer and deletes it as a 0x20-byte block when nonzero; a zero slot is
    /// skipped.
    /// </summary>
    internal static unsafe void FreeIfAllocated(OwnedHandle* m)
    {
        ulong t = (ulong) (*(long*) m);
        if (t != 0L)
        {
            delete((void*) t, (ulong) 0x20L);
        }
    }

    /// <summary>
    /// Always throws, keeping both the error that stopped the load and the one raised while
    /// cleaning up.
    /// </summary>
    internal static void ThrowNestedLoadException(Exception innerException, Exception nestedException)
    {
        throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowLoadException(string errorMessage)
    {
        throw new ModuleLoadException(errorMessage);
    }

    internal static void ThrowLoadExceptionWithInner(string errorMessage, Exception innerException)
    {
        throw new ModuleLoadException(errorMessage, innerException);
    }

    internal static void RegisterUninitializer(EventHandler handler)
    {
        ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        return (__scrt_native_dllmain_reason != 0) && (__scrt_native_dllmain_reason != 1);
    }

    [SecuritySafeCritical]
    internal static unsafe int KeepModuleAlive(void* cookie)
    {
        GC.KeepAlive((int) 0x7fffffff);
        return 0;
    }

    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ShouldRunNativeShutdown()
    {
        // True when chb() holds and awx is clear, or when chc() holds, axd is clear and startup is
        // uninitialized; after OnProcessExit both flags are clear.
        return (chb() && !awx) || (chc() && !axd && (__scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsStartupComplete()
    {
        return awv;
    }

    internal static void ResetPendingUnloads()
    {
        awz = 0;
    }

    internal static void ResetUnloadFlag()
    {
        awq = 0;
    }

    internal static void ClearAxbFlag()
    {
        axb = false;
    }

    internal static void ResetAxcProgress()
    {
        axc = Progress.not_called;
    }

    internal static void ResetAwsProgress()
    {
        aws = Progress.not_called;
    }

    internal static void ResetAxeProgress()
    {
        axe = Progress.not_called;
    }

    internal static void ResetAwuProgress()
    {
        awu = Progress.not_called;
    }

    [SecuritySafeCritical]
    internal static unsafe void InitializeAppDomain(LanguageSupport* m)
    {
        // The text is stored before chf runs, so GetHandleMessage on m after a failure in chf
        // returns it.
        SetHandleMessage((OpaqueBlock8*) m, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        chf();
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void RegisterUnloadEvents(LanguageSupport* m)
    {
        SetHandleMessage((OpaqueBlock8*) m, "The C++ module failed to load during registration for the unload events.\n");
        // OnUnloadEvent is registered only after the text is set, so a registration failure is
        // described by it.
        RegisterUninitializer(OnUnloadEvent);
    }

    [SecurityCritical]
    internal static void OnAppExit()
    {
        _app_exit_callback();
    }

    [SecurityCritical]
    internal static unsafe int OnProcessExit(void* cookie)
    {
        // _cexit runs only when axa is set, and then axa is cleared and the startup state reset,
        // so a second call skips it; awx and axd are cleared in every case.
        _exit_callback();
        awx = false;
        if (axa)
        {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            axa = false;
        }
        axd = false;
        return 0;
    }

    [SecurityCritical, PrePrepareMethod, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void OnUnloadEvent(object A_0, EventArgs A_1)
    {
        // Only the call that flips awq from 0 to 1 while awz is nonzero does the work, so repeated
        // unload events run it once until ResetUnloadFlag rearms it. The app exit callback always
        // runs; chw runs only when the decrement brings awy to zero, as after one load and its
        // unload.
        if ((awz != 0) && (Interlocked.Exchange(ref awq, 1) == 0))
        {
            bool flag = Interlocked.Decrement(ref awy) == 0;
            OnAppExit();
            if (flag)
            {
                chw();
            }
        }
    }

    [DebuggerStepThrough, SecurityCritical, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void ExitOnFailure(LanguageSupport* m, Exception innerException)
    {
        // Undoes the awy increment from LoadNativeModule and repeats the exit steps of
        // OnUnloadEvent without its guard.
        try
        {
            bool flag = Interlocked.Decrement(ref awy) == 0;
            OnAppExit();
            if (flag)
            {
                chw();
            }
        }
        catch (Exception exception)
        {
            // A failure during this cleanup is rethrown wrapped with the load error; the bare
            // catch handles throws that are not Exception objects.
            ThrowNestedLoadException(innerException, exception);
        }
        catch
        {
            ThrowNestedLoadException(innerException, null);
        }
    }

    [SecurityCritical]
    internal static unsafe LanguageSupport* AllocateGcHandle(LanguageSupport* m)
    {
        AllocHandle((OpaqueBlock8*) m);
        return m;
    }

    [SecurityCritical]
    internal static unsafe void FreeGcHandle(LanguageSupport* m)
    {
        FreeHandle((OpaqueBlock8*) m);
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), SecurityCritical, DebuggerStepThrough]
    internal static unsafe void LoadNativeModule(LanguageSupport* m)
    {
        // flag records that awy went up, so the failure path only unwinds a count that was taken.
        bool flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetHandleMessage((OpaqueBlock8*) m, "The C++ module failed to load.\n");
            // The increment and flag update run in a finally block of a constrained region, so a
            // thread abort cannot split them.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref awy);
                flag = true;
            }
            cht(m);
        }
        catch (Exception exception)
        {
            if (flag)
            {
                ExitOnFailure(m, exception);
            }
            // The count and exit callbacks are unwound before the throw, and the exception text is
            // whatever m's handle holds at that moment.
            ThrowLoadExceptionWithInner(GetHandleMessage((OpaqueBlock8*) m), exception);
        }
        catch
        {
            if (flag)
            {
                ExitOnFailure(m, null);
            }
            ThrowLoadExceptionWithInner(GetHandleMessage((OpaqueBlock8*) m), null);
        }
    }

    [SecuritySafeCritical]
    internal static unsafe string GetHandleMessage(OpaqueBlock8* m)
    {
        // m holds a GCHandle as a 64-bit integer; a non-string target makes the cast throw, and a
        // null target gives null.
        GCHandle handle = (GCHandle) new IntPtr(*((long*) m));
        return (string) handle.Target;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe OpaqueBlock8* SetHandleMessage(OpaqueBlock8* m, string t)
    {
        GCHandle handle = (GCHandle) new IntPtr(*((long*) m));
        handle.Target = t;
        return m;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void FreeHandle(OpaqueBlock8* m)
    {
        GCHandle handle = (GCHandle) new IntPtr(*((long*) m));
        handle.Free();
        *((long*) m) = 0L;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static unsafe OpaqueBlock8* AllocHandle(OpaqueBlock8* m)
    {
        IntPtr handle = (IntPtr) GCHandle.Alloc(null);
        *((long*) m) = (long) handle.ToPointer();
        return m;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe ValueType GetHandleTarget()
    {
        // Returns the GCHandle in axr itself, boxed, not its target, or null while axr is unset.
        if (axr != null)
        {
            return (ValueType) GCHandle.FromIntPtr(new IntPtr(axr));
        }
        return null;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void SetHandleValue(object value)
    {
        // axr is cleared before cii stores the value, so GetHandleTarget gives null until axr is
        // set again.
        axr = null;
        cii(value);
    }

    [DebuggerStepThrough, SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsHandleAllocated()
    {
        return cij() != null;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static void IncrementLockCount()
    {
        // When cij() yields null, a new lock object is made and axs restarts at 0, so the first
        // caller leaves the count at 1.
        if (!IsHandleAllocated())
        {
            SetHandleValue(new object());
            axs = 0;
        }
        axs++;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static void DecrementLockCount()
    {
        axs--;
        if (axs == 0)
        {
            cik();
        }
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static void EnterLoaderLock()
    {
        // Monitor.Enter throws on null, so a lock object must exist; TryEnterLoaderLock and
        // TryExitLoaderLock check that first.
        Monitor.Enter(cij());
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static void ExitLoaderLock()
    {
        Monitor.Exit(cij());
    }

    [SecurityCritical, DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLoaderLock()
    {
        if (IsHandleAllocated())
        {
            EnterLoaderLock();
            return true;
        }
        return false;
    }

    [SecurityCritical, DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLoaderLock()
    {
        if (IsHandleAllocated())
        {
            ExitLoaderLock();
            return true;
        }
        return false;
    }

    [SecurityCritical, DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AcquireLockAndCheck()
    {
        // Counts one more user, then reports whether a lock object now exists.
        IncrementLockCount();
        return IsHandleAllocated();
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static void ReleaseLock()
    {
        DecrementLockCount();
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe int _initatexit_m()
    {
        int num = 0;
        // On success an empty list is set up: 0x100 unmanaged bytes, room for 32 eight-byte
        // function pointers, with the encoded start in both axp and axt and 32 in axq; returns 1,
        // else 0.
        if (AcquireLockAndCheck())
        {
            axp = (delegate* <void>*) EncodePointer((void*) Marshal.AllocHGlobal(0x100));
            axt = axp;
            axq = 0x20L;
            num = 1;
        }
        return num;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        bool flag = true;
        if (AcquireLockAndCheck() == flag)
        {
            // Same set-up for the app-domain list, but 1 is returned whether or not a lock object
            // exists.
            __onexitbegin_app_domain = (delegate* <void>*) EncodePointer((void*) Marshal.AllocHGlobal(0x100));
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 0x20L;
        }
        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetModuleHandle()
    {
        return typeof(ThisModule).Module.ModuleHandle;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe delegate* <void*> ResolveMethodPointer(delegate* <void*> methodToken)
    {
        // The pointer value, cut to its low 32 bits, is treated as a method metadata token in this
        // module, and that method's native entry point is returned.
        return (delegate* <void*>) GetModuleHandle().ResolveMethodHandle((int) (nint) methodToken).GetFunctionPointer().ToPointer();
    }
}
