/*
 * Tracks whether Ctrl, Alt and Shift are held by setting one flag per key from key-down and key-up
 * events. The flags stay correct only if every key-down and key-up is passed in, and Reset clears
 * all three.
 */
using System.Windows.Forms;

namespace ScanControllerUpgradeUtility.Helpers {
    public class KeyboardModifierStatus {
        private bool controlKeyPressed;
        private bool altKeyPressed;
        private bool shiftKeyPressed;

        public KeyboardModifierStatus() {
        }

        /// <summary>
        /// Keys other than the three modifiers fall through the switch and leave every flag
        /// unchanged.
        /// </summary>
        private void ProcessKey(KeyEventArgs e, bool newState) {
            switch (e.KeyCode) {
                case Keys.ControlKey: {//CTRL
                        this.controlKeyPressed = newState;
                        break;
                    }

                case Keys.Menu: {//ALT
                        this.altKeyPressed = newState;
                        break;
                    }

                case Keys.ShiftKey: {//SHIFT
                        this.shiftKeyPressed = newState;
                        break;
                    }
            }
        }

        public void KeyUp(KeyEventArgs e) {
            this.ProcessKey(e, false);
        }

        public void KeyDown(KeyEventArgs e) {
            this.ProcessKey(e, true);
        }

        public bool IsControlModifierPresent {
            get {
                // True only for Ctrl+Shift with Alt released, so Ctrl alone, Ctrl+Alt or
                // Ctrl+Alt+Shift all give false.
                return this.controlKeyPressed && this.shiftKeyPressed && !this.altKeyPressed;
            }
        }

        public void Reset() {
            altKeyPressed = controlKeyPressed = shiftKeyPressed = false;
        }
    }
}
