using System.Collections.Generic;

namespace ZenviNia.Structure
{
    /// <summary>
    /// The element orientation arrows shown at the model's nodes, and whether they are shown.
    /// </summary>
    internal class NodeCollection
    {
        internal List<OrientationArrow> Arrows;
        internal bool Enabled;

        internal NodeCollection(List<OrientationArrow> arrows, bool enabled)
        {
            Arrows = arrows ?? new List<OrientationArrow>();
            Enabled = enabled;
        }
    }
}
