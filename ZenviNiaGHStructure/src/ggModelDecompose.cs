/*
 * A component that, while its toggle is on, asks pelnoVan.ModelDecompose to fill typed lists with
 * the current model's nodes, beams, area elements, materials, section and area properties, lists,
 * load cases and combinations. The same call returns a summary as a list of string lists. Each
 * summary list becomes one branch of a text tree, and each model list is wrapped in its
 * Grasshopper goo type and written to the output at its registered index. No model is passed in,
 * so the content depends entirely on what pelnoVan holds at solve time.
 */
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using System.Drawing;
using System;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Derives from the project base class and also implements valroLixStaged.
    /// </summary>
    public class ggModelDecompose : valroLixCompProject, valroLixStaged
    {
    
        public ggModelDecompose() : base(valroLix.mPref + "Model Decompose", "ggMD", "Decompose Existing Model, WARNING WORK IN PROGRESS NOT ALL FIELDS BEING POPULATED")
        { }
        /// <summary>
        /// Primary exposure places the component in the first toolbar section.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Defaults to true, so the component decomposes the model as soon as it is placed.
            pManager.AddBooleanParameter("Active Toggle", "A", "Active Toggle", GH_ParamAccess.item, true);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Tree access lets each summary list keep its own branch instead of being merged into
            // one list.
            pManager.AddTextParameter("Model Summary", "S", "Model Summary", GH_ParamAccess.tree);
            pManager.AddGeometryParameter("Nodes", "N", "Structural Model Nodes", GH_ParamAccess.list);
            // The nickname is the first character of mLabelBeam, so that label must hold at least
            // one character.
            pManager.AddGeometryParameter(valroLix.mLabelBeam + "Elements", valroLix.mLabelBeam.Substring(0, 1), valroLix.mLabelBeam + "Elements", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Area Elements", "A", "Area Elements", GH_ParamAccess.list);
            pManager.AddGenericParameter("Materials", "M", "Materials", GH_ParamAccess.list);
            pManager.AddGenericParameter("Section Properties", "P", "Section Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("Area Properties", "A", "Area Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Cases", "L", "Load Cases", GH_ParamAccess.list);
            pManager.AddGenericParameter("Constraints", "C", "Constraints NOT IMPLEMENTED YET", GH_ParamAccess.list);
            pManager.AddGenericParameter("Lists/Groups", "L", "Lists/Groups", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Axis", "Axis", "Axis NOT IMPLEMENTED YET", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Lines", "Lines", "Lines NOT IMPLEMENTED YET", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Areas", "Areas", "Areas NOT IMPLEMENTED YET", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Regions", "Regions", "Regions NOT IMPLEMENTED YET", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool active = false;
            // A failed read or a false toggle leaves every output empty.
            if (DA.GetData(0, ref active) && active)
            {
                List<ZenviNia.Structure.StructNode> modelnodes = new List<ZenviNia.Structure.StructNode>();
                List<ZenviNia.Structure.Elements.IStructBeam> modelbeam = new List<ZenviNia.Structure.Elements.IStructBeam>();
                List<ZenviNia.Structure.Elements.IStructFiniteElement> modelelem = new List<ZenviNia.Structure.Elements.IStructFiniteElement>();
                List<ZenviNia.Structure.StructMaterial> modelmaterial = new List<ZenviNia.Structure.StructMaterial>();
                List<ZenviNia.Structure.Props.StructPropSec> modelsecprop = new List<ZenviNia.Structure.Props.StructPropSec>();
                List<ZenviNia.Structure.Props.Struct2DProp> modelprop2d = new List<ZenviNia.Structure.Props.Struct2DProp>();
                List<ZenviNia.Structure.StructLists.StructList> modellist = new List<ZenviNia.Structure.StructLists.StructList>();
                List<ZenviNia.Structure.StructLoads.StructLoadCaseCombination> modelcomb = new List<ZenviNia.Structure.StructLoads.StructLoadCaseCombination>();
                List<ZenviNia.Structure.StructLoads.StructLoadCase> modelloads = new List<ZenviNia.Structure.StructLoads.StructLoadCase>();
                // The lists are passed empty and filled in place, while the summary comes back as
                // the return value.
                List<List<string>> decomps = pelnoVan.ModelDecompose(modelnodes, modelbeam, modelelem, modelmaterial, modelsecprop, modelprop2d, modellist, modelloads, modelcomb);
                // Summary list j goes to path {j}, so a result of two lists holding 3 and 1
                // strings gives branch {0} with 3 items and branch {1} with 1 item.
                GH_Structure<GH_String> decompose = new GH_Structure<GH_String>();
                for (int j = 0; j < decomps.Count; j++)
                {
                    List<string> l = decomps[j];
                    List<GH_String> list = new List<GH_String>(l.Count);
                    for (int i = 0; i < l.Count; i++)
                        list.Add(new GH_String(l[i]));
                    decompose.AppendRange(list, new GH_Path(j));
                }
                DA.SetDataTree(0, decompose);

                // Each wrapper list is pre-sized to its source count and keeps the source order.
                List<GH_Node> nodes = new List<GH_Node>(modelnodes.Count);
                for (int i = 0; i < modelnodes.Count; i++)
                    nodes.Add(new GH_Node(modelnodes[i]));
                List<GH_Beam> beams = new List<GH_Beam>(modelbeam.Count);
                for (int i = 0; i < modelbeam.Count; i++)
                    beams.Add(new GH_Beam(modelbeam[i]));
                List<GH_FiniteElem> elems = new List<GH_FiniteElem>(modelelem.Count);
                for (int i = 0; i < modelelem.Count; i++)
                    elems.Add(new GH_FiniteElem(modelelem[i]));
                List<GH_StructMaterial> material = new List<GH_StructMaterial>(modelmaterial.Count);
                for (int i = 0; i < modelmaterial.Count; i++)
                    material.Add(new GH_StructMaterial(modelmaterial[i]));
                List<GH_StructPropSec> secprops = new List<GH_StructPropSec>(modelsecprop.Count);
                for (int i = 0; i < modelsecprop.Count; i++)
                    secprops.Add(new GH_StructPropSec(modelsecprop[i]));
                List<GH_Struct2dProp> prop2d = new List<GH_Struct2dProp>(modelprop2d.Count);
                for (int i = 0; i < modelprop2d.Count; i++)
                    prop2d.Add(new GH_Struct2dProp(modelprop2d[i]));
                List<GH_LoadCase> loads = new List<GH_LoadCase>(modelloads.Count);
                for (int i = 0; i < modelloads.Count; i++)
                    loads.Add(new GH_LoadCase(modelloads[i]));
                List<GH_List> lists = new List<GH_List>(modellist.Count);
                for (int i = 0; i < modellist.Count; i++)
                    lists.Add(new GH_List(modellist[i]));
                // Indices follow the registration order above, with Nodes at 1 after the summary
                // tree and Lists/Groups at 9.
                DA.SetDataList(1, nodes);
                DA.SetDataList(2, beams);
                DA.SetDataList(3, elems);
                DA.SetDataList(4, material);
                DA.SetDataList(5, secprops);
                DA.SetDataList(6, prop2d);
                DA.SetDataList(7, loads);
                DA.SetDataList(9, lists);
            }
        }
        /// <summary>
        /// Only delegates to the base writer.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// Saved definitions find this component by this id.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{2a09bd11-af48-4fe0-ac95-9fef6f569174}"); } }
        protected override Bitmap Icon { get { return ZenviNia.Properties.Resources.GWAExtract; } }
    }
}
