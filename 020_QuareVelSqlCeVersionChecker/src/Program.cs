/*
 * Compares a requested SQL Server Compact 3.5 version against the one recorded under the local
 * machine registry and reports the result as the process exit code. Main reads the sqlceversion
 * and osversiontype arguments through CommandLineParser, picks the registry key and value name for
 * x86 or x64, and compares only the third dot-separated part of each version. The exit code is -1
 * when arguments, registry value or version formats don't qualify, 0 for equal builds, 1 when the
 * requested build is lower and 2 when it is higher.
 */
using QuareVel.FileSystem;
using System;
using System.Linq;
using QuareVel.RegistryManagement;

namespace QuareVel.SqlCeVersionChecker
{
    class SqlCeVersionChecker
    {
        [STAThread]
        static int Main(string[] args)
        {
            //-1 - invalid arguments passed, nothing done
            int retVal = -1;
            if (args != null && args.Any())
            {
                CommandLineParser parser = new CommandLineParser();
                string sqlCeVersion;
                string osVersionType;
                // Both named arguments must be present; if either is missing, the method falls
                // through and returns -1.
                if (parser.TryParse(args) && parser.Arguments != null && parser.TryGet("sqlceversion", out sqlCeVersion) && parser.TryGet("osversiontype", out osVersionType))
                {
                    string regValue = string.Empty;
                    string regKey = string.Empty;
                    // Exceptions from the registry read are rethrown, so the process ends with an
                    // unhandled exception instead of an exit code.
                    try
                    {
                        if (osVersionType == "x86")
                        {
                           regKey = @"Software\Microsoft\Microsoft SQL Server Compact Edition\v3.5\ENU";
                        regValue = RegistryHelper.GetLocalMachineRegistryKeyValue(regKey, "DesktopRuntimeVersion");
                        }
                        // Any osVersionType other than exactly "x86" or "x64" (case-sensitive)
                        // leaves regValue empty, so the result stays -1.
                        if (osVersionType == "x64")
                        {
                            regKey = @"SOFTWARE\Wow6432Node\Microsoft\Microsoft SQL Server Compact Edition\v3.5\ENU";
                        regValue = RegistryHelper.GetLocalMachineRegistryKeyValue(regKey, "DesktopRuntimeVersion_x64");
                    }
                        if (!string.IsNullOrEmpty(regValue))
                        {
                            string[] regVerParts = regValue.Split(new char[] { '.' });
                            string[] argVerParts = sqlCeVersion.Split((new char[] { '.' }));

                            // Length > 3 demands at least four parts, as in "3.5.8080.0"; a
                            // three-part string such as "3.5.8080" is rejected and the result
                            // stays -1.
                            if (regVerParts.Any() && regVerParts.Length > 3 && !string.IsNullOrEmpty(regVerParts[2]) &&
                                argVerParts.Any() && argVerParts.Length > 3 && !string.IsNullOrEmpty(argVerParts[2]))
                            {
                                //Compare build numbers (third part of the version string)
                                int argBuild, regBuild;
                                // Example: argument "3.5.8080.0" against registry "3.5.5692.0"
                                // gives 8080.CompareTo(5692) > 0, so 2; if either part isn't an
                                // integer, an ordinal string comparison decides instead.
                                var compareResult = int.TryParse(argVerParts[2], out argBuild) && int.TryParse(regVerParts[2], out regBuild)
                                    ? argBuild.CompareTo(regBuild)
                                    : string.CompareOrdinal(argVerParts[2], regVerParts[2]);

                                if (compareResult == 0)
                                {
                                    retVal = 0;//nothing to do, versions are "the same"
                                }
                                if (compareResult < 0)
                                {
                                    //run an install or upgrade, hard to tell so we can decide later
                                    retVal = 1;
                                }
                                if (compareResult > 0)
                                {
                                    retVal = 2;//uninstall then install new version
                                }
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                        //always rethrow the exception
                        throw;
                    }
                }
            }
            return retVal;


        }
    }
}
