using System;
using Pellenex.Data;
using Pellenex.Gsa;
using Pellenex.GH.Helpers;
using Pellenex;

namespace GsaAPI
{
    public partial class BeamLoadBase : SidAblility, IDisposable
    {
        /// <summary>
        /// A non-null owner means the load belongs to a model, and the wrapper does not own the
        /// native object.
        /// </summary>
        private object m_owner;
        private unsafe Pellenex.Data.CBeamLoad* m_pWrapped;

        internal unsafe Pellenex.Data.CBeamLoad* Wrapped()
        {
            return m_pWrapped;
        }

        protected virtual void Dispose(bool disposing)
        {
            // Releases the native beam load during disposal.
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
    /// A class for representing 1D beam loads.
    /// </summary>
    public partial class BeamLoad : BeamLoadBase
    {
        /// <summary>
        /// Creates a new BeamLoad with default values.
        /// </summary>
        public BeamLoad()
        {
            // Flag stays true until every default has been set; if any setter throws, the finally
            // block disposes the wrapper so no native object leaks.
            bool disposeWrapper = true;// Assume an error until done
            try
            {
                // The type is set before the entity defaults, which matches the order the engine
                // fields are filled.
                Type = BeamLoadType.UNIFORM;

                //Defaults for this type of object
                EntityType = GsaAPI.EntityType.Element;
                // An empty list means the load is not yet applied to any element.
                EntityList = "";

                // Cleared only after the last setter has succeeded.
                disposeWrapper = false; // So far so good
            }
            finally
            {
                // This code will always run before the constructor returns in its entirety
                if (disposeWrapper)
                {
                    // Runs only when construction failed, releasing the native object before the
                    // exception propagates.
                    Dispose(true);
                }
            }
        }

        unsafe internal BeamLoad(Pellenex.Data.CBeamLoad* beamLoad, object owner) : base(beamLoad,owner)
        {
            
        }

        /// <summary>
        /// Whether the elements the beam load is applied to are defined by the model (Element) or are defined by the client (Object)
        /// </summary>
        public unsafe EntityType EntityType
        {
            get
            {
                // Attribute slot 0 holds the selection type, which is converted to the public
                // EntityType.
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
        /// The type of load
        /// </summary>
        public unsafe BeamLoadType Type
        {
            get
            {
                // The native integer is cast straight to BeamLoadType, so an unknown value
                // produces an undefined enum member.
                BeamLoadType value = (BeamLoadType)Wrapped()->GetType_();
                GC.KeepAlive(this);
                return value;
            }
            private set
            {
                Wrapped()->SetType((int)value);
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// The axis that the load is in
        /// </summary>
        public unsafe int AxisProperty
        {
            get
            {
                int value = Wrapped()->GetAxis();
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                Wrapped()->SetAxis((Int32)value);
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// Whether the load is projected
        /// </summary>
        public unsafe bool IsProjected
        {
            get
            {
                bool value = Wrapped()->GetProjected();
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                Wrapped()->SetProjected(value);
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// The direction of the load
        /// </summary>
        public unsafe Direction Direction
        {
            get
            {
                Pellenex.Direction value = Wrapped()->GetDirection();
                GC.KeepAlive(this);
                return (Direction)value;
            }
            set
            {
                Wrapped()->SetDirection((Pellenex.Direction)value);
                GC.KeepAlive(this);
            }
        }
        
        /// <summary>
        /// The name of the beam load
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
        /// Gets the position value
        /// </summary>
        public unsafe double Position(int position)
        {
            // The position index is passed to the engine unchecked; its valid range depends on the
            // load type.
            double value = Wrapped()->GetPosition(position);
            GC.KeepAlive(this);
            return value;
        }
        /// <summary>
        /// Sets the position value
        /// </summary>
        public unsafe void SetPosition(int position, double value)
        {
            Wrapped()->SetPosition(position, value);
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Gets the load value
        /// </summary>
        public unsafe double Value(int position)
        {
            // Uses the same index scheme as Position, with each value paired to the position at
            // the same index.
            double value = Wrapped()->GetValue(position);
            GC.KeepAlive(this);
            return value;
        }
        /// <summary>
        /// Sets the load value
        /// </summary>
        public unsafe void SetValue(int position, double value)
        {
            Wrapped()->SetValue(position, value);
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Load type as string
        /// </summary>
        public unsafe String TypeAsString()
        {
            // A value outside BeamLoadType produces its number as a string instead of a name.
            string value = ((BeamLoadType)Wrapped()->GetType_()).ToString();
            GC.KeepAlive(this);
            return value;
        }
        /// <summary>
        /// Direction as string
        /// </summary>
        public unsafe String DirectionAsString()
        {
            // The native direction is cast to the public Direction enum before ToString, so the
            // public name is returned.
            string value = ((Direction)Wrapped()->GetDirection()).ToString();
            GC.KeepAlive(this);
            return value;
        }      
    }
}
