namespace ScanControllerUpgradeUtility
{
    partial class Log
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.EventsLogBox = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // EventsLogBox
            // 
            this.EventsLogBox.BackColor = System.Drawing.SystemColors.Control;
            this.EventsLogBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EventsLogBox.Font = new System.Drawing.Font("Consolas", 8.25F);
            this.EventsLogBox.ForeColor = System.Drawing.Color.SteelBlue;
            this.EventsLogBox.Location = new System.Drawing.Point(0, 0);
            this.EventsLogBox.Name = "EventsLogBox";
            this.EventsLogBox.ReadOnly = true;
            this.EventsLogBox.Size = new System.Drawing.Size(233, 261);
            this.EventsLogBox.TabIndex = 1;
            this.EventsLogBox.Text = "";
            this.EventsLogBox.MouseEnter += new System.EventHandler(this.EventsLogBox_MouseEnter);
            // 
            // Log
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(233, 261);
            this.Controls.Add(this.EventsLogBox);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Float
                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft
                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight
                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop
                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom
                | WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            this.HideOnClose = true;
            this.Name = "Log";
            this.TabText = "Log";
            this.Text = "Log";
            this.MouseEnter += new System.EventHandler(this.Log_MouseEnter);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.RichTextBox EventsLogBox;
    }
}
