namespace Dravonix
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.m_MenuStrip = new System.Windows.Forms.MenuStrip();
            this.m_FileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_FileExitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_QuestionnaireComboBox = new System.Windows.Forms.ComboBox();
            this.m_QuestionnaireLabel = new System.Windows.Forms.Label();
            this.m_ProcessButton = new System.Windows.Forms.Button();
            this.m_OutputFileNameTextBox = new System.Windows.Forms.TextBox();
            this.m_OutputFileLabel = new System.Windows.Forms.Label();
            this.m_InputFileNameTextBox = new System.Windows.Forms.TextBox();
            this.m_InputFileLabel = new System.Windows.Forms.Label();
            this.m_ResultsDataGrid = new System.Windows.Forms.DataGridView();
            this.m_ExportButton = new System.Windows.Forms.Button();
            this.m_MenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ResultsDataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // m_MenuStrip
            // 
            this.m_MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_FileToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.m_MenuStrip.Location = new System.Drawing.Point(0, 0);
            this.m_MenuStrip.Name = "m_MenuStrip";
            this.m_MenuStrip.Size = new System.Drawing.Size(543, 24);
            this.m_MenuStrip.TabIndex = 0;
            this.m_MenuStrip.Text = "m_MenuStrip";
            // 
            // m_FileToolStripMenuItem
            // 
            this.m_FileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_FileExitMenuItem});
            this.m_FileToolStripMenuItem.Name = "m_FileToolStripMenuItem";
            this.m_FileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.m_FileToolStripMenuItem.Text = "File";
            // 
            // m_FileExitMenuItem
            // 
            this.m_FileExitMenuItem.Name = "m_FileExitMenuItem";
            this.m_FileExitMenuItem.Size = new System.Drawing.Size(92, 22);
            this.m_FileExitMenuItem.Text = "Exit";
            this.m_FileExitMenuItem.Click += new System.EventHandler(this.FileExitMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.aboutToolStripMenuItem.Text = "About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // m_QuestionnaireComboBox
            // 
            this.m_QuestionnaireComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_QuestionnaireComboBox.FormattingEnabled = true;
            this.m_QuestionnaireComboBox.Location = new System.Drawing.Point(97, 36);
            this.m_QuestionnaireComboBox.Name = "m_QuestionnaireComboBox";
            this.m_QuestionnaireComboBox.Size = new System.Drawing.Size(175, 21);
            this.m_QuestionnaireComboBox.TabIndex = 2;
            this.m_QuestionnaireComboBox.SelectedIndexChanged += new System.EventHandler(this.QuestionnaireComboBox_SelectedIndexChanged);
            // 
            // m_QuestionnaireLabel
            // 
            this.m_QuestionnaireLabel.AutoSize = true;
            this.m_QuestionnaireLabel.Location = new System.Drawing.Point(12, 39);
            this.m_QuestionnaireLabel.Name = "m_QuestionnaireLabel";
            this.m_QuestionnaireLabel.Size = new System.Drawing.Size(78, 13);
            this.m_QuestionnaireLabel.TabIndex = 1;
            this.m_QuestionnaireLabel.Text = "Questionnaire: ";
            // 
            // m_ProcessButton
            // 
            this.m_ProcessButton.Location = new System.Drawing.Point(413, 63);
            this.m_ProcessButton.Name = "m_ProcessButton";
            this.m_ProcessButton.Size = new System.Drawing.Size(118, 23);
            this.m_ProcessButton.TabIndex = 9;
            this.m_ProcessButton.Text = "Browse Input File...";
            this.m_ProcessButton.UseVisualStyleBackColor = true;
            this.m_ProcessButton.Click += new System.EventHandler(this.ProcessButton_Click);
            // 
            // m_OutputFileNameTextBox
            // 
            this.m_OutputFileNameTextBox.Location = new System.Drawing.Point(97, 313);
            this.m_OutputFileNameTextBox.Name = "m_OutputFileNameTextBox";
            this.m_OutputFileNameTextBox.ReadOnly = true;
            this.m_OutputFileNameTextBox.Size = new System.Drawing.Size(310, 20);
            this.m_OutputFileNameTextBox.TabIndex = 7;
            // 
            // m_OutputFileLabel
            // 
            this.m_OutputFileLabel.AutoSize = true;
            this.m_OutputFileLabel.Location = new System.Drawing.Point(26, 317);
            this.m_OutputFileLabel.Name = "m_OutputFileLabel";
            this.m_OutputFileLabel.Size = new System.Drawing.Size(64, 13);
            this.m_OutputFileLabel.TabIndex = 6;
            this.m_OutputFileLabel.Text = "Output File: ";
            // 
            // m_InputFileNameTextBox
            // 
            this.m_InputFileNameTextBox.Location = new System.Drawing.Point(97, 63);
            this.m_InputFileNameTextBox.Name = "m_InputFileNameTextBox";
            this.m_InputFileNameTextBox.ReadOnly = true;
            this.m_InputFileNameTextBox.Size = new System.Drawing.Size(310, 20);
            this.m_InputFileNameTextBox.TabIndex = 4;
            // 
            // m_InputFileLabel
            // 
            this.m_InputFileLabel.AutoSize = true;
            this.m_InputFileLabel.Location = new System.Drawing.Point(34, 67);
            this.m_InputFileLabel.Name = "m_InputFileLabel";
            this.m_InputFileLabel.Size = new System.Drawing.Size(56, 13);
            this.m_InputFileLabel.TabIndex = 3;
            this.m_InputFileLabel.Text = "Input File: ";
            // 
            // m_ResultsDataGrid
            // 
            this.m_ResultsDataGrid.AllowUserToAddRows = false;
            this.m_ResultsDataGrid.AllowUserToDeleteRows = false;
            this.m_ResultsDataGrid.AllowUserToResizeRows = false;
            this.m_ResultsDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_ResultsDataGrid.Location = new System.Drawing.Point(17, 91);
            this.m_ResultsDataGrid.Name = "m_ResultsDataGrid";
            this.m_ResultsDataGrid.ReadOnly = true;
            this.m_ResultsDataGrid.RowHeadersWidth = 100;
            this.m_ResultsDataGrid.Size = new System.Drawing.Size(514, 197);
            this.m_ResultsDataGrid.TabIndex = 10;
            this.m_ResultsDataGrid.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.ResultsDataGrid_RowPostPaint);
            // 
            // m_ExportButton
            // 
            this.m_ExportButton.Location = new System.Drawing.Point(413, 313);
            this.m_ExportButton.Name = "m_ExportButton";
            this.m_ExportButton.Size = new System.Drawing.Size(116, 23);
            this.m_ExportButton.TabIndex = 9;
            this.m_ExportButton.Text = "Export Scores";
            this.m_ExportButton.UseVisualStyleBackColor = true;
            this.m_ExportButton.Click += new System.EventHandler(this.ExportButton_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(543, 343);
            this.Controls.Add(this.m_ResultsDataGrid);
            this.Controls.Add(this.m_QuestionnaireComboBox);
            this.Controls.Add(this.m_QuestionnaireLabel);
            this.Controls.Add(this.m_ExportButton);
            this.Controls.Add(this.m_ProcessButton);
            this.Controls.Add(this.m_OutputFileNameTextBox);
            this.Controls.Add(this.m_OutputFileLabel);
            this.Controls.Add(this.m_InputFileNameTextBox);
            this.Controls.Add(this.m_InputFileLabel);
            this.Controls.Add(this.m_MenuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.m_MenuStrip;
            this.MinimumSize = new System.Drawing.Size(559, 379);
            this.Name = "MainForm";
            this.Text = "QScore";
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.m_MenuStrip.ResumeLayout(false);
            this.m_MenuStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ResultsDataGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip m_MenuStrip;
        private System.Windows.Forms.ToolStripMenuItem m_FileToolStripMenuItem;
        private System.Windows.Forms.ComboBox m_QuestionnaireComboBox;
        private System.Windows.Forms.Label m_QuestionnaireLabel;
        private System.Windows.Forms.Button m_ProcessButton;
        private System.Windows.Forms.TextBox m_OutputFileNameTextBox;
        private System.Windows.Forms.Label m_OutputFileLabel;
        private System.Windows.Forms.TextBox m_InputFileNameTextBox;
        private System.Windows.Forms.Label m_InputFileLabel;
        private System.Windows.Forms.ToolStripMenuItem m_FileExitMenuItem;
        private System.Windows.Forms.DataGridView m_ResultsDataGrid;
        private System.Windows.Forms.Button m_ExportButton;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;

    }
}
