/*
 * Reference-counts native startup for the engine's data and analysis controllers. Each Initialise
 * adds one to the count, and each Terminate takes one away. Only the transitions between zero and
 * one allocate or delete the native controllers, so every Initialise needs a matching Terminate.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace GsaAPI
{
    /// <summary>
    /// The other half of StartupController: the first instance starts the engine's data and
    /// analysis controllers for this assembly's module, and the last one to terminate stops them.
    /// </summary>
    public sealed partial class StartupController
    {
        ~StartupController()
        {
            Dispose(false);
        }

        private unsafe void Initialise(string application, Assembly assembly)
        {
            // The increment happens after the test, so only the call that finds the count at zero
            // creates the controllers. Later calls only count.
            if (m_ReferencesCount++ == 0)
            {
                m_assemblyModule = (HINSTANCE__*)Marshal.GetHINSTANCE(assembly.ManifestModule);
                m_gwdatStartupController = NativeObject.New<Pellenex.GwDat.CStartupController>();
                m_gwdatStartupController->m_module = m_assemblyModule;
                m_gsaanalysismanagerStartupController = NativeObject.New<Pellenex.GsaAnalysisManager.CStartupController>();
                m_gsaanalysismanagerStartupController->m_module = m_assemblyModule;
            }
        }

        private unsafe void Terminate()
        {
            // The decrement happens before the test, so the call that brings the count back to
            // zero deletes both controllers, in reverse order of creation. It then nulls the
            // fields so a later Initialise starts over.
            if (--m_ReferencesCount == 0)
            {
                Module1.delete(m_gsaanalysismanagerStartupController, (ulong)sizeof(Pellenex.GsaAnalysisManager.CStartupController));
                Module1.delete(m_gwdatStartupController, (ulong)sizeof(Pellenex.GwDat.CStartupController));
                m_gsaanalysismanagerStartupController = null;
                m_gwdatStartupController = null;
                m_assemblyModule = null;
            }
        }
    }
}
