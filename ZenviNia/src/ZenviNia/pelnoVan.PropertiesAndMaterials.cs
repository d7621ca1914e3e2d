/*
 * Builds analysis-model objects and registers each one in its collection under
 * `AnalysisModel.Analysis`: distributed beam loads over rings of element chains, load-intensity
 * groups, freeform line sections, spring, spacer, soap-stress, mass, link, damper, cable,
 * force-density and slab properties, materials, steel restraints and 1D members. The allocate
 * methods mostly share one pattern: take an id, either from the collection's `NextIndex` with a
 * low-id hint or straight from the caller; construct the object; `Add` it to the collection;
 * return it. Most release methods remove by id from the same collection. `radialGridLoads` and
 * `allocateMember1d` read nodes and elements that earlier allocations stored in the same shared
 * model.
 */
using System.Collections.Generic ;
using Rhino.Geometry ;
using ZenviNia.Structure ;
using System ;
using Rhino ;

namespace ZenviNia
{
public partial class pelnoVan
{

        /// <summary>
        /// Treats `elemLists` as a closed ring of element chains and loads each element with a
        /// linearly varying beam load. At each node the load is `c` times a tributary width: the
        /// mean distance to the matching node on the previous and the next chain, with the first
        /// and last chains counting as neighbours. Each new load is added to
        /// `AnalysisModel.Analysis.Loads` and to the returned list, and its id goes into
        /// `allocatedLoads`. `resultLoad` receives the summed X/Y/Z resultant, which only the
        /// `vdir`-valid path builds up.
        /// </summary>
        public static List<Structure.StructLoads.IStructDistributedLoad> radialGridLoads(IEnumerable<Structure.StructLists.StructList> elemLists, double constantloadIntensity, int loadIntensityRef, Plane refPlane, Vector3d vdir, Structure.StructLoads.StructLoadDirection dir, int lc, bool project, ref Vector3d resultLoad, ref List<int> allocatedLoads) {
        // Runs before any model state is read or written.
        ValidateLicense();
        // Parallel lists: `nodeLists[k]` holds the node chain of `memberLists[k]`, so the two
        // share indices throughout.
        List<List<int>> nodeLists = new List<List<int>>();
        List<List<int>> memberLists = new List<List<int>>();
        // `c` is the intensity per unit tributary width; the units follow the caller's.
        double c = constantloadIntensity;
        if (loadIntensityRef > 0) {
          var structLoadIntensity = AnalysisModel.Analysis.Groups[loadIntensityRef];
        }
        // Each chain's node sequence is both nodes of its first element, then the second node of
        // every later element. A chain of 3 elements therefore yields 4 nodes. An empty id list
        // fails at `elems[0]`.
        foreach (var list in elemLists) {
          List<int> elems = list.getIDs(AnalysisModel.Analysis.ListStore);
          List<int> nodes = new List<int>(elems.Count + 1);
          Structure.Elements.StructElem structElem = AnalysisModel.Analysis.Elements[elems[0]];
          nodes.Add(structElem.NodeIndices[0]);
          nodes.Add(structElem.NodeIndices[1]);
          // Relies on consecutive elements sharing nodes end to start; only index 1 of each later
          // element is read.
          for (int i = 1 ; i < elems.Count ; i++) {
            structElem = AnalysisModel.Analysis.Elements[elems[i]];
            nodes.Add(structElem.NodeIndices[1]);
          }
          nodeLists.Add(nodes);
          memberLists.Add(elems);
        }

        // `unitDir` is a copy of `vdir`, so unitizing it leaves `vdir` as given.
        Rhino.Geometry.Vector3d unitDir = vdir;
        bool bln_allocateLoad_X = false, bln_allocateLoad_Y = false, bln_allocateLoad_Z = false;
        // The model tolerance decides which direction components count as non-zero.
        double tol = RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
        // For direction (1,0,1), unitizing gives about (0.707, 0, 0.707), so the X and Z flags are
        // set and each element gets two loads.
        if (vdir.IsValid) {
          unitDir.Unitize () ;
          if (Math.Abs(unitDir.X) > tol)
            bln_allocateLoad_X = true;
          if (Math.Abs(unitDir.Y) > tol)
            bln_allocateLoad_Y = true;
          if (Math.Abs(unitDir.Z) > tol)
            bln_allocateLoad_Z = true;
        }
        // Running resultant sums of load × element length, one per global axis.
        double loadX = 0, loadY = 0, loadZ = 0;
        List<Structure.StructLoads.IStructDistributedLoad> sl = new List<Structure.StructLoads.IStructDistributedLoad>();
        // `prv` and `lst` wrap around, so chain 0 pairs with the last chain and the last chain
        // pairs with chain 0.
        for (int i = 0 ; i < nodeLists.Count ; i++) {
          List<int> prv = i == 0 ? nodeLists[nodeLists.Count - 1] : nodeLists[i - 1];
          List<int> nxt = nodeLists[i], nxtElem = memberLists[i], lst = i < nodeLists.Count - 1 ? nodeLists[i + 1] : nodeLists[0];
          // `mI` and `nI` are the last node indices of the neighbour chains, used to clamp lookups
          // when the neighbours are shorter than the current chain.
          int mI = prv.Count - 1, nI = lst.Count - 1;
          
          // Despite its name, `prvNode` is the first node of the current chain `nxt`.
          Structure.GSA.GSANode prvNode = AnalysisModel.Analysis.GsaNodes[nxt[0]];
          ZenviNia.Structure.StructNode ndPrv = AnalysisModel.Analysis.GsaNodes[prv[0]], ndNxt = AnalysisModel.Analysis.GsaNodes[lst[0]];
          Point3d pos = prvNode.Position, prvPos = prvNode.Position;
          // Tributary width at the chain's first node: the mean of its distances to the first
          // nodes of both neighbour chains.
          double prevLength = (pos.DistanceTo(ndPrv.Position) + pos.DistanceTo (ndNxt.Position)) / 2 ;
          
          // Each step covers element `j-1`, which runs from node `j-1` (width `prevLength`,
          // position `prvPos`) to node `j` (width `nxtLength`, position `pos`).
          for (int j = 1 ; j < nxt.Count ; j++) {
            pos = AnalysisModel.Analysis.GsaNodes[nxt[j]].Position ;
            // Index `j` is clamped, so past the end of a shorter neighbour chain its last node is
            // reused.
            ndPrv = AnalysisModel.Analysis.GsaNodes[prv[Math.Min(j, mI)]] ;
            ndNxt = AnalysisModel.Analysis.GsaNodes[lst[Math.Min(j, nI)]] ;
            double nxtLength = (pos.DistanceTo (ndPrv.Position) + pos.DistanceTo (ndNxt.Position)) / 2 ;
            int elemID = nxtElem[j - 1] ;
            // `ln` is the element's straight length between its chain nodes, used only for the
            // resultant.
            double ln = pos.DistanceTo(prvPos);
            if (vdir.IsValid) {
              // Loads are split into global-axis components, each scaled by its unit-direction
              // component.
              if (bln_allocateLoad_X) {
                double load_1_X = prevLength * unitDir.X * c, load_2_X = nxtLength * unitDir.X * c ;
                // Trapezoid area: with `prevLength` 2, `nxtLength` 3, `c` 5 and `unitDir.X` 1, the
                // end loads are 10 and 15; with `ln` 4, `loadX` grows by 12.5 × 4 = 50.
                loadX += (load_1_X + load_2_X) / 2 * ln ;

                // The element id is passed as a string; the load is given in the GLOBAL axis with
                // start and end intensities.
                StructLoadBeamUniform str = new StructLoadBeamUniform (elemID.ToString(), lc, Structure.StructLoads.AxisReference.GLOBAL, project, DIRECTION.X, load_1_X, load_2_X) ;
                // Each load takes the next free load index and records it in `allocatedLoads`
                // before being added to the model.
                str.objectId = AnalysisModel.Analysis.Loads.NextIndex(1) ;
                allocatedLoads.Add(str.objectId) ;
                AnalysisModel.Analysis.Loads.Add (str) ;
                sl.Add((Structure.StructLoads.IStructDistributedLoad)str) ;
              }
              if(bln_allocateLoad_Y) {
                double load_1_Y = prevLength * unitDir.Y * c, load_2_Y = nxtLength * unitDir.Y * c ;
                loadY += (load_1_Y + load_2_Y) / 2 * ln ;

                StructLoadBeamUniform str = new StructLoadBeamUniform (elemID.ToString(), lc, Structure.StructLoads.AxisReference.GLOBAL, project, DIRECTION.Y, load_1_Y, load_2_Y) ;
                str.objectId = AnalysisModel.Analysis.Loads.NextIndex(1) ;
                allocatedLoads.Add(str.objectId) ;
                AnalysisModel.Analysis.Loads.Add (str) ;
                sl.Add((Structure.StructLoads.IStructDistributedLoad)str) ;
              }
              if(bln_allocateLoad_Z) {
                double load_1_Z = prevLength * unitDir.Z * c, load_2_Z = nxtLength * unitDir.Z * c ;
                loadZ += (load_1_Z + load_2_Z) / 2 * ln ;

                StructLoadBeamUniform str = new StructLoadBeamUniform (elemID.ToString(), lc, Structure.StructLoads.AxisReference.GLOBAL, project, DIRECTION.Z, load_1_Z, load_2_Z) ;
                str.objectId = AnalysisModel.Analysis.Loads.NextIndex(1) ;
                allocatedLoads.Add(str.objectId) ;
                AnalysisModel.Analysis.Loads.Add (str) ;
                sl.Add((Structure.StructLoads.IStructDistributedLoad)str) ;
              }
            }
            else {
              // Without a valid `vdir`, the full intensity goes in the axis and direction carried
              // by `dir`, and `loadX`/`loadY`/`loadZ` are not updated.
              double load_1 = prevLength * c, load_2 = nxtLength * c;

              StructLoadBeamUniform str = new StructLoadBeamUniform (elemID.ToString(), lc, dir.mDefinedBy, project, dir.mDir, load_1, load_2) ;
              str.objectId = AnalysisModel.Analysis.Loads.NextIndex(1) ;
              allocatedLoads.Add(str.objectId) ;
              AnalysisModel.Analysis.Loads.Add (str) ;
              sl.Add((Structure.StructLoads.IStructDistributedLoad)str) ;
            }
            // The end values of this element become the start values of the next one along the
            // chain.
            prevLength = nxtLength;
            prvPos = pos;
          }
        }
        // When `vdir` is invalid this is the zero vector.
        resultLoad = new Vector3d(loadX, loadY, loadZ);
        return sl;
      }

