/*
 * A hidden component that parses a list of text data lines into a structural model through
 * pelnoVan.extractModel. The Insert flag chooses whether the parsed objects go into the plugin
 * database or are used only for reference. The parsed nodes, beams, area elements, materials,
 * section and area properties, load cases and lists come back in typed lists. Each object is then
 * wrapped in its matching Grasshopper goo type and written to the output at the same position as
 * in the registration order. Every warning the parser reports is raised as a runtime error on the
 * component.
 */
using ZenviNia.Structure;
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Besides deriving from the project base class, it also implements valroLixImportModel.
    /// </summary>
    public class ggImportDataSS_OBSOLETE : valroLixCompProject, valroLixImportModel
    {
        public ggImportDataSS_OBSOLETE() : base(valroLix.mPref + "ImportData", "ggID", "Import Structural Analysis Data")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Data", "D", "Data Lines", GH_ParamAccess.list);
            // Flatten merges all incoming branches into one list, so data lines from any tree
            // shape reach a single SolveInstance call together.
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            // Defaults to true, so the data is inserted into the database unless the user sets
            // this input to false.
            pManager.AddBooleanParameter("Database Insert", "I", "Insert Data into Grasshopper Plugin Database, else used for reference", GH_ParamAccess.item, true);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Output indices follow this order, and the SetDataList calls below depend on it:
            // Nodes is 0 and Lists/Groups is 9.
            pManager.AddGeometryParameter("Nodes", "Nodes", "Structural Model Nodes", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Curve Elements", "Curve El", "Curve Elements", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Area Elements", "Area El", "Area Elements", GH_ParamAccess.list);
            pManager.AddGenericParameter("Material", "Materials", "Materials", GH_ParamAccess.list);
            pManager.AddGenericParameter("Section Properties", "SecProps", "Section Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("Area Properties", "AreaProps", "Area Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Cases", "LoadCases", "Load Cases", GH_ParamAccess.list);
            pManager.AddGenericParameter("Analysis Cases", "AnalysisCases", "Analysis Cases", GH_ParamAccess.list);
            pManager.AddGenericParameter("Constraints", "Constraints", "Constraints NOT IMPLEMENTED YET", GH_ParamAccess.list);
            pManager.AddGenericParameter("Lists/Groups", "Lists", "Lists/Groups", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Axis", "Axis", "Axis NOT IMPLEMENTED YET", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Lines", "Lines", "Lines", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Areas", "Areas", "Areas", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Regions", "Regions", "Regions", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<string> lines = new List<string>();
            // If the list cannot be read, the method returns without setting any output.
            if (DA.GetDataList(0, lines))
            {
                // The false starting value is kept only if reading the input fails, because the
                // input itself defaults to true.
                bool insert = false;
                DA.GetData(1, ref insert);
                // These empty lists act as out-buffers that extractModel fills; warnings is passed
                // by ref for the same purpose.
                List<StructNode> nodes = new List<StructNode>();
                List<ZenviNia.Structure.Elements.IStructBeam> beams = new List<ZenviNia.Structure.Elements.IStructBeam>();
                List<ZenviNia.Structure.Elements.IStructFiniteElement> elements = new List<ZenviNia.Structure.Elements.IStructFiniteElement>();
                List<ZenviNia.Structure.StructMaterial> materials = new List<ZenviNia.Structure.StructMaterial>();
                List<ZenviNia.Structure.Props.StructPropSec> secprops = new List<ZenviNia.Structure.Props.StructPropSec>();
                List<ZenviNia.Structure.Props.Struct2DProp> structprop2d = new List<ZenviNia.Structure.Props.Struct2DProp>();
                List<ZenviNia.Structure.StructLists.StructList> structlists = new List<ZenviNia.Structure.StructLists.StructList>();
                List<ZenviNia.Structure.StructLoads.StructLoadCase> loadcases = new List<ZenviNia.Structure.StructLoads.StructLoadCase>();
                List<ZenviNia.Structure.StructLoads.StructLoadCaseCombination> loadcombinations = new List<ZenviNia.Structure.StructLoads.StructLoadCaseCombination>();
                List<string> warnings = new List<string>();
                // The parse format version comes from the BakeOptions of the settings object
                // obtained for this component.
                pelnoVan.extractModel(valroLixSettingsDocObject.EnsureSettings(this).BakeOptions.Version, lines, insert, nodes, beams, elements, materials, secprops, structprop2d, structlists, loadcases, loadcombinations, ref warnings);

                // Errors mark the component red, so any parser warning shows as a failure even
                // when some objects were extracted.
                foreach (string warn in warnings)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, warn);

                // Each list is pre-sized to its source count and wrapped one to one in the same
                // order, so three parsed nodes become three GH_Node items at indices 0 to 2.
                List<GH_Node> resultnodes = new List<GH_Node>(nodes.Count);
                for (int i = 0; i < nodes.Count; i++)
                    resultnodes.Add(new GH_Node(nodes[i]));
                List<GH_Beam> resultbeams = new List<GH_Beam>(beams.Count);
                for (int i = 0; i < beams.Count; i++)
                    resultbeams.Add(new GH_Beam(beams[i]));
                List<GH_FiniteElem> resultelements = new List<GH_FiniteElem>(elements.Count);
                for (int i = 0; i < elements.Count; i++)
                    resultelements.Add(new GH_FiniteElem(elements[i]));
                List<GH_StructMaterial> resultmaterials = new List<GH_StructMaterial>(materials.Count);
                for (int i = 0; i < materials.Count; i++)
                    resultmaterials.Add(new GH_StructMaterial(materials[i]));
                List<GH_StructPropSec> resultsecprops = new List<GH_StructPropSec>(secprops.Count);
                for (int i = 0; i < secprops.Count; i++)
                    resultsecprops.Add(new GH_StructPropSec(secprops[i]));
                List<GH_Struct2dProp> resultarea = new List<GH_Struct2dProp>(structprop2d.Count);
                for (int i = 0; i < structprop2d.Count; i++)
                    resultarea.Add(new GH_Struct2dProp(structprop2d[i]));
                List<GH_LoadCase> resultloadcase = new List<GH_LoadCase>(loadcases.Count);
                for (int i = 0; i < loadcases.Count; i++)
                    resultloadcase.Add(new GH_LoadCase(loadcases[i]));
                List<GH_List> resultlists = new List<GH_List>(structlists.Count);
                for (int i = 0; i < structlists.Count; i++)
                    resultlists.Add(new GH_List(structlists[i]));
                // Indices match the registration order; Lists/Groups sits at 9.
                DA.SetDataList(0, resultnodes);
                DA.SetDataList(1, resultbeams);
                DA.SetDataList(2, resultelements);
                DA.SetDataList(3, resultmaterials);
                DA.SetDataList(4, resultsecprops);
                DA.SetDataList(5, resultarea);
                DA.SetDataList(6, resultloadcase);
                DA.SetDataList(9, resultlists);
            }
        }
        /// <summary>
        /// Only delegates to the base writer; no extra state is stored.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// Saved definitions find this component by this id.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{F9EB13CF-CAC2-4C70-AADF-E8F52CEAD3FD}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.GWAExtract; } }
    }
}
