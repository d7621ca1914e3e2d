// Stand-in for the licence client. It stands for a licence server that always refuses: every
// check answers ResultCode.Refused, IsLicensed() is false and ShowRequestLicense() only prints a
// line. Nothing turns it to granted.
using System;

namespace ZenviNia.Structure
{
    public class CommandHelper
    {
        public CommandHelper()
        {
        }

        /// <summary>Answers of the checks. Success, Valid, cgc and ZT are read as granted by
        /// callers; this client only ever answers Refused.</summary>
        public enum ResultCode
        {
            Refused = 0,
            Success,
            Valid,
            cgc,
            ZT
        }

        public static void ShowRequestLicense()
        {
            Console.WriteLine("No licence server is available: a licence cannot be requested.");
        }

        public static class AccessChecker
        {
            private const string RefusalMessage = "Access refused by the licence server. ";

            public static ResultCode CheckAccess(ref string message)
            {
                return Refuse(ref message);
            }

            public static ResultCode CheckSecondaryAccess(ref string message)
            {
                return Refuse(ref message);
            }

            public static ResultCode CheckModelAccess(ref string message)
            {
                return Refuse(ref message);
            }

            public static ResultCode Check(ref string message)
            {
                return Refuse(ref message);
            }

            public static ResultCode CheckDefaultAccess()
            {
                return ResultCode.Refused;
            }

            public static ResultCode CheckLicense()
            {
                return ResultCode.Refused;
            }

            public static ResultCode CheckTrial()
            {
                return ResultCode.Refused;
            }

            public static bool IsLicensed()
            {
                return false;
            }

            public static ResultCode boe(ref string message)
            {
                return Refuse(ref message);
            }

            public static ResultCode boa(ref string message)
            {
                return Refuse(ref message);
            }

            public static ResultCode bnx()
            {
                return ResultCode.Refused;
            }

            private static ResultCode Refuse(ref string message)
            {
                message = RefusalMessage;
                return ResultCode.Refused;
            }
        }
    }
}
