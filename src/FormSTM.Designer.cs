namespace IKstol
{
    partial class FormSTM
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSTM));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.buttonPbplus = new System.Windows.Forms.Button();
            this.buttonPbmin = new System.Windows.Forms.Button();
            this.scottPlotUC1 = new ScottPlot.ScottPlotUC();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.connectButton = new System.Windows.Forms.Button();
            this.comportBut = new System.Windows.Forms.Button();
            this.TopOnbutton = new System.Windows.Forms.Button();
            this.TopOffbutton = new System.Windows.Forms.Button();
            this.BottomOnbutton = new System.Windows.Forms.Button();
            this.BottomOffbutton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.Connectlabel = new System.Windows.Forms.Label();
            this.TopClabel = new System.Windows.Forms.Label();
            this.BottomClabel = new System.Windows.Forms.Label();
            this.textBoxOut = new System.Windows.Forms.TextBox();
            this.Reconnectbutton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(400, 240);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // buttonPbplus
            // 
            this.buttonPbplus.Location = new System.Drawing.Point(12, 246);
            this.buttonPbplus.Name = "buttonPbplus";
            this.buttonPbplus.Size = new System.Drawing.Size(83, 23);
            this.buttonPbplus.TabIndex = 1;
            this.buttonPbplus.Text = "Профиль Pb+";
            this.buttonPbplus.UseVisualStyleBackColor = true;
            this.buttonPbplus.Click += new System.EventHandler(this.buttonPbplus_Click);
            // 
            // buttonPbmin
            // 
            this.buttonPbmin.Location = new System.Drawing.Point(101, 246);
            this.buttonPbmin.Name = "buttonPbmin";
            this.buttonPbmin.Size = new System.Drawing.Size(83, 23);
            this.buttonPbmin.TabIndex = 2;
            this.buttonPbmin.Text = "Профиль Pb-";
            this.buttonPbmin.UseVisualStyleBackColor = true;
            this.buttonPbmin.Click += new System.EventHandler(this.buttonPbmin_Click);
            // 
            // scottPlotUC1
            // 
            this.scottPlotUC1.Location = new System.Drawing.Point(617, 8);
            this.scottPlotUC1.Margin = new System.Windows.Forms.Padding(2);
            this.scottPlotUC1.Name = "scottPlotUC1";
            this.scottPlotUC1.Size = new System.Drawing.Size(598, 496);
            this.scottPlotUC1.TabIndex = 75;
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(406, 12);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(83, 21);
            this.comboBox1.TabIndex = 76;
            this.comboBox1.Text = "COM1";
            // 
            // connectButton
            // 
            this.connectButton.Location = new System.Drawing.Point(495, 12);
            this.connectButton.Name = "connectButton";
            this.connectButton.Size = new System.Drawing.Size(83, 23);
            this.connectButton.TabIndex = 77;
            this.connectButton.Text = "Connect";
            this.connectButton.UseVisualStyleBackColor = true;
            this.connectButton.Click += new System.EventHandler(this.connectButton_Click);
            // 
            // comportBut
            // 
            this.comportBut.Location = new System.Drawing.Point(584, 12);
            this.comportBut.Name = "comportBut";
            this.comportBut.Size = new System.Drawing.Size(75, 23);
            this.comportBut.TabIndex = 78;
            this.comportBut.Text = "Get COM";
            this.comportBut.UseVisualStyleBackColor = true;
            this.comportBut.Click += new System.EventHandler(this.comportBut_Click);
            // 
            // TopOnbutton
            // 
            this.TopOnbutton.Location = new System.Drawing.Point(423, 79);
            this.TopOnbutton.Name = "TopOnbutton";
            this.TopOnbutton.Size = new System.Drawing.Size(75, 23);
            this.TopOnbutton.TabIndex = 79;
            this.TopOnbutton.Text = "Верх вкл";
            this.TopOnbutton.UseVisualStyleBackColor = true;
            this.TopOnbutton.Click += new System.EventHandler(this.TopOnbutton_Click);
            // 
            // TopOffbutton
            // 
            this.TopOffbutton.Location = new System.Drawing.Point(423, 108);
            this.TopOffbutton.Name = "TopOffbutton";
            this.TopOffbutton.Size = new System.Drawing.Size(75, 23);
            this.TopOffbutton.TabIndex = 80;
            this.TopOffbutton.Text = "Верх выкл";
            this.TopOffbutton.UseVisualStyleBackColor = true;
            this.TopOffbutton.Click += new System.EventHandler(this.TopOffbutton_Click);
            // 
            // BottomOnbutton
            // 
            this.BottomOnbutton.Location = new System.Drawing.Point(423, 137);
            this.BottomOnbutton.Name = "BottomOnbutton";
            this.BottomOnbutton.Size = new System.Drawing.Size(75, 23);
            this.BottomOnbutton.TabIndex = 81;
            this.BottomOnbutton.Text = "Низ вкл";
            this.BottomOnbutton.UseVisualStyleBackColor = true;
            this.BottomOnbutton.Click += new System.EventHandler(this.BottomOnbutton_Click);
            // 
            // BottomOffbutton
            // 
            this.BottomOffbutton.Location = new System.Drawing.Point(423, 166);
            this.BottomOffbutton.Name = "BottomOffbutton";
            this.BottomOffbutton.Size = new System.Drawing.Size(75, 23);
            this.BottomOffbutton.TabIndex = 82;
            this.BottomOffbutton.Text = "Низ выкл";
            this.BottomOffbutton.UseVisualStyleBackColor = true;
            this.BottomOffbutton.Click += new System.EventHandler(this.BottomOffbutton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(411, 63);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(104, 13);
            this.label1.TabIndex = 83;
            this.label1.Text = "Ручное управление";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(411, 192);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 13);
            this.label2.TabIndex = 84;
            this.label2.Text = "------------------------------";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(0, 285);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(400, 240);
            this.pictureBox2.TabIndex = 85;
            this.pictureBox2.TabStop = false;
            // 
            // Connectlabel
            // 
            this.Connectlabel.AutoSize = true;
            this.Connectlabel.Location = new System.Drawing.Point(414, 40);
            this.Connectlabel.Name = "Connectlabel";
            this.Connectlabel.Size = new System.Drawing.Size(19, 13);
            this.Connectlabel.TabIndex = 86;
            this.Connectlabel.Text = "    ";
            // 
            // TopClabel
            // 
            this.TopClabel.AutoSize = true;
            this.TopClabel.Location = new System.Drawing.Point(480, 256);
            this.TopClabel.Name = "TopClabel";
            this.TopClabel.Size = new System.Drawing.Size(25, 13);
            this.TopClabel.TabIndex = 87;
            this.TopClabel.Text = "000";
            // 
            // BottomClabel
            // 
            this.BottomClabel.AutoSize = true;
            this.BottomClabel.Location = new System.Drawing.Point(480, 378);
            this.BottomClabel.Name = "BottomClabel";
            this.BottomClabel.Size = new System.Drawing.Size(25, 13);
            this.BottomClabel.TabIndex = 88;
            this.BottomClabel.Text = "000";
            // 
            // textBoxOut
            // 
            this.textBoxOut.Location = new System.Drawing.Point(524, 285);
            this.textBoxOut.Name = "textBoxOut";
            this.textBoxOut.Size = new System.Drawing.Size(100, 20);
            this.textBoxOut.TabIndex = 89;
            // 
            // Reconnectbutton
            // 
            this.Reconnectbutton.Location = new System.Drawing.Point(495, 41);
            this.Reconnectbutton.Name = "Reconnectbutton";
            this.Reconnectbutton.Size = new System.Drawing.Size(83, 23);
            this.Reconnectbutton.TabIndex = 90;
            this.Reconnectbutton.Text = "ReConnect";
            this.Reconnectbutton.UseVisualStyleBackColor = true;
            this.Reconnectbutton.Click += new System.EventHandler(this.Reconnectbutton_Click);
            // 
            // FormSTM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1178, 526);
            this.Controls.Add(this.Reconnectbutton);
            this.Controls.Add(this.textBoxOut);
            this.Controls.Add(this.BottomClabel);
            this.Controls.Add(this.TopClabel);
            this.Controls.Add(this.Connectlabel);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.BottomOffbutton);
            this.Controls.Add(this.BottomOnbutton);
            this.Controls.Add(this.TopOffbutton);
            this.Controls.Add(this.TopOnbutton);
            this.Controls.Add(this.comportBut);
            this.Controls.Add(this.connectButton);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.scottPlotUC1);
            this.Controls.Add(this.buttonPbmin);
            this.Controls.Add(this.buttonPbplus);
            this.Controls.Add(this.pictureBox1);
            this.Name = "FormSTM";
            this.Text = "ИК_станция";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSTM_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button buttonPbplus;
        private System.Windows.Forms.Button buttonPbmin;
        private ScottPlot.ScottPlotUC scottPlotUC1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button connectButton;
        private System.Windows.Forms.Button comportBut;
        private System.Windows.Forms.Button TopOnbutton;
        private System.Windows.Forms.Button TopOffbutton;
        private System.Windows.Forms.Button BottomOnbutton;
        private System.Windows.Forms.Button BottomOffbutton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label Connectlabel;
        private System.Windows.Forms.Label TopClabel;
        private System.Windows.Forms.Label BottomClabel;
        private System.Windows.Forms.TextBox textBoxOut;
        private System.Windows.Forms.Button Reconnectbutton;
    }
}
