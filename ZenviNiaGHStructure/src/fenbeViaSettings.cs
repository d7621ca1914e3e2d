/*
 * Grasshopper components that build stage, stage-property and general spring-property objects,
 * register each with pelnoVan, and release them again when the component's data is cleared. Each
 * SolveInstance reads its inputs, builds the object, calls the matching pelnoVan allocate method,
 * adds the resulting ID to the inherited mExistData list and outputs a wrapper goo. ClearData
 * walks mExistData, calls the matching release method for each ID, empties the list and then
 * defers to the base class. Allocate and release calls come in fixed pairs per component, so a
 * change to one side of a pair has to be matched on the other. The two hidden stage components
 * differ in the creep coefficient input and in how the colour is read; the two spring components
 * differ in whether per-axis material curves are attached.
 */
using System;
using System.Drawing;
using Grasshopper.Kernel;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using Rhino.DocObjects;
using Rhino.FileIO;
using Rhino.Commands;
using Rhino.Geometry;
using GH_IO.Serialization;
using Grasshopper.Kernel.Types;
using System.Security.Principal;
using System.IO.Compression;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Hidden stage component that makes one stage per solve, with a concrete creep coefficient Phi
    /// as a fifth input.
    /// </summary>
    public class fenbeViaCreateStageSS2_OBSOLETE : valroLixCompStructureAttributes
    {
        /// <summary>
        /// Both stage classes pass the same name, nickname and description, so only ComponentGuid
        /// tells them apart.
        /// </summary>
        public fenbeViaCreateStageSS2_OBSOLETE()
          : base(valroLix.mPref + "CreateStage", "ggStage", "Create Stage")
        {
        }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, while saved definitions that
        /// reference its GUID can still create it.
        /// </summary>
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            // The default of 1 is used when nothing is connected; the value goes unchanged to
            // StructStage, and the ID recorded later is read from the stage after allocation, not
            // from this input.
            pManager.AddIntegerParameter("Stage ID", "I", "Stage lowest acceptable ID", GH_ParamAccess.item, 1);
            // No default is given here, so when the input is unconnected SolveInstance keeps
            // Color.Empty.
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item);
            // List access means every connected item goes into the same stage; an empty list
            // leaves the stage's active set as "all".
            pManager.AddGenericParameter("Active Elements in Stage", "A", "Active elements in stage (Defaults to All).  This is early work in progress so please contact Alex if not behaving as intended!", GH_ParamAccess.list);
            // Defaults to 0 and is passed as the creep argument of StructStage.
            pManager.AddNumberParameter("Phi", "P", "Concrete Creep Coefficient", GH_ParamAccess.item, 0);
            // Only colour and active elements are optional; the name has no default, so an
            // unconnected name makes SolveInstance produce nothing.
            pManager[2].Optional = pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // One stage per solve iteration; list inputs on Name make several iterations and
            // several stages.
            pManager.AddGenericParameter("Stage", "S", "Stage", GH_ParamAccess.item);
        }

        /// <summary>
        /// Builds one stage from the inputs, registers it through pelnoVan, and records its ID so
        /// ClearData can release it.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            List<IGH_Goo> active = new List<IGH_Goo>();
            int id = 1;
            // The whole body depends on a name being read; without one nothing is allocated, no ID
            // is recorded and the output stays empty.
            if (DA.GetData(0, ref name))
            {
                DA.GetData(1, ref id);
                // GetData leaves the variable untouched when it fails, so an unconnected colour
                // input keeps Color.Empty.
                System.Drawing.Color col = System.Drawing.Color.Empty;
                DA.GetData(2, ref col);
                DA.GetDataList(3, active);
                double phi = 0;
                DA.GetData(4, ref phi);
                // "all" is kept whenever the active list is empty.
                string actives = "all";
                if (active.Count > 0)
                {
                    List<string> lst = new List<string>();
                    foreach (IGH_Goo i in active)
                    {
                        // Each item becomes one text token: beams and finite elements give their
                        // numeric ID, structural properties their ListToken, lists their name
                        // wrapped in double quotes, and anything else its ToString; the first
                        // matching type wins.
                        if (i is GH_Beam b)
                            lst.Add(b.Value.ID.ToString());
                        else if (i is GH_FiniteElem fe)
                            lst.Add(fe.Value.ID.ToString());
                        else if (i is GH_StructProp sp)
                            lst.Add((sp.Value as StructProp).ListToken());
                        else if (i is GH_List gl)
                            lst.Add("\"" + gl.Value.Name + "\"");
                        else
                            lst.Add(i.ToString());
                    }
                    // Tokens are joined with single spaces in input order; for example a beam with
                    // ID 12 followed by a list named Deck A gives 12 "Deck A".
                    actives = string.Join(" ", lst);
                }
                // The last two constructor arguments are fixed at 0 and an empty string.
                StructStage stg = new StructStage(id, name, col, actives, phi, 0, "");
                // The ID is recorded after allocation, so ClearData releases exactly the stages
                // that pelnoVan took in.
                pelnoVan.allocateStage(stg);
                // mExistData grows by one entry per solve iteration; three names in a list give
                // three stages and three recorded IDs.
                mExistData.Add(stg.ID);
                DA.SetData(0, new GH_StructStage(stg));
            }
        }
        /// <summary>
        /// Grasshopper calls ClearData before a new solution, so every stage from the previous run
        /// is released before new ones are allocated.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseStage(mExistData[i]);
            // Emptying the list after the loop means a second ClearData call releases nothing
            // twice.
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Adds nothing of its own to what the base class writes.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        /// <summary>
        /// The GUID identifies the component in saved definitions; changing it stops existing files
        /// from finding this component.
        /// </summary>
        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("{063C792A-2024-4F80-99F9-5ADD594B431A}");
            }
        }
        /// <summary>
        /// Shares its icon with the other stage components.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mCreateList; }
        }
    }
    /// <summary>
    /// Hidden stage component like the one above but with no Phi input; the creep coefficient is
    /// always passed as 0.
    /// </summary>
    public class fenbeViaCreateStageSS_OBSOLETE : valroLixCompStructureAttributes
    {
        public fenbeViaCreateStageSS_OBSOLETE()
          : base(valroLix.mPref + "CreateStage", "ggStage", "Create Stage")
        {
        }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Stage ID", "I", "Stage lowest acceptable ID", GH_ParamAccess.item, 1);
            // Here the colour has a default of Color.Empty as well as being optional.
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item, System.Drawing.Color.Empty);
            pManager.AddGenericParameter("Active Elements in Stage", "A", "Active elements in stage (Defaults to All).  This is early work in progress so please contact Alex if not behaving as intended!", GH_ParamAccess.list);
            pManager[2].Optional = pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Stage", "S", "Stage", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            List<IGH_Goo> active = new List<IGH_Goo>();
            int id = 1;
            if (DA.GetData(0, ref name))
            {
                DA.GetData(1, ref id);
                // The wrapper is created before the read, so col is never null and col.Value is
                // Color.Empty when input 2 gives nothing.
                GH_Colour col = new GH_Colour(System.Drawing.Color.Empty);
                DA.GetData(2, ref col);
                DA.GetDataList(3, active);
                string actives = "all";
                if (active.Count > 0)
                {
                    List<string> lst = new List<string>();
                    foreach (IGH_Goo i in active)
                    {
                        if (i is GH_Beam b)
                            lst.Add(b.Value.ID.ToString());
                        else if (i is GH_FiniteElem fe)
                            lst.Add(fe.Value.ID.ToString());
                        else if (i is GH_StructProp sp)
                            lst.Add((sp.Value as StructProp).ListToken());
                        else if (i is GH_List gl)
                            lst.Add("\"" + gl.Value.Name + "\"");
                        else
                            lst.Add(i.ToString());
                    }
                    // Same token format as the Phi component: space-separated IDs, property tokens
                    // and quoted list names.
                    actives = string.Join(" ", lst);
                }
                // The fifth argument is fixed at 0 because this component has no creep input.
                StructStage stg = new StructStage(id, name, col.Value, actives, 0, 0, "");
                pelnoVan.allocateStage(stg);
                mExistData.Add(stg.ID);
                DA.SetData(0, new GH_StructStage(stg));
            }
        }
        /// <summary>
        /// Releases every stage recorded by earlier solves, then empties the list so nothing is
        /// released twice.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseStage(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        /// <summary>
        /// Distinct GUID keeps this component separate from the Phi variant that shares its name.
        /// </summary>
        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("{4e9c3abd-c720-4b5e-b318-aca0c5847bd8}");
            }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mCreateList; }
        }
    }
    /// <summary>
    /// Pairs an element property with a stage property of the same kind for one stage and registers
    /// the pair with pelnoVan.
    /// </summary>
    public class fenbeViaCreateStageProp : valroLixCompStructureAttributes
    {
        public fenbeViaCreateStageProp()
          : base(valroLix.mPref +"CreateStageProp", "ggStageProp", "Create Stage Property")
        {
        }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.septenary; }
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // None of the three inputs is optional, so all of them must be connected for a result.
            pManager.AddGenericParameter("Stage", "S", "Stage", GH_ParamAccess.item);
            pManager.AddGenericParameter("Element Property", "E", "Element Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Stage Property", "P", "Stage Property", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Stage Property", "S", "Stage Property", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_StructStage sstg = null;
            if (DA.GetData(0,ref sstg))
            {
                // Only the stage's ID is taken from it, as the first StructStageProp argument.
                StructStage stg = sstg.Value as StructStage;
                GH_StructProp elProp = null;
                if (DA.GetData(1, ref elProp))
                {
                    StructStageProp ssp = null;
                    // The element property is tested as section, 2D, mass, link and then spring;
                    // the first match fixes both the StructStageProp type and the wrapper type
                    // that input 2 must be read as.
                    GH_StructPropSec st = elProp as GH_StructPropSec;
                    if (st != null)
                    {
                        GH_StructPropSec stSt = null;
                        // If input 2 cannot be read as the same wrapper type, ssp stays null; a
                        // section paired with a mass property, for example, ends in the warning
                        // below.
                        if (DA.GetData(2, ref stSt))
                            ssp = new StructStageProp(stg.ID, StructStageProp.Type.BEAM, st.Value.ID, stSt.Value.ID);
                    }
                    else
                    {
                        GH_Struct2dProp s2 = elProp as GH_Struct2dProp;
                        if (s2 != null)
                        {
                            GH_Struct2dProp s2St = null;
                            if (DA.GetData(2, ref s2St))
                                ssp = new StructStageProp(stg.ID, StructStageProp.Type.TWOD, s2.Value.ID, s2St.Value.ID);
                        }
                        else
                        {
                            GH_StructPropMass m = elProp as GH_StructPropMass;
                            if (m != null)
                            {
                                GH_StructPropMass mSt = null;
                                if (DA.GetData(2, ref mSt))
                                    ssp = new StructStageProp(stg.ID, StructStageProp.Type.MASS, m.Value.ID, mSt.Value.ID);
                            }
                            else
                            {
                                GH_StructPropLink l = elProp as GH_StructPropLink;
                                if (l != null)
                                {
                                    GH_StructPropLink lSt = null;
                                    if (DA.GetData(2, ref lSt))
                                        ssp = new StructStageProp(stg.ID, StructStageProp.Type.LINK, l.Value.ID, lSt.Value.ID);
                                }
                                else
                                {
                                    GH_StructPropSpring s = elProp as GH_StructPropSpring;
                                    if (s != null)
                                    {
                                        GH_StructPropSpring sSt = null;
                                        if (DA.GetData(2, ref sSt))
                                            ssp = new StructStageProp(stg.ID, StructStageProp.Type.SPRING, s.Value.ID, sSt.Value.ID);
                                    }
                                }
                            }
                        }
                    }
                    // ssp is null when the element property is none of the five handled types or
                    // the stage property is missing or of a different type.
                    if (ssp != null)
                    {
                        // allocateStageProp is matched by releaseStageProp in ClearData, and the
                        // ID is recorded only after allocation.
                        pelnoVan.allocateStageProp(ssp);
                        mExistData.Add(ssp.ID);
                        // The output uses the general GH_StructObj wrapper, not a type-specific
                        // one.
                        DA.SetData(0, new GH_StructObj(ssp));
                    }
                    else
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "XXX Unrecognize property, please contact support@vendor.example");
                }
            }
        }
        public override void ClearData()
        {
            // Stage properties are released with releaseStageProp, not the stage release used by
            // the stage components.
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseStageProp(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("{1744C201-9824-479d-9D70-A6F0D04A497A}");
            }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mCreateList; }
        }
    }
    /// <summary>
    /// Builds a general spring property from six stiffness values, an axis, a damping ratio, a name
    /// and a colour.
    /// </summary>
    public class fenbeViaCreatePropSpringGeneral : valroLixCompStructureAttributes
    {
        public fenbeViaCreatePropSpringGeneral()
          : base(valroLix.mPref +"CreatePropSpringGeneral", "ggPropSpringGen", "Create General Spring Property")
        {
        }
        public override GH_Exposure Exposure
        {
            // The component appears in the tertiary toolbar group and is shown only when obscure
            // components are displayed.
            get { return GH_Exposure.tertiary | GH_Exposure.obscure; }
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The ID has a default of 1, so the guard in SolveInstance passes even when the input
            // is unconnected.
            pManager.AddIntegerParameter("Property ID", "I", "Property ID", GH_ParamAccess.item, 1);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Axis", "A", "Axis", GH_ParamAccess.item, 0);
            // The stiffness inputs have no defaults and are optional, so unconnected ones stay 0
            // in SolveInstance.
            pManager.AddNumberParameter("X", "X", "X Stiffness (Newton / metre or Newton / radian)", GH_ParamAccess.item);
            pManager.AddNumberParameter("Y", "Y", "Y Stiffness (Newton / metre or Newton / radian)", GH_ParamAccess.item);
            pManager.AddNumberParameter("Z", "Z", "Z Stiffness (Newton / metre or Newton / radian)", GH_ParamAccess.item);
            pManager.AddNumberParameter("XX", "X", "XX Stiffness (Newton / radian)", GH_ParamAccess.item);
            pManager.AddNumberParameter("YY", "Y", "YY Stiffness (Newton / radian)", GH_ParamAccess.item);
            pManager.AddNumberParameter("ZZ", "Z", "ZZ Stiffness (Newton / radian)", GH_ParamAccess.item);
            pManager.AddNumberParameter("Damping", "D", "Damping Ratio", GH_ParamAccess.item, 0);
            // Inputs 0, 1 and 3 are not optional but all carry defaults, so the component still
            // solves with only defaults.
            pManager[2].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = pManager[10].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Spring Prop", "P", "General Spring Property", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int id = 0;
            if (DA.GetData(0, ref id))
            {
                string name = "";
                // col stays null unless input 2 is read, and then c stays Color.Empty.
                GH_Colour col = null;
                // Zero is what every unconnected stiffness or damping value is passed as.
                double x = 0, y = 0, z = 0, xx = 0, yy = 0, zz = 0, damp = 0;
                DA.GetData(1, ref name);
                System.Drawing.Color c = System.Drawing.Color.Empty;
                if (DA.GetData(2, ref col))
                    c = col.Value;
                int axis = 0;
                DA.GetData(3, ref axis);
                DA.GetData(4, ref x);
                DA.GetData(5, ref y);
                DA.GetData(6, ref z);
                DA.GetData(7, ref xx);
                DA.GetData(8, ref yy);
                DA.GetData(9, ref zz);
                DA.GetData(10, ref damp);
                // pelnoVan builds and registers the property from these values. The returned
                // object's ID is what must later be released.
                StructObj o = pelnoVan.allocateSpringPropGeneral(id, name, c, axis, x, y, z, xx, yy, zz, damp);
                // The ID of the returned object is recorded, not the ID input, since the two may
                // not match.
                mExistData.Add(o.ID);
                DA.SetData(0, new GH_StructPropSpring(o));
            }
        }
        public override void ClearData()
        {
            // releaseSpringProperty is the release paired with this component's spring allocation.
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseSpringProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("{541719B7-01E8-4E43-AF70-C03C1CA90989}");
            }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ZenviNia.Properties.Resources.NodeSupport; }
        }
    }
    /// <summary>
    /// Builds a general spring property in which each of the six axes can also carry a material
    /// curve, given by the curve's ID.
    /// </summary>
    public class fenbeViaCreatePropSpringGeneralWithCurves : valroLixCompStructureAttributes
    {
        public fenbeViaCreatePropSpringGeneralWithCurves()
          : base(valroLix.mPref + "CreatePropSpringGeneralCurves", "ggPropSpringGenCurves", "Create General Spring Property with Curves")
        {
        }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.tertiary | GH_Exposure.obscure; }
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Property ID", "I", "Property ID", GH_ParamAccess.item, 1);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Axis", "A", "Axis", GH_ParamAccess.item, 0);
            // Inputs alternate curve then stiffness for X, Y, Z, XX, YY and ZZ, so indices 4 to 15
            // interleave; SolveInstance reads the same indices, and both places must change
            // together.
            pManager.AddGenericParameter("X Curve", "XC", "X Material Curve", GH_ParamAccess.item);
            pManager.AddNumberParameter("X", "X", "X Stiffness (Newton / metre or Newton / radian)", GH_ParamAccess.item);
            pManager.AddGenericParameter("Y Curve", "YC", "Y Material Curve", GH_ParamAccess.item);
            pManager.AddNumberParameter("Y", "Y", "Y Stiffness (Newton / metre or Newton / radian)", GH_ParamAccess.item);
            pManager.AddGenericParameter("Z Curve", "ZC", "Z Material Curve", GH_ParamAccess.item);
            pManager.AddNumberParameter("Z", "Z", "Z Stiffness (Newton / metre or Newton / radian)", GH_ParamAccess.item);
            pManager.AddGenericParameter("XX Curve", "XXC", "XX Material Curve", GH_ParamAccess.item);
            pManager.AddNumberParameter("XX", "X", "XX Stiffness (Newton / radian)", GH_ParamAccess.item);
            pManager.AddGenericParameter("YY Curve", "YYC", "YY Material Curve", GH_ParamAccess.item);
            pManager.AddNumberParameter("YY", "Y", "YY Stiffness (Newton / radian)", GH_ParamAccess.item);
            pManager.AddGenericParameter("ZZ Curve", "ZZC", "ZZ Material Curve", GH_ParamAccess.item);
            pManager.AddNumberParameter("ZZ", "Z", "ZZ Stiffness (Newton / radian)", GH_ParamAccess.item);
            pManager.AddNumberParameter("Damping", "D", "Damping Ratio", GH_ParamAccess.item, 0);
            // Everything except ID, name and axis is optional, and those three have defaults.
            pManager[2].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = pManager[10].Optional = true;
            pManager[11].Optional= pManager[12].Optional = pManager[13].Optional = pManager[14].Optional = true;
            pManager[15].Optional = pManager[16].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Spring Prop", "P", "General Spring Property", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int id = 0;
            if (DA.GetData(0, ref id))
            {
                string name = "";
                GH_Colour col = null;
                double x = 0, y = 0, z = 0, xx = 0, yy = 0, zz = 0, damp = 0;
                DA.GetData(1, ref name);
                System.Drawing.Color c = System.Drawing.Color.Empty;
                if (DA.GetData(2, ref col))
                    c = col.Value;
                // A curve ID of 0 is passed for any axis with no curve connected.
                int axis = 0, xc=0, yc=0, zc=0, xxC=0, yyC=0, zzC=0;
                DA.GetData(3, ref axis);

                // c2 is reused for all six reads; this carries nothing over because each curve ID
                // is assigned only when its own GetData returns true.
                GH_MaterialCurve c2 = null;
                if (DA.GetData(4, ref c2))
                    xc = c2.Value.ID;
                DA.GetData(5, ref x);
                if (DA.GetData(6, ref c2))
                    yc = c2.Value.ID;
                DA.GetData(7, ref y);
                if (DA.GetData(8, ref c2))
                    zc = c2.Value.ID;
                DA.GetData(9, ref z);
                if (DA.GetData(10, ref c2))
                    xxC = c2.Value.ID;
                DA.GetData(11, ref xx);
                if (DA.GetData(12, ref c2))
                    yyC = c2.Value.ID;
                DA.GetData(13, ref yy);
                if (DA.GetData(14, ref c2))
                    zzC = c2.Value.ID;
                DA.GetData(15, ref zz);

                DA.GetData(16, ref damp);
                // The spring is built here with TYPE.GENERAL, alternating each stiffness with its
                // curve ID, and is registered through allocateSpringProp.
                StructObj o = pelnoVan.allocateSpringProp(new StructPropSpring(id, name, c, axis, ZenviNia.Structure.Props.StructPropSpring.TYPE.GENERAL, x, xc, y, yc,z, zc, xx, xxC, yy, yyC, zz, zzC, damp)); 
                mExistData.Add(o.ID);
                DA.SetData(0, new GH_StructPropSpring(o));
            }
        }
        public override void ClearData()
        {
            // Released through releaseSpringProperty, the same call the general spring component
            // uses.
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseSpringProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("4a6d0739-5414-4950-8e56-409edeb33e81");
            }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ZenviNia.Properties.Resources.NodeSupport; }
        }
    }
}
