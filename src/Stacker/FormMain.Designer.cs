namespace Stacker {
    using System;
    using System.Windows.Forms;

    partial class FormMain {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.btnSelFolder = new System.Windows.Forms.Button();
            this.boxSource = new System.Windows.Forms.GroupBox();
            this.lblSource = new System.Windows.Forms.Label();
            this.btnStart = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioOption2 = new System.Windows.Forms.RadioButton();
            this.radioOption1 = new System.Windows.Forms.RadioButton();
            this.radioOption0 = new System.Windows.Forms.RadioButton();
            this.lineHorizontal = new System.Windows.Forms.Label();
            this.btnExpand = new System.Windows.Forms.Button();
            this.shortcutKeyHelper1 = new Stacker.ShortcutKeyHelper(this.components);
            this.boxSource.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSelFolder
            // 
            this.btnSelFolder.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnSelFolder.Location = new System.Drawing.Point(183, 48);
            this.btnSelFolder.Name = "btnSelFolder";
            this.shortcutKeyHelper1.SetShortcutKeys(this.btnSelFolder, ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O))));
            this.btnSelFolder.Size = new System.Drawing.Size(122, 28);
            this.btnSelFolder.TabIndex = 0;
            this.btnSelFolder.Text = "フォルダー選択...";
            this.btnSelFolder.UseVisualStyleBackColor = true;
            this.btnSelFolder.Click += new System.EventHandler(this.btnSelFolder_Click);
            // 
            // boxSource
            // 
            this.boxSource.Controls.Add(this.lblSource);
            this.boxSource.Controls.Add(this.btnSelFolder);
            this.boxSource.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.boxSource.Location = new System.Drawing.Point(13, 13);
            this.boxSource.Name = "boxSource";
            this.boxSource.Size = new System.Drawing.Size(489, 86);
            this.boxSource.TabIndex = 1;
            this.boxSource.TabStop = false;
            this.boxSource.Text = "元データ";
            // 
            // lblSource
            // 
            this.lblSource.AutoEllipsis = true;
            this.lblSource.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblSource.Location = new System.Drawing.Point(13, 22);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(462, 19);
            this.lblSource.TabIndex = 1;
            this.lblSource.Text = "C:\\Users\\hanako\\Pictures";
            // 
            // btnStart
            // 
            this.btnStart.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnStart.Location = new System.Drawing.Point(176, 113);
            this.btnStart.Name = "btnStart";
            this.shortcutKeyHelper1.SetShortcutKeys(this.btnStart, ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S))));
            this.btnStart.Size = new System.Drawing.Size(162, 46);
            this.btnStart.TabIndex = 2;
            this.btnStart.Text = "処理開始...";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioOption2);
            this.groupBox1.Controls.Add(this.radioOption1);
            this.groupBox1.Controls.Add(this.radioOption0);
            this.groupBox1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.groupBox1.Location = new System.Drawing.Point(13, 187);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 91);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "画像処理";
            // 
            // radioOption2
            // 
            this.radioOption2.AutoSize = true;
            this.radioOption2.Location = new System.Drawing.Point(17, 65);
            this.radioOption2.Name = "radioOption2";
            this.radioOption2.Size = new System.Drawing.Size(105, 17);
            this.radioOption2.TabIndex = 2;
            this.radioOption2.TabStop = true;
            this.radioOption2.Tag = "2";
            this.radioOption2.Text = "黒を透明にする";
            this.radioOption2.UseVisualStyleBackColor = true;
            this.radioOption2.CheckedChanged += new System.EventHandler(this.radioOption_Changed);
            // 
            // radioOption1
            // 
            this.radioOption1.AutoSize = true;
            this.radioOption1.Location = new System.Drawing.Point(17, 42);
            this.radioOption1.Name = "radioOption1";
            this.radioOption1.Size = new System.Drawing.Size(105, 17);
            this.radioOption1.TabIndex = 1;
            this.radioOption1.TabStop = true;
            this.radioOption1.Tag = "1";
            this.radioOption1.Text = "白を透明にする";
            this.radioOption1.UseVisualStyleBackColor = true;
            this.radioOption1.CheckedChanged += new System.EventHandler(this.radioOption_Changed);
            // 
            // radioOption0
            // 
            this.radioOption0.AutoSize = true;
            this.radioOption0.Location = new System.Drawing.Point(17, 19);
            this.radioOption0.Name = "radioOption0";
            this.radioOption0.Size = new System.Drawing.Size(97, 17);
            this.radioOption0.TabIndex = 0;
            this.radioOption0.TabStop = true;
            this.radioOption0.Tag = "0";
            this.radioOption0.Text = "透過処理なし";
            this.radioOption0.UseVisualStyleBackColor = true;
            this.radioOption0.CheckedChanged += new System.EventHandler(this.radioOption_Changed);
            // 
            // lineHorizontal
            // 
            this.lineHorizontal.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lineHorizontal.Location = new System.Drawing.Point(11, 176);
            this.lineHorizontal.Name = "lineHorizontal";
            this.lineHorizontal.Size = new System.Drawing.Size(491, 2);
            this.lineHorizontal.TabIndex = 400;
            // 
            // btnExpand
            // 
            this.btnExpand.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnExpand.Location = new System.Drawing.Point(474, 148);
            this.btnExpand.Name = "btnExpand";
            this.btnExpand.Size = new System.Drawing.Size(22, 22);
            this.btnExpand.TabIndex = 401;
            this.btnExpand.Tag = "0";
            this.btnExpand.Text = "▲";
            this.btnExpand.UseVisualStyleBackColor = true;
            this.btnExpand.Click += new System.EventHandler(this.btnExpand_Click);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(514, 288);
            this.Controls.Add(this.btnExpand);
            this.Controls.Add(this.lineHorizontal);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.boxSource);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormMain";
            this.Text = "Stacker";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.boxSource.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Button btnSelFolder;
        private GroupBox boxSource;
        private Label lblSource;
        private Button btnStart;
        private GroupBox groupBox1;
        private RadioButton radioOption0;
        private RadioButton radioOption2;
        private RadioButton radioOption1;
        private Label lineHorizontal;
        private Button btnExpand;
        private ShortcutKeyHelper shortcutKeyHelper1;
    }
}
