/*
 * Grasshopper component that builds a structural region from a single-face Brep. The Brep is
 * copied and scaled by mScaleFromCAD, then handed to pelnoVan.allocateRegion with region
 * attributes, area attributes, an area type, a property id and a node tolerance. allocateRegion
 * fills a list with the IDs of the areas it generates. Those IDs and the region ID are kept so
 * ClearData can release the areas and then the region.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Grasshopper.Kernel;
using Rhino;
using Rhino.Collections;
using Rhino.Geometry;
using System.Drawing;
using ZenviNia.SolviFen;
using ZenviNia.Forms;

using ZenviNia.Structure;

using ZenviNia.Structure.GSA;
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Representation of an Area
    /// </summary>
    public class ggCreateRegionFromBrep : valroLixCompStructureElement
    {
        /// <summary>
        /// Area IDs produced by allocateRegion, released through pelnoVan.releaseArea and kept
        /// apart from the region IDs in mExistData.
        /// </summary>
        internal List<int> mGeneratedAreaIds = new List<int>();
        public ggCreateRegionFromBrep()
          : base(valroLix.mPref + "CreateRegionBrep", "ggRegion", "Create Structural Region From Surface")
        {
        }
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.senary;
            }
        }
        /// <summary>
        /// Areas are released before regions, and both lists are emptied so nothing is released
        /// twice.
        /// </summary>
        public override void ClearData()
        {
            for (int a = 0; a < mGeneratedAreaIds.Count; a++)
                pelnoVan.releaseArea(mGeneratedAreaIds[a]);
            mGeneratedAreaIds.Clear();
            for (int a = 0; a < mExistData.Count; a++)
                pelnoVan.releaseRegion(mExistData[a]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBrepParameter("Brep", "B", "Brep with single face", GH_ParamAccess.item);
            pManager.AddGenericParameter("Attributes", "P", "Region Structural Attributes", GH_ParamAccess.item);
            // The enum names are listed in the Area Type description and passed to
            // setIntParameterWithEnum for that integer input, which defaults to SHELL_MEMBRANE.
            string[] names = Enum.GetNames(typeof(AREATYPE));
#pragma warning disable CS0612 // Type or member is obsolete
            int id = pManager.AddIntegerParameter("Area Type", "A", "Area Type" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)AREATYPE.SHELL_MEMBRANE);
#pragma warning restore CS0612 // Type or member is obsolete
            valroLixBasic.setIntParameterWithEnum(pManager[id] as Grasshopper.Kernel.Parameters.Param_Integer, names);
            pManager.AddIntegerParameter("Property", "P", "Property ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("Area Atts", "A", "Area Attributes", GH_ParamAccess.item);
            // Region attributes and area attributes are optional and Area Type has a default, but
            // Property has none, so without a property no region is created.
            pManager[1].Optional = pManager[4].Optional = true;
        }
        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        /// <param name="pManager"></param>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("StructureRegion", "R", "Structural Model Region", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Brep b = null;
            if (DA.GetData(0, ref b))
            {
                // Brep.Scale changes the Brep in place, so the scaling works on a duplicate and
                // leaves the input geometry unscaled.
                b = b.DuplicateBrep();
                b.Scale(SolviFen.SolviFen.mScaleFromCAD);
                GH_RegionAtts gha = new GH_RegionAtts();
                DA.GetData(1, ref gha);

                AREATYPE typ = AREATYPE.SHELL_MEMBRANE;
                int itmp = 0;
                // Without a value the type stays SHELL_MEMBRANE; otherwise the integer is cast
                // straight to AREATYPE.
                if (DA.GetData(2, ref itmp))
                {
                    try
                    {
                        typ = (AREATYPE)itmp;
                    }
                    catch (Exception) { }
                }
                int pid = 1;
                if (DA.GetData(3, ref pid))
                {
                    GH_AreaAtts gha2 = new GH_AreaAtts();
                    DA.GetData(4, ref gha2);
                    List<int> generatedAreaIDs = new List<int>();
                    // Node tolerance comes from the region attributes, and values under 0.0001 are
                    // replaced by the active document's absolute tolerance in scaled units; for
                    // example, 0.01 with a factor of 1000 gives 10. With no active document, the
                    // small value is kept.
                    double theTol = gha.mNodeTol;
                    if (theTol < 0.0001)
                    {

                        RhinoDoc doc = RhinoDoc.ActiveDoc;
                        if (doc != null)
                            theTol = doc.ModelAbsoluteTolerance * SolviFen.SolviFen.mScaleFromCAD;
                    }
                    IStructRegion sr = pelnoVan.allocateRegion(b, gha.Value, gha2.Value, typ, pid, theTol, generatedAreaIDs);
                    // Generated area IDs are tracked only when a region is returned.
                    if (sr != null)
                    {
                        GH_SRegion goo = new GH_SRegion(sr);
                        DA.SetData(0, goo);
                        mExistData.Add(sr.ID);
                        mGeneratedAreaIds.AddRange(generatedAreaIDs);
                    }
                }
            }
        }
        public override Guid ComponentGuid
        {
            get { return new System.Guid("{9E7A39A4-41FD-4EDB-A36A-940759FBF45C}"); }
        }
        protected override Bitmap Icon
        {
            get
            {
                return Properties.Resources.Area;
            }
        }
    }
}
