namespace Dravonix
{
    partial class AboutBox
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
            this.m_ProductLabel = new System.Windows.Forms.Label();
            this.m_VersionLabel = new System.Windows.Forms.Label();
            this.m_OkButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_ProductLabel
            // 
            this.m_ProductLabel.AutoSize = true;
            this.m_ProductLabel.Location = new System.Drawing.Point(12, 15);
            this.m_ProductLabel.Name = "m_ProductLabel";
            this.m_ProductLabel.Size = new System.Drawing.Size(43, 13);
            this.m_ProductLabel.TabIndex = 0;
            this.m_ProductLabel.Text = "QScore";
            // 
            // m_VersionLabel
            // 
            this.m_VersionLabel.AutoSize = true;
            this.m_VersionLabel.Location = new System.Drawing.Point(12, 38);
            this.m_VersionLabel.Name = "m_VersionLabel";
            this.m_VersionLabel.Size = new System.Drawing.Size(42, 13);
            this.m_VersionLabel.TabIndex = 1;
            this.m_VersionLabel.Text = "Version";
            // 
            // m_OkButton
            // 
            this.m_OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_OkButton.Location = new System.Drawing.Point(167, 64);
            this.m_OkButton.Name = "m_OkButton";
            this.m_OkButton.Size = new System.Drawing.Size(75, 23);
            this.m_OkButton.TabIndex = 2;
            this.m_OkButton.Text = "OK";
            this.m_OkButton.UseVisualStyleBackColor = true;
            // 
            // AboutBox
            // 
            this.AcceptButton = this.m_OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_OkButton;
            this.ClientSize = new System.Drawing.Size(254, 99);
            this.Controls.Add(this.m_OkButton);
            this.Controls.Add(this.m_VersionLabel);
            this.Controls.Add(this.m_ProductLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About QScore";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label m_ProductLabel;
        private System.Windows.Forms.Label m_VersionLabel;
        private System.Windows.Forms.Button m_OkButton;
    }
}
