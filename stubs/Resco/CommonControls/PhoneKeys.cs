// Stand-in helper for the key handling of Resco's controls, written for this project in plain WinForms; not Resco's code.
using System.Windows.Forms;

namespace Resco.Controls.CommonControls
{
    /// <summary>
    /// On the phone a focused control hands the arrow keys on to its key handling, and so to its
    /// form's KeyPreview; desktop WinForms would spend them on moving the focus unless the control
    /// takes them as input keys.
    /// </summary>
    internal static class PhoneKeys
    {
        internal static bool IsArrow(Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            return key == Keys.Up || key == Keys.Down || key == Keys.Left || key == Keys.Right;
        }
    }
}
