/*
 * Turns tab-delimited analysis result text into Rhino geometry on a StructureAnalysisModel.
 * PickTextFileLines reads a user-chosen file into lines, and FindSectionIndexRange locates one
 * result block within such lines. The Import methods first read a header row to map column names
 * to indexes, then parse the data rows against those indexes. ImportSurfaceBounds and
 * ImportMemberForceDiagram collect per-id records in a StructureArray, finish them and find each
 * component's extremes. They then narrow that range by the LZV and HZV fractions and pass the
 * records, plus a min and a max record, to a ModelTools contour-mesh method; the member method
 * also adds force line curves to the active document as it reads. ImportResultsFile chains the
 * file pick into ImportSurfaceBounds.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.DocObjects;
using Rhino.Collections;

using ZenviNia.Structure;
using ZenviNia.Structure.Elements;

using static ZenviNia.SolviFen.SolviFen;
using static ZenviNia.ggBasic;

/// <summary>
/// Holds only static helpers and has no fields, so each call works from the lines and model it is
/// given, plus the active Rhino document where used.
/// </summary>
static class StructureImporter
{
    /// <summary>
    /// Walks the lines as header/value pairs and, for each pair, collects the column indexes,
    /// header names and values of the cells that pass a filter; the collected lists are rebuilt on
    /// every pass and the method returns true.
    /// </summary>
    internal static bool ImportSectionRows(StructureAnalysisModel model, List<string> lines, string materialPrefix)
    {
        List<string> tokens = new List<string>(), tokens2 = new List<string>();
        int lineCount = lines.Count;
        for (int i = 0; i < lineCount; i++)
        {
            List<int> rowNumbers = new List<int>();
            // Each pass reads lines[i] as the header and lines[i+1] as values through the two
            // post-increments, then the for loop's own increment skips one more line, so pairs are
            // expected three lines apart.
            List<string> header = TextParsing.SplitTabDelimitedLine(lines[i++]);
            List<string> values = TextParsing.SplitTabDelimitedLine(lines[i++]);
            int ab = header.Count;
            tokens = new List<string>();
            tokens2 = new List<string>();
            // Keeps a column only when its header is none of MID_OFFSET, REFERENCE_POINT or
            // REFERENCE_X (compared case-insensitively) and its value cell is not empty; a values
            // line shorter than its header would index past the end.
            for (int k = 0; k < ab; k++)
                if (string.Compare(header[k], "MID_OFFSET", true) != 0 && string.Compare(header[k], "REFERENCE_POINT", true) != 0 && string.Compare(header[k], "REFERENCE_X", true) != 0 && values[k] != "")
                {
                    rowNumbers.Add(k);
                    tokens.Add(header[k]);
                    tokens2.Add(values[k]);
                }
        }
        return true;
    }

    /// <summary>
    /// Reads per-node rows of six components, averages repeated rows per node id, finds the
    /// per-component range over all nodes and builds six-component contour meshes coloured between
    /// the narrowed min and max.
    /// </summary>
    internal static bool ImportSurfaceBounds(StructureAnalysisModel model, List<string> lines, string name, string min, string max, double LZV, double HZV, bool isSI)
    {
        // A column index left at 0 means "not found", because every read below requires the index
        // to be greater than 0; a field that really sits in column 0 is therefore never read.
        int idCol = 0, offsetxCol = 0, offsetyCol = 0, offsetzCol = 0, hxCol = 0, hyCol = 0, hzCol = 0;
        List<string> tokens;

        StructureArray<PlateResult> nodeTransfs = new StructureArray<PlateResult>(null, 0);
        int count = lines.Count;
        tokens = TextParsing.SplitTabDelimitedLine(lines[0]);
        int tokenCount = tokens.Count;
        // Only lines[0] is treated as the header. ID is passed over, REFERENCE_X or
        // REFERENCE_POINT sets the id column, MID_OFFSET_X is passed over, and the remaining
        // recognised names fill the six value columns in the order they are tested.
        for (int k = 0; k < tokenCount; k++)
        {
            if (string.Compare(tokens[k], "ID", true) != 0)
            {
                if (string.Compare(tokens[k], "REFERENCE_X", true) == 0 || string.Compare(tokens[k], "REFERENCE_POINT", true) == 0)
                    idCol = k;
                else if (string.Compare(tokens[k], "MID_OFFSET_X", true) != 0)
                {
                    if (string.Compare(tokens[k], "MID_OFFSET_Y", true) == 0)
                        offsetxCol = k;
                    else if (string.Compare(tokens[k], "MID_OFFSET_Z", true) == 0)
                        offsetyCol = k;
                    else if (string.Compare(tokens[k], "HORZ_CHANGE_X", true) == 0)
                        offsetzCol = k;
                    else if (string.Compare(tokens[k], "HORZ_CHANGE_Y", true) == 0)
                        hxCol = k;
                    else if (string.Compare(tokens[k], "VERT_CHANGE_Z", true) == 0)
                        hyCol = k;
                    else if (string.Compare(tokens[k], EncodedStringTable.GetString(18186), true) == 0)
                        hzCol = k;
                }
            }
        }
        int nodeId = 0;
        for (int i = 0; i < count; i++)
        {
            double offX = 0, offY = 0, offZ = 0, hdX = 0, hdY = 0, hdZ = 0;
            tokens = TextParsing.SplitTabDelimitedLine(lines[i]);
            int tokenCountL = tokens.Count;
            // Rows without a parseable integer id are ignored entirely, so blank or text rows
            // never create a record.
            if (idCol > 0 && idCol < tokenCountL && int.TryParse(tokens[idCol], out nodeId))
            {
                // The array yields null for an id not yet seen; a new record is then created.
                // Repeated ids feed the same record, so duplicate rows accumulate instead of
                // overwriting.
                PlateResult nm = nodeTransfs[nodeId];
                if (nm == null)
                {
                    nm = new PlateResult(nodeId);
                    nodeTransfs.Add(nm);
                }
                // SI input keeps signed values, while the other branch stores absolute values, so
                // the non-SI contours only show magnitudes.
                if (isSI)
                {
                    // double.Parse with ni throws on a non-numeric cell, which aborts the whole
                    // import instead of skipping the row.
                    if (offsetxCol > 0 && offsetxCol <= tokenCountL)
                        offX = double.Parse(tokens[offsetxCol], ni);
                    if (offsetyCol > 0 && offsetyCol <= tokenCountL)
                        offY = double.Parse(tokens[offsetyCol], ni);
                    if (offsetzCol > 0 && offsetzCol <= tokenCountL)
                        offZ = double.Parse(tokens[offsetzCol], ni);
                    if (hxCol > 0 && hxCol <= tokenCountL)
                        hdX = double.Parse(tokens[hxCol], ni);
                    if (hyCol > 0 && hyCol <= tokenCountL)
                        hdY = double.Parse(tokens[hyCol], ni);
                    if (hzCol > 0 && hzCol <= tokenCountL)
                        hdZ = double.Parse(tokens[hzCol], ni);
                }
                else
                {
                    if (offsetxCol > 0 && offsetxCol <= tokenCountL)
                        offX = Math.Abs(double.Parse(tokens[offsetxCol], ni));
                    if (offsetyCol > 0 && offsetyCol <= tokenCountL)
                        offY = Math.Abs(double.Parse(tokens[offsetyCol], ni));
                    if (offsetzCol > 0 && offsetzCol <= tokenCountL)
                        offZ = Math.Abs(double.Parse(tokens[offsetzCol], ni));
                    if (hxCol > 0 && hxCol <= tokenCountL)
                        hdX = Math.Abs(double.Parse(tokens[hxCol], ni));
                    if (hyCol > 0 && hyCol <= tokenCountL)
                        hdY = Math.Abs(double.Parse(tokens[hyCol], ni));
                    if (hzCol > 0 && hzCol <= tokenCountL)
                        hdZ = Math.Abs(double.Parse(tokens[hzCol], ni));
                }
                // Adds this row's six values into the node's running totals; Finish below turns
                // them into Average1 to Average6.
                nm.Accumulate(offX, offY, offZ, hdX, hdY, hdZ);
            }
        }
        // The range loop runs up to and including this index and skips empty slots.
        int maxNode = nodeTransfs.Last;

        // Starts each max at double.MinValue and each min at double.MaxValue so the first finished
        // node sets both; with no nodes they keep these starting values.
        double offmaxx = double.MinValue, offminx = double.MaxValue, offmaxy = double.MinValue, offminy = double.MaxValue, offmaxz = double.MinValue, offminz = double.MaxValue, 
            offmaxX = double.MinValue, offminX = double.MaxValue, offmaxY = double.MinValue, offminY = double.MaxValue, offmaxZ = double.MinValue, offminZ = double.MaxValue;

        for (int i = 0; i <= maxNode; i++)
        {
            PlateResult nm = nodeTransfs[i];
            if (nm != null)
            {
                // Finish must run before the Average properties are read, since they are only read
                // after it.
                nm.Finish();
                if (offmaxx < nm.Average1)
                    offmaxx = nm.Average1;
                if (offminx > nm.Average1)
                    offminx = nm.Average1;
                if (offmaxy < nm.Average2)
                    offmaxy = nm.Average2;
                if (offminy > nm.Average2)
                    offminy = nm.Average2;
                if (offmaxz < nm.Average3)
                    offmaxz = nm.Average3;
                if (offminz > nm.Average3)
                    offminz = nm.Average3;
                if (offmaxX < nm.Average4)
                    offmaxX = nm.Average4;
                if (offminX > nm.Average4)
                    offminX = nm.Average4;
                if (offmaxY < nm.Average5)
                    offmaxY = nm.Average5;
                if (offminY > nm.Average5)
                    offminY = nm.Average5;
                if (offmaxZ < nm.Average6)
                    offmaxZ = nm.Average6;
                if (offminZ > nm.Average6)
                    offminZ = nm.Average6;
            }
        }
        // Narrows each range from both ends. Example: min 0, max 10, LZV 0.1, HZV 0.9 give diff
        // 10, min 0 + 1 = 1 and max 10 - 1 = 9. LZV 0 with HZV 1 leaves the range unchanged.
        double diff = offmaxx - offminx;
        offminx += LZV * diff;
        offmaxx -= (1.0 - HZV) * diff;
        diff = offmaxy - offminy;
        offminy += LZV * diff;
        offmaxy -= (1.0 - HZV) * diff;
        diff = offmaxz - offminz;
        offminz += LZV * diff;
        offmaxz -= (1.0 - HZV) * diff;
        diff = offmaxX - offminX;
        offminX += LZV * diff;
        offmaxX -= (1.0 - HZV) * diff;
        diff = offmaxY - offminY;
        offminY += LZV * diff;
        offmaxY -= (1.0 - HZV) * diff;
        diff = offmaxZ - offminZ;
        offminZ += LZV * diff;
        offmaxZ -= (1.0 - HZV) * diff;
        // The bounds travel as PlateResult records with id 0, one for the six narrowed maxima and
        // one for the six minima.
        PlateResult mmax = new PlateResult(0, offmaxx, offmaxy, offmaxz, offmaxX, offmaxY, offmaxZ);
        PlateResult mmin = new PlateResult(0, offminx, offminy, offminz, offminX, offminY, offminZ);
        // name, min and max are handed through unchanged to label the meshes.
        ModelTools.AddSixComponentContourMeshes(model, nodeTransfs, mmin, mmax, name, min, max);
        return true;
    }


    /// <summary>
    /// Reads a results table that mixes per-node rows and per-element rows. Node rows are averaged
    /// into five-component contour meshes; element rows draw two force lines each, scaled by FVF,
    /// at the element's orientation plane.
    /// </summary>
    internal static bool ImportMemberForceDiagram(StructureAnalysisModel model, List<string> lines, string name, string min, string max, double FVF, bool isSI, double LZV, double HZV)
    {
        RhinoDoc doc = RhinoDoc.ActiveDoc;
        // As in ImportSurfaceBounds, 0 marks a column as missing for the reads that require an
        // index above 0; the CYCLE column is the exception, since it is tested with >= 0.
        int cycleeleCol = 0, ss1Col = 0, ss2Col = 0, uxBCol = 0, uyBCol = 0, uzBCol = 0, uxRCol = 0, uyRCol = 0;
        List<string> tokens;

        int cycleid = 0, cycleidele = 0;
        StructureArray<BeamResult> nodes = new StructureArray<BeamResult>(null, 0);
        StructureArray<BeamResult> beamResults = new StructureArray<BeamResult>(null, 0);
        int count = lines.Count;

        // CYCLE gives the element id column, ANALYSIS_CASE or COMBO_NAME gives the column that
        // decides the row kind, X_GLOBAL is passed over, and the remaining names fill the value
        // columns.
        tokens = TextParsing.SplitTabDelimitedLine(lines[0]);
        int tokenCount = tokens.Count;
        for (int k = 0; k < tokenCount; k++)
        {
            if (string.Compare(tokens[k], "CYCLE", true) == 0)
                cycleeleCol = k;
            else if (string.Compare(tokens[k], "ANALYSIS_CASE", true) == 0 || string.Compare(tokens[k], "COMBO_NAME", true) == 0)
                ss1Col = k;
            else if (string.Compare(tokens[k], "X_GLOBAL", true) != 0)
            {
                if (string.Compare(tokens[k], "STAGE", true) == 0)
                    ss2Col = k;
                else if (string.Compare(tokens[k], "UX_BL", true) == 0)
                    uxBCol = k;
                else if (string.Compare(tokens[k], "UY_BL", true) == 0)
                    uyBCol = k;
                else if (string.Compare(tokens[k], "UZ_BL", true) == 0)
                    uzBCol = k;
                else if (string.Compare(tokens[k], "UX_R_BL", true) == 0)
                    uxRCol = k;
                else if (string.Compare(tokens[k], "UY_R_BL", true) == 0)
                    uyRCol = k;
            }
        }
        // The Reaction layer receives the lines built along the plane's X axis and the
        // Displacement layer those built along its Y axis; both layer names are built from name
        // and max.
        Layer layer = findLayer(doc, "Element::Reaction::" + name + "::" + max, StructureModel.Defaults.Beam, true), layerInsertion = findLayer(doc, "Element::Displacement::" + name + "::" + max, StructureModel.Defaults.Beam, true);
        ObjectAttributes attsMid = doc.CreateDefaultAttributes();
        attsMid.SetUserString("analysiscase", min);
        attsMid.SetUserString("resulttype", max);
        attsMid.SetUserString("analysismodel", name);
        // Duplicated after the three user strings are set so that both attribute sets carry them,
        // and only the layer index differs.
        ObjectAttributes attsBot = attsMid.Duplicate();

        attsMid.LayerIndex = layer.LayerIndex;
        attsBot.LayerIndex = layerInsertion.LayerIndex;
        for (int i = 2; i < count; i++)
        {
            tokens = TextParsing.SplitTabDelimitedLine(lines[i]);
            int tokenCountL = tokens.Count;
            // Without a CYCLE header cycleeleCol stays 0, so column 0 is read as the element id.
            if (cycleeleCol >= 0 && cycleeleCol < tokenCountL)
            {
                // When the cell does not parse, cycleid keeps the previous row's value, so rows
                // with a blank id belong to the last element named above them.
                if (int.TryParse(tokens[cycleeleCol], out cycleidele))
                    cycleid = cycleidele;
                if (ss1Col > 0 && ss1Col <= tokenCountL)
                {
                    // A cell whose text is not ANALYSIS_CASE but parses as an integer marks a node
                    // row; a cell equal to ANALYSIS_CASE (ignoring case) marks an element force
                    // row; any other text is skipped.
                    if (string.Compare(tokens[ss1Col], "ANALYSIS_CASE", true) != 0)
                    {
                        if (int.TryParse(tokens[ss1Col], out int IDnode))
                        {
                            // Node rows with the same id accumulate into one record, created on
                            // first sight.
                            BeamResult nr = nodes[IDnode];
                            if (nr == null)
                            {
                                nr = new BeamResult();
                                nr.objectId = IDnode;
                                nodes.Add(nr);
                            }

                            double rx = 0, ry = 0, rz = 0, rxx = 0, ryy = 0;
                            if (isSI)
                            {
                                if (ss2Col > 0 && ss2Col <= tokenCountL)
                                    rx = double.Parse(tokens[ss2Col], ni);
                                if (uxBCol > 0 && uxBCol <= tokenCountL)
                                    ry = double.Parse(tokens[uxBCol], ni);
                                if (uzBCol > 0 && uzBCol <= tokenCountL)
                                    rz = double.Parse(tokens[uzBCol], ni);
                                if (uxRCol > 0 && uxRCol <= tokenCountL)
                                    rxx = double.Parse(tokens[uxRCol], ni);
                                if (uyRCol > 0 && uyRCol <= tokenCountL)
                                    ryy = double.Parse(tokens[uyRCol], ni);
                            }
                            else
                            {
                                if (ss2Col > 0 && ss2Col <= tokenCountL)
                                    rx = Math.Abs(double.Parse(tokens[ss2Col], ni));
                                if (uxBCol > 0 && uxBCol <= tokenCountL)
                                    ry = Math.Abs(double.Parse(tokens[uxBCol], ni));
                                if (uzBCol > 0 && uzBCol <= tokenCountL)
                                    rz = Math.Abs(double.Parse(tokens[uzBCol], ni));
                                if (uxRCol > 0 && uxRCol <= tokenCountL)
                                    rxx = Math.Abs(double.Parse(tokens[uxRCol], ni));
                                if (uyRCol > 0 && uyRCol <= tokenCountL)
                                    ryy = Math.Abs(double.Parse(tokens[uyRCol], ni));
                            }
                            // Five values are accumulated per row; Finish later turns the totals
                            // into the Max, Average, Range, Sum and Total read below.
                            nr.Accumulate(rx, ry, rz, rxx, ryy);
                        }
                    }
                    else
                    {
                        // Each element row makes a new record, even when the id repeats, so
                        // repeated ids give repeated entries in beamResults and repeated lines.
                        BeamResult br = new BeamResult();
                        br.objectId = cycleid;
                        if (ss2Col > 0 && ss2Col <= tokenCountL)
                            br.Max = double.Parse(tokens[ss2Col], ni);
                        if (uxBCol > 0 && uxBCol <= tokenCountL)
                            br.Average = double.Parse(tokens[uxBCol], ni);
                        if (uyBCol > 0 && uyBCol <= tokenCountL)
                            br.Minimum = double.Parse(tokens[uyBCol], ni);
                        if (uzBCol > 0 && uzBCol <= tokenCountL)
                            br.Range = double.Parse(tokens[uzBCol], ni);
                        if (uxRCol > 0 && uxRCol <= tokenCountL)
                            br.Sum = double.Parse(tokens[uxRCol], ni);
                        if (uyRCol > 0 && uyRCol <= tokenCountL)
                            br.Total = double.Parse(tokens[uyRCol], ni);

                        // For non-SI input the larger magnitude goes to Max and the smaller to
                        // Average, and a swap turns the angle by 90 degrees. Example: Max -3,
                        // Average 5 give pos 3 and neg 5; since 3 < 5, Minimum gains 90, Max
                        // becomes 5 and Average 3.
                        if (!isSI)
                        {
                            double pos = Math.Abs(br.Max), neg = Math.Abs(br.Average);
                            if (pos > neg)
                            {
                                br.Max = pos;
                                br.Average = neg;
                            }
                            else
                            {
                                br.Minimum += 90;
                                br.Max = neg;
                                br.Average = pos;
                            }
                        }
                        beamResults.Add(br);
                        // Force lines are drawn only for elements that exist in the analysis
                        // model. Results for unknown ids are still stored in beamResults.
                        StructElem se = model.Analysis.Elements[cycleid];
                        if (se != null)
                        {
                            // Both attribute sets are retagged with this element's id under a key
                            // from the encoded string table before the curves are added, so each
                            // curve carries the current element id.
                            attsMid.SetUserString(EncodedStringTable.GetString(48090), cycleid.ToString());
                            attsBot.SetUserString(EncodedStringTable.GetString(48090), cycleid.ToString());
                            // Builds the first force vector in local XY: the X axis turned by
                            // Minimum degrees about Z, scaled by Max * FVF, then mapped through a
                            // change of basis between the element plane and world XY. Example:
                            // Minimum 30, Max 2, FVF 0.5 give a length-1 vector 30 degrees from
                            // local X.
                            var plane = se.OrientationPlane();
                            Vector3d X = Vector3d.XAxis;
                            X.Transform(Transform.Rotation(br.Minimum * Math.PI / 180.0, Vector3d.ZAxis, Point3d.Origin));
                            X *= (br.Max * FVF);
                            X.Transform(Transform.ChangeBasis(plane, Plane.WorldXY));
                            // The line starts at the plane origin, and mXformToCAD is applied to
                            // the finished curve before it is added.
                            LineCurve lc = new LineCurve(plane.Origin, plane.Origin + X);
                            lc.Transform(mXformToCAD);
                            doc.Objects.AddCurve(lc, attsMid);
                            // The second vector is built the same way from the Y axis, sharing the
                            // angle but scaled by Average * FVF.
                            Vector3d Y = Vector3d.YAxis;
                            Y.Transform(Transform.Rotation(br.Minimum * Math.PI / 180.0, Vector3d.ZAxis, Point3d.Origin));
                            Y *= (br.Average * FVF);
                            Y.Transform(Transform.ChangeBasis(plane, Plane.WorldXY));
                            lc = new LineCurve(plane.Origin, plane.Origin + Y);
                            lc.Transform(mXformToCAD);
                            RhinoDoc.ActiveDoc.Objects.AddCurve(lc, attsBot);
                        }
                    }
                }
            }
        }
        // The range loop runs while i is below Last + 1, so the slot at Last is included and empty
        // slots are skipped.
        int maxNode = nodes.Last + 1;
        double rmaxx = double.MinValue, rminx = double.MaxValue, rmaxy = double.MinValue, rminy = double.MaxValue, rmaxz = double.MinValue, rminz = double.MaxValue,
                rmaxxx = double.MinValue, rminxx = double.MaxValue, rmaxyy = double.MinValue, rminyy = double.MaxValue;

        for (int i = 0; i < maxNode; i++)
        {
            BeamResult nr = nodes[i];
            if (nr != null)
            {
                // Finish must run before Max, Average, Range, Sum and Total are read.
                nr.Finish();
                if (rmaxx < nr.Max)
                    rmaxx = nr.Max;
                if (rminx > nr.Max)
                    rminx = nr.Max;
                if (rmaxy < nr.Average)
                    rmaxy = nr.Average;
                if (rminy > nr.Average)
                    rminy = nr.Average;
                if (rmaxz < nr.Range)
                    rmaxz = nr.Range;
                if (rminz > nr.Range)
                    rminz = nr.Range;
                if (rmaxxx < nr.Sum)
                    rmaxxx = nr.Sum;
                if (rminxx > nr.Sum)
                    rminxx = nr.Sum;
                if (rmaxyy < nr.Total)
                    rmaxyy = nr.Total;
                if (rminyy > nr.Total)
                    rminyy = nr.Total;
            }
        }
        // Each of the five ranges is narrowed by LZV from below and by 1 - HZV from above, exactly
        // as in ImportSurfaceBounds.
        double diff = rmaxx - rminx;
        rminx += LZV * diff;
        rmaxx -= (1.0 - HZV) * diff;
        diff = rmaxy - rminy;
        rminy += LZV * diff;
        rmaxy -= (1.0 - HZV) * diff;
        diff = rmaxz - rminz;
        rminz += LZV * diff;
        rmaxz -= (1.0 - HZV) * diff;
        diff = rmaxxx - rminxx;
        rminxx += LZV * diff;
        rmaxxx -= (1.0 - HZV) * diff;
        diff = rmaxyy - rminyy;
        rminyy += LZV * diff;
        rmaxyy -= (1.0 - HZV) * diff;
        // Bound records use id 0 and take the five narrowed maxima and minima in the order Max,
        // Average, Range, Sum, Total.
        BeamResult mmax = new BeamResult(0, rmaxx, rmaxy, rmaxz, rmaxxx, rmaxyy);
        BeamResult mmin = new BeamResult(0, rminx, rminy, rminz, rminxx, rminyy);
        // Only node results reach the meshes; beamResults is only filled, never passed on.
        ModelTools.AddFiveComponentContourMeshes(model, nodes, mmin, mmax, name, min, max);
        return true;
    }

    /// <summary>
    /// Reads a results file the user picks and draws its per-node values on the model as contour
    /// meshes over their full range. Returns Cancel when no file is picked.
    /// </summary>
    internal static int ImportResultsFile(StructureAnalysisModel model)
    {
        List<string> lines = PickTextFileLines();
        if (lines == null || lines.Count == 0)
            return (int)Result.Cancel;
        // LZV 0 and HZV 1 leave the range untrimmed, and isSI true keeps signed values; the min
        // and max labels are empty strings.
        ImportSurfaceBounds(model, lines, "Results", "", "", 0, 1, true);
        return (int)Result.Success;
    }

    /// <summary>
    /// Shows an open-file dialog and returns the file's lines; the result is null when the dialog
    /// is not confirmed and empty for an empty file.
    /// </summary>
    internal static List<string> PickTextFileLines()
    {
        OpenFileDialog openFileDialog1 = new OpenFileDialog();
        openFileDialog1.CheckFileExists = true;
        openFileDialog1.Filter = "Text files (.txt)|*.txt;*.csv;*.xls;*.xlsx|All Files (*.*)|*.*";
        List<string> lines = null;
        if (openFileDialog1.ShowDialog() == DialogResult.OK)
        {
            lines = new List<string>();
            // The file is always decoded as Shift_JIS, whatever extension the filter allowed.
            StreamReader sr = new StreamReader(openFileDialog1.FileName, Encoding.GetEncoding("Shift_JIS"));
            string line;
            while ((line = sr.ReadLine()) != null)
                lines.Add(line);
            sr.Close();
        }
        return lines;
    }

    /// <summary>
    /// Searches from line_no for the first line starting with ANALYSIS_CASE and returns its index
    /// together with the index of the next line starting with #==========; returns null if either
    /// is missing.
    /// </summary>
    internal static int[] FindSectionIndexRange(List<string> lines, int line_no)
    {
        int resultStartIndex = -1;
        int resultEndIndex = -1;

        for (int y = line_no; y < lines.Count; y++)
        {
            // result block validation
            string line = lines[y];
            // check start line
            if (line.Length > 12 && string.Compare(line.Substring(0, 13), "ANALYSIS_CASE", true) == 0)
            {
                resultStartIndex = y;
                for (y++; y < lines.Count; y++)
                {
                    // check last line
                    line = lines[y];
                    if (line.Length > 10 && string.Compare(line.Substring(0, 11), "#==========", true) == 0)
                    {
                        resultEndIndex = y;
                        return new int[] { resultStartIndex, resultEndIndex }; // exit function
                    }
                }
                // no ending block of results found
                break;
            }
        }

        // not found
        return null;
    }
}
