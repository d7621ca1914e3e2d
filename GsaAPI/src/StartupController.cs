/*
 * Native start-up holder: construction runs Initialise for the given application and assembly, and
 * both disposal paths end in Terminate. The module handle, native controllers and reference count
 * are static, so every instance shares them; Control keeps one instance.
 */
namespace GsaAPI
{
    using System;
    using System.Reflection;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public sealed partial class StartupController : IDisposable
    {
        private static int m_ReferencesCount;

        internal StartupController(string application, Assembly assembly)
        {
            this.Initialise(application, assembly);
        }

        private void Destructor()
        {
            this.Terminate();
        }

        [HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches end in Terminate, through Destructor when disposing is true.
            if (disposing)
            {
                this.Destructor();
            }
            else
            {
                this.Terminate();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private static unsafe HINSTANCE__* m_assemblyModule;
        private static unsafe Pellenex.GwDat.CStartupController* m_gwdatStartupController;
        private static unsafe Pellenex.GsaAnalysisManager.CStartupController* m_gsaanalysismanagerStartupController;
    }
}
