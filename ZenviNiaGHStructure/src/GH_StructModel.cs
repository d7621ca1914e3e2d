/*
 * Holds bake and solve options plus two status flags in a plain container, and wraps that
 * container as Grasshopper goo. The wrapper refuses every cast, always reports valid, and does not
 * persist: Write writes nothing but returns true, and Read returns false. Because Duplicate
 * rewraps the same container object, flags changed through one wrapper are seen through all of its
 * duplicates.
 */
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using Rhino.Geometry;
using Rhino.DocObjects;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Ifc;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    public class StructModelContainer
    {
        public StructureAnalysisModel.BakeOptions mBakeOptions;
        public SolveOptions mSolveOptions;
        /// <summary>
        /// Both flags start false; the constructors set only mBaked, so mAnalysed changes only by
        /// direct assignment.
        /// </summary>
        public bool mBaked = false, mAnalysed = false;

        public StructModelContainer() { }
        /// <summary>
        /// Both option fields stay null here; only the two-argument constructor sets bake options,
        /// and no constructor sets solve options.
        /// </summary>
        public StructModelContainer(bool baked)
        {
            mBaked = baked;
        }
        public StructModelContainer(bool baked, StructureAnalysisModel.BakeOptions bakeOptions)
        {
            mBaked = baked;
            mBakeOptions = bakeOptions;
        }
    }
    public class GH_StructModel : GH_Goo<StructModelContainer>
    {
        public GH_StructModel() : base(new StructModelContainer())
        {
        }

        public GH_StructModel(StructModelContainer a) : base(a)
        {
        }

        public GH_StructModel(GH_StructModel a) : base(a.Value)
        { }
        public override bool CastTo<Q>(ref Q target)
        {
            target = default(Q);
            return false;
        }
        public override string ToString()
        {
            // StructModelContainer does not override ToString, so this shows the container's full
            // type name rather than any model details.
            return Value.ToString();
        }

        public override IGH_Goo Duplicate()
        {
            return new GH_StructModel(this);
        }

        public override bool IsValid
        {
            get
            {
                return true;
            }
        }

        public override string TypeDescription
        {
            get { return "StructuralModel"; }
        }

        public override string TypeName
        {
            get { return "StrModel"; }
        }

        public override bool Read(GH_IReader reader)
        {
            return false;
        }

        public override bool Write(GH_IWriter writer)
        {
            return true;
        }

    }
}
