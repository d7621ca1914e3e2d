/*
 * Pairs each managed wrapper with the native object it points to, and decides who frees that
 * object. A public parameterless constructor allocates a new native object through
 * NativeObject.New and passes a null owner, so the wrapper owns it. The internal constructors take
 * a pointer and an owner from the caller. Each release method hands the wrapper's pointer field
 * and owner to NativeObject, which destroys and frees the object only when the owner is null and
 * then clears the field. Loads release through ReleaseLoad and other entities through
 * ReleaseEntity, while the two specification bases do their own teardown inline.
 */
using System;

namespace GsaAPI
{
    /// <summary>
    /// Creates and releases the native objects that the wrappers hold. An object is released only
    /// when no owner holds it; the pointer is then cleared so that a second release does nothing.
    /// </summary>
    internal static class NativeObject
    {
        /// <summary>
        /// Allocates sizeof(T) bytes through the native allocator and returns them typed as T*. The
        /// release methods pass the same sizeof(T) back to Module1.delete, so allocation and
        /// freeing agree on the block size.
        /// </summary>
        internal static unsafe T* New<T>() where T : unmanaged
        {
            return (T*)Module1.@new((ulong)sizeof(T));
        }

        /// <summary>
        /// Destroys an entity's native contents and frees its block. The pointer is passed by ref,
        /// so the caller's own field is set to null afterwards, not a copy of it.
        /// </summary>
        internal static unsafe void ReleaseEntity<T>(ref T* wrapped, object owner) where T : unmanaged
        {
            // A non-null owner means another object holds this native data, so it is left
            // untouched. A null pointer means the data was already released, so a second call does
            // nothing.
            if (owner == null && wrapped != null)
            {
                // Teardown runs before delete, so the object is destroyed through its NamedEntity
                // view while its memory is still allocated.
                Module1.DestroyEntity((Pellenex.NamedEntity*)wrapped);
                Module1.delete(wrapped, (ulong)sizeof(T));
                // Clearing the field stops a later call from destroying or freeing the same block
                // again.
                wrapped = null;
            }
        }

        /// <summary>
        /// Keeps the same owner and null checks as ReleaseEntity, but destroys the object through
        /// its CLoadBase view, so T is expected to be a load type. Every load wrapper in this file
        /// calls this method.
        /// </summary>
        internal static unsafe void ReleaseLoad<T>(ref T* wrapped, object owner) where T : unmanaged
        {
            if (owner == null && wrapped != null)
            {
                Module1.DestroyLoad((Pellenex.Data.CLoadBase*)wrapped);
                Module1.delete(wrapped, (ulong)sizeof(T));
                wrapped = null;
            }
        }
    }

    // The other halves of the wrapper base classes: their constructors and the release of the
    // native object they hold.
    public partial class NodeLoadBase
    {
        /// <summary>
        /// Creates a wrapper that owns a newly allocated CNodeLoad. The owner is null, so
        /// ReleaseNative later destroys and frees it.
        /// </summary>
        public unsafe NodeLoadBase()
            : this(NativeObject.New<Pellenex.Data.CNodeLoad>(), null)
        {
        }

        /// <summary>
        /// Wraps an existing CNodeLoad, and the base class receives the same pointer as a
        /// BaseEntity. With a non-null owner, the wrapper only borrows the object. Because the
        /// owner is kept in a field, it stays reachable by the garbage collector while this wrapper
        /// is alive.
        /// </summary>
        internal unsafe NodeLoadBase(Pellenex.Data.CNodeLoad* wrapped, object owner)
            : base((Pellenex.BaseEntity*)wrapped)
        {
            m_owner = owner;
            m_pWrapped = wrapped;
        }

        /// <summary>
        /// Passes false as in the .NET dispose pattern: on the finalizer path, other managed
        /// objects may already have been finalized and must not be touched.
        /// </summary>
        ~NodeLoadBase()
        {
            Dispose(false);
        }

