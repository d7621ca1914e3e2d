/*
 * Grasshopper components that build structural materials and pass them downstream as goo: elastic
 * isotropic, elastic orthotropic, fabric, and a standard material chosen by integer, plus an enum
 * parameter for the standard list. Each SolveInstance reads its inputs by index, builds or
 * requests a material, registers it through pelnoVan.allocateMaterial and records an identifier in
 * the inherited mExistData list. ClearData releases every recorded identifier through
 * pelnoVan.releaseMaterial before the base clear, so each solve's allocations are paired with a
 * release on the next clear. Inputs are read positionally, so registration order and read order
 * must stay in step.
 */
using System;
using System.Drawing;

using Grasshopper.Kernel;
using ZenviNia.Structure;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class ggCreateEIMaterial : valroLixCompStructureAttributes
    {
        /// <summary>
        /// The display name is valroLix.mPref followed by the title, so every component in this
        /// family shares the same prefix.
        /// </summary>
        public ggCreateEIMaterial() : base(valroLix.mPref + "Create Elastic Isotropic Material", "ggEIM", "Create Elastic Isotropic Material") { }
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.secondary | GH_Exposure.obscure;
            }
        }
        /// <summary>
        /// Registration order fixes the indices SolveInstance reads: 0 name, 1 description, 2 E, 3
        /// ν, 4 G, 5 ρ, 6 α, 7 damping. Reordering these calls requires changing every DA.GetData
        /// index to match.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddTextParameter("Desc", "D", "Desc", GH_ParamAccess.item, "");
            // E is taken in pascals, so the default means 205 GPa. The G default of 0 below is
            // what triggers the computed shear modulus in SolveInstance.
            pManager.AddNumberParameter("Elastic Modulus Pa", "E", "Elastic Modulus Pascal", GH_ParamAccess.item, 205000000000.0);
            pManager.AddNumberParameter("Poisson's Ratio", "ν", "Poisson's Ratio", GH_ParamAccess.item, 0.3);
            pManager.AddNumberParameter("Shear Modulus Pa", "G", "Shear Modulus Pascal, 0 autocalc G = E /(2*1+ν)", GH_ParamAccess.item,0);
            pManager.AddNumberParameter("Density", "ρ", "Density kg/m3", GH_ParamAccess.item, 7850);
            pManager.AddNumberParameter("Coefficient of Thermal expansion", "α", "Coefficient of Thermal expansion / degree celsius", GH_ParamAccess.item, 0.000012);
            pManager.AddNumberParameter("Damping Ratio", "%", "Damping Ratio", GH_ParamAccess.item, 0.0);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Material", "M", "Structural Material", GH_ParamAccess.item);
        }
        /// <summary>
        /// Releases every material this component allocated in its last solution before clearing,
        /// so repeated solves do not keep old materials allocated.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseMaterial(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = null, description = null;
            double e = 0, nu = 0, g = 0, rho = 0, th = 0, damp = 0;
            // Name is the only input whose absence stops the solve. Returning here happens before
            // allocation, so nothing is added to mExistData for this solve.
            if (!DA.GetData(0, ref name))
                return;
            // The results of these reads are ignored. A read that gets no data leaves the variable
            // at its prior value, which is 0 for the numeric fields.
            DA.GetData(1, ref description);
            DA.GetData(2, ref e);
            DA.GetData(3, ref nu);
            // Before the G input is read, g is set to E/(2(1+ν)). With the defaults, 205e9/(2*1.3)
            // ≈ 78.85e9 Pa.
            g = e / (2 * (1 + nu));
            DA.GetData(4, ref g);
            // G is recomputed when the input is 0, its default. This means a shear modulus of
            // exactly 0 can never be passed through.
            if(g==0)
                g = e / (2 * (1 + nu));
            DA.GetData(5, ref rho);
            DA.GetData(6, ref th);
            DA.GetData(7, ref damp);
            // The first constructor argument is always 0 here. The fabric component instead passes
            // its own ID input.
            StructMaterialElasticIso m = new StructMaterialElasticIso(0, name, e, nu, g, rho, th, damp) { Description = description };
            // The handle returned here is kept so that ClearData can release it later.
            mExistData.Add(pelnoVan.allocateMaterial(m, false));
            GH_StructMaterial goo = new GH_StructMaterial(m);
            DA.SetData(0, goo);
        }
        /// <summary>
        /// Adds nothing beyond the base class's data, so the component keeps no extra saved state
        /// of its own.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("{2472516f-60b3-4c54-a951-3433a64a04d0}");
            }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // The same bitmap is used by all four material components in this file.
                return Properties.Resources.rhMaterial;
            }
        }
    }
    /// <summary>
    /// Derives from valroLixCompStructureAttributeMaterial, whereas the other material components
    /// in this file use valroLixCompStructureAttributes.
    /// </summary>
    public class ggCreateOrthotropicMaterial : valroLixCompStructureAttributeMaterial
    {
        public ggCreateOrthotropicMaterial() : base(valroLix.mPref + "Create Elastic Orthotropic Material", "ggEOM", "Create Elastic Orthotropic Material") { }
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.secondary | GH_Exposure.obscure;
            }
        }
        /// <summary>
        /// Indices are 0 name, 1 material type, 2 E, 3 ν, 4 ρ, 5 α, 6 G, 7 damping, 8 color. Here G
        /// comes after α, unlike the isotropic component where G is input 4.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            ggStructMaterialType mType = new ggStructMaterialType();
            // A default GH_StructMaterialType is stored as persistent data, so the type input has
            // a value even when nothing is connected.
            mType.SetPersistentData(new GH_StructMaterialType());
            pManager.AddParameter(mType, "Standard Structure Material", "M", "Standard Structure Material", GH_ParamAccess.item);
            pManager.AddVectorParameter("Elastic Modulus Pa", "E", "Elastic Modulus Pascal", GH_ParamAccess.item, new Vector3d(205000000000.0, 205000000000.0, 205000000000.0));
            pManager.AddVectorParameter("Poisson's Ratio", "ν", "Poisson's Ratio x", GH_ParamAccess.item, new Vector3d(0.3, 0.3, 0.3));
            pManager.AddNumberParameter("Density", "ρ", "Density kg/m3", GH_ParamAccess.item, 7850);
            pManager.AddVectorParameter("Coefficient of Thermal expansion", "α", "Coefficient of Thermal expansion / degree celsius", GH_ParamAccess.item, new Vector3d(0.000012, 0.000012, 0.000012));
            pManager.AddVectorParameter("Shear Modulus Pa", "G", "Shear Modulus Pascal , 0 autocalc G = E /(2*1+ν)", GH_ParamAccess.item, new Vector3d(0,0,0));
            pManager.AddNumberParameter("Damping Ratio", "%", "Damping Ratio", GH_ParamAccess.item, 0.0);
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item,Color.Empty);
            // Inputs 6 (G) and 8 (Color) are optional. A missing G keeps the computed vector from
            // line 400, and a missing Color keeps Color.Empty.
            pManager[6].Optional = pManager[8].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Othotropic Material", "M", "Structural Orthotropic Material", GH_ParamAccess.item);
        }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseMaterial(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // These wrappers start null and are dereferenced below without checks. Each therefore
            // relies on its registered default or a connection to supply a value.
            GH_String name = null;
            GH_Number rho = null, damping = null;
            GH_Vector modulus = null, poisson = null, g = null, cte = null;
            GH_Colour color = new GH_Colour(Color.Empty);
            GH_StructMaterialType type = new GH_StructMaterialType();
            if (!DA.GetData(0, ref name))
                return;
            // i advances after each read, so the sequence of GetData calls must follow the
            // registration order exactly.
            int i = 1;
            DA.GetData(i++, ref type);
            DA.GetData(i++, ref modulus);
            DA.GetData(i++, ref poisson);
            DA.GetData(i++, ref rho);
            DA.GetData(i++, ref cte);
            // Each axis uses its own E and ν, so for example X gives E.X/(2(1+ν.X)). The modulus
            // and poisson values are read before this line.
            g = new GH_Vector(new Vector3d(modulus.Value.X / (2 * (1 + poisson.Value.X)), modulus.Value.Y / (2 * (1 + poisson.Value.Y)), modulus.Value.Z / (2 * (1 + poisson.Value.Z))));
            DA.GetData(i++, ref g);
            // Vector3d is a struct, so gT is a local copy whose components can be overwritten one
            // by one. For example, with G input (30e9, 0, 0) and default E and ν, X stays 30e9
            // while Y and Z become 205e9/2.6 ≈ 78.85e9.
            Vector3d gT = g.Value;
            // Each component that is 0 is recomputed on its own, so other axes given explicitly
            // are kept.
            if (gT.X == 0)
                gT.X = modulus.Value.X / (2 * (1 + poisson.Value.X));
            if (gT.Y == 0)
                gT.Y = modulus.Value.Y / (2 * (1 + poisson.Value.Y));
            if (gT.Z == 0)
                gT.Z = modulus.Value.Z / (2 * (1 + poisson.Value.Z));
            DA.GetData(i++, ref damping);
            DA.GetData(i++, ref color);
            // The constructor order is name, type, E xyz, ν xyz, ρ, α xyz, G xyz, damping, which
            // differs from the input order. The color from input 8 is set afterwards through the
            // initializer.
            StructMaterialElasticOrtho m = new StructMaterialElasticOrtho(0, name.Value, type.Value, modulus.Value.X, modulus.Value.Y, modulus.Value.Z, poisson.Value.X, poisson.Value.Y, poisson.Value.Z, rho.Value, cte.Value.X, cte.Value.Y, cte.Value.Z, gT.X, gT.Y, gT.Z, damping.Value) { Color = color.Value };
            mExistData.Add(pelnoVan.allocateMaterial(m, false));
            GH_StructMaterial goo = new GH_StructMaterial(m);
            DA.SetData(0, goo);
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("{a2c4a297-ab78-4c48-9e50-15a21cf6c1ca}");
            }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.rhMaterial;
            }
        }
    }
    public class ggCreateFabMaterial : valroLixCompStructureAttributes
    {
        public ggCreateFabMaterial() : base(valroLix.mPref + "Create Fabric Material", "ggFM", "Create Fabric Material") { }
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.secondary | GH_Exposure.obscure;
            }
        }
        /// <summary>
        /// Indices are 0 name, 1 ID, 2 warp modulus, 3 weft modulus, 4 ν, 5 G, 6 compression. The
        /// moduli are per length (N/m), not pascals as in the other components.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddIntegerParameter("ID", "I", "ID", GH_ParamAccess.item);
            pManager.AddNumberParameter("Fabric Warp Modulus N/m", "Ex", "Fabric Warp Modulus N/m", GH_ParamAccess.item, 800000);
            pManager.AddNumberParameter("Fabric Weft Modulus N/m", "Ey", "Fabric Weft Modulus N/m", GH_ParamAccess.item, 400000);
            pManager.AddNumberParameter("Poisson's Ratio", "ν", "Poisson's Ratio", GH_ParamAccess.item, 0.45);
            pManager.AddNumberParameter("Shear Modulus N/m", "G", "Shear Modulus N/m", GH_ParamAccess.item, 30000);
            pManager.AddBooleanParameter("Compression", "C", "Compression", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Material", "M", "Fabric Material", GH_ParamAccess.item);
        }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseMaterial(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Both a name and an ID are required; if either is missing, the component produces no
        /// output.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = null;
            if (!DA.GetData(0, ref name))
                return;
            // The starting value 1 is never used, because a failed read returns before id is read
            // again.
            int id = 1;
            if (!DA.GetData(1, ref id))
                return;
            double x = 0, y = 0, m = 0, n = 0;
            DA.GetData(2, ref x);
            DA.GetData(3, ref y);
            // Input 4 (ν) goes to n and input 5 (G) goes to m. The constructor receives them as x,
            // y, n, m, in that order.
            DA.GetData(4, ref n);
            DA.GetData(5, ref m);
            bool compression = false;
            DA.GetData(6, ref compression);
            // The ID input is passed in directly, and that same ID is recorded for release, rather
            // than a handle returned by allocateMaterial.
            StructMaterialFabric f = new StructMaterialFabric(id, name, x, y, n, m, compression);
            // The goo wraps f before allocation. allocateMaterial's return value is discarded
            // here.
            GH_StructFabricMaterial goo = new GH_StructFabricMaterial(f);
            pelnoVan.allocateMaterial(f, false);
            DA.SetData(0, goo);
            // The ID is recorded only after output is set. Two fabric solves with the same ID
            // input record that ID twice, and ClearData releases it once per entry.
            mExistData.Add(id);
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("{c54758c1-6457-45f4-a62f-1c75f5c2a2cc}");
            }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.rhMaterial;
            }
        }
    }
    public class ggCreateMaterial : valroLixCompStructureAttributes
    {
        public ggCreateMaterial() : base(valroLix.mPref + "Create Material","ggMat","Create Structural Material") { }
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.secondary;
            }
        }
        /// <summary>
        /// The only input is an integer selecting a member of StructMaterial.StandardMaterials.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            ggStandardMaterial mType = new ggStandardMaterial();
            // The default is index 0 of StandardMaterials. The names come from the enum's
            // declaration order, and that order fixes which integer selects which material.
            mType.SetPersistentData(0);
            string[] names = Enum.GetNames(typeof(StructMaterial.StandardMaterials));
            // The same names array feeds both the parameter setup and the description text built
            // below, so both list the enum members in the same order.
            valroLixBasic.setIntParameterWithEnum(mType, names);
            pManager.AddParameter(mType, "Standard Structure Material", "M", "Standard Structure Material " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Material", "M", "Structural Material", GH_ParamAccess.item);
        }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseMaterial(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The starting value undefined is replaced by the cast whenever the integer read
            // succeeds, so it only remains if the cast itself throws.
            StructMaterial.StandardMaterials type = StructMaterial.StandardMaterials.undefined;
            int i = 0;
            if (!DA.GetData(0, ref i))
                return;
            // A cast from int to an enum does not throw, so an integer that names no member is
            // passed through unchanged.
            try { type = (StructMaterial.StandardMaterials)i; }
            catch (Exception) { }

            // Unlike the other components, this overload takes only the enum value and returns the
            // material. The ID recorded next is read from the returned object.
            StructMaterial m = pelnoVan.allocateMaterial(type);
            // The ID of the allocated material is recorded so that ClearData can release it.
            mExistData.Add(m.ID);
            DA.SetData(0, new GH_StructMaterial(m));
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("{06fc2c07-95a8-4d2d-85a6-5f65608021c5}");
            }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.rhMaterial;
            }
        }
    }

    /// <summary>
    /// An enum parameter over StructMaterial.StandardMaterials. It is the parameter type
    /// ggCreateMaterial instantiates for its single input.
    /// </summary>
    public class ggStandardMaterial : ggEnumParam<StructMaterial.StandardMaterials>
    {
        /// <summary>
        /// Passes two strings to the ggEnumParam base constructor, whereas the unit parameters
        /// elsewhere call the parameterless base.
        /// </summary>
        public ggStandardMaterial() : base("ReferenceData", "StructMaterial") { }

        public override Guid ComponentGuid
        {
            get { return new Guid("{086aadc5-7f8a-4353-aaaf-83df7cdd5606}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // Uses the NodeRestraint bitmap rather than the material icon used by the
                // components above.
                return Properties.Resources.NodeRestraint;
            }
        }
    }
}
