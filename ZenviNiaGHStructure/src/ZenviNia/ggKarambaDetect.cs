/*
 * Works out which Karamba release is available to Rhino and Grasshopper and turns it into a coarse
 * reference level for the components. detectKaramba tries four sources in turn: loaded assemblies
 * matched by GuidAttribute, loaded .gha assemblies whose product is Karamba3D, Rhino's plug-in
 * registry, and known install paths on disk. The first two sources map the assembly version
 * through the private getKarambaVersion overload. The result is cached in static fields, so
 * detection runs at most once per process and both internal entry points then read the cached
 * value. CheckKaramba maps that value to a KarambaReference and rewrites the caller's log string
 * as a user message.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Collections.Generic;

using Rhino;
using Rhino.PlugIns;
using ApplicationSettings = Rhino.ApplicationSettings;

namespace ZenviNia
{
    //ggKarambaDetect contains functionality to detect if Karamba is installed
    internal static class ggKarambaDetect
    {
        /// <summary>
        /// Detect the version of Karamba installed
        /// </summary>
        internal static KarambaReference CheckKaramba(ref string log)
        {
            // detectKaramba sets mCheckedVersion before probing, so a failed detection (None) is
            // cached too, and later calls skip straight to the mapping below without retrying.
            if (!mCheckedVersion)
                mKarambaVersion = detectKaramba(ref log);
            // On None the detection log, if any, follows the version and install hint. On later
            // calls log holds whatever the caller passed in, since detection does not run again.
            if (mKarambaVersion == KarambaVersion.None)
            {
                log = "v"+ggAssemblyInfo.Version +" Can't locate Karamba Installation, please install or contact support@plugin-vendor.example " + log;
                return KarambaReference.None;
            }
            // A supported version clears log, so callers can treat a non-None result with an empty
            // log as success.
            if (mKarambaVersion == KarambaVersion.v3_0plus)
            {
                log = "";
                return KarambaReference.Latest;
            }
            else if (mKarambaVersion == KarambaVersion.v3_0)
            {
                log = "";
                return KarambaReference.Penultimate;
            }
            else if (mKarambaVersion == KarambaVersion.v2_2)
            {
                log = "";
                return KarambaReference.Antepenultimate;
            }
            else if (mKarambaVersion == KarambaVersion.v1_15)
            {
                log = "";
                return KarambaReference.Preantepenultimate;
            }
            else
                log = "Incompatible Karamba Installed " + mKarambaVersion.ToString() + ", please contact support@plugin-vendor.example";
            // Reached only through the else branch: a detected but unsupported version such as
            // v1_0, v1_1, v1_2 or v2_0, whose name has been put into log.
            return KarambaReference.None;
        }

        /// <summary>
        /// Detect the version of Karamba installed
        /// </summary>
        internal static KarambaVersion getKarambaVersion(ref string log)
        {
            // Same cached lookup as CheckKaramba, but returns the raw KarambaVersion and leaves
            // log untouched unless this call is the one that runs detection.
            if (!mCheckedVersion)
                mKarambaVersion = detectKaramba(ref log);
            return mKarambaVersion;
        }

        /// <summary>
        /// Detect the version of Karamba installed
        /// </summary>
        private static KarambaVersion detectKaramba(ref string log)
        {
            try
            {
                // Set before any probing, so a throw anywhere below still leaves the check marked
                // done with mKarambaVersion at None.
                mCheckedVersion = true;
                string versionString = "";

                // Do it by GUID
                Guid karambaGUID = new Guid("bc862cda-098e-4d35-b817-d7a4f8ff0e3d");
                // First pass matches loaded assemblies by the GUID in their assembly-level
                // GuidAttribute. Only the first GuidAttribute returned is compared.
                Assembly[] loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();
                foreach (Assembly assemb in loadedAssemblies)
                {
                    // The nested empty catches skip an assembly whose attributes cannot be read or
                    // whose GUID string does not parse, and move on to the next one.
                    try
                    {
                        object[] attributes = assemb.GetCustomAttributes(typeof(System.Runtime.InteropServices.GuidAttribute), true);
                        if (attributes != null && attributes.Length > 0)
                        {
                            System.Runtime.InteropServices.GuidAttribute gattr = attributes[0] as System.Runtime.InteropServices.GuidAttribute;
                            if (gattr != null)
                                try
                                {
                                    Guid guid = new Guid(gattr.Value);
                                    if (karambaGUID == guid)
                                        try
                                        {
                                            // If mapping the version throws, the message is logged
                                            // and the loop continues, so a later assembly or the
                                            // name pass can still succeed and overwrite log.
                                            KarambaVersion retVal = getKarambaVersion(assemb, ref versionString);
                                            log = "Sourcing Karamba version at " + assemb.CodeBase + " " + versionString;
                                            return retVal;
                                        }
                                        catch (Exception e2)
                                        {
                                            log = "gha Exception " + assemb.CodeBase + " " + e2.Message;
                                        }
                                }
                                catch { }
                        }
                    }
                    catch { }
                }

                // Do it by name
                foreach (Assembly assemb in loadedAssemblies)
                {
                    // Second pass considers only assemblies whose CodeBase ends in ".gha"
                    // (case-insensitive) and whose first AssemblyProductAttribute equals
                    // "Karamba3D" ignoring case. The try skips any assembly whose CodeBase or
                    // attributes throw.
                    try
                    {
                        if (assemb.CodeBase.ToLower().EndsWith(".gha"))
                        {
                            object[] attributes = assemb.GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), true);
                            if (attributes != null && attributes.Length > 0)
                            {
                                System.Reflection.AssemblyProductAttribute gattr = attributes[0] as System.Reflection.AssemblyProductAttribute;
                                if (gattr != null && string.Compare(gattr.Product, "Karamba3D", true) == 0)
                                {
                                    KarambaVersion retVal = getKarambaVersion(assemb, ref versionString);
                                    // Here the path is logged only when the version is
                                    // unrecognised, so versionString carries the major.minor that
                                    // failed to map.
                                    if (retVal == KarambaVersion.None)
                                        log = "Sourcing Karamba version at " + assemb.CodeBase + " " + versionString;
                                    return retVal;
                                }
                            }
                        }
                    }
                    catch { }
                }

                // Third source is Rhino's plug-in registry. The version string is first parsed
                // whole as an enum name, then cut to major.minor. For example, "3.0.1." loses its
                // trailing dot; unless a member "v3_0_1" exists, the retry with "3.0" yields v3_0.
                PlugInInfo pInfo = Rhino.PlugIns.PlugIn.GetPlugInInfo(new Guid("06bb1e79-5456-47a1-ad6d-111118cd894b"));
                if (pInfo != null)
                {
                    try
                    {
                        string test = pInfo.Version;
                        if (test.EndsWith("."))
                            test = test.Substring(0, test.Length - 1);
                        log = "Found Rhino plugin v" + test;
                        KarambaVersion kversion = KarambaVersion.None;
                        if (Enum.TryParse("v" + test.Replace('.', '_'), out kversion))
                            return kversion;
                        // Finds the second dot and keeps the text before it. With fewer than two
                        // dots the string is left whole, and the second parse repeats the first.
                        int index = test.IndexOf('.');
                        if (index > 0)
                        {
                            index = test.IndexOf('.', index + 1);
                            if (index > 0)
                                test = test.Substring(0, index);
                        }
                        kversion = KarambaVersion.None;
                        if (Enum.TryParse("v" + test.Replace('.', '_'), out kversion))
                            return kversion;
                    }
                    catch { }
                }

                // Last source is a set of fixed locations, checked in order: Rhino's install
                // folder, roaming AppData and Program Files. options gathers the missing
                // candidates the search moved past, and innoPath is cleared when no candidate
                // exists.
                HashSet<string> options = new HashSet<string>();
                string innoPath = Path.Combine(ApplicationSettings.FileSettings.InstallFolder.FullName, "Plug-ins", "Karamba", "Karamba.gha");
                if (!File.Exists(innoPath))
                { options.Add(innoPath); innoPath = Path.Combine(ApplicationSettings.FileSettings.InstallFolder.FullName, "Plug-ins", "Karamba.gha"); }
                if (!File.Exists(innoPath))
                {
                    options.Add(innoPath);
                    innoPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Grasshopper", "Libraries", "Karamba.gha");
                }
                if (!File.Exists(innoPath))
                {
                    options.Add(innoPath);
                    innoPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Grasshopper", "Libraries", "Karamba.gha");
                }
                if (!File.Exists(innoPath))
                    innoPath = "";

                if (!string.IsNullOrEmpty(innoPath))
                    try
                    {
                        FileVersionInfo inno = FileVersionInfo.GetVersionInfo(innoPath);
                        // From the file only a FileVersion starting with 1.15 is recognised; any
                        // other version found on disk falls through to None.
                        if (inno.FileVersion.StartsWith("1.15"))
                            return KarambaVersion.v1_15;
                    }
                    catch (Exception e3)
                    {
                        log = "Problem extracting version from " + innoPath + " " + e3.Message;
                    }

                // When a candidate was missing, this list replaces any earlier log text, including
                // an extraction error from just above.
                if (options.Count > 0)
                    log = "Paths checked when searching for Karamba : " + string.Join(", ", options);
            }
            catch (Exception e1)
            {
                // Anything thrown outside the inner catches ends detection with None and only the
                // exception message as log.
                log = e1.Message;
            }
            return KarambaVersion.None;
        }

        /// <summary>
        /// Detect the version of Karamba installed
        /// </summary>
        private static KarambaVersion getKarambaVersion(Assembly a, ref string versionString)
        {
            // Maps an assembly's major.minor version. For major 1, minors 0, 1 and 2 have their
            // own members and every other minor gives v1_15. For major 2, a minor below 2 prints
            // an update notice and gives v2_0; otherwise v2_2. For major 3, minor 0 gives v3_0 and
            // any higher minor gives v3_0plus.
            AssemblyName an = a.GetName();
            int major = an.Version.Major;
            int minor = an.Version.Minor;
            if (major == 1)
            {
                if (minor == 0)
                    return KarambaVersion.v1_0;
                else if (minor == 1)
                    return KarambaVersion.v1_1;
                else if (minor == 2)
                    return KarambaVersion.v1_2;
                else if (minor < 15)
                    return KarambaVersion.v1_15;
                else
                    return KarambaVersion.v1_15;
            }
            if (major == 2)
            {
                if (minor < 2)
                {
                    ggBasic.printMessage("!!! Please update to Karamba v2.2 or newer");
                    return KarambaVersion.v2_0;
                }
                else
                return KarambaVersion.v2_2;
            }
            if (major == 3)
            {
                if (minor == 0)
                    return KarambaVersion.v3_0;
                else
                    return KarambaVersion.v3_0plus;
            }
            // Any other major, for example 4.1, leaves versionString as "4.1" for the caller's log
            // and also stores None in the cache directly.
            versionString = major.ToString() + "." + minor.ToString();
            return mKarambaVersion = KarambaVersion.None;
        }
        /// <summary>
        /// Cache flag and value shared by CheckKaramba, getKarambaVersion and detectKaramba; being
        /// static, there is one result per process.
        /// </summary>
        private static bool mCheckedVersion = false;
        private static KarambaVersion mKarambaVersion = KarambaVersion.None;

        /// <summary>
        /// Grasshopper tab and panel names. subcategory is used by the export components and
        /// subcategoryImport by the file import component.
        /// </summary>
        internal static string category = "GeomGymAnalysis";
        internal static string subcategory = "Karamba";
        internal static string subcategoryImport = "Karamba";
    }
}
