/*
 * Starts and stops the native API through one static StartupController: InitiateAPI creates it
 * once, TerminateAPI disposes it, and a shared lock and flag keep racing callers from each
 * building one. Clearing the flag on termination lets a later InitiateAPI build a fresh
 * controller.
 */
namespace GsaAPI
{
    using System.Runtime.CompilerServices;
    using System.Security;
    using System.Reflection;
    using System.Threading;

    public class Control
    {
        private static StartupController m_pStarupController;

        /// <summary>
        /// Private, so the class is used only through its static members.
        /// </summary>
        private Control()
        {
        }

        internal static void InitiateAPI()
        {
            // The unlocked check skips the lock once started; the check under the lock stops a
            // thread that waited while another finished set-up from creating a second controller.
            if (!isApiInitiated)
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(controllerLock, ref lockTaken);
                    if(!isApiInitiated)
                    {
                        Assembly currentAssembly = Assembly.GetExecutingAssembly();
                        m_pStarupController = new StartupController("GSA", currentAssembly);
                        isApiInitiated = true;
                    }
                }
                finally
                {
                    if (lockTaken) Monitor.Exit(controllerLock);
                }
            }
        }

        internal static void TerminateAPI()
        {
            // flag is just true, so this is the double-checked pattern of InitiateAPI run in
            // reverse.
            bool flag = true;
            if (isApiInitiated == flag)
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(controllerLock, ref lockTaken);
                    if (isApiInitiated == flag)
                    {
                        if (m_pStarupController != null)
                        {
                            StartupController controller = m_pStarupController;
                            if (controller != null)
                            {
                                controller.Dispose();
                            }
                        }
                        isApiInitiated = false;
                    }
                }
                finally
                {
                    if (lockTaken) Monitor.Exit(controllerLock);
                }
            }
        }

        private static bool isApiInitiated = false;
        private static object controllerLock = new object();
    }
}
