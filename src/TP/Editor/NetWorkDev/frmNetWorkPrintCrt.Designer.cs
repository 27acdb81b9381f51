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
            this.lblprinted = new System.Windows.Forms.Label();
            this.PrtCntEdit = new System.Windows.Forms.TextBox();
            this.lbltotal = new System.Windows.Forms.Label();
            this.PrtContIn = new System.Windows.Forms.TextBox();
            this.lblqueue = new System.Windows.Forms.Label();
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
            // lblprinted
            // 
            this.lblprinted.AccessibleName = "已打印数量：";
            this.lblprinted.AutoSize = true;
            this.lblprinted.Location = new System.Drawing.Point(185, 118);
            this.lblprinted.Name = "lblprinted";
            this.lblprinted.Size = new System.Drawing.Size(65, 12);
            this.lblprinted.TabIndex = 43;
            this.lblprinted.Text = "已打印数：";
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
            // lbltotal
            // 
            this.lbltotal.AccessibleName = "总共页数：";
            this.lbltotal.AutoSize = true;
            this.lbltotal.Location = new System.Drawing.Point(13, 118);
            this.lbltotal.Name = "lbltotal";
            this.lbltotal.Size = new System.Drawing.Size(65, 12);
            this.lbltotal.TabIndex = 41;
            this.lbltotal.Text = "总共页数：";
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
            // lblqueue
            // 
            this.lblqueue.AccessibleName = "总共页数：";
            this.lblqueue.AutoSize = true;
            this.lblqueue.Location = new System.Drawing.Point(13, 86);
            this.lblqueue.Name = "lblqueue";
            this.lblqueue.Size = new System.Drawing.Size(77, 12);
            this.lblqueue.TabIndex = 45;
            this.lblqueue.Text = "前面排队数：";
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
            this.Controls.Add(this.lblqueue);
            this.Controls.Add(this.PrtContQueue);
            this.Controls.Add(this.lblprinted);
            this.Controls.Add(this.PrtCntEdit);
            this.Controls.Add(this.lbltotal);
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
        private System.Windows.Forms.Label lblprinted;
        private System.Windows.Forms.TextBox PrtCntEdit;
        private System.Windows.Forms.Label lbltotal;
        private System.Windows.Forms.TextBox PrtContIn;
        private System.Windows.Forms.Label lblqueue;
        private System.Windows.Forms.TextBox PrtContQueue;
    }
}
