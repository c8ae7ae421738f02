namespace CalriNo.MarkerLib.NET
{
    internal partial class ArrayCellCollectionEditorForm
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
            this.panelArrayBuilder = new System.Windows.Forms.Panel();
            this.propertyGridArrayBuilder = new System.Windows.Forms.PropertyGrid();
            this.buttonBuildArray = new System.Windows.Forms.Button();
            this.panelArrayBuilder.SuspendLayout();
            this.SuspendLayout();
            //
            // panelArrayBuilder
            //
            this.panelArrayBuilder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelArrayBuilder.Controls.Add(this.propertyGridArrayBuilder);
            this.panelArrayBuilder.Controls.Add(this.buttonBuildArray);
            this.panelArrayBuilder.Location = new System.Drawing.Point(254, 28);
            this.panelArrayBuilder.Name = "panelArrayBuilder";
            this.panelArrayBuilder.Size = new System.Drawing.Size(293, 238);
            this.panelArrayBuilder.TabIndex = 13;
            //
            // propertyGridArrayBuilder
            //
            this.propertyGridArrayBuilder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGridArrayBuilder.HelpVisible = false;
            this.propertyGridArrayBuilder.LineColor = System.Drawing.SystemColors.ControlLight;
            this.propertyGridArrayBuilder.Location = new System.Drawing.Point(3, 3);
            this.propertyGridArrayBuilder.Name = "propertyGridArrayBuilder";
            this.propertyGridArrayBuilder.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGridArrayBuilder.Size = new System.Drawing.Size(287, 200);
            this.propertyGridArrayBuilder.TabIndex = 8;
            this.propertyGridArrayBuilder.ToolbarVisible = false;
            //
            // buttonBuildArray
            //
            this.buttonBuildArray.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBuildArray.Location = new System.Drawing.Point(3, 209);
            this.buttonBuildArray.Name = "buttonBuildArray";
            this.buttonBuildArray.Size = new System.Drawing.Size(90, 26);
            this.buttonBuildArray.TabIndex = 7;
            this.buttonBuildArray.Text = "<< Build";
            this.buttonBuildArray.UseVisualStyleBackColor = true;
            this.buttonBuildArray.Click += new System.EventHandler(this.buttonBuildArray_Click);
            //
            // ArrayCellCollectionEditorForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(559, 311);
            this.Controls.Add(this.panelArrayBuilder);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "ArrayCellCollectionEditorForm";
            this.Text = "ArrayCellCollectionEditorForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ArrayCellCollectionEditorForm_FormClosing);
            this.Controls.SetChildIndex(this.panelArrayBuilder, 0);
            this.panelArrayBuilder.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel panelArrayBuilder;
        private System.Windows.Forms.Button buttonBuildArray;
        private System.Windows.Forms.PropertyGrid propertyGridArrayBuilder;
    }
}
