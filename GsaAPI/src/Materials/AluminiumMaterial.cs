/*
 * Exposes an aluminium material's native name, plus concrete and steel design code strings held
 * only on the managed side.
 */
namespace GsaAPI.Materials
{
    using GsaAPI;
    using Pellenex.Data.Design;
    using std;
    using System;
    using System.Runtime.CompilerServices;
    using System.Security;

    public class AluminiumMaterial : AluminiumMaterialBase
    {
        internal string _concretedesignCode;
        internal string _steeldesignCode;

        internal unsafe AluminiumMaterial(CMatAlum* material, object owner) : base(material, owner)
        {
        }

        internal string ConcreteDesignCode
        {
            get
            {
                return this._concretedesignCode;
            }
            set
            {
                this._concretedesignCode = value;
            }
        }

        internal string SteelDesignCode
        {
            get
            {
                return this._steeldesignCode;
            }
            set
            {
                this._steeldesignCode = value;
            }
        }

        unsafe public string Name
        {
            get
            {
                // The wrapped CMatAlum pointer is read as a NamedEntity to fetch the native name,
                // whose buffer is copied into a new managed string.
                string str = new string(Module1.GetStringBuffer(Module1.GetEntityName((Pellenex.NamedEntity*)Wrapped())));
                // Keeps this wrapper reachable until the copy is done, so it cannot be finalized
                // while the native buffer is read.
                GC.KeepAlive(this);
                return str;
            }
        }
    }
}
