using ZenviNia.Ifc;

namespace ZenviNia.Gsa
{
    /// <summary>
    /// The user's choices in the section property dialog, kept while the plug-in runs.
    /// </summary>
    public class GeomGymOptions
    {
        /// <summary>
        /// Positions last picked in the catalogue lists: region, section type and section.
        /// </summary>
        public class SelectRegion
        {
            public int regIndex, typeIndex, serialIndex;
        }
        public bool DefaultUseCatalogue = true;
        public bool DefaultCreateCaption;
        public bool LinkGrasshopper;
        public int DefaultCardinalPoint = (int)IfcCardinalPointReference.CENTROID;
        public int DefaultOrientation;
        public SelectRegion DefaultSelectRegion = new SelectRegion();
    }

    /// <summary>
    /// Plug-in wide state of the analysis plug-in.
    /// </summary>
    public static class GSAPlugIn
    {
        public static GeomGymOptions s_userOptions = new GeomGymOptions();
    }
}
