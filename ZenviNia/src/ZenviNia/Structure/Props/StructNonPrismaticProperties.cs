/*
 * Builds the display geometry of a member whose section changes along its length by lofting
 * between the geometry of a start section and an end section. The end section's curves are moved
 * one unit along X, so the solids span a unit length between the two section planes. The code
 * joins lofts of the outer profile curves, lofts of each pair of section curves, and planar caps.
 * It meshes the results coarsely and stores them with their breps in mGeom. Both sections must
 * already have mGeom built before this runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.Ifc;

namespace ZenviNia.Structure.Props
{
  /// <summary>
  /// Section properties for non-prismatic members
  /// </summary>
  /// <search>
  /// Structure, Geometry, Properties, StructNonPrismaticProperties
  /// </search> 
  public class StructNonPrismaticProperties : StructBaseProperties
  {
    /// <summary>
    /// Properties at start of member
    /// </summary>
    internal StructBaseProperties FirstSection = null;
    /// <summary>
    /// Properties at end of member
    /// </summary>
    internal StructBaseProperties SecondSection = null;
    internal StructNonPrismaticProperties(StructBaseProperties s, StructBaseProperties e)
    {
      FirstSection = s;
      SecondSection = e;
    }
    protected override void genGeomXSectWorker(bool forceSecCentroid, double tol)
    {
      Transform t = Transform.Translation(new Vector3d(1,0,0));;
      // If either section or its geometry is missing, mGeom keeps its previous value.
      if (FirstSection == null || SecondSection == null || (FirstSection.mGeom == null) || (SecondSection.mGeom == null))
        return;

      Curve sectStart = FirstSection.mGeom.GetOuterProfileCurve(IfcCardinalPointReference.MID, false);
      Curve sectEnd = SecondSection.mGeom.GetOuterProfileCurve(IfcCardinalPointReference.MID, false);
      // The end curves are moved one unit along X so that the loft spans the gap between the two
      // section planes.
      sectEnd.Transform(t);
      // Section curves are fetched twice per section, with the boolean argument true and false,
      // and the two sets are lofted into separate shells below.
      List<Curve> sectCurvesStart = FirstSection.mGeom.GetSectCurves(IfcCardinalPointReference.MID, true);
      List<Curve> sectCurvesEnd = SecondSection.mGeom.GetSectCurves(IfcCardinalPointReference.MID, true);
      List<Curve> sectCurvesStart2 = FirstSection.mGeom.GetSectCurves(IfcCardinalPointReference.MID, false);
      List<Curve> sectCurvesEnd2 = SecondSection.mGeom.GetSectCurves(IfcCardinalPointReference.MID, false);
      List<Curve> lstCurves = new List<Curve>();
      lstCurves.Add(sectStart); lstCurves.Add(sectEnd);
      Brep[] loft = Brep.CreateFromLoft(lstCurves, Point3d.Unset, Point3d.Unset, LoftType.Normal, false);
      Brep outer = null, inner = null;
      Brep innerMid = null, outerMid = null;
      if (loft != null)
      {
        // Several loft pieces are joined within tol and then merged if more than one remains, so
        // that a single brep results.
        if (loft.Length == 1)
          outer = loft[0];
        else
        {
          loft = Brep.JoinBreps(loft, tol);
          if (loft!=null) outer = (loft.Length == 1 ? loft[0] : Brep.MergeBreps(loft, tol));
        }
      }
      List<Brep> outerSect = new List<Brep>(sectCurvesStart.Count);
      List<Brep> innerSect = new List<Brep>(sectCurvesStart.Count);
      // Curves are paired by index, so each start list must have at least as many curves as the
      // end lists.
      for(int i=0; i<sectCurvesEnd.Count; i++)
      {
        sectCurvesEnd[i].Transform(t);
        sectCurvesEnd2[i].Transform(t);

        List<Curve> lstCrvs = new List<Curve>(2);
        lstCrvs.Add(sectCurvesStart[i]);
        lstCrvs.Add(sectCurvesEnd[i]);
        List<Curve> lstCrvs2 = new List<Curve>(2);
        lstCrvs2.Add(sectCurvesStart2[i]);
        lstCrvs2.Add(sectCurvesEnd2[i]);
        loft = Brep.CreateFromLoft(lstCrvs, Point3d.Unset, Point3d.Unset, LoftType.Normal, false);
        if (loft != null)
          outerSect.AddRange(loft);
        loft = Brep.CreateFromLoft(lstCrvs2, Point3d.Unset, Point3d.Unset, LoftType.Normal, false);
        if (loft != null)
          innerSect.AddRange(loft);
      }
      // Planar caps over the start and end curves are added to the side lofts so that joining them
      // can give a closed shell.
      loft = Brep.CreatePlanarBreps(sectCurvesStart, tol);
      if (loft != null)
        outerSect.AddRange(loft);
      loft = Brep.CreatePlanarBreps(sectCurvesEnd, tol);
      if (loft != null)
        outerSect.AddRange(loft);
      loft = Brep.JoinBreps(outerSect, tol);
      // The shell from the first curve set is stored as inner; the shell from the second set below
      // becomes outerMid.
      if (loft != null)
      {
        if (loft.Length == 1)
          inner = loft[0];
        else
          inner = Brep.MergeBreps(loft, tol);
      }
      loft = Brep.CreatePlanarBreps(sectCurvesStart2, tol);
      if (loft != null)
        innerSect.AddRange(loft);
      loft = Brep.CreatePlanarBreps(sectCurvesEnd2, tol);
      if (loft != null)
        innerSect.AddRange(loft);
      loft = Brep.JoinBreps(innerSect, tol);
      if (loft != null)
      {
        if (loft.Length == 1)
          outerMid = loft[0];
        else
          outerMid = Brep.MergeBreps(loft, tol);
      }

      lstCurves.Clear();
      lstCurves.Add(sectCurvesStart[0]);
      lstCurves.Add(sectCurvesEnd[0]);
      // innerMid lofts only the first curve of each section, so each end needs at least one
      // section curve.
      loft = Brep.CreateFromLoft(lstCurves, Point3d.Unset, Point3d.Unset, LoftType.Normal, false);
      if (loft != null)
      {
        if (loft.Length == 1)
          innerMid = loft[0];
        else
        {
          loft = Brep.JoinBreps(loft, tol);
          if (loft!=null) innerMid = (loft.Length == 1 ? loft[0] : Brep.MergeBreps(loft, tol));
        }
      }
      // Minimal meshing keeps the meshes coarse.
      MeshingParameters partial = MeshingParameters.Minimal;
      // A null brep gives a null mesh; otherwise the meshes from each brep are joined into one.
      Mesh innerMesh = inner == null ? null : FacetedMesher.joinMeshes(Mesh.CreateFromBrep(inner, partial)), innerMidMesh = innerMid == null ? null : FacetedMesher.joinMeshes(Mesh.CreateFromBrep(innerMid, partial));
      Mesh outerMesh = outer == null ? null : FacetedMesher.joinMeshes(Mesh.CreateFromBrep(outer, partial));
      Mesh outerMidMesh = outerMid == null ? null : FacetedMesher.joinMeshes(Mesh.CreateFromBrep(outerMid, partial));
      mGeom = new GeomXsect(mName, innerMesh, innerMidMesh, outerMidMesh, outerMesh, inner, innerMid, outerMid, outer);
    }

    
    /// <summary>
    /// Returns a string that represents the current object
    /// </summary>
    /// <returns>String that represents the current object</returns>
    public override string ToString()
    {
      string end = SecondSection.ToString();
      // Keeps the start text in full and only what follows the last ')' of the end text; for an
      // end text "A(x)B" this appends "B", and with no ')' the whole end text is appended.
      return FirstSection.ToString() + "->" + end.Substring(end.LastIndexOf(')') + 1);

    }
  }
}
