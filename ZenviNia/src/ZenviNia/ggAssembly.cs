/*
 * Lazily reads the executing assembly's version string on first access and caches it for later
 * calls.
 */
using System;
using System.Reflection;

namespace ZenviNia
{
  internal class ggAssembly
  {
    internal static string mName = "Unknown";
    private static string mVersion = "";
    internal static string Version
    {
      get
      {
        try
        {
          if (String.IsNullOrEmpty(mVersion))
          {
            mVersion = "0.0.0.0";
            try
            { mVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
            catch (Exception ) { }
          }
        }
        catch (Exception) { }
        return mVersion;
      }
    }
  }
}
