/*
 * Runs the SqlCeVersionChecker program's entry point in-process against a runtime version written
 * to the registry, and checks its exit codes. It returns 0 for the same build, 1 when the
 * installed build is newer and 2 when the wanted one is newer. It returns -1 when arguments are
 * missing or not understood.
 */
using System.Reflection;
using Microsoft.Win32;
using Xunit;

namespace QuareVel.Tests.SqlCeVersionChecker
{
    /// <summary>
    /// The checker's job: compare a wanted SQL CE build with the one in the registry.
    /// </summary>
    public class SqlCeVersionCheckerTests
    {
        private const string RuntimeKey = @"Software\Microsoft\Microsoft SQL Server Compact Edition\v3.5\ENU";

        private static int RunChecker(params string[] args)
        {
            MethodInfo main = Assembly.Load("SqlCeVersionChecker").EntryPoint;
            // The entry point gets the arguments as its string array, and its int result is the
            // exit code.
            return (int)main.Invoke(null, new object[] { args });
        }

        [Fact]
        public void ComparesTheWantedBuildWithTheInstalledOne()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(RuntimeKey))
            {
                key.SetValue("DesktopRuntimeVersion", "3.5.8080.0");
            }

            Assert.Equal(0, RunChecker("-sqlceversion=3.5.8080.0", "-osversiontype=x86"));
            Assert.Equal(1, RunChecker("-sqlceversion=3.5.8079.0", "-osversiontype=x86"));
            // Slash-colon and double-dash forms are accepted as well as a single dash with an
            // equals sign.
            Assert.Equal(2, RunChecker("/sqlceversion:3.5.8081.0", "--osversiontype=x86"));
            // Builds compare as numbers: 10000 is newer than 8080.
            Assert.Equal(2, RunChecker("-sqlceversion=3.5.10000.0", "-osversiontype=x86"));
        }

        [Fact]
        public void MissingOrInvalidArgumentsDoNothing()
        {
            Assert.Equal(-1, RunChecker());
            Assert.Equal(-1, RunChecker("-sqlceversion=3.5.8080.0"));
            // arm is not an accepted OS type.
            Assert.Equal(-1, RunChecker("-sqlceversion=3.5.8080.0", "-osversiontype=arm"));
            // Without a prefix, the argument is not recognised.
            Assert.Equal(-1, RunChecker("sqlceversion=3.5.8080.0", "-osversiontype=x86"));
        }
    }
}
