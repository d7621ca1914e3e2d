using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.FileIO;
using Rhino.Geometry;
using Rhino.PlugIns;
using ZenviNia;
using ZenviNia.GH.Structure;

namespace HostExample
{
    /// <summary>
    /// Does what the hosts do and no more. "rhino [file.gwa | file.3dm]": creates the document,
    /// loads the plug-in (OnLoad), imports a named .gwa through the plug-in or opens a named .3dm
    /// into the document, then runs each command name typed on standard input; the commands'
    /// prompts read their answers from the same input.
    /// "gh [file.gwa]": loads the Grasshopper plug-in's components, builds one small definition,
    /// wires and solves it, and prints each output and each runtime message.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            string host = args.Length > 0 ? args[0] : "";
            switch (host)
            {
                case "rhino":
                    return RunRhino(args.Length > 1 ? args[1] : null);
                case "gh":
                    return RunGrasshopper(args.Length > 1 ? args[1] : "model.gwa");
                default:
                    Console.WriteLine("usage: HostExample rhino [file.gwa | file.3dm] | HostExample gh [file.gwa]");
                    return 1;
            }
        }

        private static int RunRhino(string file)
        {
            RhinoDoc doc = new RhinoDoc();
            RhinoDoc.ActiveDoc = doc;
            ggPluginAssembly plugIn = new ggPluginAssembly();
            string errorMessage = "";
            LoadReturnCode rc = plugIn.Load(ref errorMessage);
            Console.WriteLine("Load: " + rc + (string.IsNullOrEmpty(errorMessage) ? "" : " (" + errorMessage + ")"));
            if (rc != LoadReturnCode.Success)
                return 1;
            if (!string.IsNullOrEmpty(file) && string.Equals(Path.GetExtension(file), ".3dm", StringComparison.OrdinalIgnoreCase))
                Open(doc, file);
            else if (!string.IsNullOrEmpty(file))
                Console.WriteLine("Import " + file + ": " + plugIn.Import(Path.GetFullPath(file), doc));
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                string name = line.Trim();
                if (name == "")
                    continue;
                Command command = Command.Find(name);
                if (command == null)
                {
                    Console.WriteLine("Unknown command: " + name);
                    continue;
                }
                try
                {
                    Console.WriteLine(name + ": " + command.Run(doc, RunMode.Scripted));
                }
                catch (Exception e)
                {
                    Console.WriteLine(name + ": " + e.GetType().Name + ": " + e.Message);
                }
            }
            plugIn.Shutdown();
            return 0;
        }

        /// <summary>
        /// Opens a .3dm into the document as Rhino does when one is named: its layers, then its
        /// objects with their attributes (name, layer, user strings), each printed with the id
        /// that a prompt picks it by.
        /// </summary>
        private static void Open(RhinoDoc doc, string file)
        {
            File3dm model = File3dm.Read(file);
            if (model == null)
            {
                Console.WriteLine("Open " + file + ": not a .3dm file");
                return;
            }
            Dictionary<int, int> layers = new Dictionary<int, int>();
            foreach (Layer layer in model.AllLayers)
                layers[layer.Index] = doc.Layers.Add(layer);
            Console.WriteLine("Open " + file + ": " + model.Objects.Count + " objects");
            foreach (File3dmObject obj in model.Objects)
            {
                ObjectAttributes attributes = obj.Attributes.Duplicate();
                int index;
                attributes.LayerIndex = layers.TryGetValue(attributes.LayerIndex, out index) ? index : doc.Layers.CurrentLayerIndex;
                Guid id = doc.Objects.Add(obj.Geometry, attributes);
                Console.WriteLine("  " + id + " " + obj.Geometry.ObjectType + " " + attributes.Name);
            }
        }

        /// <summary>
        /// Points to nodes, a line to a beam with a steel section, a load case and a uniform
        /// load on the beam, a node displacement query, and the solver exporting to a .gwa file.
        /// </summary>
        private static int RunGrasshopper(string file)
        {
            RhinoDoc.ActiveDoc = new RhinoDoc();
            // The licence message is a modal box; this hides the box, not the refusal.
            pelnoVan.LicenseSuppression = true;
            Type[] components = typeof(ZenviNia.GH.valroLixComp).Assembly.GetTypes()
                .Where(t => typeof(GH_Component).IsAssignableFrom(t) && !t.IsAbstract).ToArray();
            Console.WriteLine("Loaded " + components.Length + " components");
            GH_Document doc = new GH_Document();
            GH_Component nodes = Add(doc, new fenbeViaCreateOrFindNode());
            Set(nodes, "Location", new GH_Point(new Point3d(0, 0, 0)), new GH_Point(new Point3d(5, 0, 0)));
            GH_Component steel = Add(doc, new fenbeViaCreateSteelMaterial());
            Set(steel, "Name", new GH_String("S355"));
            GH_Component section = Add(doc, new fenbeViaCreateExplicitSectionProperty());
            Set(section, "Name", new GH_String("S1"));
            Wire(steel, section, "Material");
            Set(section, "Area", new GH_Number(0.01));
            Set(section, "Iyy", new GH_Number(1e-4));
            Set(section, "Izz", new GH_Number(5e-5));
            Set(section, "It", new GH_Number(1e-6));
            Set(section, "Ky", new GH_Number(0));
            Set(section, "Kz", new GH_Number(0));
            GH_Component beam = Add(doc, new fenbeViaCreateBeam());
            Wire(section, beam, "Prop");
            Set(beam, "Node/CL", new GH_Curve(new LineCurve(new Point3d(0, 0, 0), new Point3d(5, 0, 0))));
            GH_Component loadCase = Add(doc, new ggLoadCase());
            Set(loadCase, "Name", new GH_String("Dead"));
            GH_Component load = Add(doc, new ggLoadBeamUDL());
            Wire(loadCase, load, "LoadCase");
            Wire(beam, load, "Loaded Elements");
            Set(load, "Load Intensity", new GH_Number(-10));
            GH_Component query = Add(doc, new ggQueryNodeDisp());
            Wire(nodes, query, "Nodes");
            Wire(loadCase, query, "Case");
            GH_Component solver = Add(doc, new fenbeViaSolve());
            Set(solver, "Enabled", new GH_Boolean(true));
            Set(solver, "File Path", new GH_String(Path.GetFullPath(file)));
            Wire(query, solver, "Result Queries");
            doc.NewSolution(false);
            foreach (GH_Component c in doc.Objects.OfType<GH_Component>())
            {
                Console.WriteLine(c.Name);
                foreach (IGH_Param p in c.Params.Output)
                    Console.WriteLine("  " + p.Name + ": " + string.Join(", ", p.VolatileData.AllData(true).Select(Describe)));
                foreach (GH_RuntimeMessageLevel level in new[] { GH_RuntimeMessageLevel.Error, GH_RuntimeMessageLevel.Warning, GH_RuntimeMessageLevel.Remark })
                    foreach (string message in c.RuntimeMessages(level))
                        Console.WriteLine("  " + level + ": " + message);
            }
            Console.WriteLine(file + (File.Exists(file) ? " written, " + new FileInfo(file).Length + " bytes" : " not written"));
            return 0;
        }

        /// <summary>
        /// The text a panel shows for an output item; an item that cannot describe itself shows its failure.
        /// </summary>
        private static string Describe(IGH_Goo goo)
        {
            try
            {
                return goo.ToString();
            }
            catch (Exception e)
            {
                return goo.TypeName + " (" + e.GetType().Name + ")";
            }
        }

        private static GH_Component Add(GH_Document doc, GH_Component component)
        {
            doc.AddObject(component, false);
            return component;
        }

        private static void Set(GH_Component component, string input, params IGH_Goo[] values)
        {
            IGH_Param param = component.Params.Input[component.Params.IndexOfInputParam(input)];
            // As a user typing them in: the input's persistent data where it keeps any.
            MethodInfo setPersistent = param.GetType().GetMethod("SetPersistentData");
            if (setPersistent != null)
                setPersistent.Invoke(param, new object[] { values });
            else
                for (int i = 0; i < values.Length; i++)
                    param.AddVolatileData(new GH_Path(0), i, values[i]);
        }

        private static void Wire(GH_Component from, GH_Component to, string input)
        {
            to.Params.Input[to.Params.IndexOfInputParam(input)].AddSource(from.Params.Output[0]);
        }
    }
}
