namespace Chartz
{
    partial class Form1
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
            this.components = new System.ComponentModel.Container();
            this.zg1 = new ZedGraph.ZedGraphControl();
            this.btnStickpin = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // zg1
            // 
            this.zg1.EditButtons = System.Windows.Forms.MouseButtons.Left;
            this.zg1.Location = new System.Drawing.Point(0, 29);
            this.zg1.Name = "zg1";
            this.zg1.PanModifierKeys = System.Windows.Forms.Keys.Shift;
            this.zg1.ScrollGrace = 0D;
            this.zg1.ScrollMaxX = 0D;
            this.zg1.ScrollMaxY = 0D;
            this.zg1.ScrollMaxY2 = 0D;
            this.zg1.ScrollMinX = 0D;
            this.zg1.ScrollMinY = 0D;
            this.zg1.ScrollMinY2 = 0D;
            this.zg1.Size = new System.Drawing.Size(647, 414);
            this.zg1.TabIndex = 0;
            // 
            // btnStickpin
            // 
            this.btnStickpin.Image = global::Chartz.Properties.Resources.PINTOP16;
            this.btnStickpin.Location = new System.Drawing.Point(617, 0);
            this.btnStickpin.Name = "btnStickpin";
            this.btnStickpin.Size = new System.Drawing.Size(24, 24);
            this.btnStickpin.TabIndex = 1;
            this.toolTip1.SetToolTip(this.btnStickpin, "Stay on top");
            this.btnStickpin.UseVisualStyleBackColor = true;
            this.btnStickpin.Click += new System.EventHandler(this.btnStickpin_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(647, 443);
            this.Controls.Add(this.btnStickpin);
            this.Controls.Add(this.zg1);
            this.Name = "Form1";
            this.Text = "Chart";
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
        }

        private ZedGraph.ZedGraphControl zg1;
        private System.Windows.Forms.Button btnStickpin;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
