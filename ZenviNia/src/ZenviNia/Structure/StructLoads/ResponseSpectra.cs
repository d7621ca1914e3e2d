namespace ZenviNia.Structure.StructLoads
{
    /// <summary>
    /// Base of the response spectra used by response spectrum analysis tasks; the code-specific
    /// spectra derive from it.
    /// </summary>
    public class ResponseSpectra : StructObj
    {
        public ResponseSpectra() : base()
        {
        }
        public ResponseSpectra(ResponseSpectra p) : base(p)
        {
        }
        public ResponseSpectra(int id, string name) : base(id, name)
        {
        }
    }
}
