namespace GsaAPI
{
    using std;
    using System;
    using System.Security;

    /// <summary>
    /// Has no state, and constructing it does nothing.
    /// </summary>
    internal class Convert
    {
        public Convert()
        {
        }
    }
 }
