/*
 * Wraps IFC conversion options and their class filter as Grasshopper goo so they can travel along
 * component wires. Both wrappers follow one pattern: the default constructor builds a fresh value,
 * and Duplicate goes through the copy constructor to make a new wrapper around the existing Value
 * instead of constructing new options. ToString, TypeName and TypeDescription return fixed text
 * and never describe the wrapped contents.
 */
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using Rhino.Geometry;
using Rhino.DocObjects;
using Grasshopper.Kernel;
using ZenviNia.Ifc;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    public class GH_ConvertFromIfcOptions : GH_Goo<IfcStructuralAnalysisModel.ConvertFromIfcOptions>
    {
        public GH_ConvertFromIfcOptions() : base(new IfcStructuralAnalysisModel.ConvertFromIfcOptions(1.0)) { }
        /// <summary>
        /// Copy constructor used by Duplicate; it hands the source's Value to the base and builds
        /// no new options object itself.
        /// </summary>
        public GH_ConvertFromIfcOptions(GH_ConvertFromIfcOptions ba) : base(ba.Value)
        { }

        public GH_ConvertFromIfcOptions(IfcStructuralAnalysisModel.ConvertFromIfcOptions ba) : base(ba)
        { }

        public override string ToString()
        {
            return "ConvertFromIfcOptions";
        }

        public override IGH_Goo Duplicate()
        {
            return new GH_ConvertFromIfcOptions(this);
        }

        public override bool IsValid
        {
            get
            {
                // Nothing about the wrapped options is checked, so even a null Value counts as
                // valid.
                return true;
            }
        }

        public override string TypeDescription
        {
            get { return "ConvertFromIfcOptions"; }
        }

        public override string TypeName
        {
            get { return "ConvertFromIfcOptions"; }
        }
    }
    public class GH_ConvertFromIfcClassFilter : GH_Goo<IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter>
    {
        /// <summary>
        /// The default wraps a class filter built with no arguments, so a fresh wrapper always
        /// holds a filter object.
        /// </summary>
        public GH_ConvertFromIfcClassFilter() : base(new IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter()) { }
        public GH_ConvertFromIfcClassFilter(GH_ConvertFromIfcClassFilter ba) : base(ba.Value)
        { }

        public GH_ConvertFromIfcClassFilter(IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter ba) : base(ba)
        { }

        public override string ToString()
        {
            return "ConvertFromIfcClassFilter";
        }

        public override IGH_Goo Duplicate()
        {
            return new GH_ConvertFromIfcClassFilter(this);
        }

        public override bool IsValid
        {
            get
            {
                return true;
            }
        }

        public override string TypeDescription
        {
            get { return "ConvertFromIfcClassFilter"; }
        }

        public override string TypeName
        {
            get { return "ConvertFromIfcClassFilter"; }
        }
    }
}
