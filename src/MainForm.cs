/*
 * Lists the .js2 files in the working directory and lets the user edit them in Notepad, run them
 * with jsHost.exe, delete them, start a new one, or open the documentation PDF. MainForm_Load must
 * set scriptDirectory before LoadScripts runs, and LoadScripts runs again after each successful
 * delete to rebuild the list. Every button handler reads the full path from the selected list
 * item, and failures are reported in message boxes instead of being thrown.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using nFExtensionAPI;

namespace jsManager
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Set in MainForm_Load from the process's current directory, so it is null until the form
        /// has loaded.
        /// </summary>
        private string scriptDirectory;

        public MainForm()
        {
            InitializeComponent();
            ExtensionStoreAPI nf = new ExtensionStoreAPI("YOUR_EXTENSION_STORE_API_KEY", "http://203.0.113.10:30047/");
            // Any exception from the update check is shown as two message boxes, first the message
            // and then the stack trace, so construction goes on and the form still opens.
            try
            {
                nf.CheckForUpdate("https://downloads.example/jsHost/archive/refs/heads/main.zip", "jsHost-main", true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                MessageBox.Show(ex.StackTrace);
            }
        }

        private void EditScript(string scriptPath)
        {
            Process.Start("notepad.exe", scriptPath);
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            scriptDirectory = Directory.GetCurrentDirectory();
            LoadScripts();
        }

        /// <summary>
        /// Clearing first means repeated calls never duplicate entries; the items are the full
        /// paths returned by Directory.GetFiles.
        /// </summary>
        private void LoadScripts()
        {
            listBoxScripts.Items.Clear();

            string[] files = Directory.GetFiles(scriptDirectory, "*.js2");
            listBoxScripts.Items.AddRange(files);
        }

        private void buttonEdit_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, in which case the click does nothing.
            if (listBoxScripts.SelectedIndex >= 0)
            {
                string selectedScript = listBoxScripts.SelectedItem.ToString();
                EditScript(selectedScript);
            }
        }

        private void buttonRun_Click(object sender, EventArgs e)
        {
            if (listBoxScripts.SelectedIndex >= 0)
            {
                string selectedScript = listBoxScripts.SelectedItem.ToString();
                RunScript(selectedScript);
            }
        }

        private void RunScript(string scriptPath)
        {
            // Quoting keeps a spaced path as one argument, e.g. C:\My Scripts\a.js2 is passed as
            // "C:\My Scripts\a.js2"; paths without spaces pass unchanged.
            if (scriptPath.Contains(" ")) scriptPath = "\"" + scriptPath + "\"";
            try
            {
                Process.Start("jsHost.exe", scriptPath);
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while running the script: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void DeleteScript(string scriptPath)
        {
            DialogResult result = MessageBox.Show("Are you sure you want to delete the selected script?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

            if (result == DialogResult.Yes)
            {
                // The list is reloaded only after File.Delete succeeds, so a failed delete leaves
                // the list as it was and shows the error.
                try
                {
                    File.Delete(scriptPath);
                    LoadScripts();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while deleting the script: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (listBoxScripts.SelectedIndex >= 0)
            {
                string selectedScript = listBoxScripts.SelectedItem.ToString();
                DeleteScript(selectedScript);
            }
        }

        private void buttonNew_Click(object sender, EventArgs e)
        {
            try
            {
                // No reload follows, so a file saved here appears only on the next LoadScripts
                // call, after a delete or a restart.
                Process.Start("notepad.exe", Environment.CurrentDirectory + "/new_file.js2");
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while opening Notepad: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonDocs_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(Path.Combine(Environment.CurrentDirectory, "jsHost Documentation.pdf"));
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while opening the documentation: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Nothing happens on selection change; handlers read the selection when they run.
        /// </summary>
        private void listBoxScripts_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void listBoxScripts_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking runs the selected script exactly as the Run button does.
            if (listBoxScripts.SelectedIndex >= 0)
            {
                string selectedScript = listBoxScripts.SelectedItem.ToString();
                RunScript(selectedScript);
            }
        }
    }
}
