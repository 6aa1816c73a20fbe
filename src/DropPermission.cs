/*
 * Takes ownership of dropped files and folders and grants the current account full control over
 * them, and also serves as the program's entry point. Started with "/background" and a pipe name,
 * it reads paths from that pipe one line at a time until an "End" line, then processes them on a
 * worker thread. While that thread runs it writes the running file and folder counts back down the
 * pipe. Without those arguments it opens the drop window instead. The counters are static, so the
 * worker thread writes them while Main reads them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;

namespace DropPermission {
    internal static class Program {
        [STAThread]
        private static void Main(String[] args) {
            // Background mode is what the window starts elevated; it expects exactly two
            // arguments.
            if (args.Length == 2 && args[0] == "/background") {
                List<String> paths = new List<String>();
                using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", args[1])) {
                    pipe.Connect();
                    StreamReader reader = new StreamReader(pipe);
                    String path;
                    while ((path = reader.ReadLine()) != "End") {
                        paths.Add(path);
                    }
                    //下面开始处理
                    Permission.ClearCount();
                    // StartChangeAll takes Object so that it fits Thread's parameterized start,
                    // which passes the array through unchanged.
                    Thread t = new Thread(Permission.StartChangeAll);
                    t.Start(paths.ToArray());
                    StreamWriter writer = new StreamWriter(pipe);
                    writer.AutoFlush = true;
                    // Reports "files<TAB>folders" about every 100 ms while the worker runs.
                    while (t.IsAlive) {
                        writer.WriteLine("{0}\t{1}", Permission.FileNum, Permission.FolderNum);
                        Thread.Sleep(100);
                    }
                    // A last report after the thread ends carries the final totals; leaving the
                    // using block then closes the pipe, which ends the window's read loop.
                    writer.WriteLine("{0}\t{1}", Permission.FileNum, Permission.FolderNum);
                }
            } else {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new FormMain());
            }
        }
    }
    public class Permission {
        public static Int32 FileNum {
            get;
            protected set;
        }
        public static Int32 FolderNum {
            get;
            protected set;
        }
        public static Boolean Working {
            get;
            protected set;
        }
        public static void ClearCount() {
            FileNum = 0;
            FolderNum = 0;
            Working = false;
        }
        public static void StartChangeAll(Object paths) {
            // A second call while a run is in progress returns at once without doing anything.
            if (Working) return;
            Working = true;
            ChangeAll((String[])paths);
            Working = false;
        }
        public static void ChangeAll(String[] paths) {
            foreach (String s in paths) {
                if (File.Exists(s)) {
                    ChangeSingle(s);
                } else if (Directory.Exists(s)) {
                    DirectoryInfo di = new DirectoryInfo(s);
                    DirectoryInfo[] subs;
                    Boolean takenOver = false;
                    try {
                        subs = di.GetDirectories();
                    } catch (UnauthorizedAccessException) {
                        // A folder that the user cannot list is taken over first, so that its
                        // contents can be listed.
                        ChangeSingle(di.FullName);
                        takenOver = true;
                        // Listing is retried after the takeover; if it still fails, the exception
                        // leaves ChangeAll.
                        subs = di.GetDirectories();
                    }
                    // Order is subfolders first, then files, then the folder itself, so each
                    // folder is handled after its contents, unless it was taken over above.
                    foreach (DirectoryInfo sub in subs) {
                        // Each subfolder is handled by a recursive call, so a tree of folder A
                        // holding file f and empty folder B counts B (FolderNum 1), then f
                        // (FileNum 1), then A (FolderNum 2).
                        ChangeAll(new String[] { sub.FullName });
                    }
                    foreach (FileInfo fi in di.GetFiles()) {
                        ChangeSingle(fi.FullName);
                    }
                    if (!takenOver) ChangeSingle(di.FullName);
                }
            }
        }
        /// <summary>
        /// Counts the path as a folder or a file before running the two tools, and skips a path
        /// that is neither.
        /// </summary>
        public static void ChangeSingle(String path) {
            if (Directory.Exists(path)) {
                ++FolderNum;
            } else if (File.Exists(path)) {
                ++FileNum;
            } else {
                return;
            }
            // A trailing backslash would escape the closing quote in the command line, so it is
            // doubled: "C:\" becomes "C:\\".
            String quotedPath = path.EndsWith("\\") ? path + "\\" : path;

            //所有权
            Process p = new Process();
            p.StartInfo.FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "takeown.exe");
            p.StartInfo.Arguments = String.Format("/f \"{0}\"", quotedPath);
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
            // Waiting for each tool makes ownership come before the permission grant.
            p.WaitForExit();
            p.Dispose();

            //权限
            p = new Process();
            p.StartInfo.FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "icacls.exe");
            // Grants the current account full control, inherited by child files (OI) and folders
            // (CI); /T applies it through the tree, /L acts on links themselves, and /Q suppresses
            // success messages.
            p.StartInfo.Arguments = String.Format("\"{0}\" /grant \"{1}\":(OI)(CI)(F) /L /T /Q",
                quotedPath, WindowsIdentity.GetCurrent().Name);
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
            p.WaitForExit();
            p.Dispose();
        }
    }
}
