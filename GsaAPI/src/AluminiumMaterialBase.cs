/*
 * Wraps a native aluminium material: the raw CMatAlum pointer sits beside an owner object, other
 * library code reads it through Wrapped, and disposal routes to ReleaseWrapped.
 */
namespace GsaAPI
{
    using Pellenex.Data.Design;
    using System;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public partial class AluminiumMaterialBase : SidAblility, IDisposable
    {
        private object m_owner;
        private unsafe CMatAlum* m_pWrapped;

        internal unsafe CMatAlum* Wrapped()
        {
            return this.m_pWrapped;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            this.ReleaseWrapped();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
            // Keeps this instance reachable until the release above has finished.
            GC.KeepAlive(this);
        }
    }
}
