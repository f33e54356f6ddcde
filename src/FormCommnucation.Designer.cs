namespace MultiChannelAnemomaster
{
    partial class FormCommnucation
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCommnucation));
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_OK = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbtn_WiFi = new System.Windows.Forms.RadioButton();
            this.rbtn_Ethernet = new System.Windows.Forms.RadioButton();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txb_HostName = new System.Windows.Forms.TextBox();
            this.txb_IPAddress4 = new System.Windows.Forms.TextBox();
            this.txb_IPAddress3 = new System.Windows.Forms.TextBox();
            this.txb_IPAddress2 = new System.Windows.Forms.TextBox();
            this.txb_IPAddress1 = new System.Windows.Forms.TextBox();
            this.txb_Port = new System.Windows.Forms.TextBox();
            this.lbl_IpAddress = new System.Windows.Forms.Label();
            this.lbl_HostName = new System.Windows.Forms.Label();
            this.lbl_Port = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_Cancel
            // 
            resources.ApplyResources(this.btn_Cancel, "btn_Cancel");
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_OK
            // 
            resources.ApplyResources(this.btn_OK, "btn_OK");
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbtn_WiFi);
            this.panel1.Controls.Add(this.rbtn_Ethernet);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // rbtn_WiFi
            // 
            resources.ApplyResources(this.rbtn_WiFi, "rbtn_WiFi");
            this.rbtn_WiFi.Name = "rbtn_WiFi";
            this.rbtn_WiFi.UseVisualStyleBackColor = true;
            this.rbtn_WiFi.CheckedChanged += new System.EventHandler(this.LanSetUp);
            // 
            // rbtn_Ethernet
            // 
            resources.ApplyResources(this.rbtn_Ethernet, "rbtn_Ethernet");
            this.rbtn_Ethernet.Checked = true;
            this.rbtn_Ethernet.Name = "rbtn_Ethernet";
            this.rbtn_Ethernet.TabStop = true;
            this.rbtn_Ethernet.UseVisualStyleBackColor = true;
            this.rbtn_Ethernet.CheckedChanged += new System.EventHandler(this.LanSetUp);
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // txb_HostName
            // 
            resources.ApplyResources(this.txb_HostName, "txb_HostName");
            this.txb_HostName.Name = "txb_HostName";
            // 
            // txb_IPAddress4
            // 
            resources.ApplyResources(this.txb_IPAddress4, "txb_IPAddress4");
            this.txb_IPAddress4.Name = "txb_IPAddress4";
            this.txb_IPAddress4.TextChanged += new System.EventHandler(this.Address_TextChanged);
            this.txb_IPAddress4.Enter += new System.EventHandler(this.Number_Enter);
            this.txb_IPAddress4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Number_KeyPress);
            this.txb_IPAddress4.Leave += new System.EventHandler(this.Address_Leave);
            // 
            // txb_IPAddress3
            // 
            resources.ApplyResources(this.txb_IPAddress3, "txb_IPAddress3");
            this.txb_IPAddress3.Name = "txb_IPAddress3";
            this.txb_IPAddress3.TextChanged += new System.EventHandler(this.Address_TextChanged);
            this.txb_IPAddress3.Enter += new System.EventHandler(this.Number_Enter);
            this.txb_IPAddress3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Number_KeyPress);
            this.txb_IPAddress3.Leave += new System.EventHandler(this.Address_Leave);
            // 
            // txb_IPAddress2
            // 
            resources.ApplyResources(this.txb_IPAddress2, "txb_IPAddress2");
            this.txb_IPAddress2.Name = "txb_IPAddress2";
            this.txb_IPAddress2.TextChanged += new System.EventHandler(this.Address_TextChanged);
            this.txb_IPAddress2.Enter += new System.EventHandler(this.Number_Enter);
            this.txb_IPAddress2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Number_KeyPress);
            this.txb_IPAddress2.Leave += new System.EventHandler(this.Address_Leave);
            // 
            // txb_IPAddress1
            // 
            resources.ApplyResources(this.txb_IPAddress1, "txb_IPAddress1");
            this.txb_IPAddress1.Name = "txb_IPAddress1";
            this.txb_IPAddress1.TextChanged += new System.EventHandler(this.Address_TextChanged);
            this.txb_IPAddress1.Enter += new System.EventHandler(this.Number_Enter);
            this.txb_IPAddress1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Number_KeyPress);
            this.txb_IPAddress1.Leave += new System.EventHandler(this.Address_Leave);
            // 
            // txb_Port
            // 
            resources.ApplyResources(this.txb_Port, "txb_Port");
            this.txb_Port.Name = "txb_Port";
            // 
            // lbl_IpAddress
            // 
            resources.ApplyResources(this.lbl_IpAddress, "lbl_IpAddress");
            this.lbl_IpAddress.Name = "lbl_IpAddress";
            // 
            // lbl_HostName
            // 
            resources.ApplyResources(this.lbl_HostName, "lbl_HostName");
            this.lbl_HostName.Name = "lbl_HostName";
            // 
            // lbl_Port
            // 
            resources.ApplyResources(this.lbl_Port, "lbl_Port");
            this.lbl_Port.Name = "lbl_Port";
            // 
            // FormCommnucation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txb_HostName);
            this.Controls.Add(this.txb_IPAddress4);
            this.Controls.Add(this.txb_IPAddress3);
            this.Controls.Add(this.txb_IPAddress2);
            this.Controls.Add(this.txb_IPAddress1);
            this.Controls.Add(this.txb_Port);
            this.Controls.Add(this.lbl_IpAddress);
            this.Controls.Add(this.lbl_HostName);
            this.Controls.Add(this.lbl_Port);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FormCommnucation";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FormCommnucation_Load);
            this.Shown += new System.EventHandler(this.FormCommnucation_Shown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbtn_WiFi;
        private System.Windows.Forms.RadioButton rbtn_Ethernet;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txb_HostName;
        private System.Windows.Forms.TextBox txb_IPAddress4;
        private System.Windows.Forms.TextBox txb_IPAddress3;
        private System.Windows.Forms.TextBox txb_IPAddress2;
        private System.Windows.Forms.TextBox txb_IPAddress1;
        private System.Windows.Forms.TextBox txb_Port;
        private System.Windows.Forms.Label lbl_IpAddress;
        private System.Windows.Forms.Label lbl_HostName;
        private System.Windows.Forms.Label lbl_Port;
    }
}
