namespace Vellevia.TP.Editor.NetWorkDev
{
    partial class frmNetWorkPrintCrt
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblmsg = new System.Windows.Forms.Label();
            this.timerStart = new System.Windows.Forms.Timer(this.components);
            this.btnStopPrint = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.PrtCntEdit = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.PrtContIn = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.PrtContQueue = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblmsg
            // 
            this.lblmsg.AccessibleName = "准备就绪";
            this.lblmsg.Location = new System.Drawing.Point(48, 18);
            this.lblmsg.Name = "lblmsg";
            this.lblmsg.Size = new System.Drawing.Size(250, 15);
            this.lblmsg.TabIndex = 37;
            this.lblmsg.Text = "开始打印";
            this.lblmsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnStopPrint
            // 
            this.btnStopPrint.Location = new System.Drawing.Point(135, 49);
            this.btnStopPrint.Name = "btnStopPrint";
            this.btnStopPrint.Size = new System.Drawing.Size(75, 23);
            this.btnStopPrint.TabIndex = 38;
            this.btnStopPrint.Text = "终止打印";
            this.btnStopPrint.UseVisualStyleBackColor = true;
            this.btnStopPrint.Click += new System.EventHandler(this.btnStopPrint_Click);
            // 
            // label2
            // 
            this.label2.AccessibleName = "已打印数量：";
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(185, 118);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 43;
            this.label2.Text = "已打印数：";
            // 
            // PrtCntEdit
            // 
            this.PrtCntEdit.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.PrtCntEdit.Location = new System.Drawing.Point(278, 115);
            this.PrtCntEdit.Name = "PrtCntEdit";
            this.PrtCntEdit.ReadOnly = true;
            this.PrtCntEdit.Size = new System.Drawing.Size(26, 21);
            this.PrtCntEdit.TabIndex = 42;
            this.PrtCntEdit.Text = "0";
            // 
            // label11
            // 
            this.label11.AccessibleName = "总共页数：";
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(13, 118);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 12);
            this.label11.TabIndex = 41;
            this.label11.Text = "总共页数：";
            // 
            // PrtContIn
            // 
            this.PrtContIn.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.PrtContIn.Location = new System.Drawing.Point(108, 115);
            this.PrtContIn.Name = "PrtContIn";
            this.PrtContIn.ReadOnly = true;
            this.PrtContIn.Size = new System.Drawing.Size(26, 21);
            this.PrtContIn.TabIndex = 40;
            this.PrtContIn.Text = "1";
            // 
            // label1
            // 
            this.label1.AccessibleName = "总共页数：";
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 86);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 45;
            this.label1.Text = "前面排队数：";
            // 
            // PrtContQueue
            // 
            this.PrtContQueue.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.PrtContQueue.Location = new System.Drawing.Point(108, 83);
            this.PrtContQueue.Name = "PrtContQueue";
            this.PrtContQueue.ReadOnly = true;
            this.PrtContQueue.Size = new System.Drawing.Size(26, 21);
            this.PrtContQueue.TabIndex = 44;
            this.PrtContQueue.Text = "0";
            // 
            // frmNetWorkPrintCrt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(338, 152);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.PrtContQueue);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.PrtCntEdit);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.PrtContIn);
            this.Controls.Add(this.btnStopPrint);
            this.Controls.Add(this.lblmsg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNetWorkPrintCrt";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "网络打印";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmNetWorkPrintCrt_FormClosing);
            this.Load += new System.EventHandler(this.frmNetWorkPrintCrt_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lblmsg;
        private System.Windows.Forms.Timer timerStart;
        private System.Windows.Forms.Button btnStopPrint;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox PrtCntEdit;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox PrtContIn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox PrtContQueue;
    }
}
