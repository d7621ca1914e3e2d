/*
 * Builds text tables from the lines of a delimited result listing, plus small holders that average
 * results. Each builder walks the listing block by block: a block starts at a line whose first 11
 * characters match a start marker, and it ends just before a line whose first 9 characters match
 * an end marker. Data rows inside a block are grouped, and every group is reduced to extremes.
 * BuildExtremesTable keeps Entry objects, BuildRangeTable keeps one EntryGroup of Reading objects
 * per row position, and BuildModeTable writes values per mode and step.
 * ExtremesTableOptions.UseMagnitudes is read by the Entry constructor and by the stress
 * comparisons, so it decides whether signed values or their magnitudes are compared. BeamResult
 * and PlateResult follow an Accumulate-then-Finish order to turn running sums into averages.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Holds static builders that take the whole listing as a list of lines and return one string. They
/// keep no state between calls, and every marker, separator and fixed text piece comes from
/// EncodedStringTable.
/// </summary>
internal static class ExtremesTables
{
    /// <summary>
    /// Copies the listing through and adds a max/min section after each group of every block. A
    /// stress section follows when a property marker line has selected a section property. nodeList
    /// limits rows to labels in that list. stopAtNextIndex makes each numbered row start a new
    /// group. If the listing holds no start marker at all, or a block has no end marker, the method
    /// returns a fixed string and drops everything built so far.
    /// </summary>
    internal static string BuildExtremesTable(List<string> lines, string nodeList, ZenviNia.Structure.Props.StructBaseProperties[] properties, bool stopAtNextIndex)
    {
        int start = 0;
        int index = 0;
        int next = 0;
        int propertyCount = 0;
        // With no properties, propertyCount stays 0, so no property marker can select one and
        // every stress section is skipped.
        if (properties != null)
        {
            propertyCount = properties.Length;
        }
        bool found = false;
        string line;
        string result = "";
        string label;
        string listText = "";
        // A row label counts as listed only when listText contains it with the separator string on
        // both sides, so a label must appear delimited that way in the ID string.
        if (nodeList != null)
        {
            listText = new ZenviNia.Structure.StructLists.StructList(0, EncodedStringTable.GetString(23721), ZenviNia.Structure.StructLists.StructListType.NODE, nodeList).getIDString(null);
        }
        string[] fields;
        Entry maxAxial = null;
        Entry maxMomentY;
        Entry maxMomentZ;
        Entry maxShearY;
        Entry maxShearZ;
        Entry maxTorsion;
        Entry minAxial;
        Entry minMomentY;
        Entry minMomentZ;
        Entry minShearY;
        Entry minShearZ;
        Entry minTorsion;
        // maxStress and minStress live outside the block loop and are assigned only while a
        // property is selected; the output reads them under that same condition.
        Entry maxStress = null;
        Entry minStress = null;
        Entry entry;
        ZenviNia.Structure.Props.StructBaseProperties property = null;
        start = 0;
        // Each pass handles one block, starting from start. It copies the lines before the block's
        // start marker into result, then writes the sections for every group in the block.
        while (start < lines.Count)
        {
            int first = -1;
            int last = -1;
            index = start;
            string header;
            int parsed;
            // Every line that is not the start marker is copied to result with the line separator,
            // and property marker lines are copied too. If no start marker remains, this copies
            // the listing's trailing lines.
            for (; index < lines.Count; index++)
            {
                line = lines[index];
                if (line.Length > 10)
                {
                    // A property marker sets property to null first, then parses a number from
                    // character 14 up to the first separator character. A non-numeric or
                    // out-of-range number leaves property null. Otherwise the property stays
                    // selected for later blocks until another marker line is met.
                    if (string.Compare(line.Substring(0, 11), EncodedStringTable.GetString(23869), true) == 0)
                    {
                        property = null;
                        int propertyIndex;
                        if (int.TryParse(line.Substring(14).Split(EncodedStringTable.GetString(23877).ToCharArray())[0], out propertyIndex) && propertyIndex < propertyCount)
                        {
                            property = properties[propertyIndex];
                        }
                    }
                    // At the start marker, index points to the marker line itself, which becomes
                    // header; first is the row right after it.
                    if (string.Compare(line.Substring(0, 11), EncodedStringTable.GetString(23899), true) == 0)
                    {
                        first = index + 1;
                        found = true;
                        break;
                    }
                }
                result = string.Concat(result, line, EncodedStringTable.GetString(23918));
            }
            // found stays true once any block has been seen, so the error string is returned only
            // when the listing contains no start marker at all. Later passes that find none reach
            // the break below instead.
            if (first == -1 && !found)
            {
                return EncodedStringTable.GetString(23907);
            }
            if (index >= lines.Count)
            {
                break;
            }
            header = lines[index];
            // The end marker search begins two rows after the start marker. last becomes the row
            // just before the end marker, and that is the final data row of the block.
            index = first + 1;
            for (; index < lines.Count; index++)
            {
                line = lines[index];
                if (line.Length > 8 && string.Compare(line.Substring(0, 9), EncodedStringTable.GetString(24011), true) == 0)
                {
                    last = index - 1;
                    break;
                }
            }
            if (last == -1)
            {
                return EncodedStringTable.GetString(24019);
            }
            // next starts at the end marker row, and each group resets it. The group loop uses it
            // to jump to the row where the previous group's scan stopped.
            next = index;
            // Data begins two rows after first, so the start marker and the two rows after it are
            // never read as data.
            index = first + 2;
            for (; index <= last; index = next)
            {
                // Each group begins by splitting its seed row. Field 0 is an optional number,
                // field 1 the member, field 2 the label and fields 3 to 8 six values.
                maxAxial = null;
                int entryIndex = 0;
                fields = lines[index].Split(EncodedStringTable.GetString(24104).ToCharArray());
                if (int.TryParse(fields[0], out parsed))
                {
                    entryIndex = parsed;
                }
                label = fields[2];
                // Under a node list, unlisted rows are skipped until a listed label is found.
                // Numbered rows met on the way still update entryIndex, so the seed carries the
                // latest number seen.
                if (nodeList != null)
                {
                    while (!listText.Contains(string.Concat(EncodedStringTable.GetString(23877), label, EncodedStringTable.GetString(23877))))
                    {
                        index++;
                        if (index > last)
                        {
                            break;
                        }
                        fields = lines[index].Split(EncodedStringTable.GetString(24104).ToCharArray());
                        label = fields[2];
                        if (int.TryParse(fields[0], out parsed))
                        {
                            entryIndex = parsed;
                        }
                    }
                }
                // When the filter passes the last row, the block ends without writing a section
                // for this group.
                if (index > last)
                {
                    break;
                }
                // The seed row's values go through double.Parse, which throws FormatException on
                // non-numeric text, while later rows only go through TryParse. All twelve extremes
                // start as this one Entry, so a single-row group reports the same row twelve
                // times.
                maxAxial = new Entry(entryIndex, fields[2], fields[1], double.Parse(fields[3]), double.Parse(fields[4]), double.Parse(fields[5]), double.Parse(fields[6]), double.Parse(fields[7]), double.Parse(fields[8]), 0.0);
                maxMomentY = maxAxial;
                maxMomentZ = maxAxial;
                maxShearY = maxAxial;
                maxShearZ = maxAxial;
                maxTorsion = maxAxial;
                minAxial = maxAxial;
                minMomentY = maxAxial;
                minMomentZ = maxAxial;
                minShearY = maxAxial;
                minShearZ = maxAxial;
                minTorsion = maxAxial;
                string member;
                if (property != null)
                {
                    // Stress is axial over area plus bending about both axes, with bending taken
                    // as a magnitude. For example, axial 10 with A 5000 gives 2. A ShearZ value of
                    // 3 with Depth 200 and Iyy 1e7 gives 3 × 1e6 × 100 / 1e7 = 30. With no third
                    // term this makes highest 32 and lowest -28.
                    double axialStress = maxAxial.Axial * 1000.0 / property.A;
                    double bendingY = Math.Abs(maxAxial.ShearZ) * 1000000.0 * (property.Depth / 2.0) / property.Iyy;
                    double bendingZ = Math.Abs(maxAxial.Torsion) * 1000000.0 * (property.Width / 2.0) / property.Izz;
                    double highest = axialStress + bendingY + bendingZ;
                    double lowest = axialStress - bendingY - bendingZ;
                    maxStress = new Entry(maxAxial.Index, maxAxial.Label, maxAxial.Member, maxAxial.Axial, maxAxial.MomentY, maxAxial.MomentZ, maxAxial.ShearY, maxAxial.ShearZ, maxAxial.Torsion, highest);
                    minStress = new Entry(maxAxial.Index, maxAxial.Label, maxAxial.Member, maxAxial.Axial, maxAxial.MomentY, maxAxial.MomentZ, maxAxial.ShearY, maxAxial.ShearZ, maxAxial.Torsion, lowest);
                }
                // Scanned rows take their member from the last non-empty member field seen in this
                // group, starting from empty, not from the seed row.
                member = "";
                next = index + 1;
                for (; next <= last; next++)
                {
                    fields = lines[next].Split(EncodedStringTable.GetString(24104).ToCharArray());
                    // A numbered row updates entryIndex. If stopAtNextIndex is set, the scan stops
                    // there, and that row seeds the next group through next. Example: rows 5,
                    // blank, blank, 6 give two groups of three rows and one row. Without the flag
                    // they give one group covering the whole block.
                    if (int.TryParse(fields[0], out parsed))
                    {
                        entryIndex = parsed;
                        if (stopAtNextIndex)
                        {
                            break;
                        }
                    }
                    if (fields[1] != "")
                    {
                        member = fields[1];
                    }
                    label = fields[2];
                    if (nodeList == null || listText.Contains(string.Concat(EncodedStringTable.GetString(23877), label, EncodedStringTable.GetString(23877))))
                    {
                        double axial;
                        double momentY;
                        double momentZ;
                        double shearY;
                        double shearZ;
                        double torsion;
                        // Rows with fewer than 9 fields, or with any of the six values not
                        // numeric, add nothing to the extremes.
                        if (fields.Length >= 9 && double.TryParse(fields[3], out axial) && double.TryParse(fields[4], out momentY) && double.TryParse(fields[5], out momentZ) && double.TryParse(fields[6], out shearY) && double.TryParse(fields[7], out shearZ) && double.TryParse(fields[8], out torsion))
                        {
                            entry = new Entry(entryIndex, label, member, axial, momentY, momentZ, shearY, shearZ, torsion, 0.0);
                            // The comparisons are strict, so on a tie the earlier row is kept.
                            // Example: axial -8, 3, 5 gives max 5 and min -8 with signed values.
                            // With UseMagnitudes the Entry stores 8, 3, 5, so max is 8 (the -8
                            // row) and min is 3.
                            if (entry.Axial > maxAxial.Axial)
                            {
                                maxAxial = entry;
                            }
                            if (entry.MomentY > maxMomentY.MomentY)
                            {
                                maxMomentY = entry;
                            }
                            if (entry.MomentZ > maxMomentZ.MomentZ)
                            {
                                maxMomentZ = entry;
                            }
                            if (entry.ShearY > maxShearY.ShearY)
                            {
                                maxShearY = entry;
                            }
                            if (entry.ShearZ > maxShearZ.ShearZ)
                            {
                                maxShearZ = entry;
                            }
                            if (entry.Torsion > maxTorsion.Torsion)
                            {
                                maxTorsion = entry;
                            }
                            if (entry.Axial < minAxial.Axial)
                            {
                                minAxial = entry;
                            }
                            if (entry.MomentY < minMomentY.MomentY)
                            {
                                minMomentY = entry;
                            }
                            if (entry.MomentZ < minMomentZ.MomentZ)
                            {
                                minMomentZ = entry;
                            }
                            if (entry.ShearY < minShearY.ShearY)
                            {
                                minShearY = entry;
                            }
                            if (entry.ShearZ < minShearZ.ShearZ)
                            {
                                minShearZ = entry;
                            }
                            if (entry.Torsion < minTorsion.Torsion)
                            {
                                minTorsion = entry;
                            }
                            if (property != null)
                            {
                                double axialStress = entry.Axial * 1000.0 / property.A;
                                double bendingY = Math.Abs(entry.ShearZ) * 1000000.0 * (property.Depth / 2.0) / property.Iyy;
                                double bendingZ = Math.Abs(entry.Torsion) * 1000000.0 * (property.Width / 2.0) / property.Izz;
                                double highest = axialStress + bendingY + bendingZ;
                                double lowest = axialStress - bendingY - bendingZ;
                                // Under UseMagnitudes the candidate is made absolute to match
                                // Utilization, which the Entry constructor also stores as an
                                // absolute value. minStress then tracks the smallest magnitude of
                                // the lowest stress, not the most negative one.
                                if ((ExtremesTableOptions.UseMagnitudes ? Math.Abs(highest) : highest) > maxStress.Utilization)
                                {
                                    maxStress = new Entry(entry.Index, entry.Label, entry.Member, entry.Axial, entry.MomentY, entry.MomentZ, entry.ShearY, entry.ShearZ, entry.Torsion, highest);
                                }
                                if ((ExtremesTableOptions.UseMagnitudes ? Math.Abs(lowest) : lowest) < minStress.Utilization)
                                {
                                    minStress = new Entry(entry.Index, entry.Label, entry.Member, entry.Axial, entry.MomentY, entry.MomentZ, entry.ShearY, entry.ShearZ, entry.Torsion, lowest);
                                }
                            }
                        }
                    }
                }
                // Each group writes a max section and then a min section. Each section is the
                // header with its suffix, followed by one line per quantity in the order axial,
                // MomentY, MomentZ, ShearY, ShearZ, Torsion.
                result += EncodedStringTable.GetString(24154);
                result = string.Concat(result, header, EncodedStringTable.GetString(24331));
                result = string.Concat(result, maxAxial.ToLine(), EncodedStringTable.GetString(23918));
                result = string.Concat(result, maxMomentY.ToLine(), EncodedStringTable.GetString(23918));
                result = string.Concat(result, maxMomentZ.ToLine(), EncodedStringTable.GetString(23918));
                result = string.Concat(result, maxShearY.ToLine(), EncodedStringTable.GetString(23918));
                result = string.Concat(result, maxShearZ.ToLine(), EncodedStringTable.GetString(23918));
                result = string.Concat(result, maxTorsion.ToLine(), EncodedStringTable.GetString(23918));
                result += EncodedStringTable.GetString(24394);
                result = string.Concat(result, header, EncodedStringTable.GetString(24445));
                result = string.Concat(result, minAxial.ToLine(), EncodedStringTable.GetString(23918));
                result = string.Concat(result, minMomentY.ToLine(), EncodedStringTable.GetString(23918));
                result = string.Concat(result, minMomentZ.ToLine(), EncodedStringTable.GetString(23918));
                result = string.Concat(result, minShearY.ToLine(), EncodedStringTable.GetString(23918));
                result = string.Concat(result, minShearZ.ToLine(), EncodedStringTable.GetString(23918));
                result = string.Concat(result, minTorsion.ToLine(), EncodedStringTable.GetString(23918));
                result += EncodedStringTable.GetString(24486);
                if (property != null)
                {
                    result += EncodedStringTable.GetString(24502);
                    result = string.Concat(result, header, EncodedStringTable.GetString(24515));
                    // ToLine does not include Utilization, so the stress section prints the forces
                    // of the rows that gave the extreme stresses, not the stress values.
                    result = string.Concat(result, maxStress.ToLine(), EncodedStringTable.GetString(23918));
                    result = string.Concat(result, minStress.ToLine(), EncodedStringTable.GetString(23918));
                    result += EncodedStringTable.GetString(24486);
                }
            }
            // Skipping two rows past last passes over the end marker, so the next pass starts
            // copying from the line after it.
            start = last + 2;
        }
        return result;
    }
    /// <summary>
    /// Writes six numbered header lines, then six lines per row position for each node within each
    /// block, built by EntryGroup.Format. Unlike BuildExtremesTable, it copies no listing text, and
    /// nodeList filters on the number in field 0 rather than on the label. It returns a fixed
    /// string when there is no start marker or a block lacks an end marker.
    /// </summary>
    internal static string BuildRangeTable(List<string> lines, string nodeList)
    {
        int start;
        int index;
        int position;
        int column = 1;
        int groupSize = 9;
        int count = groupSize;
        bool found = false;
        string line;
        string result = "";
        string label;
        string listText = "";
        string[] fields;
        int columnIndex = column;
        // The header lines use column numbers 1 to 6, the same numbers EntryGroup.Format writes
        // when it is given column 1.
        result = string.Concat(result, EncodedStringTable.GetString(16868), columnIndex.ToString(), EncodedStringTable.GetString(16900));
        columnIndex++;
        result = string.Concat(result, EncodedStringTable.GetString(16868), columnIndex.ToString(), EncodedStringTable.GetString(16984));
        columnIndex++;
        result = string.Concat(result, EncodedStringTable.GetString(16868), columnIndex.ToString(), EncodedStringTable.GetString(17107));
        columnIndex++;
        result = string.Concat(result, EncodedStringTable.GetString(16868), columnIndex.ToString(), EncodedStringTable.GetString(17214));
        columnIndex++;
        result = string.Concat(result, EncodedStringTable.GetString(16868), columnIndex.ToString(), EncodedStringTable.GetString(17220));
        columnIndex++;
        result = string.Concat(result, EncodedStringTable.GetString(16868), columnIndex.ToString(), EncodedStringTable.GetString(17294));
        if (nodeList != null)
        {
            listText = new ZenviNia.Structure.StructLists.StructList(0, EncodedStringTable.GetString(17327), ZenviNia.Structure.StructLists.StructListType.NODE, nodeList).getIDString(null);
        }
        start = 0;
        while (start < lines.Count)
        {
            Reading reading;
            int first = -1;
            int last = -1;
            index = start;
            for (; index < lines.Count; index++)
            {
                line = lines[index];
                if (line.Length > 10 && string.Compare(line.Substring(0, 11), EncodedStringTable.GetString(17335), true) == 0)
                {
                    first = index + 1;
                    found = true;
                    break;
                }
            }
            if (first == -1 && !found)
            {
                return EncodedStringTable.GetString(17347);
            }
            if (index >= lines.Count)
            {
                break;
            }
            index = first + 1;
            for (; index < lines.Count; index++)
            {
                line = lines[index];
                if (line.Length > 8 && string.Compare(line.Substring(0, 9), EncodedStringTable.GetString(17451), true) == 0)
                {
                    last = index - 1;
                    break;
                }
            }
            if (last == -1)
            {
                return EncodedStringTable.GetString(17462);
            }
            string member = "";
            int parsed;
            // One array of nine slots per block holds the groups. Each node overwrites slots 0 to
            // count-1, and only those slots are formatted.
            EntryGroup[] groups = new EntryGroup[groupSize];
            index = first + 2;
            while (index <= last)
            {
                // Each node starts from a full count of nine. The node number comes from field 0
                // and stays 0 if that field is not numeric.
                count = groupSize;
                int nodeIndex = 0;
                fields = lines[index].Split(EncodedStringTable.GetString(17602).ToCharArray());
                if (int.TryParse(fields[0], out parsed))
                {
                    nodeIndex = parsed;
                }
                if (nodeList != null)
                {
                    while (!listText.Contains(string.Concat(EncodedStringTable.GetString(17600), nodeIndex.ToString(), EncodedStringTable.GetString(17600))))
                    {
                        index++;
                        if (index > last)
                        {
                            break;
                        }
                        fields = lines[index].Split(EncodedStringTable.GetString(17602).ToCharArray());
                        if (int.TryParse(fields[0], out parsed))
                        {
                            nodeIndex = parsed;
                        }
                    }
                }
                if (index > last)
                {
                    break;
                }
                position = 0;
                // Seeds one EntryGroup per row from the node's first rows, using double.Parse,
                // which throws on non-numeric text. A row whose label equals the marker string
                // (case-insensitive) sets count to its position plus one. Example: a marker on the
                // third row gives count 3.
                for (; position < count; position++)
                {
                    if (fields[1] != "")
                    {
                        member = fields[1];
                    }
                    label = fields[2];
                    // A range reading keeps fields 3, 4 and 6, with field 6 stored as ShearY. The
                    // other slots stay zero.
                    reading = new Reading(nodeIndex, label, member, double.Parse(fields[3]), double.Parse(fields[4]), 0.0, double.Parse(fields[6]), 0.0, 0.0);
                    groups[position] = new EntryGroup(reading);
                    if (string.Compare(label, EncodedStringTable.GetString(17641), true) == 0)
                    {
                        count = position + 1;
                        break;
                    }
                    fields = lines[index = index + 1].Split(EncodedStringTable.GetString(17602).ToCharArray());
                }
                // The rest of the node's rows are read in sets of count rows, and the k-th row of
                // each set goes to group k. Example: with count 3, rows 4, 5 and 6 after the seeds
                // feed groups 0, 1 and 2, then rows 7, 8 and 9 do the same.
                position = index + 1;
                while (position <= last)
                {
                    fields = lines[position].Split(EncodedStringTable.GetString(17602).ToCharArray());
                    // A numbered row belongs to the next node, so the node ends here, and position
                    // is left on that row.
                    if (int.TryParse(fields[0], out parsed))
                    {
                        break;
                    }
                    if (fields[1] != "")
                    {
                        member = fields[1];
                    }
                    for (int group = 0; group < count; group++)
                    {
                        label = fields[2];
                        double axial;
                        double momentY;
                        double shearY;
                        // Only fields 3, 4 and 6 are used. A row whose values are not numeric adds
                        // nothing to its group but still takes its place in the set.
                        if (fields.Length >= 7 && double.TryParse(fields[3], out axial) && double.TryParse(fields[4], out momentY) && double.TryParse(fields[6], out shearY))
                        {
                            reading = new Reading(nodeIndex, label, member, axial, momentY, 0.0, shearY, 0.0, 0.0);
                            groups[group].Add(reading);
                        }
                        fields = lines[position + group + 1].Split(EncodedStringTable.GetString(17602).ToCharArray());
                    }
                    position += count;
                }
                // Groups are written in row order, and each gets its slot number as the position
                // value in its six lines.
                for (int group = 0; group < count; group++)
                {
                    result = string.Concat(result, groups[group].Format(column, group), EncodedStringTable.GetString(17632));
                }
                // The next node starts at the numbered row where the scan stopped, or the block
                // ends when position is past last.
                index = position;
            }
            start = last + 2;
        }
        return result;
    }
    /// <summary>
    /// Writes six numbered header lines, then for each mode and step up to six lines holding the
    /// column, the mode number, the step and one value. There is no node filter. Missing markers
    /// return a fixed string, as in the other builders.
    /// </summary>
    internal static string BuildModeTable(List<string> lines)
    {
        int start = 0;
        int row = 0;
        int step = 0;
        int column = 1;
        bool found = false;
        string line;
        string result = "";
        string[] fields;
        int columnIndex = column;
        result = string.Concat(result, EncodedStringTable.GetString(17809), columnIndex.ToString(), EncodedStringTable.GetString(17977));
        columnIndex++;
        result = string.Concat(result, EncodedStringTable.GetString(17809), columnIndex.ToString(), EncodedStringTable.GetString(18008));
        columnIndex++;
        result = string.Concat(result, EncodedStringTable.GetString(17809), columnIndex.ToString(), EncodedStringTable.GetString(18041));
        columnIndex++;
        result = string.Concat(result, EncodedStringTable.GetString(17809), columnIndex.ToString(), EncodedStringTable.GetString(18049));
        columnIndex++;
        result = string.Concat(result, EncodedStringTable.GetString(17809), columnIndex.ToString(), EncodedStringTable.GetString(18089));
        columnIndex++;
        result = string.Concat(result, EncodedStringTable.GetString(17809), columnIndex.ToString(), EncodedStringTable.GetString(18232));
        start = 0;
        while (start < lines.Count)
        {
            int first = -1;
            int last = -1;
            row = start;
            for (; row < lines.Count; row++)
            {
                line = lines[row];
                if (line.Length > 10 && string.Compare(line.Substring(0, 11), EncodedStringTable.GetString(18266), true) == 0)
                {
                    first = row + 1;
                    found = true;
                    break;
                }
            }
            if (first == -1 && !found)
            {
                return EncodedStringTable.GetString(18262);
            }
            if (row >= lines.Count)
            {
                break;
            }
            row = first + 1;
            for (; row < lines.Count; row++)
            {
                line = lines[row];
                if (line.Length > 8 && string.Compare(line.Substring(0, 9), EncodedStringTable.GetString(18372), true) == 0)
                {
                    last = row - 1;
                    break;
                }
            }
            if (last == -1)
            {
                return EncodedStringTable.GetString(18404);
            }
            row = first + 2;
            while (row <= last)
            {
                int parsed;
                int modeIndex = 0;
                // A mode starts at a row with a numeric field 0. Rows without one are skipped one
                // at a time until a mode row is found.
                fields = lines[row].Split(EncodedStringTable.GetString(18481).ToCharArray());
                if (int.TryParse(fields[0], out parsed))
                {
                    modeIndex = parsed;
                }
                else
                {
                    row++;
                    continue;
                }
                int remaining = last - row;
                step = 0;
                // Each step reads a pair of rows. The first row of the pair fills columns 1 to 3,
                // and the second row fills the columns that follow.
                for (; step <= remaining; step++)
                {
                    double firstValue;
                    double secondValue;
                    double thirdValue;
                    // A row needs at least 14 fields. Its values come from fields 3, 5 and 9, and
                    // columnIndex is reset to the first column for each pair.
                    if (fields.Length > 13)
                    {
                        columnIndex = column;
                        if (double.TryParse(fields[3], out firstValue) && double.TryParse(fields[5], out secondValue) && double.TryParse(fields[9], out thirdValue))
                        {
                            // Output lines join their parts with the same separator string that
                            // splits the input rows.
                            result = string.Concat(result, EncodedStringTable.GetString(18487), columnIndex.ToString(), EncodedStringTable.GetString(18481), modeIndex.ToString(), EncodedStringTable.GetString(18481), step.ToString(), EncodedStringTable.GetString(18481), firstValue.ToString(), EncodedStringTable.GetString(19330));
                            columnIndex++;
                            result = string.Concat(result, EncodedStringTable.GetString(18487), columnIndex.ToString(), EncodedStringTable.GetString(18481), modeIndex.ToString(), EncodedStringTable.GetString(18481), step.ToString(), EncodedStringTable.GetString(18481), secondValue.ToString(), EncodedStringTable.GetString(19330));
                            columnIndex++;
                            result = string.Concat(result, EncodedStringTable.GetString(18487), columnIndex.ToString(), EncodedStringTable.GetString(18481), modeIndex.ToString(), EncodedStringTable.GetString(18481), step.ToString(), EncodedStringTable.GetString(18481), thirdValue.ToString(), EncodedStringTable.GetString(19330));
                            columnIndex++;
                        }
                    }
                    // The pair's second row is row + 2*step + 1. Its three values continue from
                    // wherever columnIndex stands after the first row.
                    fields = lines[row + 2 * step + 1].Split(EncodedStringTable.GetString(18481).ToCharArray());
                    double fourthValue;
                    double fifthValue;
                    double sixthValue;
                    if (fields.Length > 13 && double.TryParse(fields[3], out fourthValue) && double.TryParse(fields[5], out fifthValue) && double.TryParse(fields[9], out sixthValue))
                    {
                        result = string.Concat(result, EncodedStringTable.GetString(18487), columnIndex.ToString(), EncodedStringTable.GetString(18481), modeIndex.ToString(), EncodedStringTable.GetString(18481), step.ToString(), EncodedStringTable.GetString(18481), fourthValue.ToString(), EncodedStringTable.GetString(19330));
                        columnIndex++;
                        result = string.Concat(result, EncodedStringTable.GetString(18487), columnIndex.ToString(), EncodedStringTable.GetString(18481), modeIndex.ToString(), EncodedStringTable.GetString(18481), step.ToString(), EncodedStringTable.GetString(18481), fifthValue.ToString(), EncodedStringTable.GetString(19330));
                        columnIndex++;
                        result = string.Concat(result, EncodedStringTable.GetString(18487), columnIndex.ToString(), EncodedStringTable.GetString(18481), modeIndex.ToString(), EncodedStringTable.GetString(18481), step.ToString(), EncodedStringTable.GetString(18481), sixthValue.ToString(), EncodedStringTable.GetString(19330));
                    }
                    // The mode ends when the next pair would start past last, or when its first
                    // row is numbered. Either way, row moves by two per step read. Example: a mode
                    // at row 10 with pairs 10/11 and 12/13 and a numbered row 14 leaves row at 14.
                    if (row + 2 * (step + 1) > last)
                    {
                        row += (step + 1) * 2;
                        break;
                    }
                    fields = lines[row + 2 * (step + 1)].Split(EncodedStringTable.GetString(18481).ToCharArray());
                    if (int.TryParse(fields[0], out parsed))
                    {
                        row += (step + 1) * 2;
                        break;
                    }
                }
            }
            start = last + 2;
        }
        return result;
    }
}
/// <summary>
/// Holds one result row: number, label, member, six values and a Utilization slot, which only the
/// stress extremes use.
/// </summary>
internal class Entry
{
    internal int Index;
    internal string Label;
    internal string Member;
    internal double Axial;
    internal double MomentY;
    internal double MomentZ;
    internal double ShearY;
    internal double ShearZ;
    internal double Torsion;
    internal double Utilization;
    /// <summary>
    /// Under UseMagnitudes every value, Utilization included, is stored as an absolute value. All
    /// comparisons on stored fields then rank magnitudes. Otherwise the values are stored signed.
    /// </summary>
    internal Entry(int index, string label, string member, double axial, double momentY, double momentZ, double shearY, double shearZ, double torsion, double utilization)
    {
        Index = index;
        Label = label;
        Member = member;
        if (ExtremesTableOptions.UseMagnitudes)
        {
            Axial = Math.Abs(axial);
            MomentY = Math.Abs(momentY);
            MomentZ = Math.Abs(momentZ);
            ShearY = Math.Abs(shearY);
            ShearZ = Math.Abs(shearZ);
            Torsion = Math.Abs(torsion);
            Utilization = Math.Abs(utilization);
            return;
        }
        Axial = axial;
        MomentY = momentY;
        MomentZ = momentZ;
        ShearY = shearY;
        ShearZ = shearZ;
        Torsion = torsion;
        Utilization = utilization;
    }
    /// <summary>
    /// A member starting with C or c yields the number after that letter; any other or empty member
    /// yields 0. Example: "C12" gives 12 and "B3" gives 0. Non-numeric text after the C makes
    /// int.Parse throw FormatException.
    /// </summary>
    internal int ParseIndex()
    {
        if (Member == "")
        {
            return 0;
        }
        if (Member[0] == 'C' || Member[0] == 'c')
        {
            return int.Parse(Member.Substring(1));
        }
        return 0;
    }
    /// <summary>
    /// Writes the number, member, label and six values joined by one separator string. Utilization
    /// is not included.
    /// </summary>
    internal string ToLine()
    {
        return Index.ToString() + EncodedStringTable.GetString(19481) + Member + EncodedStringTable.GetString(19481) + Label + EncodedStringTable.GetString(19481) + Axial.ToString() + EncodedStringTable.GetString(19481) + MomentY.ToString() + EncodedStringTable.GetString(19481) + MomentZ.ToString() + EncodedStringTable.GetString(19481) + ShearY.ToString() + EncodedStringTable.GetString(19481) + ShearZ.ToString() + EncodedStringTable.GetString(19481) + Torsion.ToString();
    }
    /// <summary>
    /// Parses one row. The passed index and member are used when field 0 is not numeric or field 1
    /// is empty, so continuation rows inherit them. It returns null if any of the six values is not
    /// numeric, and it needs at least nine fields to index into.
    /// </summary>
    internal static Entry Parse(string text, int index, string member)
    {
        List<string> fields = TextParsing.SplitTabDelimitedLine(text);
        int parsed = 0;
        if (int.TryParse(fields[0], out parsed))
        {
            index = parsed;
        }
        if (fields[1] != "")
        {
            member = fields[1];
        }
        string label = fields[2];
        double axial;
        double momentY;
        double momentZ;
        double shearY;
        double shearZ;
        double torsion;
        if (!double.TryParse(fields[3], out axial) || !double.TryParse(fields[4], out momentY) || !double.TryParse(fields[5], out momentZ) || !double.TryParse(fields[6], out shearY) || !double.TryParse(fields[7], out shearZ) || !double.TryParse(fields[8], out torsion))
        {
            return null;
        }
        return new Entry(index, label, member, axial, momentY, momentZ, shearY, shearZ, torsion, 0.0);
    }
}
/// <summary>
/// Tracks, for one row position, the Reading with the largest and smallest Axial, MomentY and
/// ShearY. All six start as the seed reading.
/// </summary>
internal class EntryGroup
{
    private Reading maxAxial;
    private Reading maxMomentY;
    private Reading maxShearY;
    private Reading minAxial;
    private Reading minMomentY;
    private Reading minShearY;
    internal EntryGroup(Reading reading)
    {
        maxAxial = reading;
        maxMomentY = maxAxial;
        maxShearY = maxAxial;
        minAxial = maxAxial;
        minMomentY = maxAxial;
        minShearY = maxAxial;
    }
    /// <summary>
    /// Strict comparisons keep the earlier reading on ties. Reading stores signed values, so here
    /// extremes are signed regardless of UseMagnitudes.
    /// </summary>
    internal void Add(Reading reading)
    {
        if (reading.Axial > maxAxial.Axial)
        {
            maxAxial = reading;
        }
        if (reading.MomentY > maxMomentY.MomentY)
        {
            maxMomentY = reading;
        }
        if (reading.ShearY > maxShearY.ShearY)
        {
            maxShearY = reading;
        }
        if (reading.Axial < minAxial.Axial)
        {
            minAxial = reading;
        }
        if (reading.MomentY < minMomentY.MomentY)
        {
            minMomentY = reading;
        }
        if (reading.ShearY < minShearY.ShearY)
        {
            minShearY = reading;
        }
    }
    /// <summary>
    /// Writes six lines with consecutive column numbers from start, in the order max Axial, max
    /// MomentY, max ShearY, min Axial, min MomentY, min ShearY. Each line gives the number of the
    /// reading that holds the extreme, the given position and the value.
    /// </summary>
    internal string Format(int start, int position)
    {
        int column = start;
        string text = EncodedStringTable.GetString(24190) + column.ToString() + EncodedStringTable.GetString(24207) + maxAxial.Index.ToString() + EncodedStringTable.GetString(24207) + position.ToString() + EncodedStringTable.GetString(24207) + maxAxial.Axial.ToString() + EncodedStringTable.GetString(24223);
        column++;
        text = text + EncodedStringTable.GetString(24190) + column.ToString() + EncodedStringTable.GetString(24207) + maxMomentY.Index.ToString() + EncodedStringTable.GetString(24207) + position.ToString() + EncodedStringTable.GetString(24207) + maxMomentY.MomentY.ToString() + EncodedStringTable.GetString(24223);
        column++;
        text = text + EncodedStringTable.GetString(24190) + column.ToString() + EncodedStringTable.GetString(24207) + maxShearY.Index.ToString() + EncodedStringTable.GetString(24207) + position.ToString() + EncodedStringTable.GetString(24207) + maxShearY.ShearY.ToString() + EncodedStringTable.GetString(24223);
        column++;
        text = text + EncodedStringTable.GetString(24190) + column.ToString() + EncodedStringTable.GetString(24207) + minAxial.Index.ToString() + EncodedStringTable.GetString(24207) + position.ToString() + EncodedStringTable.GetString(24207) + minAxial.Axial.ToString() + EncodedStringTable.GetString(24223);
        column++;
        text = text + EncodedStringTable.GetString(24190) + column.ToString() + EncodedStringTable.GetString(24207) + minMomentY.Index.ToString() + EncodedStringTable.GetString(24207) + position.ToString() + EncodedStringTable.GetString(24207) + minMomentY.MomentY.ToString() + EncodedStringTable.GetString(24223);
        column++;
        text = text + EncodedStringTable.GetString(24190) + column.ToString() + EncodedStringTable.GetString(24207) + minShearY.Index.ToString() + EncodedStringTable.GetString(24207) + position.ToString() + EncodedStringTable.GetString(24207) + minShearY.ShearY.ToString() + EncodedStringTable.GetString(24223);
        return text;
    }
}
/// <summary>
/// Collects five running sums and a count, which Finish turns into averages.
/// </summary>
internal class BeamResult : ZenviNia.Structure.StructObj
{
    internal int Count;
    internal double Max;
    internal double Average;
    internal double Minimum;
    internal double Range;
    internal double Sum;
    internal double Total;
    internal double Accumulated;
    internal double Sums;
    internal double Peaks;
    internal double Sums2;
    internal double Sums3;
    public BeamResult()
    {
    }
    /// <summary>
    /// The id goes to the base object with an empty second argument. The five values set Max,
    /// Average, Range, Sum and Total directly; a later Finish with samples replaces them.
    /// </summary>
    internal BeamResult(int id, double max, double average, double range, double sum, double total)
        : base(id, "")
    {
        Max = max;
        Average = average;
        Range = range;
        Sum = sum;
        Total = total;
    }
    /// <summary>
    /// The arguments feed, in order, the sums that become Max, Average, Range, Sum and Total.
    /// </summary>
    internal void Accumulate(double value1, double value2, double value3, double value4, double value5)
    {
        Count++;
        Accumulated += value1;
        Sums += value2;
        Peaks += value3;
        Sums2 += value4;
        Sums3 += value5;
    }
    /// <summary>
    /// Divides each sum by Count. Example: value1 of 4 and 6 over two calls gives Accumulated 10
    /// and Max 5. With no samples, the fields keep their earlier values, and no division by zero
    /// happens.
    /// </summary>
    internal void Finish()
    {
        if (Count <= 0)
        {
            return;
        }
        Max = Accumulated / Count;
        Average = Sums / Count;
        Range = Peaks / Count;
        Sum = Sums2 / Count;
        Total = Sums3 / Count;
    }
    /// <summary>
    /// Adds Max, Average and Minimum to the base text, each preceded by the same separator string.
    /// </summary>
    public override string ToString()
    {
        return base.ToString() + EncodedStringTable.GetString(24231) + Max.ToString() + EncodedStringTable.GetString(24231) + Average.ToString() + EncodedStringTable.GetString(24231) + Minimum.ToString();
    }
}
/// <summary>
/// Collects six running sums and a count, which Finish turns into Average1 to Average6.
/// </summary>
internal class PlateResult : ZenviNia.Structure.StructObj
{
    internal double Accumulated;
    internal double Accumulated2;
    internal double Accumulated3;
    internal double Accumulated4;
    internal double Accumulated5;
    internal double Accumulated6;
    internal double Average1;
    internal double Average2;
    internal double Average3;
    internal double Average4;
    internal double Average5;
    internal double Average6;
    internal int Count;
    public PlateResult()
    {
    }
    internal PlateResult(int id)
        : base(id, "")
    {
    }
    internal PlateResult(int id, double average1, double average2, double average3, double average4, double average5, double average6)
        : base(id, "")
    {
        Average1 = average1;
        Average2 = average2;
        Average3 = average3;
        Average4 = average4;
        Average5 = average5;
        Average6 = average6;
    }
    /// <summary>
    /// Each argument adds to the sum of the same number, so value3 feeds Accumulated3 and then
    /// Average3.
    /// </summary>
    internal void Accumulate(double value1, double value2, double value3, double value4, double value5, double value6)
    {
        Count++;
        Accumulated += value1;
        Accumulated2 += value2;
        Accumulated3 += value3;
        Accumulated4 += value4;
        Accumulated5 += value5;
        Accumulated6 += value6;
    }
    /// <summary>
    /// Divides each sum by Count. Example: value2 of 1, 2 and 6 gives Average2 of 3. With Count 0,
    /// the averages stay as they were set by a constructor.
    /// </summary>
    internal void Finish()
    {
        if (Count <= 0)
        {
            return;
        }
        Average1 = Accumulated / Count;
        Average2 = Accumulated2 / Count;
        Average3 = Accumulated3 / Count;
        Average4 = Accumulated4 / Count;
        Average5 = Accumulated5 / Count;
        Average6 = Accumulated6 / Count;
    }
    /// <summary>
    /// Only the first three averages are written after the base text.
    /// </summary>
    public override string ToString()
    {
        return base.ToString() + EncodedStringTable.GetString(24309) + Average1.ToString() + EncodedStringTable.GetString(24309) + Average2.ToString() + EncodedStringTable.GetString(24309) + Average3.ToString();
    }
}
/// <summary>
/// Holds one signed row for range grouping. Unlike Entry, it never applies magnitudes and has no
/// Utilization slot.
/// </summary>
internal class Reading
{
    internal int Index;
    internal string Label;
    internal string Member;
    internal double Axial;
    internal double MomentY;
    internal double MomentZ;
    internal double ShearY;
    internal double ShearZ;
    internal double Torsion;
    internal Reading(int index, string label, string member, double axial, double momentY, double momentZ, double shearY, double shearZ, double torsion)
    {
        Index = index;
        Label = label;
        Member = member;
        Axial = axial;
        MomentY = momentY;
        MomentZ = momentZ;
        ShearY = shearY;
        ShearZ = shearZ;
        Torsion = torsion;
    }
}
