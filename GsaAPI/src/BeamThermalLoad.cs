using System;
using Pellenex.Data;
using Pellenex.Gsa;
using Pellenex.GH.Helpers;

namespace GsaAPI
{
    public partial class BeamThermalLoadBase : SidAblility, IDisposable
    {
        /// <summary>
        /// A non-null owner means the native load belongs to that owner.
        /// </summary>
        private object m_owner;
        private unsafe Pellenex.Data.CBeamThermalLoad* m_pWrapped;

        internal unsafe Pellenex.Data.CBeamThermalLoad* Wrapped()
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

    /// <summary>
    /// A class for representing 1D beam temperature loads.
    /// </summary>
    public partial class BeamThermalLoad : BeamThermalLoadBase
    {
        /// <summary>
        /// Creates a new BeamThermalLoad with default values.
        /// </summary>
        public unsafe BeamThermalLoad()
        {
            // Flag stays true until all defaults succeed, so a partly built wrapper releases its
            // native object.
            bool disposeWrapper = true;// Assume an error until done
            try
            {
                //Set the only valid thermal type
                Wrapped()->SetThermalType(Pellenex.Data.CBeamThermalLoad.ThermalType.UNIFORM);

                //Defaults for this type of object
                EntityType = GsaAPI.EntityType.Element;
                // An empty list means the load is not applied to any element yet.
                EntityList = "";

                disposeWrapper = false; // So far so good
            }
            finally
            {
                // This code will always run before the constructor returns in its entirety
                if (disposeWrapper)
                {
                    // Runs only when construction failed.
                    Dispose(true);
                }
            }
        }

        unsafe internal BeamThermalLoad(Pellenex.Data.CBeamThermalLoad* load, object owner) : base(load,owner)
        {
            
        }
        /// <summary>
        /// The name of the load
        /// </summary>
        public unsafe string Name
        {
            get
            {
                string value = new string(ConstCharHelper.rstr(Wrapped()->GetNamed().Name()));
                GC.KeepAlive(this);
                return value;
            }
        }
        

        /// <summary>
        /// Whether the elements the beam load is applied to are defined by the model (Element) or are defined by the client (Object)
        /// </summary>
        public unsafe EntityType EntityType
        {
            get
            {
                // Attribute slot 0 holds the selection type.
                Pellenex.SelType type = (Pellenex.SelType)Wrapped()->GetAtt(0);
                EntityType value = Module1.ConvertSelTypeToEntityType(type);
                GC.KeepAlive(this);
                return value;
            }
            private set
            {
                Wrapped()->SetAtt(0, (int)Module1.ConvertEntityTypeToSelType(value));
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// The analysis case of this beam load
        /// </summary>
        public unsafe int Case
        {
            get
            {
                int value = Wrapped()->GetCase();
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                Wrapped()->SetCase((Int32)value);
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// The uniform temperature value
        /// </summary>
        public unsafe double UniformTemperature
        {
            get
            {
                // Index 0 is the single uniform temperature component.
                double value = Wrapped()->GetUniformValue(0);
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                // Writes to the same slot 0 that the getter reads.
                Wrapped()->SetUniformValue(0, value);
                GC.KeepAlive(this);
            }
        }
    }
}
