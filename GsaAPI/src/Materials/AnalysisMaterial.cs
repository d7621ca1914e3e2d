/*
 * Exposes an analysis material's name read from its native data.
 */
namespace GsaAPI.Materials
{
    using GsaAPI;
    using Pellenex.Data;
    using std; 
    using System;
    using System.Runtime.CompilerServices;
    using System.Security;

    public class AnalysisMaterial : MaterialBase
    {
        internal unsafe AnalysisMaterial(CMatAnal* material, object owner) : base(material, owner)
        {
        }

        unsafe public string Name
        {
            get
            {
                // The CMatAnal pointer is read as a NamedEntity and its name buffer copied;
                // KeepAlive holds the wrapper until the copy ends.
                string str = new string(Module1.GetStringBuffer(Module1.GetEntityName((Pellenex.NamedEntity*)Wrapped())));
                GC.KeepAlive(this);
                return str;
            }
        }
    }
}