      /// <summary>
      /// Wraps `brp` and `p` in a `BrepLoadIntensity`, stores it in `Groups` under the next group
      /// id, hands its `mMesh` back through `rep`, and returns that id. A positive id of this kind
      /// is what `radialGridLoads` takes as `loadIntensityRef`.
      /// </summary>
      public static int allocateLoadIntensity(Brep brp, Plane p,  ref Mesh rep)  {
        ValidateLicense();
        int loadIntensityRef = AnalysisModel.Analysis.Groups.NextIndex(1) ;
        BrepLoadIntensity str = new BrepLoadIntensity (brp, p) ;
        str.objectId = loadIntensityRef ;
        AnalysisModel.Analysis.Groups.Add(str) ;
        rep = str.mMesh ;
        return loadIntensityRef ;
      }

      /// <summary>
      /// Removes the group that `allocateLoadIntensity` stored under `id`.
      /// </summary>
      public static void releaseLoadIntensity(int id) {
        AnalysisModel.Analysis.Groups.RemoveById(id, false);
      }

      /// <summary>
      /// Builds a freeform section from planar polylines that must lie either in the plane X = 0 or
      /// in the plane Z = 0. Polylines in Z = 0 are carried into YZ through
      /// `PointProjector.Instance.ProjectToYZ`. The property gets its id from
      /// `SectionProperties.NextIndex(prms.LocalId)`, is stored, and is returned.
      /// </summary>
      public static Structure.GSA.GSASectionProperty allocateLineSection(List<Polyline> segments, List<double> thicknesses, string name, StructMaterial material, Structure.Props.StructPropSec.Parameters prms) {
        ValidateLicenseSecondary();
        Structure.GSA.GSASectionProperty prop = new Structure.GSA.GSASectionProperty(AnalysisModel.Analysis.SectionProperties.NextIndex(prms.LocalId), name, material, prms);
        // `angleTol` is π/1800 radians, which is 0.1 degree.
        double tol = 0.0001;
        double angleTol = Math.PI / 1800;
        List<Polyline> projected = new List<Polyline>();
        foreach (Polyline pl in segments) {
          // Fits a plane through the polyline within `tol`.
          Plane pln = CurveUtils.polylinePlane(pl, tol);
          // A two-point segment yields no fitted plane, so its plane is chosen from its
          // coordinates: both Z near 0 gives WorldXY, both X near 0 gives WorldYZ, and anything
          // else throws. Invalid planes with more points also throw.
          if (!pln.IsValid) {
            if (pl.Count == 2) {
              if (Math.Abs(pl[0].Z) < tol && Math.Abs(pl[1].Z) < tol)
                pln = Plane.WorldXY;
              else if (Math.Abs(pl[0].X) < tol && Math.Abs(pl[1].X) < tol)
                pln = Plane.WorldYZ;
              else
                throw new Exception(EncodedStringTable.GetString(3831));
            }
            else
              throw new Exception(EncodedStringTable.GetString(3887));
          }
          // `IsParallelTo` returns 1 or -1 for parallel and antiparallel, and 0 otherwise, so
          // either normal sense is accepted. The origin test then requires the plane itself to
          // pass through X = 0, or through Z = 0 in the second case. WorldYZ segments take the
          // first branch and WorldXY segments the second.
          if (pln.Normal.IsParallelTo(Vector3d.XAxis, angleTol) != 0 && Math.Abs(pln.OriginX) < tol)
            projected.Add(pl);
          else if (pln.Normal.IsParallelTo(Vector3d.ZAxis, angleTol) != 0 && Math.Abs(pln.OriginZ) < tol)
            projected.Add(new Polyline(pl.ConvertAll(PointProjector.Instance.ProjectToYZ)));
          else
            throw new Exception(EncodedStringTable.GetString(3831));
        }
        // `thicknesses` is passed alongside the projected polylines unchanged.
        prop.SectionProperties = new Structure.Props.FreeformProperties(projected, thicknesses);
        // The definition string is taken from the freeform properties and flagged as not
        // parseable.
        prop.Def = prop.SectionProperties.ToString();
        prop.DefinitionParseable = false;
        AnalysisModel.Analysis.SectionProperties.Add(prop);
        return prop;
      }

