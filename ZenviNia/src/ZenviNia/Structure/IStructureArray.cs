namespace ZenviNia.Structure
{
    /// <summary>
    /// A store of model objects that the model data can reset as one of its collection.
    /// </summary>
    internal interface IStructureArray
    {
        void Reset(StructureAnalysisModel model, bool clear);
    }
}
