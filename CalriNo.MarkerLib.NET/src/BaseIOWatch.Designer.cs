namespace CalriNo.MarkerLib.NET
{
    partial class BaseIOWatch
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox comboBoxDeviceList;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxDeviceList = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // comboBoxDeviceList
            // 
            this.comboBoxDeviceList.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboBoxDeviceList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDeviceList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxDeviceList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxDeviceList.FormattingEnabled = true;
            this.comboBoxDeviceList.Location = new System.Drawing.Point(0, 0);
            this.comboBoxDeviceList.Name = "comboBoxDeviceList";
            this.comboBoxDeviceList.Size = new System.Drawing.Size(276, 21);
            this.comboBoxDeviceList.TabIndex = 1;
            this.comboBoxDeviceList.DropDownClosed += new System.EventHandler(this.toolStripComboBoxDeviceList_DropDownClosed);
            this.comboBoxDeviceList.DropDown += new System.EventHandler(this.toolStripComboBoxDeviceList_DropDown);
            // 
            // BaseIOWatch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboBoxDeviceList);
            this.Name = "BaseIOWatch";
            this.Size = new System.Drawing.Size(276, 327);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