      /// <summary>
      /// Takes its id from `SpringMatrices.NextIndex(loid)`. A null or empty `name` is replaced by
      /// a fixed prefix followed by that id.
      /// </summary>
      public static Structure.Props.StructSpringMatrix allocateSpringMatrix(int loid, string name) {
        ValidateLicense();
        int id = AnalysisModel.Analysis.SpringMatrices.NextIndex(loid) ;
        Structure.Props.StructSpringMatrix prop = new Structure.Props.StructSpringMatrix(id, string.IsNullOrEmpty (name) ? EncodedStringTable.GetString(4094) + id.ToString() : name) ;
        AnalysisModel.Analysis.SpringMatrices.Add(prop) ;
        return prop ;
      }

      public static void releaseSpringMatrix(int id) {
        AnalysisModel.Analysis.SpringMatrices.RemoveById(id, false) ;
      }
      /// <summary>
      /// Unlike the allocators that use `NextIndex`, this one uses the caller's `id` directly. An
      /// empty name is defaulted to a prefix plus that id.
      /// </summary>
      public static StructObj allocateSpacerProp(int id, string name, System.Drawing.Color col, int axis, Structure.GSA.SPACERTYPE type, Structure.GSA.SPACERLENGTHTYPE lenType, double stiffness, double ratio)       {
        ValidateLicense();
        Structure.GSA.StructPropSpacer prop = new Structure.GSA.StructPropSpacer(id, string.IsNullOrEmpty(name) ? EncodedStringTable.GetString(28673) + id.ToString() : name, col, axis, type, lenType, stiffness, ratio);
        AnalysisModel.Analysis.Spacers.Add(prop) ;
        return prop;
      }

