namespace DRATELOR.ConfigForms
{
    partial class FormHS16F3612Config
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelTouch = new System.Windows.Forms.Label();
            this.comboBoxTouchEn = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.comboBoxHRCSel = new System.Windows.Forms.ComboBox();
            this.comboBoxWDT = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.comboBoxProtect = new System.Windows.Forms.ComboBox();
            this.comboBoxFsys = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.comboBoxRPORT = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBoxROTP = new System.Windows.Forms.ComboBox();
            this.comboBoxBorFilter = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.comboBoxOSCMode = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxLVD = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBoxPWRT = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxOSCO = new System.Windows.Forms.ComboBox();
            this.comboBoxRsetPin = new System.Windows.Forms.ComboBox();
            this.comboBoxENVDDL = new System.Windows.Forms.ComboBox();
            this.labelENVDDL = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelTouch);
            this.groupBox1.Controls.Add(this.comboBoxTouchEn);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.comboBoxHRCSel);
            this.groupBox1.Controls.Add(this.comboBoxWDT);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.comboBoxProtect);
            this.groupBox1.Controls.Add(this.comboBoxFsys);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.comboBoxRPORT);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.comboBoxROTP);
            this.groupBox1.Controls.Add(this.comboBoxBorFilter);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.comboBoxOSCMode);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.comboBoxLVD);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.comboBoxPWRT);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.comboBoxOSCO);
            this.groupBox1.Controls.Add(this.comboBoxRsetPin);
            this.groupBox1.Controls.Add(this.comboBoxENVDDL);
            this.groupBox1.Controls.Add(this.labelENVDDL);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(509, 384);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "芯片配置字";
            // 
            // labelTouch
            // 
            this.labelTouch.AutoSize = true;
            this.labelTouch.Location = new System.Drawing.Point(6, 355);
            this.labelTouch.Name = "labelTouch";
            this.labelTouch.Size = new System.Drawing.Size(65, 12);
            this.labelTouch.TabIndex = 27;
            this.labelTouch.Text = "触摸使能：";
            // 
            // comboBoxTouchEn
            // 
            this.comboBoxTouchEn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTouchEn.FormattingEnabled = true;
            this.comboBoxTouchEn.Location = new System.Drawing.Point(179, 354);
            this.comboBoxTouchEn.Name = "comboBoxTouchEn";
            this.comboBoxTouchEn.Size = new System.Drawing.Size(324, 20);
            this.comboBoxTouchEn.TabIndex = 26;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 329);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(113, 12);
            this.label13.TabIndex = 25;
            this.label13.Text = "内置高速时钟频率：";
            // 
            // comboBoxHRCSel
            // 
            this.comboBoxHRCSel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHRCSel.FormattingEnabled = true;
            this.comboBoxHRCSel.Location = new System.Drawing.Point(179, 328);
            this.comboBoxHRCSel.Name = "comboBoxHRCSel";
            this.comboBoxHRCSel.Size = new System.Drawing.Size(324, 20);
            this.comboBoxHRCSel.TabIndex = 24;
            // 
            // comboBoxWDT
            // 
            this.comboBoxWDT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWDT.FormattingEnabled = true;
            this.comboBoxWDT.Location = new System.Drawing.Point(179, 302);
            this.comboBoxWDT.Name = "comboBoxWDT";
            this.comboBoxWDT.Size = new System.Drawing.Size(324, 20);
            this.comboBoxWDT.TabIndex = 23;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 303);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(53, 12);
            this.label12.TabIndex = 22;
            this.label12.Text = "看门狗：";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 277);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(41, 12);
            this.label11.TabIndex = 21;
            this.label11.Text = "加密：";
            // 
            // comboBoxProtect
            // 
            this.comboBoxProtect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProtect.FormattingEnabled = true;
            this.comboBoxProtect.Location = new System.Drawing.Point(179, 275);
            this.comboBoxProtect.Name = "comboBoxProtect";
            this.comboBoxProtect.Size = new System.Drawing.Size(324, 20);
            this.comboBoxProtect.TabIndex = 20;
            // 
            // comboBoxFsys
            // 
            this.comboBoxFsys.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFsys.FormattingEnabled = true;
            this.comboBoxFsys.Location = new System.Drawing.Point(179, 249);
            this.comboBoxFsys.Name = "comboBoxFsys";
            this.comboBoxFsys.Size = new System.Drawing.Size(324, 20);
            this.comboBoxFsys.TabIndex = 19;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 251);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 18;
            this.label10.Text = "系统分频：";
            // 
            // comboBoxRPORT
            // 
            this.comboBoxRPORT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRPORT.FormattingEnabled = true;
            this.comboBoxRPORT.Location = new System.Drawing.Point(179, 223);
            this.comboBoxRPORT.Name = "comboBoxRPORT";
            this.comboBoxRPORT.Size = new System.Drawing.Size(324, 20);
            this.comboBoxRPORT.TabIndex = 17;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 225);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 12);
            this.label9.TabIndex = 16;
            this.label9.Text = "读端口：";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 199);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 12);
            this.label8.TabIndex = 15;
            this.label8.Text = "读指令周期：";
            // 
            // comboBoxROTP
            // 
            this.comboBoxROTP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxROTP.FormattingEnabled = true;
            this.comboBoxROTP.Location = new System.Drawing.Point(179, 198);
            this.comboBoxROTP.Name = "comboBoxROTP";
            this.comboBoxROTP.Size = new System.Drawing.Size(324, 20);
            this.comboBoxROTP.TabIndex = 14;
            // 
            // comboBoxBorFilter
            // 
            this.comboBoxBorFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBorFilter.FormattingEnabled = true;
            this.comboBoxBorFilter.Location = new System.Drawing.Point(179, 172);
            this.comboBoxBorFilter.Name = "comboBoxBorFilter";
            this.comboBoxBorFilter.Size = new System.Drawing.Size(324, 20);
            this.comboBoxBorFilter.TabIndex = 13;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 173);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(59, 12);
            this.label7.TabIndex = 12;
            this.label7.Text = "BOR滤波：";
            // 
            // comboBoxOSCMode
            // 
            this.comboBoxOSCMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOSCMode.FormattingEnabled = true;
            this.comboBoxOSCMode.Location = new System.Drawing.Point(179, 146);
            this.comboBoxOSCMode.Name = "comboBoxOSCMode";
            this.comboBoxOSCMode.Size = new System.Drawing.Size(324, 20);
            this.comboBoxOSCMode.TabIndex = 11;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 147);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "时钟模式：";
            // 
            // comboBoxLVD
            // 
            this.comboBoxLVD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLVD.FormattingEnabled = true;
            this.comboBoxLVD.Location = new System.Drawing.Point(179, 119);
            this.comboBoxLVD.Name = "comboBoxLVD";
            this.comboBoxLVD.Size = new System.Drawing.Size(324, 20);
            this.comboBoxLVD.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 121);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "低压复位：";
            // 
            // comboBoxPWRT
            // 
            this.comboBoxPWRT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPWRT.FormattingEnabled = true;
            this.comboBoxPWRT.Location = new System.Drawing.Point(179, 93);
            this.comboBoxPWRT.Name = "comboBoxPWRT";
            this.comboBoxPWRT.Size = new System.Drawing.Size(324, 20);
            this.comboBoxPWRT.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 95);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "复位时间：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 69);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "OSCO：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "复位脚功能：";
            // 
            // comboBoxOSCO
            // 
            this.comboBoxOSCO.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOSCO.FormattingEnabled = true;
            this.comboBoxOSCO.Location = new System.Drawing.Point(179, 66);
            this.comboBoxOSCO.Name = "comboBoxOSCO";
            this.comboBoxOSCO.Size = new System.Drawing.Size(324, 20);
            this.comboBoxOSCO.TabIndex = 3;
            // 
            // comboBoxRsetPin
            // 
            this.comboBoxRsetPin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRsetPin.FormattingEnabled = true;
            this.comboBoxRsetPin.Location = new System.Drawing.Point(179, 40);
            this.comboBoxRsetPin.Name = "comboBoxRsetPin";
            this.comboBoxRsetPin.Size = new System.Drawing.Size(324, 20);
            this.comboBoxRsetPin.TabIndex = 2;
            // 
            // comboBoxENVDDL
            // 
            this.comboBoxENVDDL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxENVDDL.FormattingEnabled = true;
            this.comboBoxENVDDL.Location = new System.Drawing.Point(179, 14);
            this.comboBoxENVDDL.Name = "comboBoxENVDDL";
            this.comboBoxENVDDL.Size = new System.Drawing.Size(324, 20);
            this.comboBoxENVDDL.TabIndex = 1;
            // 
            // labelENVDDL
            // 
            this.labelENVDDL.AutoSize = true;
            this.labelENVDDL.Location = new System.Drawing.Point(6, 17);
            this.labelENVDDL.Name = "labelENVDDL";
            this.labelENVDDL.Size = new System.Drawing.Size(89, 12);
            this.labelENVDDL.TabIndex = 0;
            this.labelENVDDL.Text = "自动锁存数据：";
            // 
            // FormHS16F3612Config
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(533, 409);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormHS16F3612Config";
            this.Text = "FormHS16F3612Config";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label labelENVDDL;
        private System.Windows.Forms.ComboBox comboBoxOSCMode;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox comboBoxLVD;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboBoxPWRT;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxOSCO;
        private System.Windows.Forms.ComboBox comboBoxRsetPin;
        private System.Windows.Forms.ComboBox comboBoxENVDDL;
        private System.Windows.Forms.Label labelTouch;
        private System.Windows.Forms.ComboBox comboBoxTouchEn;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox comboBoxHRCSel;
        private System.Windows.Forms.ComboBox comboBoxWDT;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox comboBoxProtect;
        private System.Windows.Forms.ComboBox comboBoxFsys;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox comboBoxRPORT;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox comboBoxROTP;
        private System.Windows.Forms.ComboBox comboBoxBorFilter;
        private System.Windows.Forms.Label label7;
    }
}
