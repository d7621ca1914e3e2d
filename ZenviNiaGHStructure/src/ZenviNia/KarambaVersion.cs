namespace ZenviNia
{
    /// <summary>
    /// The Karamba versions that ggKarambaDetect tells apart; None when Karamba is not installed.
    /// </summary>
    public enum KarambaVersion
    {
        None,
        v1_0,
        v1_1,
        v1_2,
        v1_15,
        v2_0,
        v2_2,
        v3_0,
        v3_0plus
    }
}