      public static void releaseSpacerProperty(int id)
      {
        AnalysisModel.Analysis.Spacers.RemoveById(id, false) ;
      }
      /// <summary>
      /// Uses the caller's `id` as is and stores `name` without defaulting.
      /// </summary>
      public static StructObj allocateSoapStress1Prop(int id, string name, int axis, double stress)       {
        ValidateLicense();
        Structure.GSA.StructSoapStress1D prop = new Structure.GSA.StructSoapStress1D(id, name, axis, stress);
        AnalysisModel.Analysis.SoapStresses1D.Add(prop);
        return prop;
      }

      public static void releaseSoapStress1Property(int id)
      {
        AnalysisModel.Analysis.SoapStresses1D.RemoveById(id, false);
      }
      /// <summary>
      /// Same pattern as the 1D version, with two stresses and no name defaulting.
      /// </summary>
      public static StructObj allocateSoapStress2Prop(int id, string name, double stressX, double stressY)       {
        ValidateLicense();
        Structure.GSA.StructSoapStress2D prop = new Structure.GSA.StructSoapStress2D(id, name, stressX, stressY) ;
        AnalysisModel.Analysis.SoapStresses2D.Add(prop);
        return prop ;
      }

      public static void releaseSoapStress2Property(int id)
      {
        AnalysisModel.Analysis.SoapStresses2D.RemoveById(id, false) ;
      }
      /// <summary>
      /// `Math.Max(1, loid)` keeps the id hint at 1 or above, so a `loid` of 0 or less is sent to
      /// `NextIndex` as 1.
      /// </summary>
      public static StructObj allocatePropMass(int loid, string name, double massKg, System.Drawing.Color col)       {
        ValidateLicense();
        Structure.Props.StructPropMass prop = new Structure.Props.StructPropMass(AnalysisModel.Analysis.MassProperties.NextIndex(Math.Max(1, loid)), name, massKg, col);
        AnalysisModel.Analysis.MassProperties.Add(prop);
        return prop;
      }

      public static void releaseMassProperty(int id)
      {
        AnalysisModel.Analysis.MassProperties.RemoveById(id, false);
      }
      /// <summary>
      /// Follows the mass property's id rule: `NextIndex` with a hint of at least 1.
      /// </summary>
      public static StructObj allocatePropLink(int loid, string name, System.Drawing.Color col, Structure.GSA.StructPropLink.TYPE type, string custom)       {
        ValidateLicense();
        Structure.GSA.StructPropLink prop = new Structure.GSA.StructPropLink(AnalysisModel.Analysis.LinkProperties.NextIndex(Math.Max(1, loid)), name, col, type, custom);
        AnalysisModel.Analysis.LinkProperties.Add(prop);
        return prop;
      }

      public static void releaseLinkProperty(int id)
      {
        AnalysisModel.Analysis.LinkProperties.RemoveById(id, false);
      }
      /// <summary>
      /// Follows the same id rule, passing three translational and three rotational values through
      /// unchanged.
      /// </summary>
      public static StructObj allocatePropDamper(int loid, string name, System.Drawing.Color col, Structure.GSA.StructPropDamper.TYPE type, double x, double y, double z, double xx, double yy, double zz)       {
        ValidateLicense();
        Structure.GSA.StructPropDamper prop = new Structure.GSA.StructPropDamper(AnalysisModel.Analysis.DamperProperties.NextIndex(Math.Max(1, loid)), name, col, type, x, y, z, xx, yy, zz);
        AnalysisModel.Analysis.DamperProperties.Add(prop);
        return prop;
      }

