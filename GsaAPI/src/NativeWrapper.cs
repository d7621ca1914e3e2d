/*
 * Holds a pointer to a 32-byte native block and frees it on disposal only when no owner was given;
 * with an owner the block belongs to that owner and is left alone.
 */
namespace GsaAPI
{
    using System;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public class NativeWrapper : IDisposable
    {
        /// <summary>
        /// Held so the owner, which keeps the native block, stays reachable as long as this
        /// wrapper.
        /// </summary>
        private object m_owner;
        private unsafe OpaqueBlock32B* m_pWrapped;

        private unsafe void ReleaseWrapped()
        {
            if (this.m_owner == null)
            {
                OpaqueBlock32B* wrapped = this.m_pWrapped;
                if (wrapped != null)
                {
                    Module1.delete((void*) wrapped, 32UL);
                    // Nulling the pointer makes a second Dispose do nothing.
                    this.m_pWrapped = null;
                }
            }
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
            GC.KeepAlive(this);
        }

        internal unsafe OpaqueBlock32B* Wrapped()
        {
            return this.m_pWrapped;
        }

        internal unsafe NativeWrapper(OpaqueBlock32B* wrapped, object owner)
        {
            this.m_owner = owner;
            this.m_pWrapped = wrapped;
        }
    }
}
