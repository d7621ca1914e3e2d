/*
 * Wraps a native CNode pointer for a node. The public constructor allocates a fresh node with no
 * owner, and the internal one adopts a pointer together with its owner. Both the finalizer and
 * Dispose end in ReleaseNative.
 */
using Pellenex;
using Pellenex.Data;
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace GsaAPI
{
    /// <summary>
    /// Holds the native node behind a Node. A non-null owner means another object owns the native
    /// node, and this wrapper never frees it.
    /// </summary>
    public partial class NodeBase : SidAblility, IDisposable
    {
        private object m_owner;
        private unsafe CNode* m_pWrapped;

        public unsafe NodeBase()
            : this(NativeObject.New<CNode>(), null)
        {
        }

        internal unsafe NodeBase(CNode* wrapped, object owner)
            : base((BaseEntity*)wrapped)
        {
            m_owner = owner;
            m_pWrapped = wrapped;
        }

        internal unsafe CNode* Wrapped()
        {
            return m_pWrapped;
        }

        ~NodeBase()
        {
            Dispose(false);
        }

        private unsafe void ReleaseNative()
        {
            // The pointer is passed by reference along with the owner, so ReleaseEntity can act on
            // the owner and update the field.
            NativeObject.ReleaseEntity(ref m_pWrapped, m_owner);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            ReleaseNative();
        }

        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose, this stops the finalizer from running Dispose(false) on
            // the same object.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