      public static void releaseDamperProperty(int id)
      {
        AnalysisModel.Analysis.DamperProperties.RemoveById(id, false);
      }

      /// <summary>
      /// Stored in `CableProperties` but returned as a `StructPropSec`; same id rule as the other
      /// property allocators.
      /// </summary>
      public static Structure.Props.StructPropSec allocatePropCable(int loid, string name, System.Drawing.Color col, double stiff, double mass, double therm, double damping) {
        ValidateLicense();
        Structure.GSA.GSACableProperty prop = new Structure.GSA.GSACableProperty(AnalysisModel.Analysis.CableProperties.NextIndex(Math.Max(1, loid)), name, col, stiff, mass, therm, damping);
        AnalysisModel.Analysis.CableProperties.Add(prop);
        return prop;
      }

      public static void releaseCableProperty(int id) {
        AnalysisModel.Analysis.CableProperties.RemoveById(id, false);
      }
      /// <summary>
      /// Takes `id` directly from the caller without `NextIndex`.
      /// </summary>
      public static Structure.GSA.ForceDensity1D allocateForceDensity1D(string name, int id, double density) {
        ValidateLicense();
        Structure.GSA.ForceDensity1D prop = new Structure.GSA.ForceDensity1D(id, name, density) ;
        AnalysisModel.Analysis.ForceDensities.Add(prop);
        return prop;
      }

      /// <summary>
      /// Passes `true` as the second argument of `RemoveById`, as the material releases do, whereas
      /// the property releases pass `false`.
      /// </summary>
      public static void releaseForceDensity1D(int id) {
        AnalysisModel.Analysis.ForceDensities.RemoveById(id, true) ;
      }

      /// <summary>
      /// Assigns the curve material an id from `NextIndex`, adds the object it was given, and
      /// returns that same object.
      /// </summary>
      public static StructMaterialCurve allocateMaterialCurve(StructMaterialCurve matCurve) {
        ValidateLicenseSecondary();
        var mt = matCurve;
        // The hint sent to `NextIndex` is the smaller of 1 and the object's current `ID`.
        var id = AnalysisModel.Analysis.CurveMaterials.NextIndex(Math.Min (1, matCurve.ID));
        mt.ID = id;
        AnalysisModel.Analysis.CurveMaterials.Add(matCurve);
        return matCurve;
      }
      public static void releaseMaterialCurve(int id) {
        AnalysisModel.Analysis.CurveMaterials.RemoveById(id, true);
      }

      /// <summary>
      /// Same id, add and return sequence as `allocateMaterialCurve`, applied to steel.
      /// </summary>
      public static StructMaterialSteel allocateSteel(StructMaterialSteel mat) {
        ValidateLicenseSecondary();
        var mt = mat;
        var id = AnalysisModel.Analysis.SteelMaterials.NextIndex(Math.Min (1, mat.ID));
        mt.ID = id;
        AnalysisModel.Analysis.SteelMaterials.Add(mat);
        return mat;
      }
      public static void releaseMaterialSteel(int id) {
        AnalysisModel.Analysis.SteelMaterials.RemoveById(id, true);
      }

      /// <summary>
      /// Same sequence, applied to rebar.
      /// </summary>
      public static StructMaterialRebar allocateRebar(StructMaterialRebar mat) {
        ValidateLicenseSecondary();
        var mt = mat;
        var id = AnalysisModel.Analysis.RebarMaterials.NextIndex(Math.Min (1, mat.ID));
        mt.ID = id;
        AnalysisModel.Analysis.RebarMaterials.Add(mat);
        return mat;
      }
      public static void releaseMaterialRebar(int id) {
        AnalysisModel.Analysis.RebarMaterials.RemoveById(id, true);
      }

      /// <summary>
      /// Same sequence, applied to concrete.
      /// </summary>
      public static StructMaterialConcrete allocateConcrete(StructMaterialConcrete mat) {
        ValidateLicenseSecondary();
        var mt = mat;
        var id = AnalysisModel.Analysis.ConcreteMaterials.NextIndex(Math.Min (1, mat.ID));
        mt.ID = id;
        AnalysisModel.Analysis.ConcreteMaterials.Add(mat);
        return mat;
      }
      public static void releaseMaterialConcrete(int id) {
        AnalysisModel.Analysis.ConcreteMaterials.RemoveById(id, true);
      }

      /// <summary>
      /// Same sequence, applied to timber.
      /// </summary>
      public static StructMaterialTimber allocateTimber(StructMaterialTimber mat) {
        ValidateLicenseSecondary();
        var mt = mat;
        var id = AnalysisModel.Analysis.TimberMaterials.NextIndex(Math.Min (1, mat.ID));
        mt.ID = id;
        AnalysisModel.Analysis.TimberMaterials.Add(mat);
        return mat;
      }
      public static void releaseMaterialTimber(int id) {
        AnalysisModel.Analysis.TimberMaterials.RemoveById(id, true);
      }

