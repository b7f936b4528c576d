namespace HaloMap
{
    partial class SIDViewer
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
            this.cmbSID = new System.Windows.Forms.ComboBox();
            this.lblNameAndComments = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.CausesValidation = false;
            this.lblType.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblType.Location = new System.Drawing.Point(3, 3);
            this.lblType.Margin = new System.Windows.Forms.Padding(10, 5, 10, 3);
            this.lblType.Name = "lblType";
            this.lblType.Padding = new System.Windows.Forms.Padding(6, 3, 6, 3);
            this.lblType.Size = new System.Drawing.Size(56, 20);
            this.lblType.TabIndex = 0;
            this.lblType.Text = "StringID";
            // 
            // cmbSID
            // 
            this.cmbSID.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbSID.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbSID.CausesValidation = false;
            this.cmbSID.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmbSID.FormattingEnabled = true;
            this.cmbSID.Location = new System.Drawing.Point(59, 3);
            this.cmbSID.Name = "cmbSID";
            this.cmbSID.Size = new System.Drawing.Size(121, 22);
            this.cmbSID.TabIndex = 1;
            this.cmbSID.SelectedIndexChanged += new System.EventHandler(this.Selected_StringID_Changed);
            this.cmbSID.DropDown += new System.EventHandler(this.cmbSID_DropDown);
            // 
            // lblNameAndComments
            // 
            this.lblNameAndComments.AutoSize = true;
            this.lblNameAndComments.CausesValidation = false;
            this.lblNameAndComments.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblNameAndComments.Location = new System.Drawing.Point(180, 3);
            this.lblNameAndComments.Margin = new System.Windows.Forms.Padding(3);
            this.lblNameAndComments.Name = "lblNameAndComments";
            this.lblNameAndComments.Padding = new System.Windows.Forms.Padding(6, 3, 6, 3);
            this.lblNameAndComments.Size = new System.Drawing.Size(102, 20);
            this.lblNameAndComments.TabIndex = 2;
            this.lblNameAndComments.Text = "name(comments)";
            // 
            // SIDViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.CausesValidation = false;
            this.Controls.Add(this.lblNameAndComments);
            this.Controls.Add(this.cmbSID);
            this.Controls.Add(this.lblType);
            this.DoubleBuffered = true;
            this.MinimumSize = new System.Drawing.Size(300, 28);
            this.Name = "SIDViewer";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(300, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.ComboBox cmbSID;
        private System.Windows.Forms.Label lblNameAndComments;
    }
}
