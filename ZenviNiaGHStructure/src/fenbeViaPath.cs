/*
 * Grasshopper component that builds one GSA path per solve from a name, path type, group,
 * alignment, left and right offsets and a left rail factor. SolveInstance requires a name and an
 * alignment, calls pelnoVan.allocatePath, and outputs the result wrapped as GH_StructPath. The
 * load components in this document read their Path input as that type and cast its value to
 * PathVehicle. Allocated IDs are kept in mExistData and released through pelnoVan.releasePaths in
 * ClearData.
 */
using System;

using Grasshopper.Kernel;

using ZenviNia.Structure;
using ZenviNia.Structure.GSA;

namespace ZenviNia.GH.Structure
{
    public class fenbeViaPath : valroLixComp
    {
        /// <summary>
        /// Public Constructor
        /// </summary>
        public fenbeViaPath() : base(valroLix.mPref + "Path", "ggP", "GSA Path", valroLix.mGHCat, valroLix.mGHSubCat + "LoadsBridge")
        {
            // The component's preview is hidden by default.
            this.Hidden = true;
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {           
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            string[] names = Enum.GetNames(typeof(GsaPathType));
            pManager.AddIntegerParameter("Type", "T", "Type" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)GsaPathType.UnitedKingdom);
            // Param(1) must stay the Type input for the enum names to attach to the right
            // parameter.
            valroLixBasic.setIntParameterWithEnum(pManager.Param(1) as Grasshopper.Kernel.Parameters.Param_Integer, names);
            pManager.AddIntegerParameter("Group", "G", "Group", GH_ParamAccess.item, 1);
            pManager.AddGenericParameter("Alignment", "A", "Alignment", GH_ParamAccess.item);            
            pManager.AddNumberParameter("Left", "L", "Offset Left/Centre", GH_ParamAccess.item, 0);
            // Per their descriptions, Left and Right hold different quantities depending on path
            // type: offset left or centre, and offset right or gauge.
            pManager.AddNumberParameter("Right", "R", "Offset Right/Guage", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Factor", "F", "Left Rail Factor", GH_ParamAccess.item, 0.5);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Path", "P", "Path", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            if (DA.GetData(0, ref name))
            {
                // UnitedKingdom is used when Type cannot be read. An unmatched integer is cast
                // through unchanged.
                GsaPathType type = GsaPathType.UnitedKingdom;
                int nType = 0;
                // iGroup starts at 0, but the Group input defaults to 1, so 0 appears only if
                // reading fails.
                int iGroup = 0;
                if (DA.GetData(1, ref nType))
                {
                    try { type = (GsaPathType)nType; } catch (Exception) { }
                }
                DA.GetData(2, ref iGroup);
                // factorL starts at 0.5, the same as the Factor input's default.
                double offsetL = 0, offsetR = 0, factorL = 0.5;
                GH_StructAlignment align = null;
                // Without an alignment nothing is allocated. Its value is cast with as to
                // Alignment, so other types arrive as null.
                if (DA.GetData(3, ref align))
                {
                    DA.GetData(4, ref offsetL);
                    DA.GetData(5, ref offsetR);
                    DA.GetData(6, ref factorL);
                    // The offsets are passed as entered, with no feet-to-metre conversion, unlike
                    // the lengths in the load components.
                    PathVehicle path = pelnoVan.allocatePath(name, type, iGroup, align.Value as Alignment, offsetL, offsetR, factorL);
                    mExistData.Add(path.ID);
                    // The output is a GH_StructPath rather than GH_StructObj, so the load
                    // components' GetData into GH_StructPath can accept it.
                    DA.SetData(0, new GH_StructPath(path));
                }
            }
        }
        public override void ClearData()
        {
            // Release runs before Clear so that the recorded path IDs reach pelnoVan.
            pelnoVan.releasePaths(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{CD71C17A-8454-470F-9291-1A9A1A9DAB5D}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.rhCurve; }
        }
    }
}
