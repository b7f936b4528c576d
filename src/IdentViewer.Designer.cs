namespace HaloMap
{
    partial class IdentViewer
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
            this.lblType = new System.Windows.Forms.Label();
            this.cmbType = new System.Windows.Forms.ComboBox();
            this.lblSpacer = new System.Windows.Forms.Label();
            this.cmbName = new System.Windows.Forms.ComboBox();
            this.lblNameAndComments = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblType.Location = new System.Drawing.Point(3, 3);
            this.lblType.Name = "lblType";
            this.lblType.Padding = new System.Windows.Forms.Padding(3);
            this.lblType.Size = new System.Drawing.Size(74, 20);
            this.lblType.TabIndex = 0;
            this.lblType.Text = "Dependency";
            // 
            // cmbType
            // 
            this.cmbType.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbType.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbType.CausesValidation = false;
            this.cmbType.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmbType.FormattingEnabled = true;
            this.cmbType.Location = new System.Drawing.Point(77, 3);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(57, 22);
            this.cmbType.TabIndex = 1;
            this.cmbType.Text = "nulled";
            // 
            // lblSpacer
            // 
            this.lblSpacer.AutoSize = true;
            this.lblSpacer.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblSpacer.Location = new System.Drawing.Point(134, 3);
            this.lblSpacer.Margin = new System.Windows.Forms.Padding(3);
            this.lblSpacer.Name = "lblSpacer";
            this.lblSpacer.Padding = new System.Windows.Forms.Padding(3);
            this.lblSpacer.Size = new System.Drawing.Size(6, 20);
            this.lblSpacer.TabIndex = 4;
            // 
            // cmbName
            // 
            this.cmbName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbName.CausesValidation = false;
            this.cmbName.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmbName.Location = new System.Drawing.Point(140, 3);
            this.cmbName.Name = "cmbName";
            this.cmbName.Size = new System.Drawing.Size(56, 22);
            this.cmbName.TabIndex = 2;
            this.cmbName.Text = "nulled";
            // 
            // lblNameAndComments
            // 
            this.lblNameAndComments.AutoSize = true;
            this.lblNameAndComments.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblNameAndComments.Location = new System.Drawing.Point(196, 3);
            this.lblNameAndComments.Name = "lblNameAndComments";
            this.lblNameAndComments.Padding = new System.Windows.Forms.Padding(3);
            this.lblNameAndComments.Size = new System.Drawing.Size(40, 20);
            this.lblNameAndComments.TabIndex = 3;
            this.lblNameAndComments.Text = "Name";
            // 
            // IdentViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblNameAndComments);
            this.Controls.Add(this.cmbName);
            this.Controls.Add(this.lblSpacer);
            this.Controls.Add(this.cmbType);
            this.Controls.Add(this.lblType);
            this.DoubleBuffered = true;
            this.MinimumSize = new System.Drawing.Size(300, 28);
            this.Name = "IdentViewer";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(300, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.ComboBox cmbType;
        private System.Windows.Forms.Label lblSpacer;
        private System.Windows.Forms.ComboBox cmbName;
        private System.Windows.Forms.Label lblNameAndComments;
    }
}
