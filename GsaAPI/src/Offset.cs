/*
 * Wraps a native offset record and exposes its start and end along local x, plus local y and z,
 * each read or written straight through the native object. Freeing the record depends on
 * ownership. A wrapper created with an owner never deletes it, as when Element.Offset passes the
 * element. A wrapper with no owner deletes the record on Dispose.
 */
using System;
using Pellenex.Data;
using Pellenex.GH.Helpers;

namespace GsaAPI
{
    public class OffsetBase : IDisposable
    {
        private object m_owner;
        private unsafe Pellenex.Data.COffset* m_pWrapped;

        private unsafe void ReleaseWrapped()
        {
            // Only an unowned wrapper frees the record. An owned one leaves it to its owner, so
            // disposing an Offset taken from Element.Offset leaves the element's offset in place.
            if (m_owner == null)
            {
                Pellenex.Data.COffset* wrapped = m_pWrapped;
                if (wrapped != null)
                {
                    Module1.delete((void*)wrapped, 64UL);
                    // Clearing the pointer turns a second Dispose into a no-op instead of deleting
                    // the same record twice.
                    m_pWrapped = null;
                }
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            ReleaseWrapped();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        internal unsafe Pellenex.Data.COffset* Wrapped()
        {
            return m_pWrapped;
        }

        unsafe internal OffsetBase(Pellenex.Data.COffset* wrapped, object owner)
        {
            m_owner = owner;
            m_pWrapped = wrapped;
        }
    }

    /// <category>Objects</category>   
    public class Offset : OffsetBase //CAT: Objects
    {
        unsafe internal Offset(Pellenex.Data.COffset* offset, object owner) : base(offset,owner)
        {
        }

        /// <summary>
        /// Start along local x
        /// </summary>
        public unsafe double X1
        {
            get
            {
                // KeepAlive after the native read keeps this wrapper reachable until the call has
                // returned.
                double x1 = this.Wrapped()->Getx1();
                GC.KeepAlive(this);
                return x1;
            }
            set
            {
                this.Wrapped()->Setx1(value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// End along local x
        /// </summary>
        public unsafe double X2
        {
            get
            {
                double x2 = this.Wrapped()->Getx2();
                GC.KeepAlive(this);
                return x2;
            }
            set
            {
                this.Wrapped()->Setx2(value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Local y
        /// </summary>
        public unsafe double Y
        {
            get
            {
                // The native y getter returns a pointer, so it is dereferenced to copy the value
                // out.
                double y = *this.Wrapped()->Gety();
                GC.KeepAlive(this);
                return y;
            }
            set
            {
                this.Wrapped()->Sety(value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Local z
        /// </summary>
        public unsafe double Z
        {
            get
            {
                // As with Y, the z value is read through the pointer the native getter returns.
                double z = *this.Wrapped()->Getz();
                GC.KeepAlive(this);
                return z;
            }
            set
            {
                this.Wrapped()->Setz(value);
                GC.KeepAlive(this);
            }
        }
    }
}
