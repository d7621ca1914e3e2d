using ZenviNia;

/// <summary>
/// State shared by the records while a model is written: the model being worked on and an
/// export option, off unless set.
/// </summary>
internal static class ModelState
{
    /// <summary>
    /// Records are written with their legacy names.
    /// </summary>
    internal static bool LegacyNames;

    /// <summary>
    /// The data of the model in use: the facade's model, or else the Rhino plug-in's.
    /// </summary>
    internal static StructureModelData Active
    {
        get
        {
            if (pelnoVan.AnalysisModel != null)
                return pelnoVan.AnalysisModel.Analysis;
            if (SolviFenUtil.Instance != null)
                return SolviFenUtil.Instance.AnalysisModel.Analysis;
            return null;
        }
    }
}
