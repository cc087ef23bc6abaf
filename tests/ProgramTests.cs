/*
 * Runs the built meshfile creator as a child process under the Unix script command, types menu
 * keys into it, and checks both the screen output and the meshfile.txt it writes. Each test calls
 * Run, which builds its own throwaway folder of sample files, so the tests share no state. The
 * expected entries are "[mesh]" blocks followed by a blank line, with backslash path separators.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;


namespace CSharp_MeshfileCreator.Tests {

    public class ProgramTests {

        // Copies the built program into a fresh folder "models" beside tree.o3d, bus.o3d, notes.txt and
        // sub/car.o3d, starts it in a terminal, types the keys and returns the screen and meshfile.txt.
        private static (string screen, string meshfile) Run(string keys, bool meshfileisfolder = false) {

            // The random parent folder keeps runs apart, and the folder is named "models" because
            // Option3PutsFolderNameInFront expects that name.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "models");
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            foreach (string name in new[] { "CSharp_MeshfileCreator.dll", "CSharp_MeshfileCreator.runtimeconfig.json" })
                File.Copy(Path.Combine(AppContext.BaseDirectory, name), Path.Combine(folder, name));
            // Empty contents are enough here; notes.txt is a non-.o3d decoy and sub/car.o3d sits
            // one level deeper.
            foreach (string name in new[] { "tree.o3d", "bus.o3d", "notes.txt", "sub/car.o3d" })
                File.WriteAllText(Path.Combine(folder, name), "");
            // A directory named meshfile.txt makes writing the file fail, which drives the error
            // path.
            if (meshfileisfolder)
                Directory.CreateDirectory(Path.Combine(folder, "meshfile.txt"));

            // script runs the command under a pseudo-terminal and sends its typescript to
            // /dev/null.
            ProcessStartInfo start = new ProcessStartInfo("script", "-qec \"dotnet " + folder + "/CSharp_MeshfileCreator.dll\" /dev/null") {
                RedirectStandardInput = true, RedirectStandardOutput = true
            };
            using Process process = Process.Start(start);
            process.StandardInput.Write(keys);
            process.StandardInput.Flush();
            // A program still waiting for keys fails the test after 60 seconds instead of hanging
            // it.
            Assert.True(process.WaitForExit(60000));
            string screen = process.StandardOutput.ReadToEnd();
            return (screen, meshfileisfolder ? null : File.ReadAllText(Path.Combine(folder, "meshfile.txt")));

        }

        [Fact]
        public void Option1ListsTopFolderOnlyAfterWrongKey() {
            (string screen, string meshfile) = Run("x1 ");
            // Three parts mean the menu appeared twice, so "x" was rejected before "1" was
            // accepted.
            Assert.Equal(3, screen.Split("Options:").Length);
            Assert.Contains("[mesh]\ntree.o3d\n\n", meshfile);
            Assert.Contains("[mesh]\nbus.o3d\n\n", meshfile);
            Assert.DoesNotContain("car.o3d", screen + meshfile);
            Assert.DoesNotContain("notes.txt", screen + meshfile);
            Assert.Contains("Done! 2 in 'meshfile.txt'", screen);
        }

        [Fact]
        public void Option2ListsSubfolderFileWithItsFolder() {
            (string screen, string meshfile) = Run("2 ");
            Assert.Contains("[mesh]\nsub\\car.o3d\n\n", meshfile);
            Assert.Contains("Done! 3 in 'meshfile.txt'", screen);
        }

        [Fact]
        public void Option3PutsFolderNameInFront() {
            (string screen, string meshfile) = Run("3 ");
            Assert.Contains("[mesh]\nmodels\\tree.o3d\n\n", meshfile);
            Assert.Contains("[mesh]\nmodels\\bus.o3d\n\n", meshfile);
        }

        [Fact]
        public void FailureIsReportedAndProgramEnds() {
            (string screen, _) = Run("1 ", meshfileisfolder: true);
            Assert.Contains("Es ist ein Fehler aufgetreten: ", screen);
            Assert.Contains("Thank you for using", screen);
        }

    }

}
