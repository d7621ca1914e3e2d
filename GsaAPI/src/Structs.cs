using System;
using System.Collections.Generic;

#pragma warning disable 1591 // no missing XML comment for internal and private members

namespace GsaAPI
{
        /// <summary>
        /// Define the display method for 1D entity for results window.
        /// </summary>
        public enum DisplayMethodFor1d
        {
            /// <summary>
            /// Disabled
            /// </summary>
            Off = 0,

            /// <summary>
            /// Draw the element or member as a single thick 1D line.
            /// The color of the line represents the result value.
            /// </summary>
            Line = 1,

            /// <summary>
            /// Draw the element or member as a simplified representation of
            /// its profile, with the color of the profile representing the
            /// result values.
            /// </summary>
            OutLine = 2,

            /// <summary>
            /// Draw the element or member in its entirety, with a background color
            /// and with the color of the member or element representing the
            /// result values.  Mainly used for showing bending moment, shear force
            /// and axial force bar charts.
            /// </summary>
            Filled = 3,

            /// <summary>
            /// Draw the element or member as a simplified representation of
            /// its profile, with the color of the profile representing the
            /// result values.  The contents of the profile are then filled with
            /// a background color.
            /// </summary>
            OutLineFilled = 4,

            /// <summary>
            /// Draw the element or member as a simplified representation of
            /// its profile, with the color of the profile representing the
            /// result values. The contents of the profile are then filled with
            /// a background color.  The element will be shaded with a background
            /// color, and contour lines draw onto its surface.
            /// </summary>
            OutLineFilledBackGround = 5
        }

        /// <summary>
        /// Define the display method for 2D entity for results window.
        /// </summary>
        public enum DisplayMethodFor2d
        {
            /// <summary>
            /// Disabled
            /// </summary>
            Off = 0,

            /// <summary>
            /// Draw a 1D line representing the outline of the 2D element, with 
            /// a color representing the result values.
            /// </summary>
            OutLine = 1,

            /// <summary>
            /// Draw the 2D element completely solid with background color, with
            /// shading of the background color and contours on the surface to
            /// represent results values.
            /// </summary>
            Solid = 2,

            /// <summary>
            /// Draw a solid rectangle shaded with the background color and a 
            /// contour line where the edge is to represent the thickness
            /// of the 2D element.
            /// </summary>
            Thickness = 4,

            /// <summary>
            /// Draw the edges of the mesh or quad/tri elements as lines, with
            /// a color to represent the result values.
            /// </summary>
            Edge = 8
        }

        /// <summary>
        /// Define the display method for 3D entity for results window.
        /// </summary>
        public enum DisplayMethodFor3d
        {
            /// <summary>
            /// Disabled
            /// </summary>
            Off = 0,

            /// <summary>
            /// Draw a simplification of the solid, with a color representing
            /// the results values.
            /// </summary>
            OutLine = 1,

            /// <summary>
            /// Draw the solid fully filled with the background color, with 
            /// colored contours to represent the result values.
            /// </summary>
            Solid = 2,

            /// <summary>
            /// Draw the edges of the mesh or brick/wedge/etc elements as
            /// lines, with the colors of the lines to represent the result
            /// values.
            /// </summary>
            Edge = 4
        }


        /// <summary>
        /// Structure to store the different display methods for
        /// 1D, 2D and 3D entities for the results window.
        /// </summary>
        public struct EntityDisplayMethod
        {
            /// <summary>
            /// 1D entity display method
            /// </summary>
            public DisplayMethodFor1d For1d;

            /// <summary>
            /// 2D entity display method
            /// </summary>
            public DisplayMethodFor2d For2d;

            /// <summary>
            /// 3D entity display method
            /// </summary>
            public DisplayMethodFor3d For3d;
        }

        /// <summary>
        /// Numbering starts at 1, so an unset field or default(GridAreaPolyLineType) holds 0, which
        /// matches no member. Enum.IsDefined returns false for 0, so code reading this type has to
        /// handle it separately. The other values are fixed numbers, and new members should not
        /// reuse them.
        /// </summary>
        public enum GridAreaPolyLineType
        {
            /// <summary>
            /// All vertices share same Z coordinate
            /// </summary>
            PLANE = 1,

            /// <summary>
            /// Define polyline as reference to existing line entity
            /// </summary>
            POLYREF = 2,

            /// <summary>
            /// Specify all vertices in definition string
            /// </summary>
            POLYGON = 3

        }

        /// <summary>
        /// Named, typed entity list passed by value. Assigning it copies all three fields, so
        /// changing a copy leaves the original unchanged. A default instance has null Name and
        /// Definition and Type Undefined (0). The struct only stores what it is given: nothing here
        /// checks the "I_" prefix of Name or the grammar of Definition, so callers have to supply
        /// valid text.
        /// </summary>
        public struct EntityList
        {
            /// <summary>
            /// List or "set" name e.g. “I_TOP_BEAM”, “I_ABOVE_LEVEL_10”, “I_WALL_ELEMENTS”, “I_LEG_MEMBERS” etc… 
            /// Name must start with “I_”
            /// </summary>
            public string Name;

            /// <summary>
            /// Entity type, e.g. Nodes, Elements, Members or Cases
            /// </summary>
            public EntityType Type;

            /// <summary>
            /// Must be either “all” or an entity list definition conforming to the API Entity Specification Grammar. E.g. "1to10 12 23 NOT(ABOVE(9) XY(0 0 12.5, 0 0 1))".
            /// </summary>
            public string Definition;
        }

}