      /// <summary>
      /// Same sequence, applied to FRP.
      /// </summary>
      public static StructMaterialFRP allocateFRP(StructMaterialFRP mat) {
        ValidateLicenseSecondary();
        var mt = mat;
        var id = AnalysisModel.Analysis.FrpMaterials.NextIndex(Math.Min (1, mat.ID));
        mt.ID = id;
        AnalysisModel.Analysis.FrpMaterials.Add(mat);
        return mat;
      }
      public static void releaseMaterialFRP(int id) {
        AnalysisModel.Analysis.FrpMaterials.RemoveById(id, true);
      }

      /// <summary>
      /// Creates a catalogue material for a standard type under the next material index, starting
      /// at 1.
      /// </summary>
      public static StructMaterial allocateMaterial(StructMaterial.StandardMaterials type) {
        ValidateLicenseSecondary();
        int num = AnalysisModel.Analysis.Materials.NextIndex(1);
        // This base object with `objectId` set is what is stored for any type not matched below;
        // the matched types replace it with an elastic isotropic material that carries `num` and
        // the type name.
        StructMaterial str = new StructMaterial(type);
        str.objectId = num;
        switch (type) {
          case StructMaterial.StandardMaterials.STEEL:
            // The constants passed for each material go straight to the `StructMaterialElasticIso`
            // constructor.
            str = new StructMaterialElasticIso(num, type.ToString (), 2.05e11, 0.3, 0, 7850, 1.2e-5, 0) ;
            break ;
          default:
            if (type == StructMaterial.StandardMaterials.CONC_SHORT)
              str = new StructMaterialElasticIso(num, type.ToString (), 28e9,0.2, 0, 2400, 1.0e-5, 0) ;
            else if (type == StructMaterial.StandardMaterials.CONC_LONG)
              str = new StructMaterialElasticIso(num, type.ToString (), 14e9,0.2, 0, 2400, 1.0e-5, 0) ;
            else if (type == StructMaterial.StandardMaterials.GLASS)
              str = new StructMaterialElasticIso(num, type.ToString (), 70.3e9,0.22, 0, 2470, 8e-6, 0) ;
            else if (type == StructMaterial.StandardMaterials.ALUMINIUM)
              str = new StructMaterialElasticIso(num, type.ToString (), 70e9,0.34, 0, 2710, 2.3e-5, 0) ;
            else if (type == StructMaterial.StandardMaterials.TIMBER)
              str = new StructMaterialElasticIso(num, type.ToString (), 10e9,0, 0, 410, 2.8e-6, 0) ;
            break ;
        }
        // Every material returned here is flagged as catalogue, whichever branch built it.
        str.IsCatalouge = true ;
        AnalysisModel.Analysis.Materials.Add(str) ;
        return str;
      }

      /// <summary>
      /// An `objectId` of 0 means "not yet assigned" and gets the next slab index; any other value
      /// is kept and the object is added under it.
      /// </summary>
      public static void allocateConcreteSlabProp(Structure.GSA.GSAConcreteSlabProp p) {
        ValidateLicense();
        int num = p.objectId;
        p.objectId = num == 0 ? AnalysisModel.Analysis.ConcreteSlabProperties.NextIndex(1) : num;
        AnalysisModel.Analysis.ConcreteSlabProperties.Add(p);
      }

      public static void releaseConcreteSlabProp(int id) {
        AnalysisModel.Analysis.ConcreteSlabProperties.RemoveById(id, false);
      }

      /// <summary>
      /// Creates one of four preset restraints under `SteelRestraints.NextIndex(loid)`. A
      /// `restraint` value outside those four leaves `prop` null, so nothing is added and null is
      /// returned.
      /// </summary>
      public static Structure.Elements.SteelRestraint allocateCommonSteelRestraint(int loid, Structure.Elements.SteelRestraint.CommonRestraint restraint) {
        ValidateLicense();
        int id = AnalysisModel.Analysis.SteelRestraints.NextIndex(loid);
        Structure.Elements.SteelRestraint prop = null;
        switch (restraint) {
          case Structure.Elements.SteelRestraint.CommonRestraint.Fixed:
            prop = Structure.Elements.SteelRestraint.CreateFixed(id);
            break;
          case Structure.Elements.SteelRestraint.CommonRestraint.Free:
            prop = Structure.Elements.SteelRestraint.CreateFree(id);
            break;
          case Structure.Elements.SteelRestraint.CommonRestraint.CantileverEnd1:
            prop = Structure.Elements.SteelRestraint.CreateCantileverEnd1(id);
            break;
          case Structure.Elements.SteelRestraint.CommonRestraint.CantileverEnd2:
            prop = Structure.Elements.SteelRestraint.CreateCantileverEnd2(id);
            break;
        }
        if (prop != null)
          AnalysisModel.Analysis.SteelRestraints.Add(prop);
        return prop;
      }

