/*
 * Holds a native face load pointer with its owner and hands the pointer out through Wrapped. On
 * disposal it releases the pointer through ReleaseWrapped, then suppresses finalization.
 */
using System;
using Pellenex.Data;
using Pellenex.Gsa;
using Pellenex.GH.Helpers;

namespace GsaAPI
{
    public partial class FaceLoadBase : SidAblility, IDisposable
    {
        private object m_owner;
        private unsafe Pellenex.Data.CFaceLoad* m_pWrapped;

        internal unsafe Pellenex.Data.CFaceLoad* Wrapped()
        {
            return m_pWrapped;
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
    }
}
