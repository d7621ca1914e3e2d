/*
 * Wraps a native analysis task pointer so callers can read its name and case list and read or
 * change its solution type. Each accessor forwards straight to the native object. Disposal runs
 * Dispose(bool), which calls ReleaseWrapped. The owner passed at construction is kept alongside
 * the pointer.
 */
using System;
using System.Collections.ObjectModel;
using Pellenex.Gsa;
using Pellenex.Data;
using Pellenex.GH.Helpers;

namespace GsaAPI
{
    public partial class AnalysisTaskBase : IDisposable
    {
        /// <summary>
        /// Object given as owner at construction, held for as long as this wrapper holds the native
        /// pointer.
        /// </summary>
        private object m_owner;
        private unsafe Pellenex.Gsa.CAnalysisTask* m_pWrapped;

        internal unsafe Pellenex.Gsa.CAnalysisTask* Wrapped()
        {
            return m_pWrapped;
        }

        unsafe internal AnalysisTaskBase(Pellenex.Gsa.CAnalysisTask* wrapped, object owner)
        {
            m_owner = owner;
            m_pWrapped = wrapped;
        }

        protected virtual void Dispose(bool disposing)
        {
            ReleaseWrapped();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            // KeepAlive keeps this wrapper reachable until Dispose has finished with its pointer.
            GC.KeepAlive(this);
        }
    }

    public class AnalysisTask : AnalysisTaskBase
    {
        unsafe internal AnalysisTask(Pellenex.Gsa.CAnalysisTask* analysisTask, object owner) : base(analysisTask, owner)
        {
            
        }

        /// <summary>
        /// The name of the task
        /// </summary>
        public unsafe string Name
        {
            get
            {
                // The native name is copied into a managed string before KeepAlive, so the wrapper
                // stays reachable while the native text is read.
                string value = new string(ConstCharHelper.rstr(Wrapped()->Name()));
                GC.KeepAlive(this);
                return value;
            }
        }

        /// <summary>
        /// The type of Results (Static, Modal, Buckling, Static + Modal, or Static + Buckling)
        /// </summary>
        public unsafe int Type
        {
            get
            {
                var analSoln = Wrapped()->GetType_();
                GC.KeepAlive(this);
                // The native solution enum is handed back as its underlying integer.
                return (int)analSoln;
            }
            set
            {
                // The integer is cast straight to the native enum with no range check, so callers
                // must use the native numbering.
                Wrapped()->SetType((Pellenex.AnalSoln)value);
                GC.KeepAlive(this);
            }

        }

        /// <summary>
        /// A ReadOnlyCollection of all Analysis Cases that are a part of this task
        /// </summary>
        public unsafe ReadOnlyCollection<int> Cases
        {
            get
            {
                // The native case list is wrapped as a read-only collection of case IDs.
                var value = ContainerHelper.ToReadOnlyCollection(Wrapped()->Cases());
                GC.KeepAlive(this);
                return value;
            }
        }

    }
}
