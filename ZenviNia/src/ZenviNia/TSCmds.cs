/*
 * Defines the plug-in's general Rhino commands: licence request and update, version report, saving
 * settings, opening a model from clipboard or file, applying a typed list to nodes or elements,
 * exporting points, a selection summary and IFC conversion in both directions. Most commands hold
 * no state and pass straight to the shared SolviFenUtil instance, turning its answer into a Rhino
 * Result. The two that prompt the user build their options first, loop on the prompt while options
 * are clicked, then make one call with the chosen values.
 */
using System;
using System.Reflection;
using Rhino;
using Rhino.Commands;  
using Rhino.FileIO;
using Rhino.Geometry;
using Rhino.Display;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.PlugIns;
using Rhino.DocObjects;
using ZenviNia.Structure;

namespace ZenviNia
{
    public class SSIRequestLicense : Rhino.Commands.Command
    {
        public override Guid Id { get { return new Guid("{ADB985D5-F57F-4bcb-AC84-E7C6C4ABE6BF}"); } }

        /// <summary>
        /// The name comes from mLicRequest rather than prefix plus suffix, but ggPluginAssembly
        /// builds that field as strCmdPref + "ZZLicenseRequest", giving fenbeViaZZLicenseRequest.
        /// </summary>
        public override string EnglishName { get { return ggPluginAssembly.mLicRequest; } }

