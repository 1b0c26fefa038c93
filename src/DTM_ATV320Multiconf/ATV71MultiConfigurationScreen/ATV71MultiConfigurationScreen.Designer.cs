namespace ATV71MultiConfiguration
{
    partial class ATV71MultiConfigurationScreen
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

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
        /// <summary>
        /// This method is required for Designer support - Don't modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ATV71MultiConfigurationScreen));
            this.gbConfigurationType = new System.Windows.Forms.GroupBox();
            this.rbMultiMotors = new System.Windows.Forms.RadioButton();
            this.rbMultiConfigurations = new System.Windows.Forms.RadioButton();
            this.rbSingleConfiguration = new System.Windows.Forms.RadioButton();
            this.gbSettings = new System.Windows.Forms.GroupBox();
            this.lblAction = new System.Windows.Forms.Label();
            this.panelConf3Motor = new System.Windows.Forms.Panel();
            this.panelConf2Motor = new System.Windows.Forms.Panel();
            this.panelConf1Motor = new System.Windows.Forms.Panel();
            this.panelConf3Generic = new System.Windows.Forms.Panel();
            this.panelConf2Generic = new System.Windows.Forms.Panel();
            this.panelConf1Generic = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbConf1Name = new System.Windows.Forms.TextBox();
            this.tbConf2Name = new System.Windows.Forms.TextBox();
            this.cb2LiAssign = new System.Windows.Forms.ComboBox();
            this.tbConf3Name = new System.Windows.Forms.TextBox();
            this.cb1LiAssign = new System.Windows.Forms.ComboBox();
            this.gbConfigurationType.SuspendLayout();
            this.gbSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbConfigurationType
            // 
            this.gbConfigurationType.Controls.Add(this.rbMultiMotors);
            this.gbConfigurationType.Controls.Add(this.rbMultiConfigurations);
            this.gbConfigurationType.Controls.Add(this.rbSingleConfiguration);
            resources.ApplyResources(this.gbConfigurationType, "gbConfigurationType");
            this.gbConfigurationType.Name = "gbConfigurationType";
            this.gbConfigurationType.TabStop = false;
            // 
            // rbMultiMotors
            // 
            resources.ApplyResources(this.rbMultiMotors, "rbMultiMotors");
            this.rbMultiMotors.Name = "rbMultiMotors";
            this.rbMultiMotors.TabStop = true;
            this.rbMultiMotors.UseVisualStyleBackColor = true;
            this.rbMultiMotors.CheckedChanged += new System.EventHandler(this.rbCheckedChanged);
            // 
            // rbMultiConfigurations
            // 
            resources.ApplyResources(this.rbMultiConfigurations, "rbMultiConfigurations");
            this.rbMultiConfigurations.Name = "rbMultiConfigurations";
            this.rbMultiConfigurations.TabStop = true;
            this.rbMultiConfigurations.UseVisualStyleBackColor = true;
            this.rbMultiConfigurations.CheckedChanged += new System.EventHandler(this.rbCheckedChanged);
            // 
            // rbSingleConfiguration
            // 
            resources.ApplyResources(this.rbSingleConfiguration, "rbSingleConfiguration");
            this.rbSingleConfiguration.Name = "rbSingleConfiguration";
            this.rbSingleConfiguration.TabStop = true;
            this.rbSingleConfiguration.UseVisualStyleBackColor = true;
            this.rbSingleConfiguration.CheckedChanged += new System.EventHandler(this.rbCheckedChanged);
            // 
            // gbSettings
            // 
            this.gbSettings.Controls.Add(this.lblAction);
            this.gbSettings.Controls.Add(this.panelConf3Motor);
            this.gbSettings.Controls.Add(this.panelConf2Motor);
            this.gbSettings.Controls.Add(this.panelConf1Motor);
            this.gbSettings.Controls.Add(this.panelConf3Generic);
            this.gbSettings.Controls.Add(this.panelConf2Generic);
            this.gbSettings.Controls.Add(this.panelConf1Generic);
            this.gbSettings.Controls.Add(this.label2);
            this.gbSettings.Controls.Add(this.label1);
            this.gbSettings.Controls.Add(this.tbConf1Name);
            this.gbSettings.Controls.Add(this.tbConf2Name);
            this.gbSettings.Controls.Add(this.cb2LiAssign);
            this.gbSettings.Controls.Add(this.tbConf3Name);
            this.gbSettings.Controls.Add(this.cb1LiAssign);
            resources.ApplyResources(this.gbSettings, "gbSettings");
            this.gbSettings.Name = "gbSettings";
            this.gbSettings.TabStop = false;
            // 
            // lblAction
            // 
            resources.ApplyResources(this.lblAction, "lblAction");
            this.lblAction.Name = "lblAction";
            // 
            // panelConf3Motor
            // 
            this.panelConf3Motor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.panelConf3Motor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.panelConf3Motor, "panelConf3Motor");
            this.panelConf3Motor.Name = "panelConf3Motor";
            // 
            // panelConf2Motor
            // 
            this.panelConf2Motor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.panelConf2Motor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.panelConf2Motor, "panelConf2Motor");
            this.panelConf2Motor.Name = "panelConf2Motor";
            // 
            // panelConf1Motor
            // 
            this.panelConf1Motor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(223)))), ((int)(((byte)(191)))));
            this.panelConf1Motor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.panelConf1Motor, "panelConf1Motor");
            this.panelConf1Motor.Name = "panelConf1Motor";
            // 
            // panelConf3Generic
            // 
            this.panelConf3Generic.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(191)))), ((int)(((byte)(191)))));
            this.panelConf3Generic.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.panelConf3Generic, "panelConf3Generic");
            this.panelConf3Generic.Name = "panelConf3Generic";
            // 
            // panelConf2Generic
            // 
            this.panelConf2Generic.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(191)))), ((int)(((byte)(255)))));
            this.panelConf2Generic.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.panelConf2Generic, "panelConf2Generic");
            this.panelConf2Generic.Name = "panelConf2Generic";
            // 
            // panelConf1Generic
            // 
            this.panelConf1Generic.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(255)))), ((int)(((byte)(191)))));
            this.panelConf1Generic.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.panelConf1Generic, "panelConf1Generic");
            this.panelConf1Generic.Name = "panelConf1Generic";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbConf1Name
            // 
            resources.ApplyResources(this.tbConf1Name, "tbConf1Name");
            this.tbConf1Name.Name = "tbConf1Name";
            this.tbConf1Name.TextChanged += new System.EventHandler(this.tbTextChanged);
            // 
            // tbConf2Name
            // 
            resources.ApplyResources(this.tbConf2Name, "tbConf2Name");
            this.tbConf2Name.Name = "tbConf2Name";
            this.tbConf2Name.TextChanged += new System.EventHandler(this.tbTextChanged);
            // 
            // cb2LiAssign
            // 
            this.cb2LiAssign.DisplayMember = "Value";
            this.cb2LiAssign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb2LiAssign.FormattingEnabled = true;
            resources.ApplyResources(this.cb2LiAssign, "cb2LiAssign");
            this.cb2LiAssign.Name = "cb2LiAssign";
            this.cb2LiAssign.SelectedIndexChanged += new System.EventHandler(this.cbSelectedIndexChanged);
            // 
            // tbConf3Name
            // 
            resources.ApplyResources(this.tbConf3Name, "tbConf3Name");
            this.tbConf3Name.Name = "tbConf3Name";
            this.tbConf3Name.TextChanged += new System.EventHandler(this.tbTextChanged);
            // 
            // cb1LiAssign
            // 
            this.cb1LiAssign.DisplayMember = "Value";
            this.cb1LiAssign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb1LiAssign.FormattingEnabled = true;
            resources.ApplyResources(this.cb1LiAssign, "cb1LiAssign");
            this.cb1LiAssign.Name = "cb1LiAssign";
            this.cb1LiAssign.SelectedIndexChanged += new System.EventHandler(this.cbSelectedIndexChanged);
            // 
            // ATV71MultiConfigurationScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.gbSettings);
            this.Controls.Add(this.gbConfigurationType);
            this.Name = "ATV71MultiConfigurationScreen";
            this.PSBackColor.AttributeName = "";
            this.PSBackColor.AttributeType = "";
            this.PSBackColor.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.none;
            this.PSVisible.AttributeName = "";
            this.PSVisible.AttributeType = "";
            this.PSVisible.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.none;
            this.PSWidgetIdentifer.AttributeName = "";
            this.PSWidgetIdentifer.AttributeType = "";
            this.PSWidgetIdentifer.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.none;
            this.Controls.SetChildIndex(this.gbConfigurationType, 0);
            this.Controls.SetChildIndex(this.gbSettings, 0);
            this.gbConfigurationType.ResumeLayout(false);
            this.gbConfigurationType.PerformLayout();
            this.gbSettings.ResumeLayout(false);
            this.gbSettings.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox gbConfigurationType;
        private System.Windows.Forms.GroupBox gbSettings;
        private System.Windows.Forms.RadioButton rbMultiMotors;
        private System.Windows.Forms.RadioButton rbMultiConfigurations;
        private System.Windows.Forms.RadioButton rbSingleConfiguration;
        private System.Windows.Forms.ComboBox cb2LiAssign;
        private System.Windows.Forms.ComboBox cb1LiAssign;
        private System.Windows.Forms.TextBox tbConf3Name;
        private System.Windows.Forms.TextBox tbConf2Name;
        private System.Windows.Forms.TextBox tbConf1Name;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelConf1Generic;
        private System.Windows.Forms.Panel panelConf3Motor;
        private System.Windows.Forms.Panel panelConf2Motor;
        private System.Windows.Forms.Panel panelConf1Motor;
        private System.Windows.Forms.Panel panelConf3Generic;
        private System.Windows.Forms.Panel panelConf2Generic;
        private System.Windows.Forms.Label lblAction;

    }
}
