/*
 * Lists the error codes the API reports, one member per kind of failure.
 */
using System;

namespace GsaAPI
{
    /// <summary>
    /// Enum codes for generic api gsa errors.
    /// </summary>
    public enum ApiExceptionCode
    {
        /// <summary>
        /// No member sets a value, so codes count up from 0 here in order; inserting or reordering
        /// members renumbers every later code.
        /// </summary>
        GS_EX_GENERIC,
        GS_EX_NO_OPENFILE,
        GS_EX_INVALID_FILE_EXTENSION,
        GS_EX_UNSUPPORTED_NODE_TYPE,
        GS_EX_APPLICATION_AVF_MISSING,
        GS_EX_SECTION_DB_MISSING,
        GS_EX_UNSUPPORTED_ANALYSIS_TASK_TYPE,
        GS_EX_ANALYSIS_TASK_DOESNT_EXIST,
        GS_EX_API_EXPIRED,
        GS_EX_ANALYSIS_TASK_REPORT_DOESNT_EXIST
    }
}
