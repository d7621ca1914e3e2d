/*
 * Wraps a native analysis material: the raw CMatAnal pointer sits beside an owner object, other
 * library code reads it through Wrapped, and disposal routes to ReleaseWrapped.
 */
namespace GsaAPI
{
    using Pellenex.Data;
    using System;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public partial class MaterialBase : SidAblility, IDisposable
    {
        private object m_owner;
        private unsafe CMatAnal* m_pWrapped;

        internal unsafe CMatAnal* Wrapped()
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
