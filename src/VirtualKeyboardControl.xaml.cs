/*
 * Turns presses of the on-screen key buttons into KeyboardClick events whose argument carries the
 * pressed button's content text as the key.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace PAJ.SL
{
    public partial class VirtualKeyboardControl
    {
        public delegate void KeyboardClickEventHandler(object sender, KeyboardClickEventArgs args);

        public event KeyboardClickEventHandler KeyboardClick;

        public VirtualKeyboardControl()
        {
            InitializeComponent();
        }

        private void OnBtnAksaraClicked(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            // The key value is the button's displayed content, so the label decides what is sent.
            String key = btn.Content.ToString();
            Click(key);
        }

        private void Click(String key)
        {
            // With no subscriber the press is dropped.
            if (KeyboardClick != null)
            {
                KeyboardClick(this, new KeyboardClickEventArgs(key));
            }
        }
    }
}
