/*
 * Holds a load combination as its raw definition text mDef, which is read from and written back to
 * LOAD_COMBINATION rows unchanged. Cases turns that text into weighted load cases by looking up
 * each referenced id in the analysis model's LoadCases, so analysisModel must be set first.
 */
using Eto.Forms;
using ZenviNia.Ifc;
using ZenviNia.Structure;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Geometry;
using System;
using System.Collections.Generic;

namespace ZenviNia.Structure
{
    namespace StructLoads
    {
        public class StructLoadCaseCombination : StructLoadAggregate
        {
            /// <summary>
            /// Definition made of terms such as 1.5A1 joined by spaces, '+' or '-'; only Cases
            /// interprets it.
            /// </summary>
            public string mDef = "";
            public StructLoadCaseCombination() : base()
            {
            }
            public StructLoadCaseCombination(int id, string title, string combination) : base(id, title)
            {
                mDef = combination;
            }
            protected StructLoadCaseCombination(int caseID, string title) : base(caseID, title)
            {
            }
            internal static new StructLoadCaseCombination Parse(string str)
            {
                return ParseCombinationFields(getFields(str));
            }
            /// <summary>
            /// Field 3 is kept as the definition without checking its content.
            /// </summary>
            internal static StructLoadCaseCombination ParseCombinationFields(List<string> fields)
            {
                if (fields == null)
                    return null;
                if (string.Compare(TextParsing.TruncateAtMarker(fields[0]), "LOAD_COMBINATION", true) == 0)
                    return new StructLoadCaseCombination(int.Parse(fields[1]), fields[2], fields[3]);
                return null;
            }
            public override string ToString(GSAVersion version)
            {
                string str = "SET LOAD_COMBINATION.1 \n";
                if (extraText != "" || analysisModel.IncludeHidden)
                {
                    if (analysisModel.IncludeHidden)
                        extraText = TextParsing.ReplaceMatchingToken(extraText, "\"", "_");
                    str += "SET LOAD_COMBINATION.2 NOTE " + extraText + "\n";
                }
                return str + "," + objectId.ToString() + "," + objectName + "," + mDef;
            }
            /// <summary>
            /// Collects factor characters until an 'A', then reads the digits after it as a case
            /// id. Tracing 1.5A1 - A2 gives (1.5, case 1) and (-1.0, case 2): the second term has
            /// no factor, so the failed parse leaves 1, and the preceding '-' sets the sign.
            /// double.TryParse follows the current culture's number format.
            /// </summary>
            public List<Tuple<double, StructLoadCase>> Cases()
            {
                List<Tuple<double, StructLoadCase>> results = new List<Tuple<double, StructLoadCase>>();
                int len = mDef.Length;
                double multiplier = 1;
                string str = "";
                int i = 0;
                while (i < len)
                {
                    char c = mDef[i];
                    if (c == 'A')
                    {
                        double fac = 1;
                        if (!double.TryParse(str, out fac))
                            fac = 1;
                        // The character after the digits is not skipped; it falls through to the
                        // switch below, so a '-' right after a case id still signs the next term.
                        c = mDef[++i];
                        str = "";
                        while (Char.IsDigit(c))
                        {
                            str += c.ToString();
                            i++; if (i == len)
                                break;
                            c = mDef[i];
                        }
                        int id = 0;
                        if (int.TryParse(str, out id))
                        {
                            // Ids whose lookup gives null are left out, so there can be fewer
                            // results than terms.
                            StructLoadCase slc = analysisModel.Analysis.LoadCases[id];
                            if (slc != null)
                                results.Add(new Tuple<double, StructLoadCase>(fac * multiplier, slc));
                        }
                        multiplier = 1;
                        str = "";
                    }
                    switch(c)
                    {
                        case ' ':
                        case '+':
                            break;
                        case '-':
                            multiplier = -1;
                            break;
                        default:
                            str += c;
                            break;

                    }
                    i++;
                }
                return results;
            }
            internal void AssignIfcGroup(IfcStructuralAnalysisModel rel, List<int> ids)
            {
            }
            IfcStructuralLoadGroup mIFC;
        }
    }
}
