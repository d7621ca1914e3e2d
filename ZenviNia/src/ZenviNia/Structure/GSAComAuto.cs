/*
 * Wraps one installed version of the GSA COM automation behind a common abstract interface.
 * GetComAuto maps a version value to the matching concrete subclass. DetectVersion chooses that
 * value by probing install folders on disk. The abstract members cover what each subclass must
 * supply: opening, saving and closing model files, GWA commands, locale, deletion, result output
 * extraction, analysis and view refresh. Most of them return a short status code, and ComAuto
 * exposes the underlying COM object untyped.
 */
using System.IO;
using System;
using Gsa_10_0;

namespace ZenviNia.Structure
{
    public abstract class GSAComAuto
    {
        /// <summary>
        /// Versions v8_6 through v10_1 each get their own subclass, and any other value falls
        /// through to GSAComAuto10_2. For example, both v8_5 and v10_2 return a GSAComAuto10_2.
        /// </summary>
        public static GSAComAuto GetComAuto(GSAVersion version, bool forceNewFile)
        {
            switch (version)
            {
                case GSAVersion.v8_6:
                    return new GSAComAuto8_6(forceNewFile);
                case GSAVersion.v8_7:
                    return new GSAComAuto8_7(forceNewFile);
                case GSAVersion.v9:
                    return new GSAComAuto9(forceNewFile);
                case GSAVersion.v10:
                    return new GSAComAuto10(forceNewFile);
                case GSAVersion.v10_1:
                    return new GSAComAuto10_1(forceNewFile);
            }
            return new GSAComAuto10_2(forceNewFile);
        }

        /// <summary>
        /// Checks for the newest folder first, so when several versions are installed the newest
        /// one wins. Any exception thrown while building paths or probing folders is swallowed.
        /// When no folder matches, or an exception occurs, the result is v10_1.
        /// </summary>
        public static GSAVersion DetectVersion()
        {
            try
            {
                string programFiles = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Pellenex");
                if (Directory.Exists(Path.Combine(programFiles, "GSA 10.2.2")))
                    return GSAVersion.v10_2;
                else if (Directory.Exists(Path.Combine(programFiles, "GSA 10.1.11")))
                    return GSAVersion.v10_1;
                else if (Directory.Exists(Path.Combine(programFiles, "GSA 10.0.1.7")))
                    return GSAVersion.v10;
                else if (Directory.Exists(Path.Combine(programFiles, "GSA 9.0.3.39")))
                    return GSAVersion.v9;
                else if (Directory.Exists(Path.Combine(programFiles, "GSA 8.7.6.13")))
                    return GSAVersion.v8_7;
                else if (Directory.Exists(Path.Combine(programFiles, "GSA 8.6.1.14")))
                    return GSAVersion.v8_6;
                else if (Directory.Exists(Path.Combine(programFiles, "GSA 8.5.1.41")))
                    return GSAVersion.v8_5;
            }
            catch (Exception) { }
            return GSAVersion.v10_1;
        }
        /// <summary>
        /// Every "v" in the enum name becomes a space, so v10_1 is written as " 10_1". The user
        /// name comes from the encoded string table.
        /// </summary>
        protected string BackgroundAppWarning(GSAVersion version)
        {
            string user = EncodedStringTable.GetString(4483);
            return "Pellenex " + version.ToString().Replace("v", " ") + " is running in background under user " + user + ". Please stop or kill the background process using task manager, or terminate unused sessions in the Remote Desktop services manager";
        }

        public abstract object ComAuto { get; }

        public abstract short NewFile();

        public abstract short Close();

        public abstract short Open(string filePath);

        public abstract short SaveAs(string filePath);

        public abstract object GwaCommand(string command);

        public abstract short SetLocale(Locale locale);

        public abstract string VersionString();

        public abstract short Delete(string sContent);

        public abstract short Output_Init(int iFlags, string sAxis, string sCase, int iDataRef, int iNumEqInt1DPos);
        public abstract short Output_SetStage(int iStage);
        public abstract short Output_DataExist(int iRef);
        public abstract string Output_DataTitle(int iFlags);
        public abstract int Output_NumElemPos(int iRef);
        public abstract double Output_1DElemPos(int iRef);
        public abstract object Output_Extract(int iRef, int iPos);
        /// <summary>
        /// Results come back through the out array, and the returned short is the call's status.
        /// </summary>
        public abstract short Output_Extract_CutAssembly(int reference, bool avg2DStress, bool disp, string caseDescription, string axis, out GsaResultsWrapper[] results);
        public abstract short Output_Init_Arr(int flags, string axis, string caseDescription, ResHeader header, int num1dpos);

        public abstract string Output_UnitString();

        public abstract short Analyse(object task);

        public abstract void UpdateViews();
    }
}
