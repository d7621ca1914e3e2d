using ZenviNia;

/// <summary>
/// State shared by the records while a model is written: the model being worked on and two
/// export options, both off unless set.
/// </summary>
internal static class ModelState
{
    /// <summary>
    /// Locked records are written with their extra text marked as SET_AT.
    /// </summary>
    internal static bool ExportLocked;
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
