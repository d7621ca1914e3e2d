using System;
using System.IO;
using System.Linq;
using System.Text;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;

namespace ZenviNia.GH
{
    public static class valroLixBasic
    {
        /// <summary>
        /// Names the integer values of the parameter after the enum's members, value i for name i.
        /// </summary>
        public static void setIntParameterWithEnum(Param_Integer param, string[] enumNames)
        {
            if (param == null)
                return;
            for (int i = 0; i < enumNames.Length; i++)
                param.AddNamedValue(enumNames[i], i);
        }

        /// <summary>
        /// The enum's members with their integer values, for a parameter's description.
        /// </summary>
        public static string summarizeEnum(string[] enumNames)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < enumNames.Length; i++)
                sb.Append(Environment.NewLine).Append(i).Append(" = ").Append(enumNames[i]);
            return sb.ToString();
        }

        public static string NotImplementedMsg()
        {
            return " (not implemented)";
        }

        /// <summary>
        /// An empty path defaults to the definition's file with the given extension; an unsaved
        /// definition gives a file in the temporary folder when useTempWhenUnsaved is set.
        /// </summary>
        public static string filePathWithGhDefault(string path, GH_Document doc, string extension, bool useTempWhenUnsaved)
        {
            if (!string.IsNullOrEmpty(path))
                return path;
            if (doc != null && !string.IsNullOrEmpty(doc.FilePath))
                return Path.ChangeExtension(doc.FilePath, extension);
            return useTempWhenUnsaved ? Path.Combine(Path.GetTempPath(), "model" + extension) : path;
        }
    }

    public static class ggGuidComp
    {
        /// <summary>
        /// Releases what every plug-in component allocated and solves them again, so that the model
        /// ids are allocated anew from the lowest free one.
        /// </summary>
        public static void MinimizeUniqueIds(GH_Document doc)
        {
            if (doc == null)
                return;
            var comps = doc.Objects.OfType<valroLixComp>().ToList();
            foreach (valroLixComp c in comps)
                c.ClearData();
            foreach (valroLixComp c in comps)
                c.ExpireSolution(true);
        }
    }
}
