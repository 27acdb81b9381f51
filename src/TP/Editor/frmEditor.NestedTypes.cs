/*
 * Declares inside the editor form a parameterless void delegate and a private ScaleItem that pairs
 * a display text with a float value.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Management;
using InTheHand.Net.Sockets;
using System.Security.Cryptography;
using System.Drawing.Imaging;
using SevenZip;
using Newtonsoft.Json;

namespace Vellevia.TP.Editor
{
    public partial class frmEditor : Form
    {
        public delegate void WatcherUSBDEVICE();

        private class ScaleItem
        {
            public string Text { get; set; }
            public float Value { get; set; }
            public ScaleItem(string text, float value)
            {
                this.Text = text;
                this.Value = value;
            }
            /// <summary>
            /// Because ToString returns Text, a list control holding ScaleItem objects shows the
            /// text, and the float stays available through Value.
            /// </summary>
            public override string ToString()
            {
                return this.Text;
            }

        }
    }
}
