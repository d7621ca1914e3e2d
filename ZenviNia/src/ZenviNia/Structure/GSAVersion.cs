namespace ZenviNia.Structure
{
    /// <summary>
    /// The program versions a model can be written for, oldest first. The values run from zero
    /// without gaps and their order is compared, so a later version has a larger value.
    /// </summary>
    public enum GSAVersion { v6, v7_3, v8_5, v8_6, v8_7, v9, v10, v10_1, v10_2 }
}
