/*
 * Four hidden Grasshopper components that each build a Struct2DProp from name, thickness, material
 * and further inputs, and share one lifecycle. SolveInstance resolves the material from either a
 * GH_StructMaterial or text and scales the thickness by the CAD-to-model factor. It registers the
 * property through pelnoVan.allocate2dProp and records the resulting ID in mExistData before
 * outputting a GH_Struct2dProp. ClearData releases every recorded ID through
 * pelnoVan.release2dProp before the base clears its data, so each solution registers its
 * properties afresh. The variants differ mainly in their inputs: an optional decking profile plus
 * parameter set, a parameter set alone, or a long list of type, axis, mass, bending and in-plane
 * thickness and colour, with or without a lowest-ID input.
 */
using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure.Props;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Takes name, thickness, an optional profile, material and a parameter set; the profile is
    /// attached to the property after construction.
    /// </summary>
    public class fenbeViaCreateProp2dSS4_OBSOLETE : valroLixCompStructureAttributes
    {
        public fenbeViaCreateProp2dSS4_OBSOLETE() : base((string)(valroLix.mPref + "Create2DProp"), "ggP2d", "Create 2d Finite Element Prop") { }
        public override GH_Exposure Exposure
        {
            // Hidden exposure keeps the component off the toolbar, while files that already
            // contain it still load it by its GUID.
            get { return GH_Exposure.hidden; }
        }
        public override void ClearData()
        {
            // Every property this instance registered is released first, then the list is emptied,
            // so the same IDs are not released again on the next clear.
            for (int a = 0; a < mExistData.Count; a++)
                pelnoVan.release2dProp(mExistData[a]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of 2D Property", GH_ParamAccess.item);
            pManager.AddNumberParameter("Thickness", "t", "Thickness of 2D Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Profile Definition", "P", "Optional Profile Definition which allow for a 2D decking slab profile", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Optional Material, defaults to Steel", GH_ParamAccess.item);
            pManager.AddGenericParameter("Parameters", "P", "2d Property Parameters", GH_ParamAccess.item);
            // Profile, material and parameters (indices 2 to 4) are optional; name and thickness
            // are required.
            pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("FEProp", "P", "Structure Finite Element Property", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_String na = null;
            // Nothing is output unless both name and thickness arrive; the nested checks skip the
            // rest otherwise.
            if (DA.GetData(0, ref na))
            {
                GH_Number gnt = null;
                if (DA.GetData(1, ref gnt))
                {
                    IGH_Goo im = null;
                    ZenviNia.Structure.StructMaterial mat = null;

                    ZenviNia.Structure.GSA.GSA2DProfileDefinition profile = null;
                    GH_2DProfileDefinition gghp = null;
                    // profile stays null when no profile is connected and is assigned as null
                    // below.
                    if (DA.GetData(2, ref gghp))
                        profile = gghp.Value;

                    // With no material connected, mat stays null and is handed to the constructor
                    // as such.
                    if (DA.GetData(3, ref im))
                    {
                        string str = "";
                        if (im is GH_StructMaterial)
                            mat = (im as GH_StructMaterial).Value;
                        else
                        {
                            // Any input that is not a GH_StructMaterial must cast to text, which
                            // becomes the name of a new StructMaterial; anything else reports an
                            // error and no property is created.
                            if (!im.CastTo<string>(out str))
                            {
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Material");
                                return;
                            }
                            mat = new ZenviNia.Structure.StructMaterial(0, str);
                        }
                    }
                  
                    // A default Parameters set is wrapped first, so an unconnected parameter input
                    // keeps it and a connected one replaces o.
                    GH_Struct2dPropParams o = new GH_Struct2dPropParams(new Struct2DProp.Parameters());
                    DA.GetData(4, ref o);
                    // Thickness is converted by the CAD scale, e.g. 250 with a factor of 0.001
                    // becomes 0.25.
                    Struct2DProp prop = new Struct2DProp(0, na.Value, gnt.Value * ZenviNia.SolviFen.SolviFen.mScaleFromCAD, mat, o.Value) { m2DProfileDefinition = profile };
                    // prop.ID is read only after this call and is recorded so ClearData can
                    // release the registration.
                    pelnoVan.allocate2dProp(prop);
                    mExistData.Add(prop.ID);
                    GH_Struct2dProp gstr = new GH_Struct2dProp(prop);
                    DA.SetData(0, gstr);
                }
            }
        }
        public override Guid ComponentGuid
        {
            // Each variant has its own fixed GUID, which Grasshopper uses to match the component
            // in saved definitions; changing it breaks that match.
            get { return new Guid("{D084A871-38FD-49D4-83CC-73ABFDB2C1A7}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mAddFE; }
        }
    }
    /// <summary>
    /// Same as the previous class without the profile input: name, thickness, material and
    /// parameter set.
    /// </summary>
    public class fenbeViaCreateProp2dSS3_OBSOLETE : valroLixCompStructureAttributes
    {
        public fenbeViaCreateProp2dSS3_OBSOLETE() : base((string)(valroLix.mPref + "Create 2d Finite Element Prop"), "ggP2d", "Create 2d Finite Element Prop") { }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }
        public override void ClearData()
        {
            for (int a = 0; a < mExistData.Count; a++)
                pelnoVan.release2dProp(mExistData[a]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of 2D Property", GH_ParamAccess.item);
            pManager.AddNumberParameter("Thickness", "t", "Thickness of 2D Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Optional Material, defaults to Steel", GH_ParamAccess.item);
            pManager.AddGenericParameter("Parameters", "P", "2d Property Parameters", GH_ParamAccess.item);
            // Material and parameters (indices 2 and 3) are optional.
            pManager[2].Optional = pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("FEProp", "P", "Structure Finite Element Property", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // index advances once per read, including reads inside if conditions, so each GetData
            // reaches the next input in registration order.
            int index = 0;
            GH_String na = null;
            if (DA.GetData(index++, ref na))
            {
                GH_Number gnt = null;
                if (DA.GetData(index++, ref gnt))
                {
                    IGH_Goo im = null;
                    ZenviNia.Structure.StructMaterial mat = null;
                    // A connected material that cannot be resolved stops the solve; an unconnected
                    // one leaves mat null.
                    if (DA.GetData(index++, ref im))
                    {
                        string str = "";
                        if (im is GH_StructMaterial)
                            mat = (im as GH_StructMaterial).Value;
                        else
                        {
                            if (!im.CastTo<string>(out str))
                            {
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Material");
                                return;
                            }
                            mat = new ZenviNia.Structure.StructMaterial(0, str);
                        }
                    }
                    GH_Struct2dPropParams o = new GH_Struct2dPropParams(new Struct2DProp.Parameters());
                    // GetData leaves o untouched when the parameter input is empty, so the default
                    // set survives.
                    DA.GetData(index++, ref o);
                    // No profile definition is set on this variant's property.
                    Struct2DProp prop = new Struct2DProp(0, na.Value, gnt.Value * ZenviNia.SolviFen.SolviFen.mScaleFromCAD, mat, o.Value);
                    pelnoVan.allocate2dProp(prop);
                    mExistData.Add(prop.ID);
                    GH_Struct2dProp gstr = new GH_Struct2dProp(prop);
                    DA.SetData(0, gstr);
                }
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{F9358A6B-4744-48c6-8051-F5B0C1704DF1}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mAddFE; }
        }
    }
    /// <summary>
    /// Takes a long input list: lowest acceptable ID, area element type, axis choice, additional
    /// mass, bending and in-plane thickness with their percentages, and colour. Fabric types are
    /// rejected.
    /// </summary>
    public class fenbeViaCreateProp2dSS2_OBSOLETE : valroLixCompStructureAttributes
    {
        public fenbeViaCreateProp2dSS2_OBSOLETE() : base((string)(valroLix.mPref + "Create 2d Finite Element Prop"), "ggP2d", "Create 2d Finite Element Prop") { }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }
        public override void ClearData()
        {
            for (int a = 0; a < mExistData.Count; a++)
                pelnoVan.release2dProp(mExistData[a]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of 2D Property", GH_ParamAccess.item);
            // Defaults to 1; the value is passed to allocate2dProp as its second argument.
            pManager.AddIntegerParameter("ID", "I", "Lowest acceptable ID", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Thickness", "t", "Thickness of 2D Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Optional Material, defaults to Steel", GH_ParamAccess.item);
            ggAreaType pl = new ggAreaType();
            // The area type input gets 2 as persistent data, which SolveInstance casts to
            // PROP2DTYPE.
            pl.SetPersistentData(new object[] { 2 });
            pManager.AddParameter(pl, "Area Element Type", "T", "Area Element Type", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Global Axis", "A", "Global Axis, local if false", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Additional Mass", "M", "Additional Mass (kg/m2)", GH_ParamAccess.item, 0.0);
            pManager.AddNumberParameter("Bending Thickness", "B", "Bending Thickness", GH_ParamAccess.item);
            pManager.AddNumberParameter("Bending Thickness Percentage", "%", "Bending Thickness Percentage", GH_ParamAccess.item, 100.0);
            pManager.AddNumberParameter("InPlane Thickness", "P", "In Plane Thickness", GH_ParamAccess.item);
            pManager.AddNumberParameter("InPlane Thickness Percentage", "%", "Inplane Thickness Percentage", GH_ParamAccess.item, 100.0);
            pManager.AddColourParameter("Colour", "C", "Colour", GH_ParamAccess.item);
            // Optional inputs are ID, material, area type, bending thickness, in-plane thickness
            // and colour (indices 1, 3, 4, 7, 9 and 11); the rest are required or carry defaults.
            pManager[1].Optional = pManager[3].Optional = pManager[4].Optional = pManager[7].Optional = pManager[9].Optional = pManager[11].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Finite Element Property", "P", "Structure Finite Element Property", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int index = 0;
            // id starts at 1 and iint at 0, the values kept if those inputs yield nothing.
            int id = 1;
            int iint = 0;
            GH_String na = null;
            if (DA.GetData(index++, ref na))
            {
                DA.GetData(index++, ref id);
                GH_Number gnt = null;
                if (DA.GetData(index++, ref gnt))
                {
                    IGH_Goo im = null;
                    ZenviNia.Structure.StructMaterial mat = null;
                    if (DA.GetData(index++, ref im))
                    {
                        string str = "";
                        if (im is GH_StructMaterial)
                            mat = (im as GH_StructMaterial).Value;
                        else
                        {
                            if (!im.CastTo<string>(out str))
                            {
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Material");
                                return;
                            }
                            mat = new ZenviNia.Structure.StructMaterial(0, str);
                        }
                    }
                    // PLATE is the fallback before the integer from input 4 is cast to the enum.
                    ZenviNia.Structure.Props.Struct2DProp.PROP2DTYPE iType = ZenviNia.Structure.Props.Struct2DProp.PROP2DTYPE.PLATE;
                    DA.GetData(index++, ref iint);
                    try { iType = (ZenviNia.Structure.Props.Struct2DProp.PROP2DTYPE)iint; }
                    catch (Exception) { }
                    // Fabric types need their own component, so they stop the solve here.
                    if (iType == ZenviNia.Structure.Props.Struct2DProp.PROP2DTYPE.FABRIC)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Use Specific Fabric Property!");
                        return;
                    }
                    GH_Boolean glocal = null;
                    // Global Axis and Additional Mass both have defaults, so glocal and gm are
                    // filled before their Value is read below.
                    DA.GetData(index++, ref glocal);
                    GH_Number gm = null, gb1 = null, gb = null, gp1 = null, gp = null;
                    double percB = 100, percP = 100;
                    bool b1u = true, b2u = true;
                    DA.GetData(index++, ref gm);
                    GH_Colour ghc = null;
                    // Each branch reads exactly two inputs so index stays aligned. With a bending
                    // thickness, percB = thickness × scale × percentage, e.g. 200 × 0.001 × 100 =
                    // 20, and b1u becomes false. Without it, percB is the percentage alone, e.g.
                    // 80, and b1u stays true.
                    if (DA.GetData(index++, ref gb1))
                    {
                        b1u = false;
                        percB = gb1.Value * ZenviNia.SolviFen.SolviFen.mScaleFromCAD;
                        if (DA.GetData(index++, ref gb))
                            percB *= gb.Value;
                    }
                    else if (DA.GetData(index++, ref gb))
                        percB = gb.Value;
                    // In-plane values follow the same rule through percP and b2u, using the
                    // in-plane thickness and its percentage.
                    if (DA.GetData(index++, ref gp1))
                    {
                        b2u = false;
                        percP = gp1.Value * ZenviNia.SolviFen.SolviFen.mScaleFromCAD;
                        if (DA.GetData(index++, ref gp))
                            percP *= gp.Value;
                    }
                    else if (DA.GetData(index++, ref gp))
                        percP = gp.Value;
                    // Color.Empty is kept when no colour is connected.
                    System.Drawing.Color c = System.Drawing.Color.Empty;
                    if (DA.GetData(index++, ref ghc))
                        c = ghc.Value;
                    // This constructor overload takes colour, axis flag, material, type, scaled
                    // thickness, mass and the two value/flag pairs; no parameter set or profile is
                    // involved.
                    Struct2DProp prop = new Struct2DProp(0, na.Value, c, glocal.Value, mat, iType, gnt.Value * ZenviNia.SolviFen.SolviFen.mScaleFromCAD, gm.Value, percB, b1u, percP, b2u);
                    // Whatever allocate2dProp returns for the property, given id as second
                    // argument, is recorded and later passed to release2dProp by ClearData.
                    mExistData.Add(pelnoVan.allocate2dProp(prop, id));
                    GH_Struct2dProp gstr = new GH_Struct2dProp(prop);
                    DA.SetData(0, gstr);
                }
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{22CDADC9-B61F-49f3-B20E-65C2A77CB83F}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mAddFE; }
        }
    }
    /// <summary>
    /// Same inputs as the previous class minus the ID input; allocate2dProp always gets 1 as its
    /// second argument, and material is required.
    /// </summary>
    public class fenbeViaCreateProp2dSS_OBSOLETE : valroLixCompStructureAttributes
    {
        public fenbeViaCreateProp2dSS_OBSOLETE() : base((string)(valroLix.mPref + "Create 2d Finite Element Prop"), "ggP2d", "Create 2d Finite Element Prop") { }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }
        public override void ClearData()
        {
            for (int a = 0; a < mExistData.Count; a++)
                pelnoVan.release2dProp(mExistData[a]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of 2D Property", GH_ParamAccess.item);
            pManager.AddNumberParameter("Thickness", "t", "Thickness of 2D Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Material", GH_ParamAccess.item);
            ggAreaType pl = new ggAreaType();
            pl.SetPersistentData(new object[] { 2 });
            pManager.AddParameter(pl, "Area Element Type", "T", "Area Element Type", GH_ParamAccess.item);
            // Each Optional flag follows the AddParameter it refers to, since the index counts
            // parameters added so far. Area type, bending thickness, in-plane thickness and colour
            // end up optional.
            pManager[3].Optional = true;
            pManager.AddBooleanParameter("Global Axis", "A", "Global Axis, local if false", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Additional Mass", "M", "Additional Mass (kg/m2)", GH_ParamAccess.item, 0.0);
            pManager.AddNumberParameter("Bending Thickness", "B", "Bending Thickness", GH_ParamAccess.item);
            pManager[6].Optional = true;
            pManager.AddNumberParameter("Bending Thickness Percentage", "%", "Bending Thickness Percentage", GH_ParamAccess.item, 100.0);
            pManager.AddNumberParameter("InPlane Thickness", "P", "In Plane Thickness", GH_ParamAccess.item);
            pManager[8].Optional = true;
            pManager.AddNumberParameter("InPlane Thickness Percentage", "%", "Inplane Thickness Percentage", GH_ParamAccess.item, 100.0);
            pManager.AddColourParameter("Colour", "C", "Colour", GH_ParamAccess.item);
            pManager[10].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Finite Element Property", "P", "Structure Finite Element Property", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        { 
            GH_String na = null;
            // Inputs are read by fixed index here rather than a running counter.
            if (DA.GetData(0, ref na))
            {
                GH_Number gnt = null;
                if (DA.GetData(1, ref gnt))
                {
                    IGH_Goo im = null;
                    ZenviNia.Structure.StructMaterial mat = null;
                    // All remaining work sits inside the material read, so no property is produced
                    // without a material.
                    if (DA.GetData(2, ref im))
                    {
                        string str = "";
                        if (im is GH_StructMaterial)
                            mat = (im as GH_StructMaterial).Value;
                        else
                        {
                            // Here a material that is neither GH_StructMaterial nor text ends the
                            // solve without a runtime message.
                            if (!im.CastTo<string>(out str))
                            {
                                return;
                            }
                            mat = new ZenviNia.Structure.StructMaterial(0, str);
                        }
                        ZenviNia.Structure.Props.Struct2DProp.PROP2DTYPE iType = ZenviNia.Structure.Props.Struct2DProp.PROP2DTYPE.PLATE;
                        int iint = 0;
                        DA.GetData(3, ref iint);
                        try { iType = (ZenviNia.Structure.Props.Struct2DProp.PROP2DTYPE)iint; }
                        catch (Exception) { }
                        // Fabric types are refused here as well.
                        if (iType == ZenviNia.Structure.Props.Struct2DProp.PROP2DTYPE.FABRIC)
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Use Specific Fabric Property!");
                            return;
                        }
                        GH_Boolean glocal = null;
                        DA.GetData(4, ref glocal);
                        GH_Number gm = null, gb1 = null, gb = null, gp1 = null, gp = null;
                        double percB = 100, percP = 100;
                        bool b1u = true, b2u = true;
                        DA.GetData(5, ref gm);
                        // Inputs 6 to 9 give percB, b1u, percP and b2u by the same rule as the
                        // previous class, with fixed indices in place of the counter.
                        if (DA.GetData(6, ref gb1))
                        {
                            b1u = false;
                            percB = gb1.Value * ZenviNia.SolviFen.SolviFen.mScaleFromCAD;
                            if (DA.GetData(7, ref gb))
                                percB *= gb.Value;
                        }
                        else if (DA.GetData(7, ref gb))
                            percB = gb.Value;
                        if (DA.GetData(8, ref gp1))
                        {
                            b2u = false;
                            percP = gp1.Value * ZenviNia.SolviFen.SolviFen.mScaleFromCAD;
                            if (DA.GetData(9, ref gp))
                                percP *= gp.Value;
                        }
                        else if (DA.GetData(9, ref gp))
                            percP = gp.Value;
                        System.Drawing.Color c = System.Drawing.Color.Empty;
                        GH_Colour ghc = null;
                        if (DA.GetData(10, ref ghc))
                            c = ghc.Value;
                        Struct2DProp prop = new Struct2DProp(0, na.Value, c, glocal.Value, mat, iType, gnt.Value * ZenviNia.SolviFen.SolviFen.mScaleFromCAD, gm.Value, percB, b1u, percP, b2u);
                        // The second argument is fixed at 1 for this variant.
                        mExistData.Add(pelnoVan.allocate2dProp(prop, 1));
                        GH_Struct2dProp gstr = new GH_Struct2dProp(prop);
                        DA.SetData(0, gstr);
                    }
                }
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{1cddb4fe-842f-4206-befc-d7c9e2b3bdeb}"); }
        }
        /// <summary>
        /// All four variants share the mAddFE icon.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mAddFE; }
        }
    }
}