      /// <summary>
      /// Builds a restraint from an explicit list under the next index for `loid`, then adds and
      /// returns it.
      /// </summary>
      public static Structure.Elements.SteelRestraint allocateSteelRestraint(int loid, string name, List<Structure.Elements.SteelRestraint.Restraint> restraints) {
        ValidateLicense();
        Structure.Elements.SteelRestraint restraint = new Structure.Elements.SteelRestraint(AnalysisModel.Analysis.SteelRestraints.NextIndex(loid), name, restraints);
        AnalysisModel.Analysis.SteelRestraints.Add(restraint);
        return restraint;
      }

      /// <summary>
      /// Removes the restraint with `id`, whether it came from the preset or the list allocator.
      /// </summary>
      public static void releaseSteelRestraint(int id) {
        AnalysisModel.Analysis.SteelRestraints.RemoveById(id, false);
      }

      /// <summary>
      /// Creates a 1D member and resolves its two end nodes. A positive id means an existing node
      /// whose reference count is raised. Otherwise a node is allocated at the given point; when
      /// the node ends up farther than `tol2` from the scaled point, the gap is kept as an end
      /// offset. A non-null `cl` replaces both ends with nodes at its start and end. The member is
      /// then given its property, orientation, offsets and attributes.
      /// </summary>
      public static Structure.Elements.StructMember1d allocateMember1d(int propID, int nodeIDOne, int nodeIDTwo, Rhino.Geometry.Point3d nPt1, Rhino.Geometry.Point3d nPt2, Rhino.Geometry.Curve cl, int nodeIDOrient, Rhino.Geometry.Point3d ptOrient, double angle, Structure.Elements.StructElem.StructCurveElemAtts atts, Structure.Elements.StructMember1d.StructMember1dAtts memberAtts) {
        ValidateLicense();
        // `lenScale` converts the input points into model length units; `ptOrient` is scaled by it
        // as well.
        double lenScale = SolviFen.SolviFen.GetModelScale();
        Structure.Elements.StructMember1d structElemMember = new Structure.Elements.StructMember1d(AnalysisModel.Analysis.Members.NextIndex(Math.Max(1, atts.mLowID)));
        structElemMember.Guid = atts.mGlobalID;
        int ID1 = nodeIDOne;
        int ID2 = nodeIDTwo;
        int ior = nodeIDOrient;
        Point3d orientationPt = Point3d.Unset;
        // The same low-id hint of at least 1 is used for the member and for every node allocated
        // here.
        int lowId = Math.Max(1, atts.mLowID);
        double tol = AnalysisModel.DistanceTol;
        // `tol2` is the model tolerance converted with `mScaleFromCAD`; it decides whether a
        // node's gap from its requested point becomes an offset.
        double tol2 = RhinoDoc.ActiveDoc.ModelAbsoluteTolerance * SolviFen.SolviFen.mScaleFromCAD;
        Vector3d ori1 = Vector3d.Unset, ori2 = Vector3d.Unset;
        Structure.GSA.GSANode gsaNode1 = null, gsaNode2 = null;
        // With `nodeIDOne` of 0 or less and `nPt1` Unset, `ID1` keeps that value and `gsaNode1`
        // stays null.
        if (nodeIDOne <= 0) {
          if (nPt1 != Rhino.Geometry.Point3d.Unset) {
            Point3d pt = lenScale * nPt1;
            // The point goes to `allocateNode` unscaled, with the tolerance converted by
            // `mScaleToCAD`; the node's returned position is then compared with the scaled point
            // `pt`.
            gsaNode1 = (Structure.GSA.GSANode) allocateNode(nPt1, null, lowId, atts.mTolerance * SolviFen.SolviFen.mScaleToCAD, true) ;
            ID1 = gsaNode1.objectId;
            Point3d nodePT = gsaNode1.Position;
            // The offset runs from the node's position to the requested point, so the member end
            // can sit off the shared node.
            if (nodePT.DistanceTo(pt) > tol2)
              ori1 = pt - nodePT;
          }
        }
        else {
          // An existing node counts one more reference from this member.
          gsaNode1 = AnalysisModel.Analysis.GsaNodes[ID1];
          if (gsaNode1 != null)
            ++gsaNode1.ReferenceCount;
        }

        if (nodeIDTwo <= 0) {
          if (nPt2 != Rhino.Geometry.Point3d.Unset) {
            Point3d pt = lenScale * nPt2;
            gsaNode2 = (Structure.GSA.GSANode) allocateNode(nPt2, null, lowId, atts.mTolerance * SolviFen.SolviFen.mScaleToCAD, true) ;
            ID2 = gsaNode2.objectId;
            Point3d nodePT = gsaNode2.Position;
            if (nodePT.DistanceTo(pt) > tol2)
              ori2 = pt - nodePT;
          }
        }
        else {
          gsaNode2 = AnalysisModel.Analysis.GsaNodes[ID2];
          if (gsaNode2 != null)
            ++gsaNode2.ReferenceCount;
        }

        // An orientation node id of 0 or less is stored as 0.
        if (nodeIDOrient <= 0)
          ior = 0;
        // When a centreline is given, its endpoints decide both ends, replacing the ids and
        // offsets worked out above.
        if (cl != null) {
          orientationPt = cl.PointAtStart;
          gsaNode1 = (Structure.GSA.GSANode) allocateNode(orientationPt, null, lowId, atts.mTolerance * SolviFen.SolviFen.mScaleToCAD, true) ;
          ID1 = gsaNode1.objectId;
          Point3d nodePT = gsaNode1.Position;
          // The curve point is scaled with `mScaleFromCAD` before being compared with the node
          // position, and the threshold is scaled the same way.
          orientationPt *= SolviFen.SolviFen.mScaleFromCAD;
          if (nodePT.DistanceTo(orientationPt) > tol2 * SolviFen.SolviFen.mScaleFromCAD)
            ori1 = orientationPt - nodePT;
          orientationPt = cl.PointAtEnd;
          gsaNode2 = (Structure.GSA.GSANode) allocateNode(orientationPt, null, lowId, atts.mTolerance * SolviFen.SolviFen.mScaleToCAD, true) ;
          ID2 = gsaNode2.objectId;
          nodePT = gsaNode2.Position;
          orientationPt *= SolviFen.SolviFen.mScaleFromCAD;
          if (nodePT.DistanceTo(orientationPt) > tol2 * SolviFen.SolviFen.mScaleFromCAD)
            ori2 = orientationPt - nodePT;
        }
        // Both ends resolving to the same node is an error. The two reference counts are lowered
        // again, and the exception text includes the node id and, where the node exists, its
        // position.
        if (ID1 == ID2) {
          StructNode structNode = AnalysisModel.Analysis.GsaNodes[ID1];
          string str = "";
          if (structNode != null)
            str = structNode.Position.ToString();
          // `gsaNode1` and `gsaNode2` both refer to that one node here, so its count is lowered
          // twice.
          --gsaNode1.ReferenceCount;
          --gsaNode2.ReferenceCount;
          throw new Exception(EncodedStringTable.GetString(28793) + ID1.ToString() + EncodedStringTable.GetString(28877) + str);
        }
        structElemMember.Property = propID;
        structElemMember.OrientationNode = ior;
        // Only offsets longer than `AnalysisModel.DistanceTol` are applied. If `ori1` is
        // (0,0,0.05), `ori2` is Unset and there are no existing offsets, `mOffsets` becomes {
        // ori1, zero }.
        if (ori1.IsValid && ori1.Length > tol) {
          if (ori2.IsValid && ori2.Length > tol) {
            if (structElemMember.mOffsets == null)
              structElemMember.mOffsets = new Vector3d[2] { ori1, ori2 };
            else {
              // When offsets already exist, each new one is added to the stored value, and an
              // invalid stored value counts as zero.
              structElemMember.mOffsets[0] = ori1 + (structElemMember.mOffsets[0].IsValid ? structElemMember.mOffsets[0] : Rhino.Geometry.Vector3d.Zero);
              structElemMember.mOffsets[1] = ori2 + (structElemMember.mOffsets[1].IsValid ? structElemMember.mOffsets[1] : Rhino.Geometry.Vector3d.Zero);
            }
          }
          else if (structElemMember.mOffsets == null)
            structElemMember.mOffsets = new Vector3d[2] { ori1, Rhino.Geometry.Vector3d.Zero };
          else
            structElemMember.mOffsets[0] = ori1 + (structElemMember.mOffsets[0].IsValid ? structElemMember.mOffsets[0] : Rhino.Geometry.Vector3d.Zero);
        }
        else if (ori2.IsValid && ori2.Length > tol) {
          // Only the second end has an offset, so the first stays zero or keeps its stored value.
          if (structElemMember.mOffsets == null)
            structElemMember.mOffsets = new Vector3d[2] { Rhino.Geometry.Vector3d.Zero, ori2 };
          else
            structElemMember.mOffsets[1] = ori2 + (structElemMember.mOffsets[1].IsValid ? structElemMember.mOffsets[1] : Rhino.Geometry.Vector3d.Zero);
        }

        // Node indices are set before the member goes into the model through `AddMember`.
        structElemMember.NodeIndices = new int[2] { ID1, ID2 };
        AnalysisModel.Analysis.AddMember(structElemMember);
        // A valid `ptOrient` sets the orientation from that point, scaled by `lenScale`, together
        // with `angle`. Otherwise only the rotation angle is stored.
        if (ptOrient.IsValid)
          structElemMember.SetOrientation(ptOrient * lenScale, angle);
        else
          structElemMember.RotationAngle = angle;
        // The general element attributes are applied first, then the member-specific ones, using
        // the element type from `atts`.
        structElemMember.setAtts(atts);
        structElemMember.ApplyAttributes(memberAtts, atts.mType);
        return structElemMember;
      }
    }
}
