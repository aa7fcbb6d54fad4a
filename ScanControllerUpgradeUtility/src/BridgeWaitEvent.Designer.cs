namespace ScanControllerUpgradeUtility
{
    partial class BridgeWaitEvent
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.softWait = new System.Windows.Forms.CheckBox();
            this.checkBoxInZ2 = new System.Windows.Forms.CheckBox();
            this.checkBoxInX2 = new System.Windows.Forms.CheckBox();
            this.checkBoxInY2 = new System.Windows.Forms.CheckBox();
            this.checkBoxMoveA2 = new System.Windows.Forms.CheckBox();
            this.checkBoxENCC2 = new System.Windows.Forms.CheckBox();
            this.checkBoxMoveB2 = new System.Windows.Forms.CheckBox();
            this.checkBoxENCB2 = new System.Windows.Forms.CheckBox();
            this.checkBoxENCA2 = new System.Windows.Forms.CheckBox();
            this.checkBoxMoveC2 = new System.Windows.Forms.CheckBox();
            this.checkBoxPos2 = new System.Windows.Forms.CheckBox();
            this.checkBoxTimer2 = new System.Windows.Forms.CheckBox();
            this.checkBoxStart2 = new System.Windows.Forms.CheckBox();
            this.checkBoxStop2 = new System.Windows.Forms.CheckBox();
            this.checkBoxPower2 = new System.Windows.Forms.CheckBox();
            this.checkBoxInterlock2 = new System.Windows.Forms.CheckBox();
            this.checkBoxCoord2 = new System.Windows.Forms.CheckBox();
            this.checkBoxGPI12 = new System.Windows.Forms.CheckBox();
            this.checkBoxGPI02 = new System.Windows.Forms.CheckBox();
            this.checkBoxMoveD2 = new System.Windows.Forms.CheckBox();
            this.textBoxWaitEvent = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.softWait, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxInZ2, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxInX2, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxInY2, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxMoveA2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxENCC2, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxMoveB2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxENCB2, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxENCA2, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxMoveC2, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxPos2, 1, 10);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxTimer2, 1, 9);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxStart2, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxStop2, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxPower2, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxInterlock2, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxCoord2, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxGPI12, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxGPI02, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxMoveD2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.textBoxWaitEvent, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.MinimumSize = new System.Drawing.Size(200, 269);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 11;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.090908F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.090908F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.090908F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.090908F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.090908F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.090908F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.090908F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.090908F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.090908F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.090908F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.090908F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(254, 273);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // softWait
            // 
            this.softWait.AutoCheck = false;
            this.softWait.AutoSize = true;
            this.softWait.Dock = System.Windows.Forms.DockStyle.Fill;
            this.softWait.Location = new System.Drawing.Point(3, 243);
            this.softWait.Name = "softWait";
            this.softWait.Size = new System.Drawing.Size(121, 27);
            this.softWait.TabIndex = 94;
            this.softWait.Text = "Software";
            this.softWait.UseVisualStyleBackColor = true;
            // 
            // checkBoxInZ2
            // 
            this.checkBoxInZ2.AutoCheck = false;
            this.checkBoxInZ2.AutoSize = true;
            this.checkBoxInZ2.Location = new System.Drawing.Point(3, 219);
            this.checkBoxInZ2.Name = "checkBoxInZ2";
            this.checkBoxInZ2.Size = new System.Drawing.Size(71, 17);
            this.checkBoxInZ2.TabIndex = 84;
            this.checkBoxInZ2.Text = "In View Z";
            this.checkBoxInZ2.UseVisualStyleBackColor = true;
            // 
            // checkBoxInX2
            // 
            this.checkBoxInX2.AutoCheck = false;
            this.checkBoxInX2.AutoSize = true;
            this.checkBoxInX2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxInX2.Location = new System.Drawing.Point(3, 171);
            this.checkBoxInX2.Name = "checkBoxInX2";
            this.checkBoxInX2.Size = new System.Drawing.Size(121, 18);
            this.checkBoxInX2.TabIndex = 94;
            this.checkBoxInX2.Text = "In View X";
            this.checkBoxInX2.UseVisualStyleBackColor = true;
            // 
            // checkBoxInY2
            // 
            this.checkBoxInY2.AutoCheck = false;
            this.checkBoxInY2.AutoSize = true;
            this.checkBoxInY2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxInY2.Location = new System.Drawing.Point(3, 195);
            this.checkBoxInY2.Name = "checkBoxInY2";
            this.checkBoxInY2.Size = new System.Drawing.Size(121, 18);
            this.checkBoxInY2.TabIndex = 85;
            this.checkBoxInY2.Text = "In View Y";
            this.checkBoxInY2.UseVisualStyleBackColor = true;
            // 
            // checkBoxMoveA2
            // 
            this.checkBoxMoveA2.AutoCheck = false;
            this.checkBoxMoveA2.AutoSize = true;
            this.checkBoxMoveA2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxMoveA2.Location = new System.Drawing.Point(3, 27);
            this.checkBoxMoveA2.Name = "checkBoxMoveA2";
            this.checkBoxMoveA2.Size = new System.Drawing.Size(121, 18);
            this.checkBoxMoveA2.TabIndex = 79;
            this.checkBoxMoveA2.Text = "Move Done A";
            this.checkBoxMoveA2.UseVisualStyleBackColor = true;
            // 
            // checkBoxENCC2
            // 
            this.checkBoxENCC2.AutoCheck = false;
            this.checkBoxENCC2.AutoSize = true;
            this.checkBoxENCC2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxENCC2.Location = new System.Drawing.Point(3, 147);
            this.checkBoxENCC2.Name = "checkBoxENCC2";
            this.checkBoxENCC2.Size = new System.Drawing.Size(121, 18);
            this.checkBoxENCC2.TabIndex = 80;
            this.checkBoxENCC2.Text = "ENC Reset C";
            this.checkBoxENCC2.UseVisualStyleBackColor = true;
            // 
            // checkBoxMoveB2
            // 
            this.checkBoxMoveB2.AutoCheck = false;
            this.checkBoxMoveB2.AutoSize = true;
            this.checkBoxMoveB2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxMoveB2.Location = new System.Drawing.Point(3, 51);
            this.checkBoxMoveB2.Name = "checkBoxMoveB2";
            this.checkBoxMoveB2.Size = new System.Drawing.Size(121, 18);
            this.checkBoxMoveB2.TabIndex = 78;
            this.checkBoxMoveB2.Text = "Move Done B";
            this.checkBoxMoveB2.UseVisualStyleBackColor = true;
            // 
            // checkBoxENCB2
            // 
            this.checkBoxENCB2.AutoCheck = false;
            this.checkBoxENCB2.AutoSize = true;
            this.checkBoxENCB2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxENCB2.Location = new System.Drawing.Point(3, 123);
            this.checkBoxENCB2.Name = "checkBoxENCB2";
            this.checkBoxENCB2.Size = new System.Drawing.Size(121, 18);
            this.checkBoxENCB2.TabIndex = 81;
            this.checkBoxENCB2.Text = "ENC Reset B";
            this.checkBoxENCB2.UseVisualStyleBackColor = true;
            // 
            // checkBoxENCA2
            // 
            this.checkBoxENCA2.AutoCheck = false;
            this.checkBoxENCA2.AutoSize = true;
            this.checkBoxENCA2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxENCA2.Location = new System.Drawing.Point(3, 99);
            this.checkBoxENCA2.Name = "checkBoxENCA2";
            this.checkBoxENCA2.Size = new System.Drawing.Size(121, 18);
            this.checkBoxENCA2.TabIndex = 82;
            this.checkBoxENCA2.Text = "ENC Reset A";
            this.checkBoxENCA2.UseVisualStyleBackColor = true;
            // 
            // checkBoxMoveC2
            // 
            this.checkBoxMoveC2.AutoCheck = false;
            this.checkBoxMoveC2.AutoSize = true;
            this.checkBoxMoveC2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxMoveC2.Location = new System.Drawing.Point(3, 75);
            this.checkBoxMoveC2.Name = "checkBoxMoveC2";
            this.checkBoxMoveC2.Size = new System.Drawing.Size(121, 18);
            this.checkBoxMoveC2.TabIndex = 77;
            this.checkBoxMoveC2.Text = "Move Done C";
            this.checkBoxMoveC2.UseVisualStyleBackColor = true;
            // 
            // checkBoxPos2
            // 
            this.checkBoxPos2.AutoCheck = false;
            this.checkBoxPos2.AutoSize = true;
            this.checkBoxPos2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxPos2.Location = new System.Drawing.Point(130, 243);
            this.checkBoxPos2.Name = "checkBoxPos2";
            this.checkBoxPos2.Size = new System.Drawing.Size(121, 27);
            this.checkBoxPos2.TabIndex = 93;
            this.checkBoxPos2.Text = "XY Position";
            this.checkBoxPos2.UseVisualStyleBackColor = true;
            // 
            // checkBoxTimer2
            // 
            this.checkBoxTimer2.AutoCheck = false;
            this.checkBoxTimer2.AutoSize = true;
            this.checkBoxTimer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxTimer2.Location = new System.Drawing.Point(130, 219);
            this.checkBoxTimer2.Name = "checkBoxTimer2";
            this.checkBoxTimer2.Size = new System.Drawing.Size(121, 18);
            this.checkBoxTimer2.TabIndex = 92;
            this.checkBoxTimer2.Text = "Timer";
            this.checkBoxTimer2.UseVisualStyleBackColor = true;
            // 
            // checkBoxStart2
            // 
            this.checkBoxStart2.AutoCheck = false;
            this.checkBoxStart2.AutoSize = true;
            this.checkBoxStart2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxStart2.Location = new System.Drawing.Point(130, 195);
            this.checkBoxStart2.Name = "checkBoxStart2";
            this.checkBoxStart2.Size = new System.Drawing.Size(121, 18);
            this.checkBoxStart2.TabIndex = 91;
            this.checkBoxStart2.Text = "Start";
            this.checkBoxStart2.UseVisualStyleBackColor = true;
            // 
            // checkBoxStop2
            // 
            this.checkBoxStop2.AutoCheck = false;
            this.checkBoxStop2.AutoSize = true;
            this.checkBoxStop2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxStop2.Location = new System.Drawing.Point(130, 171);
            this.checkBoxStop2.Name = "checkBoxStop2";
            this.checkBoxStop2.Size = new System.Drawing.Size(121, 18);
            this.checkBoxStop2.TabIndex = 90;
            this.checkBoxStop2.Text = "Enable/Stop_";
            this.checkBoxStop2.UseVisualStyleBackColor = true;
            // 
            // checkBoxPower2
            // 
            this.checkBoxPower2.AutoCheck = false;
            this.checkBoxPower2.AutoSize = true;
            this.checkBoxPower2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxPower2.Location = new System.Drawing.Point(130, 147);
            this.checkBoxPower2.Name = "checkBoxPower2";
            this.checkBoxPower2.Size = new System.Drawing.Size(121, 18);
            this.checkBoxPower2.TabIndex = 89;
            this.checkBoxPower2.Text = "Power OK";
            this.checkBoxPower2.UseVisualStyleBackColor = true;
            // 
            // checkBoxInterlock2
            // 
            this.checkBoxInterlock2.AutoCheck = false;
            this.checkBoxInterlock2.AutoSize = true;
            this.checkBoxInterlock2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxInterlock2.Location = new System.Drawing.Point(130, 123);
            this.checkBoxInterlock2.Name = "checkBoxInterlock2";
            this.checkBoxInterlock2.Size = new System.Drawing.Size(121, 18);
            this.checkBoxInterlock2.TabIndex = 88;
            this.checkBoxInterlock2.Text = "Interlock OK";
            this.checkBoxInterlock2.UseVisualStyleBackColor = true;
            // 
            // checkBoxCoord2
            // 
            this.checkBoxCoord2.AutoCheck = false;
            this.checkBoxCoord2.AutoSize = true;
            this.checkBoxCoord2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxCoord2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxCoord2.Location = new System.Drawing.Point(130, 99);
            this.checkBoxCoord2.Name = "checkBoxCoord2";
            this.checkBoxCoord2.Size = new System.Drawing.Size(121, 18);
            this.checkBoxCoord2.TabIndex = 83;
            this.checkBoxCoord2.Text = "Coordination Done";
            this.checkBoxCoord2.UseVisualStyleBackColor = true;
            // 
            // checkBoxGPI12
            // 
            this.checkBoxGPI12.AutoCheck = false;
            this.checkBoxGPI12.AutoSize = true;
            this.checkBoxGPI12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxGPI12.Location = new System.Drawing.Point(130, 75);
            this.checkBoxGPI12.Name = "checkBoxGPI12";
            this.checkBoxGPI12.Size = new System.Drawing.Size(121, 18);
            this.checkBoxGPI12.TabIndex = 86;
            this.checkBoxGPI12.Text = "GPI 1";
            this.checkBoxGPI12.UseVisualStyleBackColor = true;
            // 
            // checkBoxGPI02
            // 
            this.checkBoxGPI02.AutoCheck = false;
            this.checkBoxGPI02.AutoSize = true;
            this.checkBoxGPI02.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxGPI02.Location = new System.Drawing.Point(130, 51);
            this.checkBoxGPI02.Name = "checkBoxGPI02";
            this.checkBoxGPI02.Size = new System.Drawing.Size(121, 18);
            this.checkBoxGPI02.TabIndex = 87;
            this.checkBoxGPI02.Text = "GPI 0";
            this.checkBoxGPI02.UseVisualStyleBackColor = true;
            // 
            // checkBoxMoveD2
            // 
            this.checkBoxMoveD2.AutoCheck = false;
            this.checkBoxMoveD2.AutoSize = true;
            this.checkBoxMoveD2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxMoveD2.Location = new System.Drawing.Point(130, 27);
            this.checkBoxMoveD2.Name = "checkBoxMoveD2";
            this.checkBoxMoveD2.Size = new System.Drawing.Size(121, 18);
            this.checkBoxMoveD2.TabIndex = 95;
            this.checkBoxMoveD2.Text = "Move Done D";
            this.checkBoxMoveD2.UseVisualStyleBackColor = true;
            // 
            // textBoxWaitEvent
            // 
            this.textBoxWaitEvent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxWaitEvent.Location = new System.Drawing.Point(130, 3);
            this.textBoxWaitEvent.Name = "textBoxWaitEvent";
            this.textBoxWaitEvent.ReadOnly = true;
            this.textBoxWaitEvent.Size = new System.Drawing.Size(121, 20);
            this.textBoxWaitEvent.TabIndex = 76;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(121, 24);
            this.label1.TabIndex = 96;
            this.label1.Text = "Bridge Wait Hex";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BridgeWaitEvent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(200, 260);
            this.ClientSize = new System.Drawing.Size(254, 273);
            this.Controls.Add(this.tableLayoutPanel1);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.Document)));
            this.HideOnClose = true;
            this.Name = "BridgeWaitEvent";
            this.TabText = "BridgeWaitEvent";
            this.Text = "BridgeWaitEvent";
            this.MouseEnter += new System.EventHandler(this.BridgeWaitEvent_MouseEnter);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        public System.Windows.Forms.CheckBox checkBoxInZ2;
        public System.Windows.Forms.CheckBox checkBoxPos2;
        public System.Windows.Forms.CheckBox checkBoxInX2;
        public System.Windows.Forms.CheckBox checkBoxInY2;
        public System.Windows.Forms.CheckBox checkBoxTimer2;
        public System.Windows.Forms.CheckBox checkBoxMoveD2;
        public System.Windows.Forms.TextBox textBoxWaitEvent;
        public System.Windows.Forms.CheckBox checkBoxGPI02;
        public System.Windows.Forms.CheckBox checkBoxStart2;
        public System.Windows.Forms.CheckBox checkBoxMoveA2;
        public System.Windows.Forms.CheckBox checkBoxStop2;
        public System.Windows.Forms.CheckBox checkBoxGPI12;
        public System.Windows.Forms.CheckBox checkBoxENCC2;
        public System.Windows.Forms.CheckBox checkBoxPower2;
        public System.Windows.Forms.CheckBox checkBoxMoveB2;
        public System.Windows.Forms.CheckBox checkBoxENCB2;
        public System.Windows.Forms.CheckBox checkBoxInterlock2;
        public System.Windows.Forms.CheckBox checkBoxCoord2;
        public System.Windows.Forms.CheckBox checkBoxENCA2;
        public System.Windows.Forms.CheckBox checkBoxMoveC2;
        public System.Windows.Forms.CheckBox softWait;
        private System.Windows.Forms.Label label1;
    }
}
