namespace Dravonix
{
    partial class ImportError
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
            this.m_QuestionnaireLabel = new System.Windows.Forms.Label();
            this.m_MessageLabel = new System.Windows.Forms.Label();
            this.m_ErrorTextBox = new System.Windows.Forms.TextBox();
            this.m_OkButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_QuestionnaireLabel
            // 
            this.m_QuestionnaireLabel.AutoSize = true;
            this.m_QuestionnaireLabel.Location = new System.Drawing.Point(12, 12);
            this.m_QuestionnaireLabel.Name = "m_QuestionnaireLabel";
            this.m_QuestionnaireLabel.Size = new System.Drawing.Size(75, 13);
            this.m_QuestionnaireLabel.TabIndex = 0;
            this.m_QuestionnaireLabel.Text = "Questionnaire:";
            // 
            // m_MessageLabel
            // 
            this.m_MessageLabel.AutoSize = true;
            this.m_MessageLabel.Location = new System.Drawing.Point(12, 34);
            this.m_MessageLabel.Name = "m_MessageLabel";
            this.m_MessageLabel.Size = new System.Drawing.Size(0, 13);
            this.m_MessageLabel.TabIndex = 1;
            // 
            // m_ErrorTextBox
            // 
            this.m_ErrorTextBox.Location = new System.Drawing.Point(15, 56);
            this.m_ErrorTextBox.Multiline = true;
            this.m_ErrorTextBox.Name = "m_ErrorTextBox";
            this.m_ErrorTextBox.ReadOnly = true;
            this.m_ErrorTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.m_ErrorTextBox.Size = new System.Drawing.Size(457, 200);
            this.m_ErrorTextBox.TabIndex = 3;
            this.m_ErrorTextBox.WordWrap = false;
            // 
            // m_OkButton
            // 
            this.m_OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_OkButton.Location = new System.Drawing.Point(397, 266);
            this.m_OkButton.Name = "m_OkButton";
            this.m_OkButton.Size = new System.Drawing.Size(75, 23);
            this.m_OkButton.TabIndex = 2;
            this.m_OkButton.Text = "OK";
            this.m_OkButton.UseVisualStyleBackColor = true;
            // 
            // ImportError
            // 
            this.AcceptButton = this.m_OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_OkButton;
            this.ClientSize = new System.Drawing.Size(484, 301);
            this.Controls.Add(this.m_OkButton);
            this.Controls.Add(this.m_ErrorTextBox);
            this.Controls.Add(this.m_MessageLabel);
            this.Controls.Add(this.m_QuestionnaireLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportError";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import Error";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label m_QuestionnaireLabel;
        private System.Windows.Forms.Label m_MessageLabel;
        private System.Windows.Forms.TextBox m_ErrorTextBox;
        private System.Windows.Forms.Button m_OkButton;
    }
}
