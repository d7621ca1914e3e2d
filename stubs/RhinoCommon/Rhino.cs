// Stand-in for the Rhino host: the application, its active document and its settings.
using System;
using System.IO;
using Rhino.DocObjects;
using Rhino.DocObjects.Tables;

namespace Rhino
{
    /// <summary>
    /// The running application. Its command line is the console.
    /// </summary>
    public static class RhinoApp
    {
        public static Version Version { get { return new Version(8, 0, 0, 0); } }
        public static int ExeVersion { get { return Version.Major; } }
        public static int ExeServiceRelease { get { return Version.Minor; } }
        public static DateTime BuildDate { get { return File.GetLastWriteTime(typeof(RhinoApp).Assembly.Location); } }

        public static void Write(string message)
        {
            Console.Write(message);
        }

        public static void WriteLine(string message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// A model: its objects, layers, views, named construction planes and block definitions.
    /// </summary>
    public sealed class RhinoDoc
    {
        private static RhinoDoc s_activeDoc;

        public RhinoDoc()
        {
            Objects = new ObjectTable(this);
            Layers = new LayerTable(this);
            Views = new ViewTable(this);
            NamedConstructionPlanes = new NamedConstructionPlaneTable(this);
            InstanceDefinitions = new InstanceDefinitionTable(this);
            ModelAbsoluteTolerance = 0.001;
            ModelAngleToleranceRadians = Math.PI / 180.0;
            ModelUnitSystem = UnitSystem.Meters;
        }

        /// <summary>
        /// The document commands work on; one is created on first use unless a host set one.
        /// </summary>
        public static RhinoDoc ActiveDoc
        {
            get
            {
                if (s_activeDoc == null)
                    s_activeDoc = new RhinoDoc();
                return s_activeDoc;
            }
            set { s_activeDoc = value; }
        }

        public ObjectTable Objects { get; private set; }
        public LayerTable Layers { get; private set; }
        public ViewTable Views { get; private set; }
        public NamedConstructionPlaneTable NamedConstructionPlanes { get; private set; }
        public InstanceDefinitionTable InstanceDefinitions { get; private set; }
        public double ModelAbsoluteTolerance { get; set; }
        public double ModelAngleToleranceRadians { get; set; }
        public UnitSystem ModelUnitSystem { get; set; }

        /// <summary>
        /// Attributes for a new object: on the current layer.
        /// </summary>
        public ObjectAttributes CreateDefaultAttributes()
        {
            ObjectAttributes attributes = new ObjectAttributes();
            attributes.LayerIndex = Layers.CurrentLayerIndex;
            return attributes;
        }
    }
}

namespace Rhino.ApplicationSettings
{
    public static class FileSettings
    {
        /// <summary>
        /// The folder the host runs from.
        /// </summary>
        public static DirectoryInfo InstallFolder
        {
            get { return new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); }
        }
    }
}
