using System;
using System.Collections.ObjectModel;
using Pellenex.Data;
using Pellenex.Gsa;
using Pellenex.GH.Helpers;

namespace GsaAPI
{
    public partial class ElementBase : SidAblility, IDisposable
    {
        /// <summary>
        /// A non-null owner means another object owns the native element.
        /// </summary>
        private object m_owner;
        private unsafe Pellenex.Data.CElement* m_pWrapped;

        internal unsafe Pellenex.Data.CElement* Wrapped()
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

    /// <category>Objects</category>   
    public class Element : ElementBase //CAT: Objects
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Element()
        {
            
        }

        unsafe internal Element(Pellenex.Data.CElement* element, object owner) : base(element,owner)
        {
            
        }

        /// <summary>
        /// The name of the element
        /// </summary>
        public unsafe string Name
        {
            get
            {
                string name = new string(ConstCharHelper.rstr((Wrapped()->GetNamed().Name())));
                GC.KeepAlive(this);
                return name;
            }
        }
        /// <summary>
        /// The colour of the element in screen display
        /// </summary>
        public unsafe ValueType Colour
        {
            set
            {
                // No KeepAlive follows this native call, unlike the other setters.
                Wrapped()->SetCol(Convert.ColourRGBToCOLORREF(value));
            }
        }

        /// <summary>
        /// The ID of the element property
        /// </summary>
        public unsafe int Property
        {
            get
            {
                // Uses the 1D property slot for all element types.
                int value = Wrapped()->GetProp1D();
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                Wrapped()->SetProp1D(value);
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// The ID of the element group
        /// </summary>
        public unsafe int Group
        {
            get
            {
                int value = Wrapped()->GetGroup();
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                Wrapped()->SetGroup(value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// The element type
        /// </summary>
        public unsafe ElementType Type
        {
            get
            {
                ElementType value = (ElementType)Wrapped()->GetType_();
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                Wrapped()->SetType((Pellenex.ElementType)value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// The nodes that define the topology of the element
        /// </summary>
        public unsafe ReadOnlyCollection<int> Topology
        {
            get
            {
                // Node IDs are copied into a read-only collection, so later edits to the element
                // do not show up in it.
                var value = ContainerHelper.ToReadOnlyCollection(Wrapped()->GetTopo());
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                Wrapped()->SetTopo(value);
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// The node that defines the orientation for 1D elements (0 for default using the first two nodes)
        /// </summary>
        public unsafe int OrientationNode
        {
            get
            {
                int value = Wrapped()->GetOrient1D();
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                Wrapped()->SetOrient1D(value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// The rotation in degrees for 1D elements (where appropriate)
        /// </summary>
        public unsafe double OrientationAngle
        {
            get
            {
                double value = Wrapped()->GetOrientAngle();
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                Wrapped()->SetOrientAngle(value);
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// The element offset for 1D elements
        /// </summary>
        public unsafe  Offset Offset
        {
            get
            {
                // The returned Offset points at the element's own offset and has the element as
                // owner, so disposing it never frees that memory, and edits to it change the
                // element.
                return new Offset(Wrapped()->GetOffset(), this);
            }
            set
            {
                // Copies each component into the element's existing offset instead of replacing
                // the pointer, so the source Offset can be disposed afterwards.
                COffset* elemoffset = Wrapped()->GetOffset();
                elemoffset->Setx1(value.X1);
                elemoffset->Setx2(value.X2);
                elemoffset->Sety(value.Y);
                elemoffset->Setz(value.Z);
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// Whether the element is a dummy element
        /// </summary>
        public unsafe bool IsDummy
        {
            get
            {
                var value = Wrapped()->IsDummy();
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                Wrapped()->SetDummy(value);
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// The member and replica ids of the element that this element is a direct replica of
        /// </summary>
        public unsafe ParentMember ParentMember
        {
            set
            {
                // Member and replica IDs are sent together in one native call.
                Wrapped()->SetParentSidAndRid(value.Member, value.Replica);
                GC.KeepAlive(this);
            }
        }
        
        /// <summary>
        /// Element type as string
        /// </summary>
        public unsafe String TypeAsString()
        {
            // A value outside ElementType produces its number as a string instead of a name.
            string value = ((ElementType)Wrapped()->GetType_()).ToString();
            GC.KeepAlive(this);
            return value;
        }
    }
}
