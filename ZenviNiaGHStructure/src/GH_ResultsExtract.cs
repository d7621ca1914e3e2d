/*
 * Wraps an extracted-results object and provides static helpers that turn inputs and raw result
 * lists into Grasshopper values. getCase maps each case-like input to a prefixed identifier
 * string. The convert overloads turn nested raw result lists into a data tree, one branch per
 * outer list, wrapping each recognised result type in its matching goo. Values of no recognised
 * type are tried as numbers and dropped silently if that fails.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using Rhino.Geometry;
using Rhino.DocObjects;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Ifc;
using System.Linq;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultsExtract : GH_GG_Goo<ResultsExtract>
    {
        /// <summary>
        /// Prefix A covers both analysis cases and load cases and C covers combos, so a combo with
        /// ID 3 gives "C3" while a load case with ID 3 gives "A3". Output keeps input order, and
        /// any other entry, including null, throws and stops the whole list.
        /// </summary>
        public static List<string> getCase(List<IGH_Goo> objs)
        {
            List<string> res = new List<string>(objs.Count);
            foreach (IGH_Goo obj in objs)
            {
                if (obj is GH_AnalysisCase)
                    res.Add("A" + ((GH_AnalysisCase)obj).Value.ID.ToString());
                else if (obj is GH_LoadCase)
                    res.Add("A" + ((GH_LoadCase)obj).Value.ID.ToString());
                else if (obj is GH_LoadCaseCombo)
                    res.Add("C" + ((GH_LoadCaseCombo)obj).Value.ID.ToString());
                else
                    throw new Exception("Unrecognized load case, task or combo! " + obj.ToString());
            }
            return res;
        }
        internal static GH_Structure<IGH_Goo> convert(List<List<object>> results)
        {
            GH_Structure<IGH_Goo> goos = new GH_Structure<IGH_Goo>();
            // Outer index i becomes path {i}, so results[2] lands on branch {2}; a null inner list
            // is handed to AppendRange as null rather than converted.
            for (int i = 0; i < results.Count; i++)
            {
                List<object> l = results[i];
                List<IGH_Goo> re = l == null ? null : convert(l);
                goos.AppendRange(re, new GH_Path(i));
            }
            return goos;
        }
        internal static List<IGH_Goo> convert(List<object> results)
        {
            List<IGH_Goo> goos = new List<IGH_Goo>();
            foreach (object v in results)
            {
                // The first matching type test wins, so the order matters if one result type
                // derives from another.
                if (v is Mesh m)
                    goos.Add(new GH_Mesh(m));
                else if (v is ResultSet2dElements r2)
                    goos.Add(new GH_ResultSet2dElements(r2));
                else if (v is ResultSetNode rsn)
                    goos.Add(new GH_ResultSetNode(rsn));
                else if (v is ResultSet2dElementsPrincipalStress r2p)
                    goos.Add(new GH_ResultSetPrincipalStress(r2p));
                else if (v is ResultSet1dElements r1)
                    goos.Add(new GH_ResultSet1dElements(r1));
                else if (v is ResultSet1dElementForces r1f)
                    goos.Add(new GH_ResultSet1dElementForces(r1f));
                else if (v is ResultSetModalFreq rf)
                    goos.Add(new GH_ResultSetModalFreqs(rf));
                else if (v is ResultSetUtilization ru)
                    goos.Add(new GH_ResultSetUtilizations(ru));
                else if (v is ResultNodeMass rnm)
                    goos.Add(new GH_ResultNodeMass(rnm));
                else if (v is ResultSetFootfallSummary rfs)
                    goos.Add(new GH_ResultSetFootfallSummary(rfs));
                else
                {
                    try
                    {
                        double val = Convert.ToDouble(v);
                        goos.Add(new GH_Number(val));
                    }
                    catch (Exception e) { }
                }
            }
            return goos;
        }
        /// <summary>
        /// Unlike most wrappers here, the default constructor supplies no value, so Value keeps the
        /// base's default.
        /// </summary>
        public GH_ResultsExtract() { }
        public GH_ResultsExtract(ResultsExtract a) : base(a) { }
        public GH_ResultsExtract(GH_ResultsExtract a) : base(a.Value) { }
        public override IGH_Goo Duplicate()
        {
            return new GH_ResultsExtract(this);
        }
        public override string TypeDescription
        {
            get { return "Structural Result2dDerivedStress"; }
        }

        public override string TypeName
        {
            get { return "StrResult2dDerivedStress"; }
        }
    }
}
