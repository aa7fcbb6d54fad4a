/*
 * Dockable panel that shows a read-only hex wait value and flag checkboxes that clicks cannot
 * toggle; only code sets them.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace ScanControllerUpgradeUtility
{
    public partial class BridgeWaitEvent : DockContent
    {
        public BridgeWaitEvent()
        {
            InitializeComponent();
        }

        private void BridgeWaitEvent_MouseEnter(object sender, EventArgs e)
        {
            // Takes focus as soon as the pointer enters, without a click.
            this.Focus();
        }
    }
}
