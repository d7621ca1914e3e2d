/*
 * Static helpers that move a structural analysis model between its ID-indexed arrays and the
 * active Rhino document. Some write the model as text made of a header, records and a footer,
 * either as a return value or on the clipboard. Others read model records back from user strings
 * on document objects and rebuild a model from them. The result helpers colour one mesh vertex per
 * node and build faces from 2D elements, making one mesh for each component whose range is
 * positive. The rest edit or draw geometry, converting with SolviFen.mXformToCAD before adding to
 * the document and with mXformFromCAD when reading picked points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ZenviNia;
using ZenviNia.SolviFen;
using ZenviNia.Ifc;
using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.StructLists;
using Rhino;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Geometry.Intersect;
using Rhino.Input;
using Rhino.Input.Custom;

/// <summary>
/// Holds no fields of its own. Every method works only on its arguments, the active document,
/// SolviFen's static transforms and, in two methods, the shared
/// SolviFenUtil.Instance.AnalysisModel.
/// </summary>
internal static class ModelTools {
    /// <summary>
    /// Returns the model as one string: a v8_7 header, then nodes, elements and section-property
    /// lines, then the footer. Every record, including the header, is followed by table string
    /// 7666, but the footer is not. Null nodes, null elements and sections whose ToString is empty
    /// are left out, and the document is not touched.
    /// </summary>
    internal static string ExportModelText(ZenviNia.Structure.StructureAnalysisModel am) {
        List<GSANode> lstGSANodes = new List<GSANode>();
        List<GSAElement> lstGSAElemBeam = new List<GSAElement>();
        string sPostSects = "";
        // Nodes are gathered from slot 0 upward, and only when Last is above 0.
        int iLast = am.Analysis.GsaNodes.Last;
        if (iLast > 0) {
            for (int i = 0; i <= iLast; i++) {
                GSANode gsan = am.Analysis.GsaNodes[i];
                if (gsan == null)
                    continue;
                lstGSANodes.Add(gsan);
            }
        }
        iLast = am.Analysis.Elements.Last;
        if (iLast > 0) {
            // Elements start from slot 1, so an element stored in slot 0 never reaches the output.
            for (int i = 1; i <= iLast; i++) {
                GSAElement gsae = am.Analysis.Elements[i];
                if (gsae == null)
                    continue;
                lstGSAElemBeam.Add(gsae);
            }
        }
        iLast = am.Analysis.SectionProperties.Last;
        // Section loop has no guard, but a Last of 0 or below runs no iterations.
        for (int i = 1; i <= iLast; i++) {
            StructPropSec pps = am.Analysis.SectionProperties[i];
            if (pps == null)
                continue;
            string stemp = pps.ToString();
            if (stemp == "")
                continue;
            // Sections are buffered in sPostSects so they are written after the elements, even
            // though they are gathered first.
            sPostSects += stemp + EncodedStringTable.GetString(7666);
        }
        string sPre1d = "";
        // Header uses GSAVersion.v8_7, whereas the clipboard export below uses v10.
        sPre1d += am.BuildFileHeader(GSAVersion.v8_7) + EncodedStringTable.GetString(7666);
        if (lstGSANodes.Count > 0)
            for (int i = 0; i < lstGSANodes.Count; i++) {
                GSANode gsan = lstGSANodes[i];
                sPre1d += gsan.ToString() + EncodedStringTable.GetString(7666);
            }
        if (lstGSAElemBeam.Count > 0) {
            for (int i = 0; i < lstGSAElemBeam.Count; i++) {
                sPre1d += lstGSAElemBeam[i].ToString() + EncodedStringTable.GetString(7666);
            }
        }
        if (sPostSects != "")
            sPre1d += sPostSects;
        sPre1d += am.BakeFooter();
        return sPre1d;
    }
    /// <summary>
    /// Builds up to six vertex-coloured contour meshes from per-node PlateResult values (Average1
    /// to Average6) and adds them to the active document. Each component is normalised against
    /// fieldValueFirst and kv, and components with a zero or negative range are skipped. Nodes give
    /// vertices and 2D elements give faces. All meshes share analysis, case and layer user strings
    /// and get their own component tag and name.
    /// </summary>
    internal static void AddSixComponentContourMeshes(StructureAnalysisModel am, StructureArray<PlateResult> ary, PlateResult fieldValueFirst, PlateResult kv, string layName, string analName, string caseName) {
        // Ranges are taken from kv before the node loop reuses the kv parameter as its loop
        // variable, so this step must come first.
        double per = kv.Average1 - fieldValueFirst.Average1;
        double pery = kv.Average2 - fieldValueFirst.Average2;
        double perz = kv.Average3 - fieldValueFirst.Average3;
        double perxx = kv.Average4 - fieldValueFirst.Average4;
        double pergg = kv.Average5 - fieldValueFirst.Average5;
        double perkk = kv.Average6 - fieldValueFirst.Average6;
        int iLast = am.Analysis.GsaNodes.Last;
        int iLastEl = am.Analysis.Elements.Last;
        Mesh mX = null, mY = null, mZ = null, mXX = null, mGG = null, mKK = null;
        bool xc = false, yc = false, zc = false, xxc = false, ggc = false, kkc = false;
        // A component whose range is not positive gets no mesh and is ignored everywhere below,
        // which also keeps the later division by that range away from zero.
        if (per > 0)
            xc = true;
        if (pery > 0)
            yc = true;
        if (perz > 0)
            zc = true;
        if (perxx > 0)
            xxc = true;
        if (pergg > 0)
            ggc = true;
        if (perkk > 0)
            kkc = true;
        if (xc)
            mX = new Mesh();
        if (yc)
            mY = new Mesh();
        if (zc)
            mZ = new Mesh();
        if (xxc)
            mXX = new Mesh();
        if (ggc)
            mGG = new Mesh();
        if (kkc)
            mKK = new Mesh();
        Color col;
        // arrs maps a node ID to its vertex index, and it is sized Last+1 so the ID can index it
        // directly.
        int[] arrs = new int[iLast + 1];
        int count = 0;
        // Every non-null node becomes one vertex in each active mesh, in the same order, so one
        // index table serves all six. For example, if nodes 1, 2 and 4 exist and 3 is null, then
        // arrs[1]=0, arrs[2]=1 and arrs[4]=2.
        for (int i = 1; i <= iLast; i++) {
            GSANode gsaN = am.Analysis.GsaNodes[i];
            if (gsaN == null)
                continue;
            Point3d pt = gsaN.Position;
            kv = ary[i];
            // A node with no result still gets a vertex, coloured white, so that vertex numbering
            // stays in step with arrs.
            if (kv == null) {
                if (xc) {
                    mX.Vertices.Add(pt);
                    mX.VertexColors.Add(System.Drawing.Color.FromArgb(255, 255, 255));
                }
                if (yc) {
                    mY.Vertices.Add(pt);
                    mY.VertexColors.Add(System.Drawing.Color.FromArgb(255, 255, 255));
                }
                if (zc) {
                    mZ.Vertices.Add(pt);
                    mZ.VertexColors.Add(System.Drawing.Color.FromArgb(255, 255, 255));
                }
                if (xxc) {
                    mXX.Vertices.Add(pt);
                    mXX.VertexColors.Add(System.Drawing.Color.FromArgb(255, 255, 255));
                }
                if (ggc) {
                    mGG.Vertices.Add(pt);
                    mGG.VertexColors.Add(System.Drawing.Color.FromArgb(255, 255, 255));
                }
                if (kkc) {
                    mKK.Vertices.Add(pt);
                    mKK.VertexColors.Add(System.Drawing.Color.FromArgb(255, 255, 255));
                }
            }
            else {
                if (xc) {
                    mX.Vertices.Add(pt);
                    // The fraction passed to contourColour is (value − first) / range. For
                    // example, first.Average1 = 2 and kv.Average1 = 10 give per = 8, so a node
                    // value of 6 maps to 0.5.
                    col = ggBasic.contourColour((kv.Average1 - fieldValueFirst.Average1) / per);
                    // Only R, G and B are copied, so every vertex colour is opaque whatever alpha
                    // contourColour returned.
                    mX.VertexColors.Add(System.Drawing.Color.FromArgb((int)col.R, (int)col.G, (int)col.B));
                }
                if (yc) {
                    mY.Vertices.Add(pt);
                    col = ggBasic.contourColour((kv.Average2 - fieldValueFirst.Average2) / pery);
                    mY.VertexColors.Add(System.Drawing.Color.FromArgb((int)col.R, (int)col.G, (int)col.B));
                }
                if (zc) {
                    mZ.Vertices.Add(pt);
                    col = ggBasic.contourColour((kv.Average3 - fieldValueFirst.Average3) / perz);
                    mZ.VertexColors.Add(System.Drawing.Color.FromArgb((int)col.R, (int)col.G, (int)col.B));
                }
                if (xxc) {
                    mXX.Vertices.Add(pt);
                    col = ggBasic.contourColour((kv.Average4 - fieldValueFirst.Average4) / perxx);
                    mXX.VertexColors.Add(System.Drawing.Color.FromArgb((int)col.R, (int)col.G, (int)col.B));
                }
                if (ggc) {
                    mGG.Vertices.Add(pt);
                    col = ggBasic.contourColour((kv.Average5 - fieldValueFirst.Average5) / pergg);
                    mGG.VertexColors.Add(System.Drawing.Color.FromArgb((int)col.R, (int)col.G, (int)col.B));
                }
                if (kkc) {
                    mKK.Vertices.Add(pt);
                    col = ggBasic.contourColour((kv.Average6 - fieldValueFirst.Average6) / perkk);
                    mKK.VertexColors.Add(System.Drawing.Color.FromArgb((int)col.R, (int)col.G, (int)col.B));
                }
            }
            // count advances only for nodes that received a vertex, which keeps the arrs entries
            // equal to actual vertex positions.
            arrs[i] = count++;
        }
        // Faces come only from 2D elements, and their node IDs are turned into vertex indices
        // through arrs.
        for (int el = 1; el <= iLastEl; el++) {
            GSAElement eleme = am.Analysis.Elements[el];
            if (eleme == null)
                continue;
            if (!eleme.Is2D())
                continue;
            int nd0 = arrs[eleme.NodeIndices[0]], nd1 = arrs[eleme.NodeIndices[1]], nd2 = arrs[eleme.NodeIndices[2]];
            // More than three indices means the element may be a quad.
            if (eleme.NodeIndices.GetUpperBound(0) > 2) {
                int nd3 = arrs[eleme.NodeIndices[3]];
                // A fourth corner ID of 0, or a corner equal to the first or third corner, is treated
                // as a repeated corner, so the face is added as a triangle instead of a quad.
                if (eleme.NodeIndices[3] <= 0 || nd3 == nd0 || nd3 == nd2) {
                    if (xc)
                        mX.Faces.AddFace(nd0, nd1, nd2);
                    if (yc)
                        mY.Faces.AddFace(nd0, nd1, nd2);
                    if (zc)
                        mZ.Faces.AddFace(nd0, nd1, nd2);
                    if (xxc)
                        mXX.Faces.AddFace(nd0, nd1, nd2);
                    if (ggc)
                        mGG.Faces.AddFace(nd0, nd1, nd2);
                    if (kkc)
                        mKK.Faces.AddFace(nd0, nd1, nd2);
                }
                else {
                    if (xc)
                        mX.Faces.AddFace(nd0, nd1, nd2, nd3);
                    if (yc)
                        mY.Faces.AddFace(nd0, nd1, nd2, nd3);
                    if (zc)
                        mZ.Faces.AddFace(nd0, nd1, nd2, nd3);
                    if (xxc)
                        mXX.Faces.AddFace(nd0, nd1, nd2, nd3);
                    if (ggc)
                        mGG.Faces.AddFace(nd0, nd1, nd2, nd3);
                    if (kkc)
                        mKK.Faces.AddFace(nd0, nd1, nd2, nd3);
                }
            }
            else {
                // Elements with exactly three indices always become triangles.
                if (xc)
                    mX.Faces.AddFace(nd0, nd1, nd2);
                if (yc)
                    mY.Faces.AddFace(nd0, nd1, nd2);
                if (zc)
                    mZ.Faces.AddFace(nd0, nd1, nd2);
                if (xxc)
                    mXX.Faces.AddFace(nd0, nd1, nd2);
                if (ggc)
                    mGG.Faces.AddFace(nd0, nd1, nd2);
                if (kkc)
                    mKK.Faces.AddFace(nd0, nd1, nd2);
            }
        }
        // One attribute object serves every mesh. The analysis, case and layer strings are set
        // once, while key 7847 and Name are overwritten just before each AddMesh so each mesh
        // carries its own component tag.
        ObjectAttributes oa = RhinoDoc.ActiveDoc.CreateDefaultAttributes();
        oa.SetUserString(EncodedStringTable.GetString(7748), analName);
        oa.SetUserString(EncodedStringTable.GetString(7760), caseName);
        oa.SetUserString(EncodedStringTable.GetString(7830), layName);
        if (xc) {
            oa.SetUserString(EncodedStringTable.GetString(7847), EncodedStringTable.GetString(7870));
            // Vertices are in model coordinates until this transform moves them into document
            // coordinates, just before the mesh is added.
            mX.Transform(SolviFen.mXformToCAD);
            oa.Name = layName + EncodedStringTable.GetString(7884);
            RhinoDoc.ActiveDoc.Objects.AddMesh(mX, oa);
        }
        if (yc) {
            oa.SetUserString(EncodedStringTable.GetString(7847), EncodedStringTable.GetString(7903));
            mY.Transform(SolviFen.mXformToCAD);
            oa.Name = layName + EncodedStringTable.GetString(59);
            RhinoDoc.ActiveDoc.Objects.AddMesh(mY, oa);
        }
        if (zc) {
            oa.SetUserString(EncodedStringTable.GetString(7847), EncodedStringTable.GetString(219));
            mZ.Transform(SolviFen.mXformToCAD);
            oa.Name = layName + EncodedStringTable.GetString(1672);
            RhinoDoc.ActiveDoc.Objects.AddMesh(mZ, oa);
        }
        if (xxc) {
            oa.SetUserString(EncodedStringTable.GetString(7847), EncodedStringTable.GetString(1671));
            mXX.Transform(SolviFen.mXformToCAD);
            oa.Name = layName + EncodedStringTable.GetString(1689);
            RhinoDoc.ActiveDoc.Objects.AddMesh(mXX, oa);
        }
        if (ggc) {
            oa.SetUserString(EncodedStringTable.GetString(7847), EncodedStringTable.GetString(1706));
            mGG.Transform(SolviFen.mXformToCAD);
            oa.Name = layName + EncodedStringTable.GetString(1708);
            RhinoDoc.ActiveDoc.Objects.AddMesh(mGG, oa);
        }
        if (kkc) {
            oa.SetUserString(EncodedStringTable.GetString(7847), EncodedStringTable.GetString(1725));
            mKK.Transform(SolviFen.mXformToCAD);
            oa.Name = layName + EncodedStringTable.GetString(1839);
            RhinoDoc.ActiveDoc.Objects.AddMesh(mKK, oa);
        }
    }
    /// <summary>
    /// Beam counterpart of the plate method above. It builds up to five contour meshes from
    /// BeamResult Max, Average, Range, Sum and Total, normalised the same way and tagged with a
    /// different set of table keys.
    /// </summary>
    internal static void AddFiveComponentContourMeshes(StructureAnalysisModel am, StructureArray<BeamResult> ary, BeamResult fieldValueFirst, BeamResult kv, string layName, string analName, string caseName) {
        // Ranges come from kv minus fieldValueFirst and must be read before the node loop
        // overwrites kv.
        double xx = kv.Max - fieldValueFirst.Max;
        double yy = kv.Average - fieldValueFirst.Average;
        double zz = kv.Range - fieldValueFirst.Range;
        double xy = kv.Sum - fieldValueFirst.Sum;
        double mag = kv.Total - fieldValueFirst.Total;
        int iLast = am.Analysis.GsaNodes.Last;
        int iLastEl = am.Analysis.Elements.Last;
        Mesh mX = null, mY = null, mZ = null, mXY = null, mMag = null;
        bool xc = false, yc = false, zc = false, xyc = false, magc = false;
        // A zero or negative range means no mesh for that component and no division by it later.
        if (xx > 0)
            xc = true;
        if (yy > 0)
            yc = true;
        if (zz > 0)
            zc = true;
        if (xy > 0)
            xyc = true;
        if (mag > 0)
            magc = true;
        if (xc)
            mX = new Mesh();
        if (yc)
            mY = new Mesh();
        if (zc)
            mZ = new Mesh();
        if (xyc)
            mXY = new Mesh();
        if (magc)
            mMag = new Mesh();
        Color col;
        // Node-ID to vertex-index map, shared by all five meshes.
        int[] arrs = new int[iLast + 1];
        int count = 0;
        for (int i = 1; i <= iLast; i++) {
            GSANode gsaN = am.Analysis.GsaNodes[i];
            if (gsaN == null)
                continue;
            Point3d pt = gsaN.Position;
            kv = ary[i];
            // Nodes with no result stay in the mesh as white vertices so that indices remain
            // aligned.
            if (kv == null) {
                if (xc) {
                    mX.Vertices.Add(pt);
                    mX.VertexColors.Add(System.Drawing.Color.FromArgb(255, 255, 255));
                }
                if (yc) {
                    mY.Vertices.Add(pt);
                    mY.VertexColors.Add(System.Drawing.Color.FromArgb(255, 255, 255));
                }
                if (zc) {
                    mZ.Vertices.Add(pt);
                    mZ.VertexColors.Add(System.Drawing.Color.FromArgb(255, 255, 255));
                }
                if (xyc) {
                    mXY.Vertices.Add(pt);
                    mXY.VertexColors.Add(System.Drawing.Color.FromArgb(255, 255, 255));
                }
                if (magc) {
                    mMag.Vertices.Add(pt);
                    mMag.VertexColors.Add(System.Drawing.Color.FromArgb(255, 255, 255));
                }
            }
            else {
                if (xc) {
                    mX.Vertices.Add(pt);
                    // For example, first.Max = 1 and kv.Max = 5 give xx = 4, so a node Max of 2
                    // becomes 0.25 before colouring.
                    col = ggBasic.contourColour((kv.Max - fieldValueFirst.Max) / xx);
                    mX.VertexColors.Add(System.Drawing.Color.FromArgb((int)col.R, (int)col.G, (int)col.B));
                }
                if (yc) {
                    mY.Vertices.Add(pt);
                    col = ggBasic.contourColour((kv.Average - fieldValueFirst.Average) / yy);
                    mY.VertexColors.Add(System.Drawing.Color.FromArgb((int)col.R, (int)col.G, (int)col.B));
                }
                if (zc) {
                    mZ.Vertices.Add(pt);
                    col = ggBasic.contourColour((kv.Range - fieldValueFirst.Range) / zz);
                    mZ.VertexColors.Add(System.Drawing.Color.FromArgb((int)col.R, (int)col.G, (int)col.B));
                }
                if (xyc) {
                    mXY.Vertices.Add(pt);
                    col = ggBasic.contourColour((kv.Sum - fieldValueFirst.Sum) / xy);
                    mXY.VertexColors.Add(System.Drawing.Color.FromArgb((int)col.R, (int)col.G, (int)col.B));
                }
                if (magc) {
                    mMag.Vertices.Add(pt);
                    col = ggBasic.contourColour((kv.Total - fieldValueFirst.Total) / mag);
                    mMag.VertexColors.Add(System.Drawing.Color.FromArgb((int)col.R, (int)col.G, (int)col.B));
                }
            }
            // Advanced only when a vertex was added, so arrs[i] matches the vertex position in
            // every mesh.
            arrs[i] = count++;
        }
        // Only 2D elements contribute faces, whose corners are looked up through arrs.
        for (int el = 1; el <= iLastEl; el++) {
            GSAElement eleme = am.Analysis.Elements[el];
            if (eleme == null)
                continue;
            if (!eleme.Is2D())
                continue;
            int nd0 = arrs[eleme.NodeIndices[0]], nd1 = arrs[eleme.NodeIndices[1]], nd2 = arrs[eleme.NodeIndices[2]];
            if (eleme.NodeIndices.GetUpperBound(0) > 2) {
                int nd3 = arrs[eleme.NodeIndices[3]];
                // A fourth corner ID of 0, or a corner repeating the first or third corner, gives a
                // triangle instead of a quad.
                if (eleme.NodeIndices[3] <= 0 || nd3 == nd0 || nd3 == nd2) {
                    if (xc)
                        mX.Faces.AddFace(nd0, nd1, nd2);
                    if (yc)
                        mY.Faces.AddFace(nd0, nd1, nd2);
                    if (zc)
                        mZ.Faces.AddFace(nd0, nd1, nd2);
                    if (xyc)
                        mXY.Faces.AddFace(nd0, nd1, nd2);
                    if (magc)
                        mMag.Faces.AddFace(nd0, nd1, nd2);
                }
                else {
                    if (xc)
                        mX.Faces.AddFace(nd0, nd1, nd2, nd3);
                    if (yc)
                        mY.Faces.AddFace(nd0, nd1, nd2, nd3);
                    if (zc)
                        mZ.Faces.AddFace(nd0, nd1, nd2, nd3);
                    if (xyc)
                        mXY.Faces.AddFace(nd0, nd1, nd2, nd3);
                    if (magc)
                        mMag.Faces.AddFace(nd0, nd1, nd2, nd3);
                }
            }
            else {
                if (xc)
                    mX.Faces.AddFace(nd0, nd1, nd2);
                if (yc)
                    mY.Faces.AddFace(nd0, nd1, nd2);
                if (zc)
                    mZ.Faces.AddFace(nd0, nd1, nd2);
                if (xyc)
                    mXY.Faces.AddFace(nd0, nd1, nd2);
                if (magc)
                    mMag.Faces.AddFace(nd0, nd1, nd2);
            }
        }
        // Shared attributes: key 2980 and Name are rewritten for each mesh before it is added.
        ObjectAttributes oa = RhinoDoc.ActiveDoc.CreateDefaultAttributes();
        oa.SetUserString(EncodedStringTable.GetString(2155), analName);
        oa.SetUserString(EncodedStringTable.GetString(2951), caseName);
        oa.SetUserString(EncodedStringTable.GetString(2960), layName);
        if (xc) {
            oa.SetUserString(EncodedStringTable.GetString(2980), EncodedStringTable.GetString(3024));
            mX.Transform(SolviFen.mXformToCAD);
            oa.Name = layName + EncodedStringTable.GetString(3353);
            RhinoDoc.ActiveDoc.Objects.AddMesh(mX, oa);
        }
        if (yc) {
            oa.SetUserString(EncodedStringTable.GetString(2980), EncodedStringTable.GetString(3350));
            mY.Transform(SolviFen.mXformToCAD);
            oa.Name = layName + EncodedStringTable.GetString(3374);
            RhinoDoc.ActiveDoc.Objects.AddMesh(mY, oa);
        }
        if (zc) {
            oa.SetUserString(EncodedStringTable.GetString(2980), EncodedStringTable.GetString(3365));
            mZ.Transform(SolviFen.mXformToCAD);
            oa.Name = layName + EncodedStringTable.GetString(3380);
            RhinoDoc.ActiveDoc.Objects.AddMesh(mZ, oa);
        }
        if (xyc) {
            oa.SetUserString(EncodedStringTable.GetString(2980), EncodedStringTable.GetString(3418));
            mXY.Transform(SolviFen.mXformToCAD);
            oa.Name = layName + EncodedStringTable.GetString(3992);
            RhinoDoc.ActiveDoc.Objects.AddMesh(mXY, oa);
        }
        if (magc) {
            oa.SetUserString(EncodedStringTable.GetString(2980), EncodedStringTable.GetString(4009));
            mMag.Transform(SolviFen.mXformToCAD);
            oa.Name = layName + EncodedStringTable.GetString(4004);
            RhinoDoc.ActiveDoc.Objects.AddMesh(mMag, oa);
        }
    }
    /// <summary>
    /// Deletes from the active document every object on layPar whose model user string is
    /// non-empty, then recurses into each child layer, so the whole layer subtree is cleared
    /// depth-first. Objects without that string are kept. The method returns false in every case,
    /// and am is passed down the recursion but never read.
    /// </summary>
    internal static bool DeleteLayerObjects(StructureAnalysisModel am, Layer layPar) {
        RhinoDoc doc = RhinoDoc.ActiveDoc;
        RhinoObject[] arrro = doc.Objects.FindByLayer(layPar);
        foreach (RhinoObject ro in arrro) {
            string sGSA = ro.Attributes.GetUserString(StructureAnalysisModel.UserStringKey);
            if (!(String.IsNullOrEmpty(sGSA)))
                doc.Objects.Delete(ro.Id, true);
        }
        Layer[] layers = layPar.GetChildren();
        for (int i = 0; i < layers.Length; i++) {
            Layer childLayer = layers[i];
            DeleteLayerObjects(am, childLayer);
        }
        return false;
    }
    /// <summary>
    /// Returns an array indexed by node ID holding a ContourNode with ID, position and Guid for
    /// each non-null node; empty slots stay null. It then walks every element and increments
    /// ContourLevel once per reference to a node. A node used by three elements is therefore
    /// incremented three times on top of whatever its constructor set.
    /// </summary>
    internal static ContourNode[] CreateNodeTallies(StructureAnalysisModel am) {
        int iLastNode = am.Analysis.GsaNodes.Last;

        ContourNode[] arrVertexInfo = new ContourNode[iLastNode + 1];

        for (int i = 0; i <= iLastNode; i++) {
            GSANode gsaN = am.Analysis.GsaNodes[i];
            if (gsaN != null) {
                Point3d pt = gsaN.Position;
                arrVertexInfo[i] = new ContourNode(gsaN.objectId, pt);
                arrVertexInfo[i].Guid = gsaN.Guid;
            }
        }
        int iLast = am.Analysis.Elements.Last;
        // Element scan starts from slot 0.
        for (int iel = 0; iel <= iLast; iel++) {
            StructElem structE = am.Analysis.Elements[iel];
            if (structE == null)
                continue;
            for (int inode = 0; inode <= structE.NodeIndices.GetUpperBound(0); inode++) {
                int iSt = structE.NodeIndices[inode];
                // An index above the last node slot would run past the array, so it is reported
                // with the node index and element ID, and that reference is skipped.
                if (iSt > iLastNode) {
                    ggBasic.printMessage(EncodedStringTable.GetString(29569) + iSt.ToString() + EncodedStringTable.GetString(29606) + structE.objectId.ToString() + EncodedStringTable.GetString(29641));
                    continue;
                }
                ContourNode nodeV = arrVertexInfo[iSt];
                // A reference to an empty node slot is reported with the same message and skipped.
                if (nodeV == null) {
                    ggBasic.printMessage(EncodedStringTable.GetString(29569) + iSt.ToString() + EncodedStringTable.GetString(29606) + structE.objectId.ToString() + EncodedStringTable.GetString(29641));
                    continue;
                }
                // An element listing the same node twice increments it twice.
                nodeV.ContourLevel++;
            }
        }
        return arrVertexInfo;
    }
    /// <summary>
    /// Builds a new model holding the visible nodes and visible elements, plus any node a visible
    /// element references even when that node is hidden. Node and element objects from the source
    /// are passed straight to AddNode and AddElement.
    /// </summary>
    internal static StructureAnalysisModel CopyUsedModel(StructureAnalysisModel am) {
        StructureAnalysisModel amNew = new StructureAnalysisModel();
        int iLast = am.Analysis.GsaNodes.Last;
        // Storage is resized to the source's Last before any adds.
        amNew.Analysis.GsaNodes.resize(iLast);
        for (int i = 0; i <= iLast; i++) {
            GSANode gsan = am.Analysis.GsaNodes[i];
            if (gsan != null && gsan.IsVisible())
                amNew.Analysis.AddNode(gsan);
        }
        iLast = am.Analysis.Elements.Last;
        amNew.Analysis.Elements.resize(iLast);
        for (int i = 0; i <= iLast; i++) {
            GSAElement gsae = am.Analysis.Elements[i];
            if (gsae == null || !(gsae.IsVisible()))
                continue;
            amNew.Analysis.AddElement(gsae);
            // After each visible element is added, any of its nodes still missing from the new
            // model, which are the hidden ones, are pulled from the source.
            int nLast = gsae.NodeIndices.GetUpperBound(0);
            for (int n = 0; n <= nLast; n++) {
                int nn = gsae.NodeIndices[n];
                if (amNew.Analysis.GsaNodes[nn] == null)
                    amNew.Analysis.AddNode(am.Analysis.GsaNodes[nn]);
            }
        }
        return amNew;
    }
    /// <summary>
    /// Builds a new model from document objects, using am as the parse context. With bPreSel, the
    /// user picks curves (layName is the prompt), each one parsing to a linear element is added,
    /// and its end nodes are made from the curve's end points if not yet present. Otherwise every
    /// non-hidden object is scanned for node and line-element records. Returns null when the pick
    /// does not succeed.
    /// </summary>
    internal static StructureAnalysisModel ReadModelFromRhinoObjects(StructureAnalysisModel am, string layName, bool bPreSel) {
        StructureAnalysisModel am2 = new StructureAnalysisModel(.0001);
        string str;
        RhinoDoc doc = RhinoDoc.ActiveDoc;

        if (bPreSel) {
            GetObject getOb = new GetObject();
            getOb.SetCommandPrompt(layName);
            getOb.GeometryFilter = Rhino.DocObjects.ObjectType.Curve;
            // At least one curve is required, with no upper limit.
            getOb.GetMultiple(1, 0);
            if (getOb.CommandResult() != Rhino.Commands.Result.Success)
                return null;
            for (int i = 0; i < getOb.ObjectCount; i++) {
                RhinoObject ro = getOb.Object(i).Object();
                str = ro.Attributes.GetUserString(StructureAnalysisModel.UserStringKey);

                if (!(System.String.IsNullOrEmpty(str))) {
                    GSAElement gsae = GSAElement.Parse(str, am);
                    if (gsae != null && gsae.IsLinear()) {
                        // The element is tied back to its picked curve by Guid.
                        gsae.Guid = ro.Id;
                        am2.Analysis.AddElement((GSALineElem)gsae);
                        Curve cv = ro.Geometry as Curve;
                        // NodeIndices[0] takes the curve start and [1] the curve end. A node
                        // shared by two curves takes its position from whichever curve is
                        // processed first, since later curves find the slot filled.
                        int nNodeStart1 = gsae.NodeIndices[0];
                        if (am2.Analysis.GsaNodes[nNodeStart1] == null) {
                            Point3d pt1 = cv.PointAtStart;
                            GSANode gsaN = new GSANode(nNodeStart1, pt1);
                            am2.Analysis.AddNode(gsaN);
                        }
                        int nNodeEnd1 = gsae.NodeIndices[1];
                        if (am2.Analysis.GsaNodes[nNodeEnd1] == null) {
                            Point3d pt2 = cv.PointAtEnd;
                            GSANode gsaN = new GSANode(nNodeEnd1, pt2);
                            am2.Analysis.AddNode(gsaN);
                        }
                    }
                }
            }
            return am2;
        }
        // Grips, lights and phantoms are excluded from the scan.
        ObjectEnumeratorSettings oeSets = new ObjectEnumeratorSettings();
        oeSets.IncludeGrips = false;
        oeSets.IncludeLights = false;
        oeSets.IncludePhantoms = false;
        RhinoObject[] arrro = doc.Objects.GetObjectList(oeSets);
        foreach (RhinoObject ro in arrro) {
            if (ro.IsHidden)
                continue;
            str = ro.Attributes.GetUserString(StructureAnalysisModel.UserStringKey);
            if (System.String.IsNullOrEmpty(str))
                continue;

            // Each string is tried both as a node and as a line element, and whichever parse
            // returns non-null is added.
            GSANode gsan = GSANode.Parse(am, str);
            if (gsan != null) {
                Rhino.Geometry.Point pt = ro.Geometry as Rhino.Geometry.Point;
                // When the geometry is a point, its location times mScaleFromCAD replaces the
                // parsed position; otherwise the parsed position stays.
                if (pt != null)
                    gsan.Position = pt.Location * SolviFen.mScaleFromCAD;
                am2.Analysis.AddNode(gsan);
            }

            GSALineElem gsah = GSALineElem.Parse(str, am);
            if (gsah != null) {
                gsah.Guid = ro.Id;
                am2.Analysis.AddElement(gsah);
            }
        }
        return am2;
    }
    /// <summary>
    /// Puts node records on the clipboard between a v10 header and the footer. A toggle chooses the
    /// source: points the user picks, or every model node whose linked document object exists and
    /// is not hidden. Returns 0 on success, or the numeric Result when the option prompt or the
    /// pick does not succeed.
    /// </summary>
    internal static int ExportModelToClipboard(StructureAnalysisModel am) {
        RhinoDoc doc = RhinoDoc.ActiveDoc;
        GetOption go = new GetOption();
        go.SetCommandPrompt(EncodedStringTable.GetString(29751));
        bool bOn = false;
        OptionToggle ot = new OptionToggle(bOn, EncodedStringTable.GetString(30275), EncodedStringTable.GetString(30870));
        go.AddOptionToggle(EncodedStringTable.GetString(31557), ref ot);
        go.AcceptNothing(true);
        // The prompt stays open while the user flips the toggle, and Enter ends it because
        // AcceptNothing is set.
        while (go.Get() == GetResult.Option) { }
        bOn = ot.CurrentValue;
        Rhino.Commands.Result rc = go.CommandResult();
        if (rc != Rhino.Commands.Result.Success)
            return (int)rc;
        string str = am.BuildFileHeader(GSAVersion.v10);
        // In the picking branch this tracks the highest node ID seen, starting from 1. In the
        // other branch it is reset to Last and used as the loop bound.
        int iCurrMaxID = 1;
        CultureInfo cus = new CultureInfo(EncodedStringTable.GetString(31597));
        if (bOn) {
            GetObject gp = new GetObject();
            gp.SetCommandPrompt(EncodedStringTable.GetString(31612));
            gp.GeometryFilter = Rhino.DocObjects.ObjectType.Point;
            gp.GetMultiple(1, 0);
            rc = gp.CommandResult();
            if (rc != Rhino.Commands.Result.Success)
                return (int)rc;
            int count = gp.ObjectCount;
            string strGSADef = "";
            for (int i = 0; i < count; i++) {
                RhinoObject ro = gp.Object(i).Object();
                strGSADef = ro.Attributes.GetUserString(StructureAnalysisModel.UserStringKey);
                if (!String.IsNullOrEmpty(strGSADef)) {
                    GSANode gsan = GSANode.Parse(am, strGSADef);
                    if (gsan != null) {
                        if (gsan.objectId > iCurrMaxID)
                            iCurrMaxID = gsan.objectId;
                        Rhino.Geometry.Point pt = ro.Geometry as Rhino.Geometry.Point;
                        if (pt != null) {
                            Point3d pt3d = pt.Location;
                            // The picked point is converted from document to model coordinates
                            // before it is stored on the parsed node.
                            pt3d.Transform(SolviFen.mXformFromCAD);
                            gsan.Position = pt3d;
                            // ni is set to the current culture's NumberFormatInfo just for this
                            // ToString and then reset to a clone of cus's format. The same
                            // bracketing surrounds the footer below.
                            ggBasic.ni = System.Globalization.NumberFormatInfo.CurrentInfo;
                            str += gsan.ToString() + EncodedStringTable.GetString(31683);
                            ggBasic.ni = (NumberFormatInfo)cus.NumberFormat.Clone();
                        }
                    }
                }
            }
            ggBasic.printMessage(EncodedStringTable.GetString(32182) + StructureAnalysisModel.UserStringKey + EncodedStringTable.GetString(32244));
        }
        else {
            iCurrMaxID = am.Analysis.GsaNodes.Last;
            ggBasic.ni = System.Globalization.NumberFormatInfo.CurrentInfo;
            for (int i = 1; i <= iCurrMaxID; i++) {
                GSANode gsan = am.Analysis.GsaNodes[i];
                if(gsan!=null) {
                    // Nodes are found by Guid, and a node with no document object is left out.
                    RhinoObject ro = doc.Objects.Find(gsan.Guid);
                    if (ro != null) {
                        Rhino.Geometry.Point pt = ro.Geometry as Rhino.Geometry.Point;
                        if (pt != null) {
                            Point3d pt3d = pt.Location;
                            pt3d.Transform(SolviFen.mXformFromCAD);
                            // Position is refreshed from the point even for hidden objects, but
                            // only visible ones are written.
                            gsan.Position = pt3d;
                        }

                        if (!ro.IsHidden)
                            str += gsan.ToString() + EncodedStringTable.GetString(31683);
                    }
                }
            }
            ggBasic.ni = (NumberFormatInfo)cus.NumberFormat.Clone();
            RhinoApp.Write(EncodedStringTable.GetString(32403) + StructureAnalysisModel.UserStringKey + EncodedStringTable.GetString(32244));
        }
        ggBasic.ni = System.Globalization.NumberFormatInfo.CurrentInfo;
        str += am.BakeFooter();
        ggBasic.ni = (NumberFormatInfo)cus.NumberFormat.Clone();

        Clipboard.SetText(str);
        return 0;
    }
    /// <summary>
    /// Reads model records from the picked objects, flags their node and element IDs, and builds a
    /// line for each kind with the count, first and last ID, and the list from
    /// StructList.definitionFromIds. The result is copied to the clipboard and printed; if nothing
    /// was flagged, a different message is printed instead.
    /// </summary>
    internal static Rhino.Commands.Result ReportSelectedNodeRanges(StructureAnalysisModel am) {
        int iLast = am.Analysis.GsaNodes.Last;
        int iStKl = am.Analysis.Elements.Last;
        // Flag arrays are indexed by ID and sized from the model's current Last; they grow when a
        // picked record's ID is larger.
        StructList.SelectionFlag[] arrdNodes = new StructList.SelectionFlag[iLast + 1];
        StructList.SelectionFlag[] arrdEls = new StructList.SelectionFlag[iStKl + 1];
        string strPrint = "";
        GetObject go = new GetObject();
        go.SetCommandPrompt(EncodedStringTable.GetString(32540));
        go.GetMultiple(0, 0);
        if (go.CommandResult() != Rhino.Commands.Result.Success)
            return go.CommandResult();
        int count = go.ObjectCount;
        string strGSADef = "";
        for (int i = 0; i < count; i++) {
            strGSADef = go.Object(i).Object().Attributes.GetUserString(StructureAnalysisModel.UserStringKey);
            if (!String.IsNullOrEmpty(strGSADef)) {
                // A string is tried as an element only when node parsing returns null.
                GSANode gsan = GSANode.Parse(am, strGSADef);
                if (gsan != null) {
                    int nID = gsan.objectId;
                    // Grows the array to nID+1 entries and copies the old iLast+1 of them. For
                    // example, iLast 10 with a picked node 15 gives length 16 with 11 entries
                    // copied.
                    if (nID > iLast) {
                        StructList.SelectionFlag[] arr = new StructList.SelectionFlag[nID + 1];
                        Array.Copy(arrdNodes, arr, iLast+1);
                        arrdNodes = arr;
                        iLast = nID;
                    }
                    // IDs of 0 or below are never flagged, and the scans below start at 1.
                    if (nID > 0)
                        arrdNodes[nID] = StructList.SelectionFlag.Selected;
                }
                else {
                    GSAElement gsae = GSAElement.Parse(strGSADef, am);
                    if (gsae != null) {
                        int nID = gsae.objectId;
                        if (nID > iStKl) {
                            StructList.SelectionFlag[] arr = new StructList.SelectionFlag[nID + 1];
                            Array.Copy(arrdEls, arr, iStKl+1);
                            arrdEls = arr;
                            iStKl = nID;
                        }
                        if (nID > 0)
                            arrdEls[nID] = StructList.SelectionFlag.Selected;
                    }
                }
            }
        }
        // Finds the lowest flagged node ID.
        int j = 1;
        while (j <= iLast && arrdNodes[j] != StructList.SelectionFlag.Selected)
            j++;
        string strLast = "";
        int nNumOnLine = 1;
        if (j <= iLast) {
            int iFirst = j;
            // strLast gets each flagged ID followed by table string 32578, and nNumOnLine counts
            // them starting at 1 for the first. Flags on 3, 4 and 7 give iFirst 3, nNumOnLine 3,
            // and 7 as the last.
            strLast += (j++).ToString() + EncodedStringTable.GetString(32578);
            for (; j <= iLast; j++) {
                if (arrdNodes[j] == StructList.SelectionFlag.Selected) {
                    strLast += (j).ToString() + EncodedStringTable.GetString(32578);
                    nNumOnLine++;
                }
            }
            // Scanning down from the top finds the highest flagged ID for the report.
            for (j = iLast; j > 0; j--) {
                if (arrdNodes[j] == StructList.SelectionFlag.Selected) {
                    strPrint += EncodedStringTable.GetString(32582) + nNumOnLine.ToString() + EncodedStringTable.GetString(32621) + iFirst.ToString() + EncodedStringTable.GetString(32641) + j.ToString() + EncodedStringTable.GetString(32675) + StructList.definitionFromIds(strLast) + EncodedStringTable.GetString( 32693);
                    break;
                }
            }
        }

        // Same scan and report for element IDs.
        j = 1;
        while (j <= iStKl && arrdEls[j] != StructList.SelectionFlag.Selected)
            j++;
        strLast = "";
        nNumOnLine = 1;
        if (j <= iStKl) {
            int iFirst = j;
            strLast += (j++).ToString() + EncodedStringTable.GetString(32578);
            for (; j <= iStKl; j++) {
                if (arrdEls[j] == StructList.SelectionFlag.Selected) {
                    strLast += (j).ToString() + EncodedStringTable.GetString(32578);
                    nNumOnLine++;
                }
            }
            for (j = iStKl; j > 0; j--) {
                if (arrdEls[j] == StructList.SelectionFlag.Selected) {
                    strPrint += EncodedStringTable.GetString(32715) + nNumOnLine.ToString() + EncodedStringTable.GetString(32732) + iFirst.ToString() + EncodedStringTable.GetString(24839) + j.ToString() + EncodedStringTable.GetString(25354) + StructList.definitionFromIds(strLast) + EncodedStringTable.GetString( 32693);
                    break;
                }
            }
        }
        // Clipboard and redraw happen only when at least one kind produced a line.
        if (strPrint != "") {
            Clipboard.SetText(strPrint);
            ggBasic.printMessage(strPrint + EncodedStringTable.GetString( 32693));
            ggBasic.printMessage(EncodedStringTable.GetString(25418));
            RhinoDoc.ActiveDoc.Views.Redraw();
        }
        else {
            ggBasic.printMessage(EncodedStringTable.GetString(25469));
        }
        return Rhino.Commands.Result.Success;
    }
    /// <summary>
    /// For each picked curve carrying a model element, compares its direction at each end with
    /// connected linear elements of the same Property. It selects and reports the element when a
    /// neighbour meets it at an angle between the two option thresholds. Non-linear curves are
    /// selected and counted separately. Returns Cancel when the access check fails, or the pick's
    /// result when that is not Success.
    /// </summary>
    internal static Rhino.Commands.Result SelectAlignedElements() {
        string strPre = "";
        CommandHelper.ResultCode level = CommandHelper.AccessChecker.boe(ref strPre);
        if (level != CommandHelper.ResultCode.Success)
            return Rhino.Commands.Result.Cancel;

        GetObject go = new GetObject();
        go.GeometryFilter = Rhino.DocObjects.ObjectType.Curve;
        go.SetCommandPrompt(EncodedStringTable.GetString(25595));
        OptionDouble dangAccept = new OptionDouble(StructureModel.DocOptions.dAngAlignAccept);
        OptionDouble dangIgnore = new OptionDouble(StructureModel.DocOptions.dAngAlignIgnoreThreshold);
        go.AddOptionDouble(EncodedStringTable.GetString(26027), ref dangAccept, EncodedStringTable.GetString(26041));
        go.AddOptionDouble(EncodedStringTable.GetString(26164), ref dangIgnore, EncodedStringTable.GetString(26214));
        GetResult gr = go.GetMultiple(1, 0);
        // After each option change the pick is asked again, until objects are given or the prompt
        // ends.
        while (gr == GetResult.Option)
            gr = go.GetMultiple(1, 0);

        if (go.CommandResult() != Rhino.Commands.Result.Success)
            return go.CommandResult();

        // Option values are stored back only after a successful pick.
        StructureModel.DocOptions.dAngAlignAccept = dangAccept.CurrentValue;
        StructureModel.DocOptions.dAngAlignIgnoreThreshold = dangIgnore.CurrentValue;
        int count = go.ObjectCount;
        string strGSADef = "";
        // Clears the selection so that afterwards only flagged curves are selected.
        RhinoDoc.ActiveDoc.Objects.UnselectAll();
        int numWrong = 0;
        int num = 0;
        // Degree thresholds become cosines. Because cosine falls as the angle grows from 0 to 180,
        // the dot band (cosIgnore, cosAccept) means an angle strictly between the accept and
        // ignore angles. Accept 1° and ignore 30° give (0.866, 0.99985): 10° gives 0.985 and is
        // flagged, while 0.5° is not.
        double cosIgnore = Math.Cos(ggBasic.DEGREES_TO_RADIANS * StructureModel.DocOptions.dAngAlignIgnoreThreshold);
        double cosAccept = Math.Cos(ggBasic.DEGREES_TO_RADIANS * StructureModel.DocOptions.dAngAlignAccept);
        for (int i = 0; i < count; i++) {
            RhinoObject ro = go.Object(i).Object();
            strGSADef = ro.Attributes.GetUserString(StructureAnalysisModel.UserStringKey);
            if (!String.IsNullOrEmpty(strGSADef)) {
                // Parsed against the shared analysis model, since this method takes no model
                // argument.
                GSAElement gsae = GSAElement.Parse(strGSADef, SolviFenUtil.Instance.AnalysisModel);
                if (gsae != null && gsae.NodeIndices != null) {
                    bool bPrint = false;
                    // j = 0 checks the start node and j = 1 the end node; bPrint stops after the
                    // first flagged pairing.
                    for (int j = 0; j < 2; j++) {
                        if (bPrint)
                            break;
                        int nNode = gsae.NodeIndices[j];
                        GSANode gsan = SolviFenUtil.Instance.AnalysisModel.Analysis.GsaNodes[nNode];
                        if (gsan != null) {
                            Curve cv = (ro.Geometry as Curve).DuplicateCurve();
                            // vec1 runs from the curve's start to its end, taken from the document
                            // geometry.
                            Vector3d vec1 = cv.PointAtEnd - cv.PointAtStart;
                            // A non-linear curve is selected and counted, then the loop moves to
                            // its other end, so it can be counted once per end.
                            if (!cv.IsLinear()) {
                                RhinoDoc.ActiveDoc.Objects.Select(ro.Id);
                                numWrong++;
                                continue;
                            }
                            vec1.Unitize();
                            int len = gsan.ConnectedElements.Count;
                            for (int k = 0; k < len; k++) {
                                int elID = gsan.ConnectedElements[k];
                                if (elID == gsae.objectId)
                                    continue;
                                GSAElement el2 = SolviFenUtil.Instance.AnalysisModel.Analysis.Elements[elID];
                                if (el2 == null || !(el2.IsLinear()))
                                    continue;
                                // Only neighbours whose Property matches this element's are compared.
                                if (gsae.Property != el2.Property || el2.NodeIndices == null)
                                    continue;
                                Curve cv2 = el2.CentreLine;
                                if (cv2 != null) {
                                    // The neighbour's tangent is oriented so a straight run
                                    // through the shared node gives a dot near 1. At the start
                                    // node it points into the node, and at the end node it points
                                    // away, matching vec1, which leaves the start and enters the
                                    // end.
                                    Vector3d vecDraw2 = cv2.TangentAt(cv2.Domain.Min);
                                    if (j == 0) {
                                        if (el2.NodeIndices[1] == gsan.objectId)
                                            vecDraw2 = cv2.TangentAt(cv2.Domain.Max);
                                        else vecDraw2.Reverse();
                                    }
                                    else {
                                        if (el2.NodeIndices[1] == gsan.objectId) {
                                            vecDraw2 = cv2.TangentAt(cv2.Domain.Max);
                                            vecDraw2.Reverse();
                                        }
                                    }
                                    vecDraw2.Unitize();
                                    // Dot product of two unit vectors, which is the cosine of the
                                    // angle between them.
                                    double ang = Vector3d.Multiply(vec1, vecDraw2);
                                    if (ang < cosAccept && ang > cosIgnore) {
                                        RhinoDoc.ActiveDoc.Objects.Select(ro.Id);
                                        ggBasic.printMessage(EncodedStringTable.GetString(26257) + gsae.objectId.ToString() + EncodedStringTable.GetString(26275) + el2.objectId.ToString() + EncodedStringTable.GetString(26319));
                                        num++;
                                        bPrint = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Prints the number flagged, then the number of non-linear curves if any.
        ggBasic.printMessage(num.ToString() + EncodedStringTable.GetString(26311));
        if (numWrong > 0) {
            ggBasic.printMessage(numWrong.ToString() + EncodedStringTable.GetString(26356));
        }
        return Rhino.Commands.Result.Success;

    }
    /// <summary>
    /// Moves the nodes of the picked elements onto a line through two picked points, then calls
    /// wipeOutRhinoGeom on each moved node. If the line is near vertical, each node keeps its
    /// height and moves horizontally onto the line. Otherwise it moves to the closest point on the
    /// line, extended to the document's bounding box.
    /// </summary>
    internal static Rhino.Commands.Result ProjectNodesOntoLine(RhinoDoc rhinoDoc) {
        // Returns Cancel unless the access check returns Success.
        CommandHelper.ResultCode level = CommandHelper.AccessChecker.bnx();
        if (level != CommandHelper.ResultCode.Success)
            return Rhino.Commands.Result.Cancel;

        GetObject go = new GetObject();
        go.GeometryFilter = Rhino.DocObjects.ObjectType.Curve;
        go.SetCommandPrompt(EncodedStringTable.GetString(27292));
        go.GetMultiple(1, 0);
        if (go.CommandResult() != Rhino.Commands.Result.Success)
            return go.CommandResult();

        GetPoint gp3 = new GetPoint();
        gp3.SetCommandPrompt(EncodedStringTable.GetString(27355));
        gp3.AcceptNumber(true, true);
        if (gp3.Get() != GetResult.Point)
            return Result.Cancel;
        Point3d pt3DBase = gp3.Point();

        gp3.SetCommandPrompt(EncodedStringTable.GetString(27406));
        // A missing second point returns Failure, while a missing first point returns Cancel.
        if (gp3.Get() != GetResult.Point)
            return Result.Failure;
        Point3d pt3D2 = gp3.Point();

        // Both picked points are converted to model coordinates before use.
        pt3DBase.Transform(SolviFen.mXformFromCAD);
        pt3D2.Transform(SolviFen.mXformFromCAD);
        int count = go.ObjectCount;
        string strGSADef = "";

        RhinoDoc.ActiveDoc.Objects.UnselectAll();

        StructureAnalysisModel ss = SolviFenUtil.Instance.AnalysisModel;
        List<int> lstNodeIndss = new List<int>();

        for (int i = 0; i < count; i++) {
            RhinoObject ro = go.Object(i).Object();
            strGSADef = ro.Attributes.GetUserString(StructureAnalysisModel.UserStringKey);
            if (!String.IsNullOrEmpty(strGSADef)) {
                GSAElement gsae = GSAElement.Parse(strGSADef, ss);
                if (gsae != null && gsae.NodeIndices != null) {
                    // Only the first two node indices of each element are used, and the list keeps
                    // each ID once, so a node shared by several picked elements moves only once.
                    for (int j = 0; j < 2; j++) {
                        int nID = gsae.NodeIndices[j];
                        if (!(lstNodeIndss.Contains(nID)))
                            lstNodeIndss.Add(nID);
                    }
                }
            }
        }
        count = lstNodeIndss.Count;
        BoundingBox bb = RhinoDoc.ActiveDoc.Objects.BoundingBox;
        Brep br = bb.ToBrep();
        // crv runs from the second point to the base point; ln keeps the unextended segment for
        // the vertical case.
        Curve crv = new LineCurve(pt3D2, pt3DBase);
        Vector3d v1 = (pt3DBase - pt3D2);
        v1.Unitize();
        Line ln = new Line(crv.PointAtStart, crv.PointAtEnd);
        // The curve is extended at both ends to the bounding-box brep of all document objects, so
        // closest points are not clamped at the picked points. If extension returns null, the
        // picked segment is kept.
        Curve crvExtended = crv.ExtendByLine(CurveEnd.Both, new GeometryBase[] { br });
        if (crvExtended != null)
            crv = crvExtended;
        // temm and dotThree are the cosines between the line and +Z and −Z. If either exceeds
        // AngleCosTol, the line counts as vertical.
        double temm = Vector3d.Multiply(v1, Vector3d.ZAxis);
        v1.Reverse();
        double dotThree = Vector3d.Multiply(v1, Vector3d.ZAxis);
        if ((temm > ss.AngleCosTol) || (dotThree > ss.AngleCosTol)) {
            double t = 0;
            for (int i = 0; i < count; i++) {
                GSANode gsan = ss.Analysis.GsaNodes[lstNodeIndss[i]];
                if (gsan != null) {
                    Point3d pt = gsan.Position;
                    Plane pl = new Plane(pt, Vector3d.ZAxis);
                    // A horizontal plane through the node cut by the infinite line keeps the
                    // node's Z. For example, a line through (0,0,0) and (0,0,10) moves node
                    // (3,4,7) to (0,0,7).
                    Intersection.LinePlane(ln, pl, out t);
                    gsan.Position = ln.PointAt(t);
                    // The null check on rhinoDoc is made only in this branch.
                    if (rhinoDoc != null)
                        gsan.wipeOutRhinoGeom(rhinoDoc);
                }
            }
            return Rhino.Commands.Result.Success;
        }

        for (int i = 0; i < count; i++) {
            GSANode gsaN = ss.Analysis.GsaNodes[lstNodeIndss[i]];
            if (gsaN == null)
                continue;
            Point3d pt3DDraw = gsaN.Position;
            int strctElse = gsaN.ConnectedElements.Count;
            double dParam = 0;
            // Closest point on the extended curve. For a curve along world X through the origin,
            // node (5,2,1) moves to (5,0,0), so its Z changes too.
            crv.ClosestPoint(pt3DDraw, out dParam);
            Point3d ptBase = crv.PointAt(dParam);
            // Each connected element's CentreLine is reversed when its end lies nearer the node's
            // old position than its start; this runs before the position is replaced.
            for (int j = 0; j < strctElse; j++) {
                int elemNum = gsaN.ConnectedElements[j];
                GSAElement nextElemNew = ss.Analysis.Elements[elemNum];
                if (nextElemNew == null)
                    continue;
                Curve crvNext = nextElemNew.CentreLine;
                if (crvNext != null) {
                    Point3d pt = crvNext.PointAtStart;
                    Point3d pt2 = crvNext.PointAtEnd;
                    double dist21 = pt.DistanceTo(pt3DDraw);
                    double dist22 = pt2.DistanceTo(pt3DDraw);
                    if (dist21 > dist22)
                        crvNext.Reverse();
                }
            }
            gsaN.Position = ptBase;
            gsaN.wipeOutRhinoGeom(rhinoDoc);
        }
        return Rhino.Commands.Result.Success;
    }

    /// <summary>
    /// Refills lsDrawNow with orientation arrows for every element whose document object exists and
    /// is not hidden. Linear elements get green Y and blue Z arrows at a point offset along the
    /// plane's X axis. 2D elements with a defined plane get red X, green Y and blue Z arrows at the
    /// plane origin. Each arrow spans one plane axis vector, in document coordinates.
    /// </summary>
    internal static void BuildOrientationArrows(List<OrientationArrow> lsDrawNow, StructureAnalysisModel gsa) {
        lsDrawNow.Clear();
        Color colorR = Color.FromArgb(255, 0, 0);
        Color colorG = Color.FromArgb(0, 255, 0);
        Color colorB = Color.FromArgb(0, 0, 255);

        // longest caps the arrow offset, and shortest is recomputed for each element.
        double longest = SolviFen.mScaleToCAD, shortest = .0;
        int iLast = gsa.Analysis.Elements.Last;
        RhinoDoc doc = RhinoDoc.ActiveDoc;
        for (int i = 1; i <= iLast; i++) {
            GSAElement el = gsa.Analysis.Elements[i];
            if (el == null)
                continue;
            RhinoObject strctEl = doc.Objects.Find(el.Guid);
            if (strctEl == null || strctEl.IsHidden)
                continue;

            if (el.IsLinear()) {
                Curve crv = el.CentreLine;
                crv.Transform(SolviFen.mXformToCAD);
                Plane pl = el.OrientationPlane();
                pl.Transform(SolviFen.mXformToCAD);
                // The offset is a tenth of the centre-line length, capped at mScaleToCAD. With a
                // cap of 1, a length of 20 gives 1 and a length of 5 gives 0.5.
                shortest = Math.Min(longest, crv.GetLength() / 10);
                Point3d pt1 = pl.Origin + pl.XAxis * shortest;
                lsDrawNow.Add(new OrientationArrow(pt1, pt1 + pl.YAxis, colorG));
                lsDrawNow.Add(new OrientationArrow(pt1, pt1 + pl.ZAxis, colorB));
            }
            else {
                if (!el.Is2D())
                    continue;
                Plane pl = el.OrientationPlane();
                // 2D elements whose orientation plane is unset get no arrows.
                if (pl == Plane.Unset)
                    continue;
                pl.Transform(SolviFen.mXformToCAD);
                Point3d pt1 = pl.Origin;
                lsDrawNow.Add(new OrientationArrow(pt1, pt1 + pl.XAxis, colorR));
                lsDrawNow.Add(new OrientationArrow(pt1, pt1 + pl.YAxis, colorG));
                lsDrawNow.Add(new OrientationArrow(pt1, pt1 + pl.ZAxis, colorB));
            }
        }
    }

    /// <summary>
    /// Adds a section solid along cv and returns its Guid, or Guid.Empty when stBase is null or no
    /// brep is built. With bMirrorXAxis and cv linear within dTolerance, it places an instance of
    /// block strXname, creating the definition on first use. Any other case sweeps a brep with
    /// StructPropSec.CreateSweptBrep and adds it with oaMesh.
    /// </summary>
    internal static Guid AddSectionInstance(RhinoDoc doc, GeomXsect stBase, Curve cv, Point3d pt3DVert, double dRayleigh, string strXname, bool bMirrorXAxis, ObjectAttributes oaMesh, ObjectAttributes oaSolid, double dTolerance, IfcCardinalPointReference cpr, bool bMirrorSoffit, bool bMirrorXY) {
        if (stBase == null)
            return Guid.Empty;
        if (bMirrorXAxis) {
            double elLen = 0;
            // This StructElem is used only to compute the orientation plane from cv's end points
            // and pt3DVert, with rotation dRayleigh.
            StructElem se = new StructElem(0, -1, -2, -3) { RotationAngle = dRayleigh };
            if (cv.IsLinear(dTolerance)) {
                // A block already defined under this name is reused, so the brep is built only
                // once per name.
                InstanceDefinition iDef = doc.InstanceDefinitions.Find(strXname, false);
                if (iDef == null) {
                    Brep brp = stBase.GetBrep(cpr, bMirrorSoffit, bMirrorXY);
                    if (brp == null)
                        return Guid.Empty;

                    // The brep is added to the document because makeBlockDefinition takes a
                    // document object. The definition is then found again by name and the
                    // temporary brep is deleted.
                    Guid gd = doc.Objects.AddBrep(brp);
                    RhinoObject ro = doc.Objects.Find(gd);
                    SolviFen.makeBlockDefinition(doc, ro, strXname, doc.Layers.CurrentLayerIndex);
                    iDef = doc.InstanceDefinitions.Find(strXname, false);
                    doc.Objects.Delete(gd, true);
                }

                elLen = cv.GetLength();
                // Scales along world X by the curve length and leaves Y and Z unchanged; a length
                // of 6 scales X by 6.
                Transform sx = Transform.Scale(Plane.WorldXY, elLen, 1, 1);
                Transform shift = Transform.ChangeBasis(se.OrientationPlane(cv.PointAtStart, cv.PointAtEnd, pt3DVert), Plane.WorldXY);
                // In the product shift * sx, sx is applied first and then the change of basis onto
                // the orientation plane. The instance is added without oaMesh or oaSolid.
                return doc.Objects.AddInstanceObject(iDef.Index, shift * sx);
            }
        }

        // Reached when bMirrorXAxis is false or cv is not linear within dTolerance.
        Brep brp3 = StructPropSec.CreateSweptBrep(stBase, cv, pt3DVert, dRayleigh, dTolerance, cpr, bMirrorSoffit, bMirrorXY);
        if (brp3 == null)
            return Guid.Empty;
        return doc.Objects.AddBrep(brp3, oaMesh);
    }
}
