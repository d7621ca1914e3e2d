using System.Collections.Generic;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Class UserVehicle represents the user defined definition in GSA as 'USER_VEHICLE'
    /// </summary>
    /// <seealso cref="ZenviNia.Structure.StructObj" />
    public class UserVehicle : StructObj
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserVehicle"/> class.
        /// </summary>
        public UserVehicle() { }
        /// <summary>
        /// f becomes Length, and the axles are appended in the given order.
        /// </summary>
        internal UserVehicle(int id, string name, double f, List<VehicleAxle> n) : base(id, name) { Length = f; Axles.AddRange(n); }

        internal List<VehicleAxle> Axles = new List<VehicleAxle>();
        internal double Length;


        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <param name="version">GSA version.</param>
        /// <returns>A <see cref="string" /> that represents the current object.</returns>
        public override string ToString(GSAVersion version)
        {
            // Each axle writes location, offset and the Z components of its left and right forces;
            // with no axles the count 0 is still followed by a tab.
            return "SET\tUSER_VEHICLE\t" + objectId.ToString() + "\t" + objectName + "\t" + Length.ToString(ggBasic.ni) + "\t" + Axles.Count.ToString()
                + "\t" + string.Join("\t", Axles.ConvertAll(a => a.Location.ToString(ggBasic.ni) + "\t" + a.Offset.ToString(ggBasic.ni) + "\t" + a.LeftForce.Z.ToString(ggBasic.ni) + "\t" + a.RightForce.Z.ToString(ggBasic.ni)));
        }
        internal static new UserVehicle Parse(string str)
        {
            return FromFields(getFields(str));
        }
        internal static UserVehicle FromFields(List<string> a)
        {
            if(a == null || string.Compare(TextParsing.TruncateAtMarker(a[0]), "USER_VEHICLE", true) != 0)
                return null;
            return null;
        }
    }
}