        protected override Rhino.Commands.Result RunCommand(Rhino.RhinoDoc doc, Rhino.Commands.RunMode mode)
        {
            // requestLicense already yields a Result, so no cast is needed here, unlike
            // updateLicense below.
            return SolviFenUtil.Instance.requestLicense();
        }
    }
    public class SSIUpdateLicense : Rhino.Commands.Command
    {
        public override Guid Id { get { return new Guid("{2DD25D1C-4707-43af-89B9-6F4A5F2DB85B}"); } }
        public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "ZZLicenseUpdate"; } }
        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            return (Result)SolviFenUtil.Instance.updateLicense();
        }
    }
    public class ssiVerCommand : Rhino.Commands.Command
    {
        public override Guid Id { get { return new Guid("{729EA750-385F-42dc-AFEC-A8FAC2C09431}"); } }

        public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "Version"; } }

        protected override Rhino.Commands.Result RunCommand(Rhino.RhinoDoc doc, Rhino.Commands.RunMode mode)
        {
            Assembly a = System.Reflection.Assembly.GetExecutingAssembly();
            // AssemblyName.ToString returns the full display name (name, version, culture, public
            // key token). RhinoApp.Write adds no line break, hence the trailing newline.
            Rhino.RhinoApp.Write(a.GetName()?.ToString() + " Version " + a.GetName().Version.ToString() + "\n");
            return Result.Success;
        }
    }
    public class ggSaveSettingsCommand : Rhino.Commands.Command
    {
        public override Guid Id { get { return new Guid("{34C76E32-3EE4-43D9-9090-6654B8EFF5EB}"); } }
        public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "SaveSettings"; } }

        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            SolviFenUtil.Instance.SaveAppSettings();
            // Success is returned whenever SaveAppSettings returns, without checking any outcome
            // from it.
            return Result.Success;
        }
    }
    /// <summary>
    /// ScriptRunner style allows scripts to be run from within this command's execution.
    /// </summary>
    [Rhino.Commands.CommandStyle(Rhino.Commands.Style.ScriptRunner)]
    public class GGInterpret : Rhino.Commands.Command
    {
        public override string EnglishName { get { return "ggInterpretGWA"; } }
        public override Guid Id { get { return new Guid("{487DE438-D5CE-4ce8-8A0C-5B12B8FD1FC3}"); } }
        protected override Rhino.Commands.Result RunCommand(Rhino.RhinoDoc doc, Rhino.Commands.RunMode mode)
        {
            GetOption go = new Rhino.Input.Custom.GetOption();
            // Despite its name, this toggle chooses the input source: off means Clipboard, on
            // means File, and it starts on File.
            OptionToggle weldStructuralLayers = new OptionToggle(true, "Clipboard", "File");
            go.AddOptionToggle("Input", ref weldStructuralLayers);
            Rhino.Input.GetResult Get_rc = go.Get();
            // Each option click flips the toggle and prompts again. Any other result, such as
            // Enter or Escape, ends the loop, and openModel is then called with the last toggle
            // value.
            while (Get_rc == Rhino.Input.GetResult.Option)
                Get_rc = go.Get();


            // Unlike ReadFile in the plug-in class, which passes a real file name, true and false,
            // this call passes an empty name and the toggle value. The last argument is true only
            // when the command runs interactively.
            if (!SolviFenUtil.Instance.openModel(doc, "", weldStructuralLayers.CurrentValue, mode == Rhino.Commands.RunMode.Interactive))
                return Rhino.Commands.Result.Failure;
            return Rhino.Commands.Result.Success;
        }
    }
    public class ssiListApply : Rhino.Commands.Command
    {
        public override Guid Id { get { return new Guid("{6B27977C-FA0A-4125-8120-85F3D4C41A33}"); } }

        public override string EnglishName { get { return ssiUtilListApply.mCmdName; } }

        protected override Rhino.Commands.Result RunCommand(Rhino.RhinoDoc doc, Rhino.Commands.RunMode mode)
        {
            GetString go = new Rhino.Input.Custom.GetString();
            // OptionToggle takes the initial value, then the off label, then the on label. Mode
            // therefore starts on the Select label, Type on Nodes and ResetHidden on True, all
            // using label strings held by ssiUtilListApply.
            OptionToggle eView = new OptionToggle(false, ssiUtilListApply.mSelect, ssiUtilListApply.mView);
            go.AddOptionToggle(ssiUtilListApply.mMode, ref eView);
            OptionToggle eType = new OptionToggle(false, ssiUtilListApply.mNodes, ssiUtilListApply.mElements);
            go.AddOptionToggle(ssiUtilListApply.mType, ref eType);
            OptionToggle eReset = new OptionToggle(true, ssiUtilListApply.mFalse, ssiUtilListApply.mTrue);
            go.AddOptionToggle(ssiUtilListApply.mResetHidden, ref eReset);
            // Clear is a plain option rather than a toggle, so only its index is kept, to
            // recognise it inside the loop.
            int iClearType = go.AddOption(ssiUtilListApply.mClear);
            Rhino.Input.GetResult Get_rc = go.Get();
            while (Get_rc == Rhino.Input.GetResult.Option)
            {
                // Picking Clear ends the command with Success at once, skipping applyList and
                // discarding any typed string.
                if (go.Option().Index == iClearType)
                    return Rhino.Commands.Result.Success;
                Get_rc = go.Get();
            }
            // This is reached once the prompt returns something other than an option, usually the
            // typed list. The argument order (Type, Mode, ResetHidden, text) differs from the
            // order in which the toggles were added.
            return (Rhino.Commands.Result)(ssiUtilListApply.applyList(eType.CurrentValue, eView.CurrentValue, eReset.CurrentValue, go.StringResult()));
        }
    }
    public class exportCoords : Rhino.Commands.Command
    {
        public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "ExportPoints"; } }
        public override Guid Id { get { return new Guid("{388E9D24-4F25-4d86-AF37-56F012540C51}"); } }
        protected override Rhino.Commands.Result RunCommand(Rhino.RhinoDoc doc, Rhino.Commands.RunMode mode)
        {
            return (Rhino.Commands.Result)SolviFenUtil.Instance.extractNodes();
        }
    }
    public class getSelectionSumm : Rhino.Commands.Command
    {
        public override Guid Id { get { return new Guid("{2744E8BF-62ED-4f95-A1CA-05D123E29A01}"); } }
        public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "GetSelectSummary"; } }
        protected override Rhino.Commands.Result RunCommand(Rhino.RhinoDoc doc, Rhino.Commands.RunMode mode)
        {
            return (Rhino.Commands.Result)SolviFenUtil.Instance.getSummary();
        }
    }
    public class ggConvertToIFC : Rhino.Commands.Command
    {
        public override Guid Id { get { return new Guid("{2D4F9BBA-025A-4B9A-B213-9252DEF52DD2}"); } }
        public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "ConvertToIFC"; } }

        protected override Result RunCommand(Rhino.RhinoDoc doc, RunMode mode)
        {
            // The boolean answer maps only to Success or Failure; this command never reports
            // Cancel.
            if (!SolviFenUtil.Instance.ConvertToIFC())
                return Result.Failure;
            return Result.Success;
        }
    }
    public class ggConvertFromIFC : Rhino.Commands.Command
    {
        public override Guid Id { get { return new Guid("{2D85C324-9D19-4F45-823F-71C1EE7C6BD7}"); } }
        public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "ConvertFromIFC"; } }

        protected override Result RunCommand(Rhino.RhinoDoc doc, RunMode mode)
        {
            if (!SolviFenUtil.Instance.convertFromIFC())
                return Result.Failure;
            return Result.Success;
        }
    }
}
