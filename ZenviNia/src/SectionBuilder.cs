/*
 * Builds an extrapolated section with end.extrapSect2d(start, parameter), then calls genGeomXSect
 * on it with the geometry option and tolerance. A null result passes straight back.
 */
using ZenviNia.Structure.Props;

internal static class SectionBuilder
{
    internal static StructBaseProperties BuildExtrapolatedSection(StructBaseProperties start, StructBaseProperties end, double parameter, bool geometryOption, double tolerance)
    {
        StructBaseProperties section = end.extrapSect2d(start, parameter);
        if (section == null)
            return null;
        section.genGeomXSect(geometryOption, tolerance);
        return section;
    }
}
