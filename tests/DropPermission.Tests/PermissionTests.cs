/*
 * Tests Permission in two ways. The first starts the built program as a separate background worker
 * and talks to it over a named pipe: it sends paths and then "End", and reads back the worker's
 * reports. The second checks that StartChangeAll does nothing while the static Working flag is
 * set. The Run helper starts a command without the shell, collects its standard output and waits
 * for it to exit.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using Xunit;

namespace DropPermission.Tests {
    /// <summary>
    /// Lets a test set Permission's inherited static Working flag.
    /// </summary>
    class BusyPermission : Permission {
        public static void SetWorking(Boolean value) { Working = value; }
    }

    public class PermissionTests {
        static String Run(String fileName, String arguments) {
            Process p = Process.Start(new ProcessStartInfo(fileName, arguments) { UseShellExecute = false, RedirectStandardOutput = true });
            // Output is read to the end before WaitForExit, so a full output buffer cannot block
            // the child process.
            String output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }

        [Fact]
        public void BackgroundWorkerChangesEveryFileAndFolderAndReportsTheCounts() {
            String root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(root, "sub"));
            File.WriteAllText(Path.Combine(root, "a.txt"), "a");
            String locked = Path.Combine(root, "sub", "b.txt");
            File.WriteAllText(locked, "b");
            // Neither the file nor the folder sub can be read or listed until the worker takes them over.
            Run("chmod", "000 " + locked + " " + Path.Combine(root, "sub"));
            // A random name keeps concurrent test runs from sharing a pipe.
            String pipeName = "DropPermissionTest_" + Guid.NewGuid().ToString("N");
            String last = null;
            // Connects as FormMain.StartChange does: the server exists before the worker starts.
            using (NamedPipeServerStream pipe = new NamedPipeServerStream(pipeName, PipeDirection.InOut, 1)) {
                // Without the rights to read and list any file, as the tests run as root.
                Process p = Process.Start(new ProcessStartInfo("setpriv", "--bounding-set -dac_override,-dac_read_search mono \"" +
                    typeof(FormMain).Assembly.Location + "\" /background " + pipeName) { UseShellExecute = false });
                IAsyncResult connecting = pipe.BeginWaitForConnection(null, null);
                // The timeout makes a worker that never connects fail the test instead of hanging
                // it.
                Assert.True(connecting.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(30)), "the worker did not connect");
                pipe.EndWaitForConnection(connecting);
                StreamWriter writer = new StreamWriter(pipe);
                // Each line must reach the worker as soon as it is written.
                writer.AutoFlush = true;
                writer.WriteLine(root);
                // A path that does not exist must add nothing to the counts.
                writer.WriteLine(root + "-missing");
                writer.WriteLine("End");
                StreamReader reader = new StreamReader(pipe);
                // The loop reads until the worker closes the pipe and keeps only the last line,
                // which holds the final counts.
                for (String line; (line = reader.ReadLine()) != null; last = line) { }
                p.WaitForExit();
            }
            // Two files (a.txt and b.txt) and two folders (root and sub) give "2\t2".
            Assert.Equal("2\t2", last);
            // "-rwx" shows that the owner has regained read, write and execute rights on a file
            // that started at mode 000.
            Assert.StartsWith("-rwx", Run("stat", "-c %A " + locked));
            Directory.Delete(root, true);
        }

        [Fact]
        public void StartChangeAllIgnoresACallWhileARunIsInProgress() {
            String file = Path.GetTempFileName();
            Permission.ClearCount();
            // With Working set, the call must return without counting, so FileNum stays at the 0
            // left by ClearCount.
            BusyPermission.SetWorking(true);
            Permission.StartChangeAll(new String[] { file });
            BusyPermission.SetWorking(false);
            Assert.Equal(0, Permission.FileNum);
            File.Delete(file);
        }
    }
}
