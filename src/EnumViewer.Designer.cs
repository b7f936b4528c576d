namespace HaloMap
{
    partial class EnumViewer<T>
    {
        private System.ComponentModel.IContainer components = null;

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
            this.cmbOptions = new System.Windows.Forms.ComboBox();
            this.lblType = new System.Windows.Forms.Label();
            this.lblNameAndComments = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cmbOptions
            // 
            this.cmbOptions.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmbOptions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOptions.FormattingEnabled = true;
            this.cmbOptions.Location = new System.Drawing.Point(66, 3);
            this.cmbOptions.Name = "cmbOptions";
            this.cmbOptions.Size = new System.Drawing.Size(154, 22);
            this.cmbOptions.TabIndex = 0;
            this.cmbOptions.SelectedIndexChanged += new System.EventHandler(this.cmbOptions_SelectedIndexChanged);
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblType.Location = new System.Drawing.Point(3, 3);
            this.lblType.Margin = new System.Windows.Forms.Padding(3);
            this.lblType.Name = "lblType";
            this.lblType.Padding = new System.Windows.Forms.Padding(3);
            this.lblType.Size = new System.Drawing.Size(63, 20);
            this.lblType.TabIndex = 1;
            this.lblType.Text = "EnumType";
            // 
            // lblNameAndComments
            // 
            this.lblNameAndComments.AutoSize = true;
            this.lblNameAndComments.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblNameAndComments.Location = new System.Drawing.Point(220, 3);
            this.lblNameAndComments.Margin = new System.Windows.Forms.Padding(3);
            this.lblNameAndComments.Name = "lblNameAndComments";
            this.lblNameAndComments.Padding = new System.Windows.Forms.Padding(3);
            this.lblNameAndComments.Size = new System.Drawing.Size(105, 20);
            this.lblNameAndComments.TabIndex = 2;
            this.lblNameAndComments.Text = "Name (Description)";
            // 
            // EnumViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblNameAndComments);
            this.Controls.Add(this.cmbOptions);
            this.Controls.Add(this.lblType);
            this.DoubleBuffered = true;
            this.MinimumSize = new System.Drawing.Size(374, 28);
            this.Name = "EnumViewer";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(374, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.ComboBox cmbOptions;
        private System.Windows.Forms.Label lblNameAndComments;
    }
}
