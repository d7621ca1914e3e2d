/*
 * Registers Rhino commands that hold no logic of their own and hand each run to the shared
 * SolviFenUtil.Instance. The work is done either by a method on that singleton or by a GsaCommands
 * built over its AnalysisModel. Each command casts the returned value straight to Result, so that
 * value decides what Rhino reports for the run. Because all of them read the one singleton model,
 * a command that builds or changes the model affects what later commands see.
 */
using System;
using System.Windows.Forms;

using Eto.Drawing;

using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Commands;

using ZenviNia.Structure;
namespace ZenviNia
{
  /// <summary>
  /// The Guid in this attribute is the same as the one returned by Id, so changing one means
  /// changing the other.
  /// </summary>
  [System.Runtime.InteropServices.Guid("C134E387-AC84-4751-8EEA-658D8FED296B"), CommandStyle(Style.ScriptRunner)]
  public class getStructText : Command
  {
    public override System.Guid Id { get { return new System.Guid("{C134E387-AC84-4751-8EEA-658D8FED296B}"); } }
    
    /// <summary>
    /// The shared prefix is placed before the command name, so every prefixed command's typed name
    /// depends on ggPluginAssembly.strCmdPref.
    /// </summary>
    public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "GetStructText"; } }
 
    /// <summary>
    /// Neither the doc nor the mode is passed on, so extractModelText has to find its input through
    /// the singleton itself.
    /// </summary>
    protected override Result RunCommand(RhinoDoc doc, RunMode mode) { return (Result)SolviFenUtil.Instance.extractModelText(); }
  }

  [System.Runtime.InteropServices.Guid("1A89C076-0526-4683-8B2E-B0A326FEFF42"), CommandStyle(Style.ScriptRunner)]
  public class filterNonAlignedElems : Command
  {
    public override System.Guid Id { get { return new System.Guid("{1A89C076-0526-4683-8B2E-B0A326FEFF42}"); } }
    
    public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "FilterNonAlignedElements"; } }
 
    protected override Result RunCommand(RhinoDoc doc, RunMode mode) { return (Result)SolviFenUtil.Instance.filterNonStraightElements(); }
  }

  /// <summary>
  /// This command has no Guid or CommandStyle attribute, so its identity comes only from Id, and it
  /// does not take the ScriptRunner style the other commands use.
  /// </summary>
  public class straightenElements : Command
  {
    public override System.Guid Id { get { return new System.Guid("{790795EB-0F64-425d-A2F6-41E66F2B2715}"); } }
    public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "StraightenElements"; } }
    protected override Result RunCommand(RhinoDoc doc, RunMode mode)
    {
      // This is the only call on the singleton in this namespace that receives the active
      // document.
      return (Result)SolviFenUtil.Instance.straightenElements(doc);
    }
  }
}

namespace ZenviNia.Structure
{
  [System.Runtime.InteropServices.Guid("DEB75AA9-8935-4918-BB06-B1FC209EABD8"), CommandStyle(Style.ScriptRunner)]
  public class ssiGenGWAPoints : Command
  {
    public override System.Guid Id { get { return new System.Guid("{DEB75AA9-8935-4918-BB06-B1FC209EABD8}"); } }
    public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "GenNodesFromPoints"; } }
    protected override Result RunCommand(RhinoDoc doc, RunMode mode)
    {
      // A new GsaCommands is made on every run, but it wraps the same shared AnalysisModel, so the
      // nodes it assigns are kept after the command ends.
      return (Result)new GsaCommands(SolviFenUtil.Instance.AnalysisModel).AssignPointNodes();
    }
  }

  [System.Runtime.InteropServices.Guid("D5EB767F-6BF3-4d5f-BCA3-F3D0316C0CBB"), CommandStyle(Style.ScriptRunner)]
  public class ssiGenElemsFromCurvesWithIntersections : Command
  {
    public override System.Guid Id { get { return new System.Guid("{D5EB767F-6BF3-4d5f-BCA3-F3D0316C0CBB}"); } }
    public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "GenStructure"; } }
    protected override Result RunCommand(RhinoDoc doc, RunMode mode)
    {
      // The document is passed so that curves can be read from it and turned into elements of the
      // shared model.
      return (Result)new GsaCommands(SolviFenUtil.Instance.AnalysisModel).ImportCurvesAsElements(doc);
    }
  }

  [System.Runtime.InteropServices.Guid("EB3A89D5-79C3-47c5-B494-604E0751F2E7"), CommandStyle(Style.ScriptRunner)]
  public class ssiMeshGenGWA : Command
  {
    public override System.Guid Id { get { return new System.Guid("{EB3A89D5-79C3-47c5-B494-604E0751F2E7}"); } }
    public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "MeshToGWA"; } }
    protected override Result RunCommand(RhinoDoc doc, RunMode mode)
    {
      return (Result)new GsaCommands(SolviFenUtil.Instance.AnalysisModel).ImportMeshAsElements();
    }
  }

  [System.Runtime.InteropServices.Guid("C86CA998-D150-4d8c-9766-1EFF103BCB4B"), CommandStyle(Style.ScriptRunner)]
  public class selectString : Command
  {
    public override System.Guid Id { get { return new System.Guid("{C86CA998-D150-4d8c-9766-1EFF103BCB4B}"); } }
    public override string EnglishName { get { return ggPluginAssembly.strCmdPref + "SelectString"; } }
    protected override Result RunCommand(RhinoDoc doc, RunMode mode)
    {
      return (Result)SolviFenUtil.Instance.selectString();
    }
  }

  [System.Runtime.InteropServices.Guid("48E12B59-B74A-4c59-88FC-752C6DD570A3"), CommandStyle(Rhino.Commands.Style.ScriptRunner)]
  public class SSILoadMeshResultFile : Command
  {
    public override System.Guid Id { get { return new System.Guid("{48E12B59-B74A-4c59-88FC-752C6DD570A3}"); } }
    /// <summary>
    /// This name is a literal and does not use strCmdPref, so changing the prefix leaves this
    /// command's name as it is.
    /// </summary>
    public override string EnglishName { get { return "ssiGSALoadResultsFile"; } }
    protected override Result RunCommand(RhinoDoc doc, RunMode mode)
    {
      // The results file is loaded through a static importer into the same shared model that the
      // generation commands fill.
      return (Result)StructureImporter.ImportResultsFile(SolviFenUtil.Instance.AnalysisModel);
    }
  }
}
