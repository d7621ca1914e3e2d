/*
 * Defines four maintenance commands for the loaded structural model: turning off the event
 * watcher, redrawing, resetting, and stripping or deleting the structure. Each forwards to the
 * shared SolviFenUtil instance and turns its answer into a Rhino Result.
 */
using System;
using Rhino;
using Rhino.DocObjects;
using Rhino.Commands;
using Rhino.FileIO;
using Rhino.Input.Custom;

namespace ZenviNia
{
    public class disableEventWatcher : Rhino.Commands.Command
    {
        public override Guid Id { get { return new Guid("{AF3161CC-3747-48f6-BB57-6677E5423A4A}"); } }

        public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "DisableEventWatcher"; } }

        protected override Rhino.Commands.Result RunCommand(Rhino.RhinoDoc doc, Rhino.Commands.RunMode mode)
        {
            SolviFenUtil.Instance.disableEventWatcher();
            // Success is reported as soon as disableEventWatcher returns, so this command never
            // reports failure.
            return Rhino.Commands.Result.Success;
        }
    }
    public class SSIRedraw : Rhino.Commands.Command
    {
        public override Guid Id { get { return new Guid("{BE4850B3-E31F-48dd-8BE5-DFAB7F8F089C}"); } }
        public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "DrawModel"; } }
        protected override Rhino.Commands.Result RunCommand(Rhino.RhinoDoc doc, Rhino.Commands.RunMode mode)
        {
            // Only this command and SSIReset hand the document that Rhino passed in on to the
            // utility.
            return (Rhino.Commands.Result)SolviFenUtil.Instance.drawModel(doc);
        }
    }
    public class SSIReset : Rhino.Commands.Command
    {
        public override Guid Id { get { return new Guid("{ABC2820D-6CC0-41c8-B3B3-B137E05605F1}"); } }

        public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "ResetModel"; } }

        protected override Rhino.Commands.Result RunCommand(Rhino.RhinoDoc doc, Rhino.Commands.RunMode mode)
        {
            // This command always passes true as the second argument. resetModel already returns a
            // Result, so no cast is applied.
            return SolviFenUtil.Instance.resetModel(doc, true);
        }
    }
    public class SSIDelete : Rhino.Commands.Command
    {
        public override Guid Id { get { return new Guid("{1F47FEF9-C988-4240-841A-199DFB27304B}"); } }

        public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "DeleteModel"; } }

        protected override Rhino.Commands.Result RunCommand(Rhino.RhinoDoc doc, Rhino.Commands.RunMode mode)
        {
            // The numeric return is cast to Result, so the codes from stripOrDeleteStructure must
            // match Rhino's Result numbering.
            return (Rhino.Commands.Result)SolviFenUtil.Instance.stripOrDeleteStructure();
        }
    }
}
