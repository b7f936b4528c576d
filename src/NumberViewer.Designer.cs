namespace HaloMap
{
    partial class NumberViewer<T>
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
            this.txtNum = new System.Windows.Forms.TextBox();
            this.lblNameAndComments = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblType.Location = new System.Drawing.Point(3, 3);
            this.lblType.Margin = new System.Windows.Forms.Padding(6, 3, 6, 3);
            this.lblType.Name = "lblType";
            this.lblType.Padding = new System.Windows.Forms.Padding(3);
            this.lblType.Size = new System.Drawing.Size(34, 20);
            this.lblType.TabIndex = 0;
            this.lblType.Text = "type";
            // 
            // txtNum
            // 
            this.txtNum.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtNum.Location = new System.Drawing.Point(37, 3);
            this.txtNum.Margin = new System.Windows.Forms.Padding(6, 3, 6, 3);
            this.txtNum.Name = "txtNum";
            this.txtNum.Size = new System.Drawing.Size(100, 20);
            this.txtNum.TabIndex = 1;
            this.txtNum.TextChanged += new System.EventHandler(this.Text_Changed);
            this.txtNum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Key_Down);
            this.txtNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Key_Press);
            // 
            // lblNameAndComments
            // 
            this.lblNameAndComments.AutoSize = true;
            this.lblNameAndComments.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblNameAndComments.Location = new System.Drawing.Point(137, 3);
            this.lblNameAndComments.Margin = new System.Windows.Forms.Padding(6, 3, 3, 6);
            this.lblNameAndComments.Name = "lblNameAndComments";
            this.lblNameAndComments.Padding = new System.Windows.Forms.Padding(3);
            this.lblNameAndComments.Size = new System.Drawing.Size(96, 20);
            this.lblNameAndComments.TabIndex = 2;
            this.lblNameAndComments.Text = "name(comments)";
            // 
            // NumberViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.CausesValidation = false;
            this.Controls.Add(this.lblNameAndComments);
            this.Controls.Add(this.txtNum);
            this.Controls.Add(this.lblType);
            this.DoubleBuffered = true;
            this.MinimumSize = new System.Drawing.Size(250, 26);
            this.Name = "NumberViewer";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(250, 26);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.TextBox txtNum;
        private System.Windows.Forms.Label lblNameAndComments;
    }
}
