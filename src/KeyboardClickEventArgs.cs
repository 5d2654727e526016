/*
 * Carries the key text that a keyboard click reports; the constructor sets it, and it can be
 * replaced afterwards.
 */
using System;

namespace PAJ.SL {
    public class KeyboardClickEventArgs : EventArgs {
        public KeyboardClickEventArgs(string pressedKey) {
            this.PressedKey = pressedKey;
        }

        String pressedKey;
        public String PressedKey {
            get { return pressedKey; }
            set { this.pressedKey = value; }
        }
    }
}
