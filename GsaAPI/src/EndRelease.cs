using System;
using System.Runtime.InteropServices;

namespace GsaAPI
{
    /// <summary>
    /// A null stiffness means the direction is fixed; any non-null value, including zero, means
    /// released.
    /// </summary>
    class EndReleaseEntry
    {
        public EndReleaseEntry(
            double? stiffness)
        {
            set(stiffness);
        }

        public EndReleaseEntry(
            bool release)
        {
            // A released direction gets stiffness 0, a fully free release; a fixed one gets null.
            if (release)
                set(0);
            else
                set(null);
        }

        public bool release
        {
            get
            {
                return stiffness_ != null;
            }
        }

        public double? stiffness { get { return stiffness_; } }

        private void set(double? stiffness)
        {
            // Negative values are rejected, so a release stiffness is always null or at least 0.
            if (stiffness != null && stiffness < 0)
                throw new ArgumentException("End release stiffness cannot be negative");

            stiffness_ = stiffness;
        }

        private double? stiffness_;
    };

    /// <summary>
    /// Defines the end release conditions of a bar in each degree of freedom. A direction is released
    /// when it has a stiffness (zero for a free release) and fixed when its stiffness is null.
    /// </summary>
    /// <category>Objects</category>  
    /// 
    public class EndRelease : IDisposable
    {
        /// <summary> Release/stiffness of the X degree of freedom. </summary>
        /// 
        private EndReleaseEntry X;

        /// <summary> Release/stiffness of the Y degree of freedom. </summary>
        private EndReleaseEntry Y;

        /// <summary> Release/stiffness of the Z degree of freedom. </summary>
        private EndReleaseEntry Z;

        /// <summary> Release/stiffness of the XX degree of freedom. </summary>
        private EndReleaseEntry XX;

        /// <summary> Release/stiffness of the YY degree of freedom. </summary>
        private EndReleaseEntry YY;

        /// <summary> Release/stiffness of the ZZ degree of freedom. </summary>
        private EndReleaseEntry ZZ;

        /// <summary> Create an instance of this class based on stiffnesses. </summary>
        ///
        /// <param name="Stiffnesses"> The stiffnesses. </param>

        public EndRelease(
            NullableDouble6 Stiffnesses)
        {
            // Each entry validates its own value, so a negative stiffness throws ArgumentException
            // before the object is complete.
            X = new EndReleaseEntry(Stiffnesses.X);
            Y = new EndReleaseEntry(Stiffnesses.Y);
            Z = new EndReleaseEntry(Stiffnesses.Z);
            XX = new EndReleaseEntry(Stiffnesses.XX);
            YY = new EndReleaseEntry(Stiffnesses.YY);
            ZZ = new EndReleaseEntry(Stiffnesses.ZZ);

            GC.KeepAlive(this);
        }

        /// <summary> Create an instance of this class based on release conditions. </summary>
        ///
        /// <param name="Releases"> The releases. </param>

        public EndRelease(
            Bool6 Releases)
        {
            X = new EndReleaseEntry(Releases.X);
            Y = new EndReleaseEntry(Releases.Y);
            Z = new EndReleaseEntry(Releases.Z);
            XX = new EndReleaseEntry(Releases.XX);
            YY = new EndReleaseEntry(Releases.YY);
            ZZ = new EndReleaseEntry(Releases.ZZ);

            GC.KeepAlive(this);
        }

        /// <summary> Create an instance of this class where all stiffnesses are null (default constructor). </summary>

        public EndRelease()
        {
            // Every direction starts fixed with null stiffness, so Releases returns all false.
            X = new EndReleaseEntry(false);
            Y = new EndReleaseEntry(false);
            Z = new EndReleaseEntry(false);
            XX = new EndReleaseEntry(false);
            YY = new EndReleaseEntry(false);
            ZZ = new EndReleaseEntry(false);
        }

        /// <summary> Gets end releases. </summary>
        ///
        /// <value> The end releases. </value>

        public Bool6 Releases
        {
            get
            {
                // Release is derived from stiffness: (null, 0, 5, null, null, null) gives (false,
                // true, true, false, false, false).
                var val = new Bool6(X.release, Y.release, Z.release, XX.release, YY.release, ZZ.release);
                GC.KeepAlive(this);
                return val;
            }
        }

        /// <summary> Gets end spring stiffness. </summary>
        ///
        /// <value> The end spring stiffness. </value>

        public NullableDouble6 Stiffnesses
        {
            get
            {
                var val = new NullableDouble6(X.stiffness, Y.stiffness, Z.stiffness, XX.stiffness, YY.stiffness, ZZ.stiffness);
                GC.KeepAlive(this);
                return val;
            }
        }

        /// <summary>
        /// Holds no native resource; Dispose exists only to provide the IDisposable pattern.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Nothing to release
        }

        /// <summary> Terminates this object instance, releasing any local references. </summary>

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
