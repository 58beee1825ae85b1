namespace DRATELOR.Src.GUIs.ConfigForms
{
    partial class FormHS23P6620Config
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            groupBox1 = new System.Windows.Forms.GroupBox();
            groupBox4 = new System.Windows.Forms.GroupBox();
            checkBoxP51 = new System.Windows.Forms.CheckBox();
            groupBox3 = new System.Windows.Forms.GroupBox();
            checkBoxP41 = new System.Windows.Forms.CheckBox();
            checkBoxP40 = new System.Windows.Forms.CheckBox();
            groupBox2 = new System.Windows.Forms.GroupBox();
            checkBoxP00 = new System.Windows.Forms.CheckBox();
            checkBoxP01 = new System.Windows.Forms.CheckBox();
            checkBoxP02 = new System.Windows.Forms.CheckBox();
            checkBoxP03 = new System.Windows.Forms.CheckBox();
            checkBoxP04 = new System.Windows.Forms.CheckBox();
            checkBoxP05 = new System.Windows.Forms.CheckBox();
            checkBoxP06 = new System.Windows.Forms.CheckBox();
            checkBoxP07 = new System.Windows.Forms.CheckBox();
            comboBoxHIRC = new System.Windows.Forms.ComboBox();
            label11 = new System.Windows.Forms.Label();
            comboBoxLOWP = new System.Windows.Forms.ComboBox();
            label10 = new System.Windows.Forms.Label();
            comboBox_RDCYC = new System.Windows.Forms.ComboBox();
            label9 = new System.Windows.Forms.Label();
            comboBoxP4PD_EN = new System.Windows.Forms.ComboBox();
            label8 = new System.Windows.Forms.Label();
            comboBoxProtect = new System.Windows.Forms.ComboBox();
            comboBoxFCPU = new System.Windows.Forms.ComboBox();
            label7 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            comboBoxWDTEN = new System.Windows.Forms.ComboBox();
            label5 = new System.Windows.Forms.Label();
            comboBoxRST_SEL = new System.Windows.Forms.ComboBox();
            label4 = new System.Windows.Forms.Label();
            comboBoxRST_TM = new System.Windows.Forms.ComboBox();
            label3 = new System.Windows.Forms.Label();
            comboBoxLVD = new System.Windows.Forms.ComboBox();
            label2 = new System.Windows.Forms.Label();
            comboBoxRTC = new System.Windows.Forms.ComboBox();
            labelRTC = new System.Windows.Forms.Label();
            groupBox1.SuspendLayout();
            groupBox4.SuspendLayout();
            groupBox3.SuspendLayout();
            groupBox2.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(groupBox4);
            groupBox1.Controls.Add(groupBox3);
            groupBox1.Controls.Add(groupBox2);
            groupBox1.Controls.Add(comboBoxHIRC);
            groupBox1.Controls.Add(label11);
            groupBox1.Controls.Add(comboBoxLOWP);
            groupBox1.Controls.Add(label10);
            groupBox1.Controls.Add(comboBox_RDCYC);
            groupBox1.Controls.Add(label9);
            groupBox1.Controls.Add(comboBoxP4PD_EN);
            groupBox1.Controls.Add(label8);
            groupBox1.Controls.Add(comboBoxProtect);
            groupBox1.Controls.Add(comboBoxFCPU);
            groupBox1.Controls.Add(label7);
            groupBox1.Controls.Add(label6);
            groupBox1.Controls.Add(comboBoxWDTEN);
            groupBox1.Controls.Add(label5);
            groupBox1.Controls.Add(comboBoxRST_SEL);
            groupBox1.Controls.Add(label4);
            groupBox1.Controls.Add(comboBoxRST_TM);
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(comboBoxLVD);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(comboBoxRTC);
            groupBox1.Controls.Add(labelRTC);
            groupBox1.Location = new System.Drawing.Point(12, 12);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(493, 404);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "芯片配置字";
            // 
            // groupBox4
            // 
            groupBox4.Controls.Add(checkBoxP51);
            groupBox4.Location = new System.Drawing.Point(8, 366);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new System.Drawing.Size(479, 34);
            groupBox4.TabIndex = 24;
            groupBox4.TabStop = false;
            groupBox4.Text = "P51/P52驱动增强";
            // 
            // checkBoxP51
            // 
            checkBoxP51.AutoSize = true;
            checkBoxP51.Location = new System.Drawing.Point(15, 12);
            checkBoxP51.Name = "checkBoxP51";
            checkBoxP51.Size = new System.Drawing.Size(66, 16);
            checkBoxP51.TabIndex = 8;
            checkBoxP51.Text = "P51/P52";
            checkBoxP51.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(checkBoxP41);
            groupBox3.Controls.Add(checkBoxP40);
            groupBox3.Location = new System.Drawing.Point(8, 334);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new System.Drawing.Size(479, 31);
            groupBox3.TabIndex = 23;
            groupBox3.TabStop = false;
            groupBox3.Text = "P40 P41驱动增强";
            // 
            // checkBoxP41
            // 
            checkBoxP41.AutoSize = true;
            checkBoxP41.Location = new System.Drawing.Point(363, 10);
            checkBoxP41.Name = "checkBoxP41";
            checkBoxP41.Size = new System.Drawing.Size(42, 16);
            checkBoxP41.TabIndex = 8;
            checkBoxP41.Text = "P41";
            checkBoxP41.UseVisualStyleBackColor = true;
            // 
            // checkBoxP40
            // 
            checkBoxP40.AutoSize = true;
            checkBoxP40.Location = new System.Drawing.Point(421, 10);
            checkBoxP40.Name = "checkBoxP40";
            checkBoxP40.Size = new System.Drawing.Size(42, 16);
            checkBoxP40.TabIndex = 8;
            checkBoxP40.Text = "P40";
            checkBoxP40.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(checkBoxP00);
            groupBox2.Controls.Add(checkBoxP01);
            groupBox2.Controls.Add(checkBoxP02);
            groupBox2.Controls.Add(checkBoxP03);
            groupBox2.Controls.Add(checkBoxP04);
            groupBox2.Controls.Add(checkBoxP05);
            groupBox2.Controls.Add(checkBoxP06);
            groupBox2.Controls.Add(checkBoxP07);
            groupBox2.Location = new System.Drawing.Point(8, 304);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(479, 29);
            groupBox2.TabIndex = 22;
            groupBox2.TabStop = false;
            groupBox2.Text = "PORT0驱动增强";
            // 
            // checkBoxP00
            // 
            checkBoxP00.AutoSize = true;
            checkBoxP00.Location = new System.Drawing.Point(421, 11);
            checkBoxP00.Name = "checkBoxP00";
            checkBoxP00.Size = new System.Drawing.Size(42, 16);
            checkBoxP00.TabIndex = 7;
            checkBoxP00.Text = "P00";
            checkBoxP00.UseVisualStyleBackColor = true;
            // 
            // checkBoxP01
            // 
            checkBoxP01.AutoSize = true;
            checkBoxP01.Location = new System.Drawing.Point(363, 11);
            checkBoxP01.Name = "checkBoxP01";
            checkBoxP01.Size = new System.Drawing.Size(42, 16);
            checkBoxP01.TabIndex = 6;
            checkBoxP01.Text = "P01";
            checkBoxP01.UseVisualStyleBackColor = true;
            // 
            // checkBoxP02
            // 
            checkBoxP02.AutoSize = true;
            checkBoxP02.Location = new System.Drawing.Point(305, 11);
            checkBoxP02.Name = "checkBoxP02";
            checkBoxP02.Size = new System.Drawing.Size(42, 16);
            checkBoxP02.TabIndex = 5;
            checkBoxP02.Text = "P02";
            checkBoxP02.UseVisualStyleBackColor = true;
            // 
            // checkBoxP03
            // 
            checkBoxP03.AutoSize = true;
            checkBoxP03.Location = new System.Drawing.Point(247, 11);
            checkBoxP03.Name = "checkBoxP03";
            checkBoxP03.Size = new System.Drawing.Size(42, 16);
            checkBoxP03.TabIndex = 4;
            checkBoxP03.Text = "P03";
            checkBoxP03.UseVisualStyleBackColor = true;
            // 
            // checkBoxP04
            // 
            checkBoxP04.AutoSize = true;
            checkBoxP04.Location = new System.Drawing.Point(189, 11);
            checkBoxP04.Name = "checkBoxP04";
            checkBoxP04.Size = new System.Drawing.Size(42, 16);
            checkBoxP04.TabIndex = 3;
            checkBoxP04.Text = "P04";
            checkBoxP04.UseVisualStyleBackColor = true;
            // 
            // checkBoxP05
            // 
            checkBoxP05.AutoSize = true;
            checkBoxP05.Location = new System.Drawing.Point(131, 11);
            checkBoxP05.Name = "checkBoxP05";
            checkBoxP05.Size = new System.Drawing.Size(42, 16);
            checkBoxP05.TabIndex = 2;
            checkBoxP05.Text = "P05";
            checkBoxP05.UseVisualStyleBackColor = true;
            // 
            // checkBoxP06
            // 
            checkBoxP06.AutoSize = true;
            checkBoxP06.Location = new System.Drawing.Point(73, 11);
            checkBoxP06.Name = "checkBoxP06";
            checkBoxP06.Size = new System.Drawing.Size(42, 16);
            checkBoxP06.TabIndex = 1;
            checkBoxP06.Text = "P06";
            checkBoxP06.UseVisualStyleBackColor = true;
            // 
            // checkBoxP07
            // 
            checkBoxP07.AutoSize = true;
            checkBoxP07.Location = new System.Drawing.Point(15, 11);
            checkBoxP07.Name = "checkBoxP07";
            checkBoxP07.Size = new System.Drawing.Size(42, 16);
            checkBoxP07.TabIndex = 0;
            checkBoxP07.Text = "P07";
            checkBoxP07.UseVisualStyleBackColor = true;
            // 
            // comboBoxHIRC
            // 
            comboBoxHIRC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxHIRC.FormattingEnabled = true;
            comboBoxHIRC.Location = new System.Drawing.Point(154, 278);
            comboBoxHIRC.Name = "comboBoxHIRC";
            comboBoxHIRC.Size = new System.Drawing.Size(333, 20);
            comboBoxHIRC.TabIndex = 21;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point(6, 281);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(65, 12);
            label11.TabIndex = 20;
            label11.Text = "HIRC频率：";
            // 
            // comboBoxLOWP
            // 
            comboBoxLOWP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxLOWP.FormattingEnabled = true;
            comboBoxLOWP.Location = new System.Drawing.Point(154, 253);
            comboBoxLOWP.Name = "comboBoxLOWP";
            comboBoxLOWP.Size = new System.Drawing.Size(333, 20);
            comboBoxLOWP.TabIndex = 19;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(6, 256);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(53, 12);
            label10.TabIndex = 18;
            label10.Text = "低功耗：";
            // 
            // comboBox_RDCYC
            // 
            comboBox_RDCYC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBox_RDCYC.FormattingEnabled = true;
            comboBox_RDCYC.Location = new System.Drawing.Point(154, 228);
            comboBox_RDCYC.Name = "comboBox_RDCYC";
            comboBox_RDCYC.Size = new System.Drawing.Size(333, 20);
            comboBox_RDCYC.TabIndex = 17;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(6, 231);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(65, 12);
            label9.TabIndex = 16;
            label9.Text = "读占空比：";
            // 
            // comboBoxP4PD_EN
            // 
            comboBoxP4PD_EN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxP4PD_EN.FormattingEnabled = true;
            comboBoxP4PD_EN.Location = new System.Drawing.Point(154, 203);
            comboBoxP4PD_EN.Name = "comboBoxP4PD_EN";
            comboBoxP4PD_EN.Size = new System.Drawing.Size(333, 20);
            comboBoxP4PD_EN.TabIndex = 15;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(6, 206);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(59, 12);
            label8.TabIndex = 14;
            label8.Text = "P4PD_EN：";
            // 
            // comboBoxProtect
            // 
            comboBoxProtect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxProtect.FormattingEnabled = true;
            comboBoxProtect.Location = new System.Drawing.Point(154, 178);
            comboBoxProtect.Name = "comboBoxProtect";
            comboBoxProtect.Size = new System.Drawing.Size(333, 20);
            comboBoxProtect.TabIndex = 13;
            // 
            // comboBoxFCPU
            // 
            comboBoxFCPU.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxFCPU.FormattingEnabled = true;
            comboBoxFCPU.Location = new System.Drawing.Point(154, 153);
            comboBoxFCPU.Name = "comboBoxFCPU";
            comboBoxFCPU.Size = new System.Drawing.Size(333, 20);
            comboBoxFCPU.TabIndex = 12;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(6, 181);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(41, 12);
            label7.TabIndex = 11;
            label7.Text = "加密：";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(6, 156);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(41, 12);
            label6.TabIndex = 10;
            label6.Text = "FCPU：";
            // 
            // comboBoxWDTEN
            // 
            comboBoxWDTEN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxWDTEN.FormattingEnabled = true;
            comboBoxWDTEN.Location = new System.Drawing.Point(154, 128);
            comboBoxWDTEN.Name = "comboBoxWDTEN";
            comboBoxWDTEN.Size = new System.Drawing.Size(333, 20);
            comboBoxWDTEN.TabIndex = 9;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(6, 131);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(47, 12);
            label5.TabIndex = 8;
            label5.Text = "WDTEN：";
            // 
            // comboBoxRST_SEL
            // 
            comboBoxRST_SEL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxRST_SEL.FormattingEnabled = true;
            comboBoxRST_SEL.Location = new System.Drawing.Point(154, 103);
            comboBoxRST_SEL.Name = "comboBoxRST_SEL";
            comboBoxRST_SEL.Size = new System.Drawing.Size(333, 20);
            comboBoxRST_SEL.TabIndex = 7;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(6, 106);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(59, 12);
            label4.TabIndex = 6;
            label4.Text = "RST_SEL：";
            // 
            // comboBoxRST_TM
            // 
            comboBoxRST_TM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxRST_TM.FormattingEnabled = true;
            comboBoxRST_TM.Location = new System.Drawing.Point(154, 78);
            comboBoxRST_TM.Name = "comboBoxRST_TM";
            comboBoxRST_TM.Size = new System.Drawing.Size(333, 20);
            comboBoxRST_TM.TabIndex = 5;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(6, 81);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(65, 12);
            label3.TabIndex = 4;
            label3.Text = "RST_TIME：";
            // 
            // comboBoxLVD
            // 
            comboBoxLVD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxLVD.FormattingEnabled = true;
            comboBoxLVD.Location = new System.Drawing.Point(154, 53);
            comboBoxLVD.Name = "comboBoxLVD";
            comboBoxLVD.Size = new System.Drawing.Size(333, 20);
            comboBoxLVD.TabIndex = 3;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(6, 56);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(35, 12);
            label2.TabIndex = 2;
            label2.Text = "LVD：";
            // 
            // comboBoxRTC
            // 
            comboBoxRTC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxRTC.FormattingEnabled = true;
            comboBoxRTC.Location = new System.Drawing.Point(154, 28);
            comboBoxRTC.Name = "comboBoxRTC";
            comboBoxRTC.Size = new System.Drawing.Size(333, 20);
            comboBoxRTC.TabIndex = 1;
            // 
            // labelRTC
            // 
            labelRTC.AutoSize = true;
            labelRTC.Location = new System.Drawing.Point(6, 31);
            labelRTC.Name = "labelRTC";
            labelRTC.Size = new System.Drawing.Size(35, 12);
            labelRTC.TabIndex = 0;
            labelRTC.Text = "RTC：";
            // 
            // FormHS23P6620Config
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(517, 426);
            Controls.Add(groupBox1);
            Name = "FormHS23P6620Config";
            Text = "FormChipHS23P6620Config";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.ComboBox comboBoxRTC;
        public System.Windows.Forms.ComboBox comboBoxHIRC;
        public System.Windows.Forms.ComboBox comboBoxLOWP;
        public System.Windows.Forms.ComboBox comboBox_RDCYC;
        public System.Windows.Forms.ComboBox comboBoxP4PD_EN;
        public System.Windows.Forms.ComboBox comboBoxProtect;
        public System.Windows.Forms.ComboBox comboBoxFCPU;
        public System.Windows.Forms.ComboBox comboBoxWDTEN;
        public System.Windows.Forms.ComboBox comboBoxRST_SEL;
        public System.Windows.Forms.ComboBox comboBoxRST_TM;
        public System.Windows.Forms.ComboBox comboBoxLVD;
        public System.Windows.Forms.Label labelRTC;
        public System.Windows.Forms.Label label11;
        public System.Windows.Forms.Label label10;
        public System.Windows.Forms.Label label9;
        public System.Windows.Forms.Label label8;
        public System.Windows.Forms.Label label7;
        public System.Windows.Forms.Label label6;
        public System.Windows.Forms.Label label5;
        public System.Windows.Forms.Label label4;
        public System.Windows.Forms.Label label3;
        public System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.CheckBox checkBoxP51;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox checkBoxP41;
        private System.Windows.Forms.CheckBox checkBoxP40;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox checkBoxP00;
        private System.Windows.Forms.CheckBox checkBoxP01;
        private System.Windows.Forms.CheckBox checkBoxP02;
        private System.Windows.Forms.CheckBox checkBoxP03;
        private System.Windows.Forms.CheckBox checkBoxP04;
        private System.Windows.Forms.CheckBox checkBoxP05;
        private System.Windows.Forms.CheckBox checkBoxP06;
        private System.Windows.Forms.CheckBox checkBoxP07;
    }
}
