/*
 * Registers five Rhino commands for the model display. Each forwards to a visualisation method on
 * the shared SolviFenUtil instance, so all of them act on whatever model that instance currently
 * holds.
 */
using System;

using Rhino;
using Rhino.Commands;
using Rhino.Geometry;

namespace ZenviNia.Structure
{
    /// <summary>
    /// The labelling commands below each delegate to one SolviFenUtil visualisation method and cast
    /// its return value to Result.
    /// </summary>
    public class SSILabelNamesCommand : Rhino.Commands.Command
    {
        /// <summary>
        /// Rhino identifies the command by this Guid, so it must differ from every other command's
        /// Id and should stay unchanged.
        /// </summary>
        public override Guid Id { get { return new Guid("{7EDC450F-757D-4d3a-9931-EAE47D93FDC5}"); } }
        /// <summary>
        /// The typed name is the shared prefix plus a suffix. With strCmdPref set to "fenbeVia"
        /// this becomes fenbeViaLabelNames, and every command here follows the same pattern.
        /// </summary>
        public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "LabelNames"; } }

        protected override Rhino.Commands.Result RunCommand(Rhino.RhinoDoc doc, Rhino.Commands.RunMode mode)
        {
            // The cast maps the returned number onto the Result member of the same value, for
            // example 0 to Result.Success. The visualisation method's return codes must therefore
            // follow Rhino's Result numbering.
            return (Result)SolviFenUtil.Instance.visNames();
        }
    }
    public class SSILabelNodesCommand : Rhino.Commands.Command
    {
        public override Guid Id { get { return new Guid("{90E81857-402F-45fc-A075-4269B2F62188}"); } }
        public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "LabelNodes"; } }

        protected override Rhino.Commands.Result RunCommand(Rhino.RhinoDoc doc, Rhino.Commands.RunMode mode)
        {
            return (Result)SolviFenUtil.Instance.visNodes();
        }
    }
    public class SSIGSALabelElemsCommand : Rhino.Commands.Command
    {
        public override Guid Id { get { return new Guid("{4BE96E45-E8B6-4d41-BBDC-F8744E611E02}"); } }
        public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "LabelElems"; } }

        protected override Rhino.Commands.Result RunCommand(Rhino.RhinoDoc doc, Rhino.Commands.RunMode mode)
        {
            return (Result)SolviFenUtil.Instance.visElems();
        }
    }
    public class SSIGSAElemOrientCommand : Rhino.Commands.Command
    {
        public override Guid Id { get { return new Guid("{603416DF-F9B3-4a0c-A051-27E2C5CF1488}"); } }
        public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "LabelElemOrientations"; } }

        protected override Rhino.Commands.Result RunCommand(Rhino.RhinoDoc doc, Rhino.Commands.RunMode mode)
        {
            // This is the same delegation as the other commands; the fully qualified Result here
            // is the same enum as the short name used elsewhere.
            return (Rhino.Commands.Result)SolviFenUtil.Instance.visElemOrients();
        }
    }
    public class SSIGSAContourConnectivity : Rhino.Commands.Command
    {
        public override Guid Id { get { return new Guid("{B211616F-635E-4a7c-A543-389ED7BE38D6}"); } }
        public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "ContourConnectivity"; } }
        protected override Rhino.Commands.Result RunCommand(Rhino.RhinoDoc doc, Rhino.Commands.RunMode mode)
        {
            return (Result)SolviFenUtil.Instance.visContourConnectivity();
        }
    }
}
