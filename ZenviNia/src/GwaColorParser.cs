/*
 * Converts a colour definition string to a Color. Two keywords give Color.Empty, a COL_ prefix is
 * read as numeric parts, and any other text is looked up as a colour name once CONST_ is removed.
 */
using System;
using System.Drawing;

static class GwaColorParser
{
    internal static Color Parse(string gwaDef)
    {
        Color result = Color.Empty;
        if (string.Compare("USERDEFINED", gwaDef, true) == 0)
            return result;
        else if (string.Compare("RANDOMCOLOUR", gwaDef, true) == 0)
            return result;
        else if (gwaDef.StartsWith("COL_"))
        {
            string[] blah = gwaDef.Substring(4).Split("_".ToCharArray());
            // At least four underscore parts are needed. For example, COL_10_20_30_X gives
            // Color(10,20,30), while COL_10_20_30 falls through to the $-suffix path.
            if (blah.GetUpperBound(0) >= 3)
                return Color.FromArgb(int.Parse(blah[0]), int.Parse(blah[1]),int.Parse(blah[2]));
            uint cl = 0;
            string rgb = gwaDef.Split("$".ToCharArray())[1];
            if (uint.TryParse(rgb.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier, ZenviNia.ggBasic.ni, out cl))
                return Color.FromArgb((int)cl);
            if (uint.TryParse(rgb, System.Globalization.NumberStyles.Any, ZenviNia.ggBasic.ni, out cl))
                return Color.FromArgb((int)cl);
           return result;
        }
        return Color.FromName(gwaDef.Replace("CONST_", ""));
    }
}
