namespace ZenviNia
{
    /// <summary>
    /// The user's choices in the properties panel: the defaults given to new section properties,
    /// the catalogue position last picked, and whether Grasshopper shares the plug-in's model.
    /// </summary>
    public class GeomGymOptions
    {
        /// <summary>
        /// The positions last picked in the region, type and serial lists of the catalogue.
        /// </summary>
        public class SelectRegion
        {
            public int regIndex = 0;
            public int typeIndex = 0;
            public int serialIndex = 0;
        }

        public int DefaultCardinalPoint = 0;
        public int DefaultOrientation = 0;
        public bool DefaultCreateCaption = false;
        public bool DefaultUseCatalogue = true;
        public bool LinkGrasshopper = false;
        public SelectRegion DefaultSelectRegion = new SelectRegion();
    }
}
