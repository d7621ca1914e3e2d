/*
 * Two Grasshopper components turn a plane into a structural axis through pelnoVan.allocateAxis.
 * The returned axis is wrapped in a GH_StructAxis for output, and its ID is recorded in
 * mExistData. ClearData hands every recorded ID to pelnoVan.releaseAxis before the base clear, so
 * axes from earlier solutions are released when the component recomputes. The visible component
 * also takes an axis type and scales the plane origin by SolviFen.mScaleFromCAD. The hidden one
 * keeps the plane as given and always asks for LOCAL_AXIS.
 */
using System;
using System.Drawing;
using Grasshopper.Kernel;

using ZenviNia.Structure;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
    public class fenbeViaCreateAxis : valroLixCompStructureElement
    {
        public fenbeViaCreateAxis()
          : base(valroLix.mPref+"CreateAxis", "ggAxis", "Create Structural Axis")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        /// <summary>
        /// Releases each axis ID gathered by SolveInstance and only then empties the list. Clearing
        /// first would drop the IDs unreleased, and keeping them would release the same IDs again
        /// on the next clear.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseAxis(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddPlaneParameter("Plane Axis", "P", "Plane orientation of local axis", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name of Local Axis", GH_ParamAccess.item, "GH AXIS");
            pManager.AddIntegerParameter("Low ID", "LID", "Lowest Acceptable Identification number", GH_ParamAccess.item, 1);
            // One array of enum names is appended to the description and also passed to
            // setIntParameterWithEnum for the integer input at index 3, the fourth parameter added
            // here.
            string[] enumNames = Enum.GetNames(typeof(STRUCTAXISTYPE));
            pManager.AddIntegerParameter("AxisType", "T", "GSA Axis Type"+valroLixBasic.summarizeEnum(enumNames), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[3] as Grasshopper.Kernel.Parameters.Param_Integer, enumNames);
            // Name and Low ID may be left unconnected. The axis type input is not marked optional
            // but carries a default of 0.
            pManager[1].Optional = pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Local Axis", "A", "Structural Model Local Axis", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Plane gax = null;
            // These preset wrappers hold the same defaults as the registered inputs, so if GetData
            // yields nothing for name or Low ID the allocation still gets "GH AXIS" and 1.
            GH_String gstr = new GH_String("GH AXIS");
            GH_Integer gl = new GH_Integer(1);
            // Without a plane nothing is allocated and the output stays empty.
            if (DA.GetData(0, ref gax))
            {
                DA.GetData(1, ref gstr);
                DA.GetData(2, ref gl);
                // LOCAL_AXIS is used when input 3 gives no value; otherwise the integer is cast
                // straight to STRUCTAXISTYPE.
                STRUCTAXISTYPE sat = STRUCTAXISTYPE.LOCAL_AXIS;
                int atype = 0;
                if (DA.GetData(3, ref atype))
                {
                    try
                    {
                        sat = (STRUCTAXISTYPE)atype;
                    }
                    catch (Exception) { }
                }

                Plane pla = gax.Value;
                // A new plane is built from the scaled origin and the original X and Y axes, so
                // mScaleFromCAD changes only the position and the orientation is kept.
                IStructAxis ax = pelnoVan.allocateAxis(gl.Value, gstr.Value, new Plane(gax.Value.Origin * SolviFen.SolviFen.mScaleFromCAD, pla.XAxis, pla.YAxis), sat);
                // Only a non-null axis is output and recorded, so ClearData releases just the axes
                // that were actually allocated.
                if (ax != null)
                {
                    GH_StructAxis ns = new GH_StructAxis(ax);
                    DA.SetData(0, ns);
                    mExistData.Add(ax.ID);
                }
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{F97F9606-97CC-4C8D-BE9F-C43E149DCF75}"); }
        }
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.Axis;
    }
    /// <summary>
    /// Hidden variant with the same name and nickname as fenbeViaCreateAxis but its own GUID and
    /// only three inputs, with no axis type.
    /// </summary>
    public class fenbeViaCreateAxisSS_OBSOLETE : valroLixCompStructureElement
        {
        public fenbeViaCreateAxisSS_OBSOLETE()
          : base(valroLix.mPref + "CreateAxis", "ggAxis", "Create Structural Axis")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseAxis(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddPlaneParameter("Plane Axis", "P", "Plane orientation of local axis", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name of Local Axis", GH_ParamAccess.item, "GH AXIS");
            pManager.AddIntegerParameter("Low ID", "LID", "Lowest Acceptable Identification number", GH_ParamAccess.item, 1);
            pManager[1].Optional = pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Local Axis", "A", "Structural Model Local Axis", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Plane gax = null;
            GH_String gstr = new GH_String("GH AXIS");
            GH_Integer gl = new GH_Integer(1);
            if (DA.GetData(0, ref gax))
            {
                DA.GetData(1, ref gstr);
                DA.GetData(2, ref gl);
                // Unlike fenbeViaCreateAxis, the plane origin is passed without scaling from CAD
                // units.
                IStructAxis ax = pelnoVan.allocateAxis(gl.Value, gstr.Value, gax.Value, STRUCTAXISTYPE.LOCAL_AXIS);
                if (ax != null)
                {
                    GH_StructAxis ns = new GH_StructAxis(ax);
                    DA.SetData(0, ns);
                    mExistData.Add(ax.ID);
                }
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{a54cbed3-216d-402b-aba5-1d58fc4653a0}"); }
        }
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.Axis;
    }
}
