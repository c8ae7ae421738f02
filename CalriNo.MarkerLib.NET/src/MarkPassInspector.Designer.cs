using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Object used to View and edit mark pass settings
    /// </summary>
    public sealed partial class MarkPassInspector : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.comboBoxPassType = new System.Windows.Forms.ComboBox();
            this.comboBoxPassNum = new System.Windows.Forms.ComboBox();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.SuspendLayout();
            // 
            // comboBoxPassType
            // 
            this.comboBoxPassType.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboBoxPassType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPassType.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxPassType.FormattingEnabled = true;
            this.comboBoxPassType.Location = new System.Drawing.Point(0, 0);
            this.comboBoxPassType.Name = "comboBoxPassType";
            this.comboBoxPassType.Size = new System.Drawing.Size(250, 21);
            this.comboBoxPassType.TabIndex = 1;
            this.comboBoxPassType.TabStop = false;
            this.comboBoxPassType.DropDownClosed += new System.EventHandler(this.comboBoxPassType_DropDownClosed);
            // 
            // comboBoxPassNum
            // 
            this.comboBoxPassNum.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboBoxPassNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPassNum.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxPassNum.FormattingEnabled = true;
            this.comboBoxPassNum.Location = new System.Drawing.Point(0, 21);
            this.comboBoxPassNum.Name = "comboBoxPassNum";
            this.comboBoxPassNum.Size = new System.Drawing.Size(250, 21);
            this.comboBoxPassNum.TabIndex = 2;
            this.comboBoxPassNum.TabStop = false;
            this.comboBoxPassNum.DropDownClosed += new System.EventHandler(this.comboBoxPassNum_DropDownClosed);
            // 
            // propertyGrid
            // 
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.HelpVisible = false;
            this.propertyGrid.LineColor = System.Drawing.SystemColors.ControlLight;
            this.propertyGrid.Location = new System.Drawing.Point(0, 42);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGrid.Size = new System.Drawing.Size(250, 180);
            this.propertyGrid.TabIndex = 3;
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            // 
            // MarkPassInspector
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.comboBoxPassNum);
            this.Controls.Add(this.comboBoxPassType);
            this.Name = "MarkPassInspector";
            this.Size = new System.Drawing.Size(250, 222);
            this.Resize += new System.EventHandler(this.control_Resize);
            this.ResumeLayout(false);
        }
        private System.Windows.Forms.ComboBox comboBoxPassType;
        private System.Windows.Forms.PropertyGrid propertyGrid;
        private System.Windows.Forms.ComboBox comboBoxPassNum;
    }
}
