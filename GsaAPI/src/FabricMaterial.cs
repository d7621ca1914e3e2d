/*
 * Wraps a native fabric material pointer and reads its name directly from that material. It also
 * carries concrete and steel design code strings kept only in managed fields. Disposal runs
 * Dispose(bool), which calls ReleaseWrapped.
 */
using System;
using Pellenex.Data;
using Pellenex.Gsa;
using Pellenex.GH.Helpers;

namespace GsaAPI
{
    public partial class FabricMaterialBase : SidAblility, IDisposable
    {
        private object m_owner;
        private unsafe Pellenex.Data.Design.CMatFabric* m_pWrapped;

        internal unsafe Pellenex.Data.Design.CMatFabric* Wrapped()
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
    /// A class for representing a general fabric material.
    /// The concrete and steel material grades are defined in other classes.
    /// </summary>
    public class FabricMaterial : FabricMaterialBase
    {
        unsafe internal FabricMaterial(Pellenex.Data.Design.CMatFabric* material, object owner) : base(material, owner)
        {
            
        }

        /// <summary>
        /// Held only on this wrapper; nothing here writes them to the native fabric material, and
        /// both are null until assembly code sets them.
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
                // Unlike the concrete material, the name is read from the native object itself
                // rather than through a named record. It is copied before KeepAlive so the pointer
                // stays valid during the read.
                string name = new string(ConstCharHelper.rstr(this.Wrapped()->Name()));
                GC.KeepAlive(this);
                return name;
            }
        }
    }
}
