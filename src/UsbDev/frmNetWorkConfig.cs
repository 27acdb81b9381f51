/*
 * Shows a small dialog where the user enters the printer's IPv4 address. Keystrokes are limited to
 * digits, dots and backspace, and the OK button checks the text against a strict dotted-quad
 * pattern before accepting it. An accepted address goes into ShareMemery.NetWorkIP and the file at
 * ShareMemery.TpEditorIpPath, and a separate thread sends one request to a device-path endpoint on
 * port 15268 at that address. On load the box is prefilled with the stored address if it is valid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.IO;
using System.Threading;
using Vellevia.TP.Editor;
using Vellevia.TP.Editor.Helper;

namespace Vellevia.UsbDev
{
    /// <summary>
    /// 填写打印机IP
    /// </summary>
    public class frmNetWorkConfig : Form
    {
        private TextBox textIp;
        private Button btnOk;
        private Label lblIp;

        private IContainer components = null;

        public frmNetWorkConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Character 8 is backspace. Char.IsDigit also accepts non-ASCII digits, which then fail
        /// the ASCII-only pattern on OK.
        /// </summary>
        private void textIp_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)8)
            {
                e.Handled = false;
            }
            else
            {
                char p = e.KeyChar;
                if (Char.IsDigit(p) || p == '.')
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// 是否是IP地址
        /// </summary>
        /// <param name="input"></param>
        private bool IsIPAddress(string input)
        {
            string pattern = @"^((25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$";
            return Regex.IsMatch(input, pattern);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string ip = textIp.Text;
            if (IsIPAddress(ip))
            {
                ShareMemery.NetWorkIP = ip;
                File.WriteAllText(ShareMemery.TpEditorIpPath, ShareMemery.NetWorkIP);

                // The response is discarded and the dialog does not wait for it. The thread is a
                // foreground thread, so it can keep the process running until the request ends.
                new Thread(() =>
                {
                    HttpHelper.GetWebResponse("http://" + ShareMemery.NetWorkIP + ":15268/api/Device/GetDevicePaths", "");
                }).Start();

                // Set here, not on btnOk: under Mono a modal form starts closing as soon as the
                // button sets its DialogResult, before this check runs.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                MessageBox.Show("请输入正确的ip地址！");
            }
        }

        private void frmNetWorkConfig_Load(object sender, EventArgs e)
        {
            // An invalid stored value leaves the box empty, so it is not shown as an address the
            // user could confirm.
            string ip = ShareMemery.NetWorkIP;
            if (IsIPAddress(ip))
            {
                textIp.Text = ip;
            }

        }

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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.textIp = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.lblIp = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textIp
            // 
            this.textIp.Font = new System.Drawing.Font("宋体", 12F);
            this.textIp.Location = new System.Drawing.Point(82, 52);
            this.textIp.MaxLength = 15;
            this.textIp.Name = "textIp";
            this.textIp.Size = new System.Drawing.Size(172, 26);
            this.textIp.TabIndex = 0;
            this.textIp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textIp_KeyPress);
            // 
            // btnOk
            // 
            this.btnOk.Font = new System.Drawing.Font("宋体", 10F);
            this.btnOk.Location = new System.Drawing.Point(273, 52);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(68, 28);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "确认";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblIp
            // 
            this.lblIp.AutoSize = true;
            this.lblIp.Location = new System.Drawing.Point(37, 59);
            this.lblIp.Name = "lblIp";
            this.lblIp.Size = new System.Drawing.Size(29, 12);
            this.lblIp.TabIndex = 4;
            this.lblIp.Text = "IP：";
            // 
            // frmNetWorkConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(368, 144);
            this.Controls.Add(this.textIp);
            this.Controls.Add(this.lblIp);
            this.Controls.Add(this.btnOk);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNetWorkConfig";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "填写打印机IP";
            this.Load += new System.EventHandler(this.frmNetWorkConfig_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
