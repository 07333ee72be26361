/*
 * Tests MainForm on a Unix-like system: each test gets a temporary working folder, a file mirror
 * holding the update archive and shell-script recorders for notepad.exe and jsHost.exe, then opens
 * the form, calls its private click handlers by reflection and checks files, list items, logged
 * command lines and dialog counts. Since the constructor changes PATH, the current directory and a
 * variable for the whole process, tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace jsManager.Tests
{
    public class MainFormTests : IDisposable
    {
        static readonly string Stubs = FindStubs(AppDomain.CurrentDomain.BaseDirectory);
        /// <summary>
        /// Captured once, so each test prepends to and restores the same PATH.
        /// </summary>
        static readonly string OriginalPath = Environment.GetEnvironmentVariable("PATH");
        /// <summary>
        /// A new GUID per test instance keeps each test's folders apart.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "jsManagerTests-" + Guid.NewGuid().ToString("N"));
        readonly string work;
        readonly string log;

        // Each test works in a folder of its own, with an update archive at the mirror that it
        // points NFEXTENSIONAPI_MIRROR at, and recording stand-ins for notepad.exe and jsHost.exe
        // ahead on PATH.
        public MainFormTests()
        {
            // The space in this name puts a space in every script path.
            work = Directory.CreateDirectory(Path.Combine(root, "work dir")).FullName;
            log = Path.Combine(root, "started.log");
            string package = Directory.CreateDirectory(Path.Combine(root, "jsHost-main")).FullName;
            File.WriteAllText(Path.Combine(package, "jsHost Documentation.pdf"), "doc");
            string archives = Directory.CreateDirectory(Path.Combine(root, "mirror/jsHost/archive/refs/heads")).FullName;
            // Including the base folder stores the entry as jsHost-main/jsHost Documentation.pdf,
            // the shape the store client's folder filter matches.
            ZipFile.CreateFromDirectory(package, Path.Combine(archives, "main.zip"), CompressionLevel.Fastest, true);
            Environment.SetEnvironmentVariable("NFEXTENSIONAPI_MIRROR", "file://" + Path.Combine(root, "mirror"));

            string recorders = Directory.CreateDirectory(Path.Combine(root, "recorders")).FullName;
            foreach (string name in new[] { "notepad.exe", "jsHost.exe" })
            {
                string recorder = Path.Combine(recorders, name);
                // Appends the recorder's name and its arguments, joined by spaces, as one log
                // line.
                File.WriteAllText(recorder, "#!/bin/sh\necho \"" + name + " $*\" >> '" + log + "'\n");
                // Waits for chmod so the script is executable before a test starts it.
                Process.Start("chmod", "755 '" + recorder + "'").WaitForExit();
            }
            // Prepended, so these recorders are found before any real program of the same name.
            Environment.SetEnvironmentVariable("PATH", recorders + ":" + OriginalPath);
            Directory.SetCurrentDirectory(work);
        }

        public void Dispose()
        {
            // Leaves the folder before the recursive delete removes it.
            Directory.SetCurrentDirectory(Path.GetTempPath());
            Environment.SetEnvironmentVariable("PATH", OriginalPath);
            Directory.Delete(root, true);
        }

        static string FindStubs(string folder)
        {
            while (!Directory.Exists(Path.Combine(folder, "stubs"))) folder = Path.GetDirectoryName(folder);
            return Path.Combine(folder, "stubs");
        }

        string Script(string name, string text = "")
        {
            string path = Path.Combine(work, name);
            File.WriteAllText(path, text);
            return path;
        }

        // Runs the action while a timer answers every message box that opens; returns how many.
        static int Answering(DialogResult answer, Action action)
        {
            var answered = new List<Form>();
            // This timer ticks on the UI thread, and a modal box's message loop keeps it ticking
            // while the action waits.
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // Skipping answered forms counts each box once even while it is still
                        // closing.
                        if (box is MainForm || answered.Contains(box)) continue;
                        answered.Add(box);
                        // Setting DialogResult closes a modal form with that answer.
                        box.DialogResult = answer;
                    }
                };
                timer.Start();
                action();
            }
            return answered.Count;
        }

        // As Program starts it: the constructor, then Load when the form is shown.
        static MainForm Open()
        {
            var form = new MainForm();
            form.Show();
            return form;
        }

        static ListBox List(MainForm form) =>
            (ListBox)typeof(MainForm).GetField("listBoxScripts", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        /// <summary>
        /// Calls the handler directly, with the form as sender, as a click would.
        /// </summary>
        static void Press(MainForm form, string handler) =>
            typeof(MainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });

        static string WaitFor(string file)
        {
            // Polls up to 100 times 100 ms, about ten seconds; if the file never appears,
            // ReadAllText throws and the test fails.
            for (int i = 0; i < 100 && !File.Exists(file); i++) Thread.Sleep(100);
            Thread.Sleep(200);
            return File.ReadAllText(file);
        }

        [Fact]
        public void StartListsTheWorkingFoldersScriptsByFullPath()
        {
            string first = Script("a.js2"), second = Script("with space.js2");
            Script("notes.txt");

            // Sorted since only the set matters; notes.txt must be left out.
            using (var form = Open())
                Assert.Equal(new[] { first, second }, List(form).Items.Cast<string>().OrderBy(p => p));
        }

        [Fact]
        public void UpdateCheckCopiesThePackageAndReportsAFailureInTwoBoxes()
        {
            using (Open())
                Assert.Equal("doc", File.ReadAllText(Path.Combine(work, "jsHost Documentation.pdf")));

            // With the archive gone the download fails: the constructor alone must show exactly
            // two boxes and still return a form.
            File.Delete(Path.Combine(root, "mirror/jsHost/archive/refs/heads/main.zip"));
            MainForm form = null;
            Assert.Equal(2, Answering(DialogResult.OK, () => form = new MainForm()));
            Assert.NotNull(form);
            form.Dispose();
        }

        [Fact]
        public void RunHandsAScriptWithASpaceToJsHost()
        {
            // The stubs folder replaces the recorders, so jsHost really runs the script.
            Environment.SetEnvironmentVariable("PATH", Stubs + ":" + OriginalPath);
            Script("my script.js2", "require('fs').writeFileSync(__dirname + '/out.txt', String(6 * 7));");

            using (var form = Open())
            {
                List(form).SelectedIndex = 0;
                Press(form, "buttonRun_Click");
                // out.txt appears beside the script only if its path reached jsHost with the space
                // intact.
                Assert.Equal("42", WaitFor(Path.Combine(work, "out.txt")));
            }
        }

        [Fact]
        public void EditAndNewOpenNotepad()
        {
            string script = Script("edit me.js2");

            using (var form = Open())
            {
                List(form).SelectedIndex = 0;
                Press(form, "buttonEdit_Click");
                Assert.Equal("notepad.exe " + script + "\n", WaitFor(log));
                // Cleared so the next wait reads New's line, not Edit's.
                File.Delete(log);
                Press(form, "buttonNew_Click");
                Assert.Equal("notepad.exe " + work + "/new_file.js2\n", WaitFor(log));
            }
        }

        [Fact]
        public void DeleteAsksAndOnlyYesDeletes()
        {
            string script = Script("old.js2");

            using (var form = Open())
            {
                List(form).SelectedIndex = 0;
                Assert.Equal(1, Answering(DialogResult.No, () => Press(form, "buttonDelete_Click")));
                Assert.True(File.Exists(script));
                Assert.Equal(new[] { script }, List(form).Items.Cast<string>());

                // Yes must remove both the file and its list entry.
                Assert.Equal(1, Answering(DialogResult.Yes, () => Press(form, "buttonDelete_Click")));
                Assert.False(File.Exists(script));
                Assert.Empty(List(form).Items);
            }
        }

        [Fact]
        public void DocsHandsTheDocumentAloneToTheShell()
        {
            string docs = Path.Combine(work, "jsHost Documentation.pdf");

            using (var form = Open())
            {
                // Before the document is replaced, Docs is expected to raise exactly one box.
                Assert.Equal(1, Answering(DialogResult.OK, () => Press(form, "buttonDocs_Click")));
                // A script that logs its argument count; docs 0 shows the document started with no
                // arguments.
                File.WriteAllText(docs, "#!/bin/sh\necho \"docs $#\" >> '" + log + "'\n");
                Process.Start("chmod", "755 '" + docs + "'").WaitForExit();
                Press(form, "buttonDocs_Click");
                Assert.Equal("docs 0\n", WaitFor(log));
            }
        }

        [Fact]
        public void WithNothingSelectedEditRunAndDeleteDoNothing()
        {
            string script = Script("kept.js2");

            using (var form = Open())
            {
                // With Yes as the answer, a wrongly shown delete prompt would delete the file and
                // fail the last check.
                foreach (string handler in new[] { "buttonEdit_Click", "buttonRun_Click", "buttonDelete_Click" })
                    Assert.Equal(0, Answering(DialogResult.Yes, () => Press(form, handler)));
                // Time for any wrongly started process to write the log.
                Thread.Sleep(500);
                Assert.False(File.Exists(log));
                Assert.True(File.Exists(script));
            }
        }
    }
}