        /// <summary>
        /// Frees the native load only if this wrapper was created with a null owner. For a borrowed
        /// load, it leaves both the object and the field as they are.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            NativeObject.ReleaseLoad(ref m_pWrapped, m_owner);
        }
    }

    public partial class SectionBase
    {
        internal unsafe SectionBase(Pellenex.Data.CSection* wrapped, object owner)
            : base((Pellenex.BaseEntity*)wrapped)
        {
            m_owner = owner;
            m_pWrapped = wrapped;
        }

        ~SectionBase()
        {
            Dispose(false);
        }

        private unsafe void ReleaseNative()
        {
            // Sections, properties, elements and materials are plain entities, so they go through
            // ReleaseEntity, not ReleaseLoad.
            NativeObject.ReleaseEntity(ref m_pWrapped, m_owner);
        }
    }

    public partial class Prop2DBase
    {
        /// <summary>
        /// Owns a newly allocated CProp2D, which ReleaseNative frees through ReleaseEntity because
        /// the owner is null.
        /// </summary>
        public unsafe Prop2DBase()
            : this(NativeObject.New<Pellenex.Data.CProp2D>(), null)
        {
        }

        internal unsafe Prop2DBase(Pellenex.Data.CProp2D* wrapped, object owner)
            : base((Pellenex.BaseEntity*)wrapped)
        {
            m_owner = owner;
            m_pWrapped = wrapped;
        }

        ~Prop2DBase()
        {
            Dispose(false);
        }

        private unsafe void ReleaseNative()
        {
            NativeObject.ReleaseEntity(ref m_pWrapped, m_owner);
        }
    }

    public partial class Prop3DBase
    {
        public unsafe Prop3DBase()
            : this(NativeObject.New<Pellenex.Data.CProp3D>(), null)
        {
        }

        internal unsafe Prop3DBase(Pellenex.Data.CProp3D* wrapped, object owner)
            : base((Pellenex.BaseEntity*)wrapped)
        {
            m_owner = owner;
            m_pWrapped = wrapped;
        }

        ~Prop3DBase()
        {
            Dispose(false);
        }

        private unsafe void ReleaseNative()
        {
            NativeObject.ReleaseEntity(ref m_pWrapped, m_owner);
        }
    }

    public partial class ReinforcementMaterialBase
    {
        internal unsafe ReinforcementMaterialBase(Pellenex.Data.Design.CMatRebar* wrapped, object owner)
            : base((Pellenex.BaseEntity*)wrapped)
        {
            m_owner = owner;
            m_pWrapped = wrapped;
        }

        ~ReinforcementMaterialBase()
        {
            Dispose(false);
        }

        private unsafe void ReleaseNative()
        {
            NativeObject.ReleaseEntity(ref m_pWrapped, m_owner);
        }
    }

    public partial class ElementBase
    {
        public unsafe ElementBase()
            : this(NativeObject.New<Pellenex.Data.CElement>(), null)
        {
        }

        internal unsafe ElementBase(Pellenex.Data.CElement* wrapped, object owner)
            : base((Pellenex.BaseEntity*)wrapped)
        {
            m_owner = owner;
            m_pWrapped = wrapped;
        }

        ~ElementBase()
        {
            Dispose(false);
        }

        /// <summary>
        /// Named ReleaseWrapped here, but it applies the same owner rule as ReleaseNative in the
        /// classes above.
        /// </summary>
        private unsafe void ReleaseWrapped()
        {
            NativeObject.ReleaseEntity(ref m_pWrapped, m_owner);
        }
    }

    public partial class BeamLoadBase
    {
        public unsafe BeamLoadBase()
            : this(NativeObject.New<Pellenex.Data.CBeamLoad>(), null)
        {
        }

        internal unsafe BeamLoadBase(Pellenex.Data.CBeamLoad* wrapped, object owner)
            : base((Pellenex.BaseEntity*)wrapped)
        {
            m_owner = owner;
            m_pWrapped = wrapped;
        }

        ~BeamLoadBase()
        {
            Dispose(false);
        }

        private unsafe void ReleaseWrapped()
        {
            // Beam loads are loads, so they are destroyed through the CLoadBase view of
            // ReleaseLoad.
            NativeObject.ReleaseLoad(ref m_pWrapped, m_owner);
        }
    }

    public partial class BeamThermalLoadBase
    {
        public unsafe BeamThermalLoadBase()
            : this(NativeObject.New<Pellenex.Data.CBeamThermalLoad>(), null)
        {
        }

        internal unsafe BeamThermalLoadBase(Pellenex.Data.CBeamThermalLoad* wrapped, object owner)
            : base((Pellenex.BaseEntity*)wrapped)
        {
            m_owner = owner;
            m_pWrapped = wrapped;
        }

        ~BeamThermalLoadBase()
        {
            Dispose(false);
        }

        private unsafe void ReleaseWrapped()
        {
            NativeObject.ReleaseLoad(ref m_pWrapped, m_owner);
        }
    }

    public partial class FaceLoadBase
    {
        public unsafe FaceLoadBase()
            : this(NativeObject.New<Pellenex.Data.CFaceLoad>(), null)
        {
        }

        internal unsafe FaceLoadBase(Pellenex.Data.CFaceLoad* wrapped, object owner)
            : base((Pellenex.BaseEntity*)wrapped)
        {
            m_owner = owner;
            m_pWrapped = wrapped;
        }

        ~FaceLoadBase()
        {
            Dispose(false);
        }

        private unsafe void ReleaseWrapped()
        {
            NativeObject.ReleaseLoad(ref m_pWrapped, m_owner);
        }
    }

    public partial class ConcreteMaterialBase
    {
        internal unsafe ConcreteMaterialBase(Pellenex.Data.Design.CMatConc* wrapped, object owner)
            : base((Pellenex.BaseEntity*)wrapped)
        {
            m_owner = owner;
            m_pWrapped = wrapped;
        }

        ~ConcreteMaterialBase()
        {
            Dispose(false);
        }

        private unsafe void ReleaseWrapped()
        {
            NativeObject.ReleaseEntity(ref m_pWrapped, m_owner);
        }
    }

    public partial class FabricMaterialBase
    {
        internal unsafe FabricMaterialBase(Pellenex.Data.Design.CMatFabric* wrapped, object owner)
            : base((Pellenex.BaseEntity*)wrapped)
        {
            m_owner = owner;
            m_pWrapped = wrapped;
        }

        ~FabricMaterialBase()
        {
            Dispose(false);
        }

        private unsafe void ReleaseWrapped()
        {
            NativeObject.ReleaseEntity(ref m_pWrapped, m_owner);
        }
    }

    public partial class MaterialBase
    {
        internal unsafe MaterialBase(Pellenex.Data.CMatAnal* wrapped, object owner)
            : base((Pellenex.BaseEntity*)wrapped)
        {
            m_owner = owner;
            m_pWrapped = wrapped;
        }

        ~MaterialBase()
        {
            Dispose(false);
        }

        private unsafe void ReleaseWrapped()
        {
            NativeObject.ReleaseEntity(ref m_pWrapped, m_owner);
        }
    }

    public partial class AluminiumMaterialBase
    {
        internal unsafe AluminiumMaterialBase(Pellenex.Data.Design.CMatAlum* wrapped, object owner)
            : base((Pellenex.BaseEntity*)wrapped)
        {
            m_owner = owner;
            m_pWrapped = wrapped;
        }

        ~AluminiumMaterialBase()
        {
            Dispose(false);
        }

        private unsafe void ReleaseWrapped()
        {
            NativeObject.ReleaseEntity(ref m_pWrapped, m_owner);
        }
    }

    public partial class FaceThermalLoadBase
    {
        public unsafe FaceThermalLoadBase()
            : this(NativeObject.New<Pellenex.Data.CFaceThermalLoad>(), null)
        {
        }

        internal unsafe FaceThermalLoadBase(Pellenex.Data.CFaceThermalLoad* wrapped, object owner)
            : base((Pellenex.BaseEntity*)wrapped)
        {
            m_owner = owner;
            m_pWrapped = wrapped;
        }

        /// <summary>
        /// Releases a face thermal load like the other loads; only the method name differs.
        /// </summary>
        private unsafe void DestroyNative()
        {
            NativeObject.ReleaseLoad(ref m_pWrapped, m_owner);
        }
    }

    public partial class GravityLoadBase
    {
        public unsafe GravityLoadBase()
            : this(NativeObject.New<Pellenex.Data.CGravityLoad>(), null)
        {
        }

        internal unsafe GravityLoadBase(Pellenex.Data.CGravityLoad* wrapped, object owner)
            : base((Pellenex.BaseEntity*)wrapped)
        {
            m_owner = owner;
            m_pWrapped = wrapped;
        }

        /// <summary>
        /// Gravity loads go through ReleaseLoad, so a borrowed one is left to its owner.
        /// </summary>
        private unsafe void DestroyNative()
        {
            NativeObject.ReleaseLoad(ref m_pWrapped, m_owner);
        }
    }

    public partial class GridAreaLoadBase
    {
        public unsafe GridAreaLoadBase()
            : this(NativeObject.New<Pellenex.Data.CGridAreaLoad>(), null)
        {
        }

        internal unsafe GridAreaLoadBase(Pellenex.Data.CGridAreaLoad* wrapped, object owner)
            : base((Pellenex.BaseEntity*)wrapped)
        {
            m_owner = owner;
            m_pWrapped = wrapped;
        }

        private unsafe void DestroyNative()
        {
            NativeObject.ReleaseLoad(ref m_pWrapped, m_owner);
        }
    }

    public partial class GridLineLoadBase
    {
        internal unsafe GridLineLoadBase(Pellenex.Data.CGridLineLoad* wrapped, object owner)
            : base((Pellenex.BaseEntity*)wrapped)
        {
            m_owner = owner;
            m_pWrapped = wrapped;
        }

        private unsafe void DestroyNative()
        {
            NativeObject.ReleaseLoad(ref m_pWrapped, m_owner);
        }
    }

    public partial class FrpMaterialBase
    {
        internal unsafe FrpMaterialBase(Pellenex.Data.Design.CMatFrp* wrapped, object owner)
            : base((Pellenex.BaseEntity*)wrapped)
        {
            m_owner = owner;
            m_pWrapped = wrapped;
        }

        private unsafe void DestroyNative()
        {
            NativeObject.ReleaseEntity(ref m_pWrapped, m_owner);
        }
    }

    public partial class GlassMaterialBase
    {
        internal unsafe GlassMaterialBase(Pellenex.Data.Design.CMatGlass* wrapped, object owner)
            : base((Pellenex.BaseEntity*)wrapped)
        {
            m_owner = owner;
            m_pWrapped = wrapped;
        }

        private unsafe void DestroyNative()
        {
            NativeObject.ReleaseEntity(ref m_pWrapped, m_owner);
        }
    }

    public partial class GridLineBase
    {
        internal unsafe GridLineBase(Pellenex.Data.CGridLine* wrapped, object owner)
            : base((Pellenex.BaseEntity*)wrapped)
        {
            m_owner = owner;
            m_pWrapped = wrapped;
        }

        private unsafe void DestroyNative()
        {
            NativeObject.ReleaseEntity(ref m_pWrapped, m_owner);
        }
    }

    public partial class AnalysisTaskBase
    {
        ~AnalysisTaskBase()
        {
            Dispose(false);
        }

        private unsafe void ReleaseWrapped()
        {
            // The analysis task is released as a plain entity through ReleaseEntity.
            NativeObject.ReleaseEntity(ref m_pWrapped, m_owner);
        }
    }

    public partial class DiagramSpecificationBase
    {
        /// <summary>
        /// Owns a new DiagramSpecification. Its teardown is done inline in DestroyNative, not
        /// through NativeObject, because it needs FreeText instead of an entity or load destroy.
        /// </summary>
        public unsafe DiagramSpecificationBase()
            : this(NativeObject.New<Pellenex.DiagramSpecification>(), null)
        {
        }

        private unsafe void DestroyNative()
        {
            // Makes the same two checks as NativeObject: it skips borrowed data and a pointer that
            // was already cleared.
            if (m_owner == null && m_pWrapped != null)
            {
                // The pointer is read as an ATL.NativeString and passed to FreeText before the
                // block of sizeof(DiagramSpecification) bytes is freed. The cast treats the start
                // of the specification as that string.
                Module1.FreeText((ATL.NativeString*)m_pWrapped);
                Module1.delete(m_pWrapped, (ulong)sizeof(Pellenex.DiagramSpecification));
                m_pWrapped = null;
            }
        }
    }

    public partial class GraphicSpecificationBase
    {
        public unsafe GraphicSpecificationBase()
            : this(NativeObject.New<Pellenex.GraphicSpecification>(), null)
        {
        }

        private unsafe void DestroyNative()
        {
            if (m_owner == null && m_pWrapped != null)
            {
                // The graphic specification is torn down through its CEntList view before its
                // sizeof(GraphicSpecification) bytes are freed, and the field is cleared
                // afterwards so a repeat call does nothing.
                Module1.DestroyEntList((Pellenex.Data.CEntList*)m_pWrapped);
                Module1.delete(m_pWrapped, (ulong)sizeof(Pellenex.GraphicSpecification));
                m_pWrapped = null;
            }
        }
    }
}
