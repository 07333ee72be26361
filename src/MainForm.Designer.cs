using System.Windows.Forms;

namespace jsManager
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListBox listBoxScripts;
        private System.Windows.Forms.Button buttonEdit;
        private System.Windows.Forms.Button buttonRun;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonNew;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            listBoxScripts = new ListBox();
            buttonEdit = new Button();
            buttonRun = new Button();
            buttonDelete = new Button();
            buttonNew = new Button();
            buttonDocs = new Button();
            SuspendLayout();
            listBoxScripts.FormattingEnabled = true;
            listBoxScripts.Location = new System.Drawing.Point(12, 12);
            listBoxScripts.Name = "listBoxScripts";
            listBoxScripts.Size = new System.Drawing.Size(393, 121);
            listBoxScripts.TabIndex = 0;
            listBoxScripts.SelectedIndexChanged += listBoxScripts_SelectedIndexChanged;
            listBoxScripts.DoubleClick += listBoxScripts_DoubleClick;
            buttonEdit.Location = new System.Drawing.Point(12, 139);
            buttonEdit.Name = "buttonEdit";
            buttonEdit.Size = new System.Drawing.Size(75, 23);
            buttonEdit.TabIndex = 1;
            buttonEdit.Text = "Bearbeiten";
            buttonEdit.UseVisualStyleBackColor = true;
            buttonEdit.Click += buttonEdit_Click;
            buttonRun.Location = new System.Drawing.Point(93, 139);
            buttonRun.Name = "buttonRun";
            buttonRun.Size = new System.Drawing.Size(75, 23);
            buttonRun.TabIndex = 2;
            buttonRun.Text = "Ausführen";
            buttonRun.UseVisualStyleBackColor = true;
            buttonRun.Click += buttonRun_Click;
            buttonDelete.Location = new System.Drawing.Point(174, 139);
            buttonDelete.Name = "buttonDelete";
            buttonDelete.Size = new System.Drawing.Size(75, 23);
            buttonDelete.TabIndex = 3;
            buttonDelete.Text = "Löschen";
            buttonDelete.UseVisualStyleBackColor = true;
            buttonDelete.Click += buttonDelete_Click;
            buttonNew.Location = new System.Drawing.Point(255, 139);
            buttonNew.Name = "buttonNew";
            buttonNew.Size = new System.Drawing.Size(75, 23);
            buttonNew.TabIndex = 4;
            buttonNew.Text = "Neu";
            buttonNew.UseVisualStyleBackColor = true;
            buttonNew.Click += buttonNew_Click;
            buttonDocs.Location = new System.Drawing.Point(336, 139);
            buttonDocs.Name = "buttonDocs";
            buttonDocs.Size = new System.Drawing.Size(69, 23);
            buttonDocs.TabIndex = 5;
            buttonDocs.Text = "Docs";
            buttonDocs.UseVisualStyleBackColor = true;
            buttonDocs.Click += buttonDocs_Click;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(417, 172);
            Controls.Add(buttonDocs);
            Controls.Add(buttonNew);
            Controls.Add(buttonDelete);
            Controls.Add(buttonRun);
            Controls.Add(buttonEdit);
            Controls.Add(listBoxScripts);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MainForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "jsManager";
            Load += MainForm_Load;
            ResumeLayout(false);
        }

        private System.Windows.Forms.Button buttonDocs;
    }
}
