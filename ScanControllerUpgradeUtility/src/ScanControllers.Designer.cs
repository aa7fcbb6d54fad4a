namespace ScanControllerUpgradeUtility
{
    partial class ScanControllers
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
            this.laserDiscoveryCtrl1 = new IpgLaserDiscoveryControl.LaserDiscoveryCtrl();
            this.SuspendLayout();
            // 
            // laserDiscoveryCtrl1
            // 
            this.laserDiscoveryCtrl1.BackColor = System.Drawing.SystemColors.Control;
            this.laserDiscoveryCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.laserDiscoveryCtrl1.Location = new System.Drawing.Point(0, 0);
            this.laserDiscoveryCtrl1.Name = "laserDiscoveryCtrl1";
            this.laserDiscoveryCtrl1.Size = new System.Drawing.Size(221, 234);
            this.laserDiscoveryCtrl1.TabIndex = 0;
            // 
            // ScanControllers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(221, 234);
            this.Controls.Add(this.laserDiscoveryCtrl1);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.Document));
            this.HideOnClose = true;
            this.Name = "ScanControllers";
            this.TabText = "ScanControllers";
            this.Text = "ScanControllers";
            this.MouseEnter += new System.EventHandler(this.ScanControllers_MouseEnter);
            this.ResumeLayout(false);

        }

        public IpgLaserDiscoveryControl.LaserDiscoveryCtrl laserDiscoveryCtrl1;
    }
}
