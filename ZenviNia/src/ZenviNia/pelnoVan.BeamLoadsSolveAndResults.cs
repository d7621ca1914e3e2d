/*
 * Builds beam loads and adds them to the shared AnalysisModel, runs a solve through GWA commands,
 * converts the extracted results to CAD coordinates, and sets model-wide project, location and
 * design-code data. Every load allocator calls ValidateLicense, takes its id from
 * AnalysisModel.Analysis.Loads.NextIndex(1) and appends the load to that same collection. solve
 * adds a default task and analysis cases when the model has none, bakes and saves as asked, runs
 * the commands, then resets the collections it filled. The createResult factories bind each
 * extract to AnalysisModel, and results from Query and solve pass through TransformResults.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using ZenviNia.SolviFen;
using ZenviNia.Structure.StructLoads;
using static ZenviNia.Structure.StructureAnalysisModel;
using ZenviNia.Structure.GSA.Results;
using ZenviNia.Structure.Results;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.StructLists;
using ggBasic = ZenviNia.ggBasic;

namespace ZenviNia
{
    public partial class pelnoVan
    {
        /// <summary>
        /// Targets one beam, using its ID as a string for the element list. This is the only
        /// allocator here that also sets objectName; the name defaults to empty.
        /// </summary>
        public static StructLoad allocateLoadBeamUDL(IStructBeam elem, StructLoadCase lc, AxisReference axis, DIRECTION dir, double load, bool projected, string name = "") { ValidateLicense(); int id = AnalysisModel.Analysis.Loads.NextIndex(1); int ids = elem.ID; StructLoadBeamUDL load2 = new StructLoadBeamUDL(ids.ToString(), lc.objectId, axis, projected, dir, load); load2.objectId = id; load2.objectName = name; AnalysisModel.Analysis.Loads.Add(load2); return load2; }
        /// <summary>
        /// The list overload builds the load's target text by putting elems.Name between two copies
        /// of the same table string. The beam overload below uses the beam's ID instead. pos1/load1
        /// and pos2/load2 are passed through in that order.
        /// </summary>
        public static StructLoad allocateLoadBeamPatch(StructList elems, StructLoadCase lc, AxisReference axis, DIRECTION dir, double pos1, double load1, double pos2, double load2, bool projected) { ValidateLicense(); int id = AnalysisModel.Analysis.Loads.NextIndex(1); StructLoadBeamTrapezoid load3 = new StructLoadBeamTrapezoid(EncodedStringTable.GetString(7637) + elems.Name + EncodedStringTable.GetString(7637), lc.objectId, axis, projected, dir, pos1, load1, pos2, load2); load3.objectId = id; AnalysisModel.Analysis.Loads.Add(load3); return load3; }
        /// <summary>
        /// Same trapezoid load as above, but targeting one beam by ID, so a single element needs no
        /// StructList.
        /// </summary>
        public static StructLoad allocateLoadBeamPatch(IStructBeam elem, StructLoadCase lc, AxisReference axis, DIRECTION dir, double pos1, double load1, double pos2, double load2, bool projected) { ValidateLicense(); int id = AnalysisModel.Analysis.Loads.NextIndex(1); int ids = elem.ID; StructLoadBeamTrapezoid load3 = new StructLoadBeamTrapezoid(ids.ToString(), lc.objectId, axis, projected, dir, pos1, load1, pos2, load2); load3.objectId = id; AnalysisModel.Analysis.Loads.Add(load3); return load3; }
        /// <summary>
        /// The bool global picks AxisReference.GLOBAL when true and LOCAL when false, instead of
        /// taking an AxisReference the way the UDL and patch allocators do.
        /// </summary>
        public static StructLoad allocateLoadBeamPoint(StructList elems, StructLoadCase lc, bool global, DIRECTION dir, double pos, double load, bool projected) { ValidateLicense(); int id = AnalysisModel.Analysis.Loads.NextIndex(1); StructLoadBeamPoint load2 = new StructLoadBeamPoint(EncodedStringTable.GetString(7660) + elems.Name + EncodedStringTable.GetString(7660), lc.objectId, global ? AxisReference.GLOBAL : AxisReference.LOCAL, projected, dir, pos, load); load2.objectId = id; AnalysisModel.Analysis.Loads.Add(load2); return load2; }
        /// <summary>
        /// Single-beam twin of the point-load allocator above; the axis choice is the same and the
        /// target is the beam ID as text.
        /// </summary>
        public static StructLoad allocateLoadBeamPoint(IStructBeam elem, StructLoadCase lc, bool global, DIRECTION dir, double pos, double load, bool projected) { ValidateLicense(); int id = AnalysisModel.Analysis.Loads.NextIndex(1); int ids = elem.ID; StructLoadBeamPoint load2 = new StructLoadBeamPoint(ids.ToString(), lc.objectId, global ? AxisReference.GLOBAL : AxisReference.LOCAL, projected, dir, pos, load); load2.objectId = id; AnalysisModel.Analysis.Loads.Add(load2); return load2; }
        /// <summary>
        /// Lack of fit is stored as a StructLoadGravity2 built from the list target, load case id
        /// and value. Here the id is drawn after construction, which changes nothing because it is
        /// assigned before the Add.
        /// </summary>
        public static StructLoad allocateLoadBeamLackOfFit(StructList elems, StructLoadCase lc, double load) { ValidateLicense(); StructLoad load2 = new StructLoadGravity2(EncodedStringTable.GetString(7675) + elems.Name + EncodedStringTable.GetString(7675), lc.objectId, load); int id = AnalysisModel.Analysis.Loads.NextIndex(1); load2.objectId = id; AnalysisModel.Analysis.Loads.Add(load2); return load2; }
        /// <summary>
        /// Single-beam lack-of-fit load. The NextIndex result goes straight into objectId with no
        /// local variable.
        /// </summary>
        public static StructLoad allocateLoadBeamLackOfFit(IStructBeam beam, StructLoadCase lc, double load) { ValidateLicense(); int iD = beam.ID; StructLoad load2 = new StructLoadGravity2(iD.ToString(), lc.objectId, load); load2.objectId = AnalysisModel.Analysis.Loads.NextIndex(1); AnalysisModel.Analysis.Loads.Add(load2); return load2; }
        /// <summary>
        /// Prestress on a named list, following the same pattern as the lack-of-fit allocator but
        /// with StructLoadBeamPrestress.
        /// </summary>
        public static StructLoad allocateLoadBeamPrestress(StructList elems, StructLoadCase lc, double load) { ValidateLicense(); StructLoad load2 = new StructLoadBeamPrestress(EncodedStringTable.GetString(7676) + elems.Name + EncodedStringTable.GetString(7676), lc.objectId, load); int id = AnalysisModel.Analysis.Loads.NextIndex(1); load2.objectId = id; AnalysisModel.Analysis.Loads.Add(load2); return load2; }
        /// <summary>
        /// Prestress on one beam, with the beam ID as its target text.
        /// </summary>
        public static StructLoad allocateLoadBeamPrestress(IStructBeam beam, StructLoadCase lc, double load) { ValidateLicense(); int iD = beam.ID; StructLoad load2 = new StructLoadBeamPrestress(iD.ToString(), lc.objectId, load); load2.objectId = AnalysisModel.Analysis.Loads.NextIndex(1); AnalysisModel.Analysis.Loads.Add(load2); return load2; }
        /// <summary>
        /// Strain load on a named list. The target is wrapped in a table string different from the
        /// prestress one.
        /// </summary>
        public static StructLoad allocateLoadBeamStrain(StructList elems, StructLoadCase lc, double load) { ValidateLicense(); StructLoad load2 = new StructLoadBeamStrain(EncodedStringTable.GetString(7683) + elems.Name + EncodedStringTable.GetString(7683), lc.objectId, load); int id = AnalysisModel.Analysis.Loads.NextIndex(1); load2.objectId = id; AnalysisModel.Analysis.Loads.Add(load2); return load2; }
        /// <summary>
        /// Strain load on one beam, with the beam ID as its target text.
        /// </summary>
        public static StructLoad allocateLoadBeamStrain(IStructBeam beam, StructLoadCase lc, double load) { ValidateLicense(); int iD = beam.ID; StructLoad load2 = new StructLoadBeamStrain(iD.ToString(), lc.objectId, load); load2.objectId = AnalysisModel.Analysis.Loads.NextIndex(1); AnalysisModel.Analysis.Loads.Add(load2); return load2; }
        /// <summary>
        /// Thermal load: type is passed through to StructLoadBeamTemp unchanged along with the
        /// value.
        /// </summary>
        public static StructLoad allocateLoadBeamThermal(StructList elems, StructLoadCase lc, StructLoadBeamTemp.TYPE type, double load) { ValidateLicense(); StructLoad load2 = new StructLoadBeamTemp(EncodedStringTable.GetString(7681) + elems.Name + EncodedStringTable.GetString(7681), lc.objectId, type, load); int id = AnalysisModel.Analysis.Loads.NextIndex(1); load2.objectId = id; AnalysisModel.Analysis.Loads.Add(load2); return load2; }
        /// <summary>
        /// Thermal load on one beam, with the same type handling as the list overload.
        /// </summary>
        public static StructLoad allocateLoadBeamThermal(IStructBeam beam, StructLoadCase lc, StructLoadBeamTemp.TYPE type, double load) { ValidateLicense(); int iD = beam.ID; StructLoad load2 = new StructLoadBeamTemp(iD.ToString(), lc.objectId, type, load); load2.objectId = AnalysisModel.Analysis.Loads.NextIndex(1); AnalysisModel.Analysis.Loads.Add(load2); return load2; }
        /// <summary>
        /// Holds no state of its own. Reads and writes go straight to the bDOT flag in the
        /// application's license settings, so a change persists wherever those preferences are
        /// kept.
        /// </summary>
        public static bool DotDelimiter { get { return AppSettings.Preferences.LicenseSettings.bDOT; } set { AppSettings.Preferences.LicenseSettings.bDOT = value; } }
        /// <summary>
        /// Looks up the element by id; when the lookup yields null the call does nothing. Otherwise
        /// extraText is replaced by the result of TextParsing.ReplaceMatchingToken for the key and
        /// value.
        /// </summary>
        public static void assignSID(int id, string key, string value) { GSAElement element = AnalysisModel.Analysis.Elements[id]; if (element != null) { element.extraText = TextParsing.ReplaceMatchingToken(element.extraText, key, value); } }
        /// <summary>
        /// Counterpart of assignSID that passes only the key to TextParsing.ReplaceBracedTokens.
        /// The same null check makes a missing element a silent no-op.
        /// </summary>
        public static void clearSID(int id, string key) { GSAElement element = AnalysisModel.Analysis.Elements[id]; if (element != null) { element.extraText = TextParsing.ReplaceBracedTokens(element.extraText, key); } }
        /// <summary>
        /// When Tasks.Last is 0, a task with id 1 is created, and 1 is appended to the caller's
        /// tasks list so the solve runs it. When AnalysisCases.Last is 0, one analysis case is made
        /// per non-null load case, reusing the load case index as its id. For example, with load
        /// cases 1 and 3 present and 2 empty, cases 1 and 3 are created. globalLC keeps only the
        /// last case made; it is used only as a flag to reset AnalysisCases at the end. Baking
        /// works on a copy of bakeOptions. The copy is given the caller's ComAuto only when not
        /// baking via GWA. After a GWA bake, the caller's ComAuto opens DocumentPath. Saving
        /// happens either before or after ExecuteGwaCommands, depending on savePriorToSolve. It
        /// happens only when not baking via GWA and a path is set. All shown paths return true.
        /// </summary>
        public static bool solve(BakeOptions bakeOptions, bool closeFile, bool bake, List<string> preSolveCommands, List<int> tasks, List<string> postSolveCommands, List<int> nodes, List<string> preSolveResults, List<string> postSolveResults, bool bakeViaGWA, bool savePriorToSolve, List<Point3d> locations, List<ResultsExtract> extractResults, List<List<object>> results) { string message = EncodedStringTable.GetString(7697); ggBasic.printMessage(message); StructTask globalTask = null; StructAnalysisCase globalLC = null; if (AnalysisModel.Analysis.Tasks.Last == 0) { globalTask = new StructTask(1, EncodedStringTable.GetString(7739), 0); AnalysisModel.Analysis.Tasks.Add(globalTask); tasks.Add(1); } if (AnalysisModel.Analysis.AnalysisCases.Last == 0) { for (int last = AnalysisModel.Analysis.LoadCases.Last, i = 1; i <= last; i++) { StructLoadCase item = AnalysisModel.Analysis.LoadCases[i]; if (item == null) { continue; } globalLC = new StructAnalysisCase(i, EncodedStringTable.GetString(7728) + item.Name, i, EncodedStringTable.GetString(7752) + item.objectId.ToString()); AnalysisModel.Analysis.AnalysisCases.Add(globalLC); } } if (bake) { BakeOptions options = new BakeOptions(bakeOptions); if (!bakeViaGWA) { options.ComAuto = bakeOptions.ComAuto; } string bakeMessage = ""; AnalysisModel.BakeModel(options, ref bakeMessage); if (bakeViaGWA) { bakeOptions.ComAuto.Open(bakeOptions.DocumentPath); } } if (savePriorToSolve && !bakeViaGWA && !string.IsNullOrEmpty(bakeOptions.DocumentPath)) { AnalysisModel.SaveModel(bakeOptions.DocumentPath, bakeOptions.Version); } AnalysisModel.ExecuteGwaCommands(false, closeFile, bakeOptions.ComAuto, preSolveCommands, tasks, postSolveCommands, nodes, preSolveResults, postSolveResults, locations, extractResults, results); if (!savePriorToSolve && !bakeViaGWA && !string.IsNullOrEmpty(bakeOptions.DocumentPath)) { AnalysisModel.SaveModel(bakeOptions.DocumentPath, bakeOptions.Version); } TransformAllResults(results); if (globalTask != null) { AnalysisModel.Analysis.Tasks.Reset(AnalysisModel, false); } if (globalLC != null) { AnalysisModel.Analysis.AnalysisCases.Reset(AnalysisModel, false); } return true; }
        /// <summary>
        /// Gets the COM automation object for the requested version and asks each extract for its
        /// results. Each entry is cast to GSAResultsExtract, so an entry of another type throws
        /// InvalidCastException. Each result list is transformed to CAD coordinates before being
        /// appended to results, in the same order as extractResults.
        /// </summary>
        public static void Query(GSAVersion version, List<ResultsExtract> extractResults, List<List<object>> results) { GSAComAuto comAuto = GSAComAuto.GetComAuto(version, false); for (int i = 0; i < extractResults.Count; i++) { List<object> item = ((GSAResultsExtract)extractResults[i]).getResults(comAuto); TransformResults(item); results.Add(item); } }
        /// <summary>
        /// Applies TransformResults to every list in results, including any lists the caller had
        /// already put there before solve.
        /// </summary>
        private static void TransformAllResults(List<List<object>> results) { foreach (List<object> result in results) { TransformResults(result); } }
        /// <summary>
        /// Geometry objects are transformed in place. Point3d is a struct, so each location is
        /// copied, transformed and written back by index; transforming the copy alone would leave
        /// the stored point unchanged. Only these two types are handled; all other items, such as
        /// numbers or strings, are left as they are.
        /// </summary>
        private static void TransformResults(List<object> result) { foreach (object item in result) { GeometryBase geometry = item as GeometryBase; if (geometry != null) { geometry.Transform(SolviFen.SolviFen.mXformToCAD); continue; } ResultSet2dElementsPrincipalStress resultSet2dElementsPrincipalStress = item as ResultSet2dElementsPrincipalStress; if (resultSet2dElementsPrincipalStress != null) { for (int i = 0; i < resultSet2dElementsPrincipalStress.mLocations.Count; i++) { Point3d value = resultSet2dElementsPrincipalStress.mLocations[i]; value.Transform(SolviFen.SolviFen.mXformToCAD); resultSet2dElementsPrincipalStress.mLocations[i] = value; } } } }
        /// <summary>
        /// Each factory below only constructs an extract bound to the shared AnalysisModel. Nothing
        /// is read from the solver until the extract is used by solve or Query.
        /// </summary>
        public static GSABucklingFactorExtract createResultBucklingFactor(List<string> resultcases) { return new GSABucklingFactorExtract(resultcases, AnalysisModel); }
        public static GSAResultsExtractFrequency createResultFrequency(List<string> resultcases) { return new GSAResultsExtractFrequency(resultcases, AnalysisModel); }
        public static GSAResultsExtractWeight createResultWeight(List<string> resultcases) { return new GSAResultsExtractWeight(resultcases, AnalysisModel); }
        public static GSANodeDisplacementExtract createResultNodeDisp(List<int> elements, List<string> resultcases) { return new GSANodeDisplacementExtract(elements, resultcases, AnalysisModel); }
        public static GSAResultsExtractFootfallSummary createResultFootfallSummary(List<int> ids, List<string> resultcases) { return new GSAResultsExtractFootfallSummary(ids, resultcases, AnalysisModel); }
        public static GSANodeMassExtract createResultNodeMass(List<int> elements, List<string> resultcases) { return new GSANodeMassExtract(elements, resultcases, AnalysisModel); }
        public static GSANodeReactionExtract createResultNodeReactionF(List<int> ids, List<string> resultcases) { return new GSANodeReactionExtract(ids, resultcases, AnalysisModel); }
        public static GSANodeReactionMomentExtract createResultNodeReactionM(List<int> ids, List<string> resultcases) { return new GSANodeReactionMomentExtract(ids, resultcases, AnalysisModel); }
        /// <summary>
        /// Each bool chooses whether that force or moment component is included; opt is passed
        /// through unchanged.
        /// </summary>
        public static GSA1dForceExtract createResultForce1d(List<int> elements, List<string> resultcases, bool Fx, bool Fy, bool Fz, bool Mxx, bool Myy, bool mZZ, Results1DOption opt) { return new GSA1dForceExtract(elements, resultcases, Fx, Fy, Fz, Mxx, Myy, mZZ, opt, AnalysisModel); }
        public static GSA1dForcesExtract createResultForces1d(List<int> elements, List<string> resultcases, Results1DOption opt) { return new GSA1dForcesExtract(elements, resultcases, opt, AnalysisModel); }
        public static GSAAssemblyForcesExtract createResultForcesAssembly(List<int> elements, List<string> resultcases, Results1DOption opt) { return new GSAAssemblyForcesExtract(elements, resultcases, opt, AnalysisModel); }
        public static GSA1dStrainExtract createResultStrain1d(List<int> elements, List<string> resultcases) { return new GSA1dStrainExtract(elements, resultcases, AnalysisModel); }
        public static GSA1dStrainEnergyExtract createResultStrainEnergy1d(List<int> elements, List<string> resultcases, Results1DOption opt) { return new GSA1dStrainEnergyExtract(elements, resultcases, opt, AnalysisModel); }
        /// <summary>
        /// The nine bools choose the stress components in the order the constructor takes them, so
        /// swapping arguments silently selects other components.
        /// </summary>
        public static GSA1dStressExtract createResultStress1d(List<int> elements, List<string> resultcases, bool A, bool Sy, bool Sz, bool ByPosZ, bool ByNegZ, bool BzPosY, bool BzNegY, bool C1, bool C2, Results1DOption opt) { return new GSA1dStressExtract(elements, resultcases, A, Sy, Sz, ByPosZ, ByNegZ, BzPosY, BzNegY, C1, C2, opt, AnalysisModel); }
        public static GSAMemberUtilization createResultMemberUtilization(List<int> members, List<string> resultcases) { return new GSAMemberUtilization(members, resultcases, AnalysisModel); }
        public static GSAResults2dPrincipalStress createResult2dPrincipalStress(List<int> elements, List<string> resultcases, Results2DOption opt) { return new GSAResults2dPrincipalStress(elements, resultcases, opt, AnalysisModel); }
        /// <summary>
        /// Chooses which derived 2D stresses to extract, with opt passed through. The mesh variant
        /// below takes the same flags but builds a GSA2dMeshDerivedStressExtract.
        /// </summary>
        public static GSAResults2dDerivedStress createDerivedStressExtract(List<int> elements, List<string> resultcases, bool max, bool min, bool shear, bool vonMises, bool average, Results2DOption opt) { return new GSAResults2dDerivedStress(elements, resultcases, max, min, shear, vonMises, average, opt, AnalysisModel); }
        public static GSAResults2dDerivedForces createDerivedForceExtract(List<int> elements, List<string> resultcases, bool mmax, bool mmin, bool nmax, bool nmin, bool qmax, Results2DOption opt) { return new GSAResults2dDerivedForces(elements, resultcases, mmax, mmin, nmax, nmin, qmax, opt, AnalysisModel); }
        public static GSA2dProjectedForceExtract createProjectedForceExtract(List<int> elements, List<string> resultcases, bool Nx, bool Ny, bool Nxy, bool Qx, bool Qy, Results2DOption opt) { return new GSA2dProjectedForceExtract(elements, resultcases, Nx, Ny, Nxy, Qx, Qy, opt, AnalysisModel); }
        public static GSA2dProjectedMomentExtract createProjectedMomentExtract(List<int> elements, List<string> resultcases, bool Mx, bool My, bool Mxy, bool MxMxy, bool MyMyx, Results2DOption opt) { return new GSA2dProjectedMomentExtract(elements, resultcases, Mx, My, Mxy, MxMxy, MyMyx, opt, AnalysisModel); }
        public static GSA2dMeshDerivedStressExtract createMeshDerivedStressExtract(List<int> elements, List<string> resultcases, bool max, bool min, bool shear, bool vonMises, bool average, Results2DOption opt) { return new GSA2dMeshDerivedStressExtract(elements, resultcases, max, min, shear, vonMises, average, opt, AnalysisModel); }
        /// <summary>
        /// Mesh versions of the projected force and moment extracts, with the same flag lists as
        /// the element versions above.
        /// </summary>
        public static GSA2dMeshProjectedForceExtract createMeshProjectedForceExtract(List<int> elements, List<string> resultcases, bool Nx, bool Ny, bool Nxy, bool Qx, bool Qy, Results2DOption opt) { return new GSA2dMeshProjectedForceExtract(elements, resultcases, Nx, Ny, Nxy, Qx, Qy, opt, AnalysisModel); }
        public static GSA2dMeshProjectedMomentExtract createMeshProjectedMomentExtract(List<int> elements, List<string> resultcases, bool Mx, bool My, bool Mxy, bool MxMxy, bool MyMyx, Results2DOption opt) { return new GSA2dMeshProjectedMomentExtract(elements, resultcases, Mx, My, Mxy, MxMxy, MyMyx, opt, AnalysisModel); }
        /// <summary>
        /// Replaces the whole ModelInfo with a new object rather than updating single fields, and
        /// returns its ToString text for display.
        /// </summary>
        public static string setProject(string title, string subtitle, string calcHeader, string jobnumber, string initials) { StructureAnalysisModel.ModelInformation mProject = new StructureAnalysisModel.ModelInformation(title, subtitle, calcHeader, jobnumber, initials); AnalysisModel.ModelInfo = mProject; return mProject.ToString(); }
        /// <summary>
        /// Replaces Location the same way and returns its text. clearLocation sets it to null.
        /// </summary>
        public static string setLocation(double northAngle, double elevation, string country, double latitude, double longitude) { GsaLocation mGsaLocation = new GsaLocation(northAngle, elevation, country, latitude, longitude); AnalysisModel.Location = mGsaLocation; return mGsaLocation.ToString(); }
        public static void clearLocation() { AnalysisModel.Location = null; }
        /// <summary>
        /// Stores the given bridge spec object as it is; clearBrideSpec sets it back to null.
        /// </summary>
        public static void setSpecBridge(GsaSpecBridge bridgeSpec) { AnalysisModel.SpecBridge = bridgeSpec; }
        public static void clearBrideSpec() { AnalysisModel.SpecBridge = null; }
        /// <summary>
        /// A change is refused only when both the new code and the current CodeName are non-empty
        /// and they differ ignoring case. Example: a current code of "ABC" with a new "abc"
        /// compares equal, so it is rebuilt and true is returned; a new "XYZ" returns false and
        /// leaves the current code. An empty code always replaces the current one.
        /// </summary>
        public static bool setSteelDesignCode(string code) { if (!string.IsNullOrEmpty(code) && !string.IsNullOrEmpty(AnalysisModel.SteelDesignCode?.CodeName) && string.Compare(code, AnalysisModel.SteelDesignCode.CodeName, ignoreCase: true) != 0) { return false; } AnalysisModel.SteelDesignCode = new GsaCodeSteel(code); return true; }
        /// <summary>
        /// Same rule as the steel code, applied to ConcreteDesignCode.
        /// </summary>
        public static bool setConcreteDesignCode(string code) { if (!string.IsNullOrEmpty(code) && !string.IsNullOrEmpty(AnalysisModel.ConcreteDesignCode?.CodeName) && string.Compare(code, AnalysisModel.ConcreteDesignCode.CodeName, ignoreCase: true) != 0) { return false; } AnalysisModel.ConcreteDesignCode = new GsaCodeConcrete(code); return true; }
        /// <summary>
        /// Same rule again for LoadDesignCode. With no current code, or an empty CodeName, any
        /// value is accepted.
        /// </summary>
        public static bool setLoadDesignCode(string code) { if (!string.IsNullOrEmpty(code) && !string.IsNullOrEmpty(AnalysisModel.LoadDesignCode?.CodeName) && string.Compare(code, AnalysisModel.LoadDesignCode.CodeName, ignoreCase: true) != 0) { return false; } AnalysisModel.LoadDesignCode = new GsaCodeLoad(code); return true; }
    }
}
