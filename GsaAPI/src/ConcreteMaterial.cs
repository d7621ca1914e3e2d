/*
 * Wraps a native concrete material pointer and reads its name from the native named record. It
 * also holds concrete and steel design code strings that live only in managed fields. Disposal
 * runs Dispose(bool), which calls ReleaseWrapped.
 */
using System;
using Pellenex.Data;
using Pellenex.Gsa;
using Pellenex.GH.Helpers;

namespace GsaAPI
{
    public partial class ConcreteMaterialBase : SidAblility, IDisposable
    {
        private object m_owner;
        private unsafe Pellenex.Data.Design.CMatConc* m_pWrapped;

        internal unsafe Pellenex.Data.Design.CMatConc* Wrapped()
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

namespace GsaAPI.Materials
{
    /// <summary>
    /// A class for representing a general concrete material.
    /// The concrete and steel material grades are defined in other classes.
    /// </summary>
    public class ConcreteMaterial : ConcreteMaterialBase
    {
        unsafe internal ConcreteMaterial(Pellenex.Data.Design.CMatConc* material, object owner) : base(material,owner)
        {
            
        }
        /// <summary>
        /// These codes are stored only on this wrapper. Setting them does not change the native
        /// material, and they start as null until assembly code assigns them.
        /// </summary>
        internal string _concretedesignCode, _steeldesignCode;

        internal string ConcreteDesignCode
        {
            get
            {
                return _concretedesignCode;
            }
            set
            {
                _concretedesignCode = value;
            }
        }

        internal string SteelDesignCode
        {
            get
            {
                return _steeldesignCode;
            }
            set
            {
                _steeldesignCode = value;
            }
        }

        /// <summary>
        /// Name of the material
        /// </summary>
        public unsafe string Name
        {
            get
            {
                // The name comes from the native material's named record. It is converted to a
                // managed string before KeepAlive, so the wrapper stays reachable while the native
                // text is read.
                string name = new string(ConstCharHelper.rstr(this.Wrapped()->GetNamed().Name()));
                GC.KeepAlive(this);
                return name;
            }
        }
    }
}
