using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Rhino;

namespace ZenviNia.GH
{
    /// <summary>
    /// Base of the plug-in's components. Each solve records in mExistData the ids of the model
    /// objects it allocates, so that ClearData in the subclasses can release them before the next solve.
    /// </summary>
    public abstract class valroLixComp : GH_Component
    {
        internal static string mPref = valroLix.mPref;
        internal static string mGHCat = valroLix.mGHCat;
        internal static string mGHSubCat = valroLix.mGHSubCat;

        protected List<int> mExistData = new List<int>();

        public valroLixComp(string sName, string sAbbreviation, string sDescription, string sCategory, string sSubCategory)
            : base(sName, sAbbreviation, sDescription, sCategory, sSubCategory)
        {
        }

        /// <summary>
        /// Components whose solve was left to their base (obsolete forms kept so old definitions load) solve to nothing.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
        }

        /// <summary>
        /// True when the active Rhino document is in feet or inches, so that inputs in model units are scaled.
        /// </summary>
        protected bool isActiveRhinoImperial()
        {
            RhinoDoc doc = RhinoDoc.ActiveDoc;
            if (doc == null)
                return false;
            UnitSystem units = doc.ModelUnitSystem;
            return units == UnitSystem.Feet || units == UnitSystem.Inches || units == UnitSystem.Yards || units == UnitSystem.Miles;
        }

        private static IEnumerable<GH_Component> pluginComponents(GH_Document doc)
        {
            if (doc == null)
                return Enumerable.Empty<GH_Component>();
            return doc.Objects.OfType<GH_Component>().Where(c => c.GetType().Assembly == typeof(valroLixComp).Assembly).ToList();
        }

        public static void SelectSSI(GH_Document doc)
        {
            foreach (GH_Component c in pluginComponents(doc))
                c.Attributes.Selected = true;
        }

        public static void enableSSI(GH_Document doc, bool enable)
        {
            foreach (GH_Component c in pluginComponents(doc))
                c.Locked = !enable;
        }

        /// <summary>
        /// True hides the components' preview, false shows it.
        /// </summary>
        public static void previewStatusSSI(GH_Document doc, bool disable)
        {
            foreach (GH_Component c in pluginComponents(doc))
                c.Hidden = disable;
        }
    }

    public abstract class valroLixCompStructureElement : valroLixComp
    {
        public valroLixCompStructureElement(string sName, string sAbbreviation, string sDescription)
            : base(sName, sAbbreviation, sDescription, valroLix.mGHCat, valroLix.mGHSubCat)
        {
        }
    }

    public abstract class valroLixCompStructureAttributes : valroLixComp
    {
        public valroLixCompStructureAttributes(string sName, string sAbbreviation, string sDescription)
            : base(sName, sAbbreviation, sDescription, valroLix.mGHCat, valroLix.mGHSubCat)
        {
        }
    }

    public abstract class valroLixCompStructureAttributeCurve : valroLixComp
    {
        public valroLixCompStructureAttributeCurve(string sName, string sAbbreviation, string sDescription)
            : base(sName, sAbbreviation, sDescription, valroLix.mGHCat, valroLix.mGHSubCat)
        {
        }
    }

    public abstract class valroLixCompStructureAttributeMaterial : valroLixComp
    {
        public valroLixCompStructureAttributeMaterial(string sName, string sAbbreviation, string sDescription)
            : base(sName, sAbbreviation, sDescription, valroLix.mGHCat, valroLix.mGHSubCat)
        {
        }
    }

    public abstract class valroLixCompStructureDesign : valroLixComp
    {
        public valroLixCompStructureDesign(string sName, string sAbbreviation, string sDescription)
            : base(sName, sAbbreviation, sDescription, valroLix.mGHCat, valroLix.mGHSubCat + "Verify")
        {
        }
    }

    public abstract class valroLixCompProject : valroLixComp
    {
        public valroLixCompProject(string sName, string sAbbreviation, string sDescription)
            : base(sName, sAbbreviation, sDescription, valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }
    }

    /// <summary>
    /// Base of the components that run the model: solve, bake, stream, query and form finding.
    /// </summary>
    public abstract class valroLixSolveBase : valroLixComp
    {
        protected bool mEnabled = false;

        public valroLixSolveBase(string sName, string sAbbreviation, string sDescription, string sCategory, string sSubCategory)
            : base(sName, sAbbreviation, sDescription, sCategory, sSubCategory)
        {
        }
    }

    /// <summary>
    /// Marks the components that create nodes, which solve before the ones that use them.
    /// </summary>
    public interface valroLixFirstSolve
    {
    }

    public interface valroLixDecomposeComponent
    {
    }

    public interface valroLixStaged
    {
    }

    public interface valroLixImportModel
    {
    }
}
