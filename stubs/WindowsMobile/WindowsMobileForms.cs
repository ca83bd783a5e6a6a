// Stand-in for Windows Mobile's Microsoft.WindowsMobile.Forms (the phone's picture picker), in plain WinForms.
using System.Windows.Forms;

namespace Microsoft.WindowsMobile.Forms
{
    /// <summary>Picks a picture file; on the desktop through the ordinary open-file dialog.</summary>
    public class SelectPictureDialog
    {
        public string Title { get; set; }

        /// <summary>Lets the phone's picker take a new photo; the desktop picker has no camera, so it is only stored.</summary>
        public bool CameraAccess { get; set; }

        /// <summary>Lists DRM-protected pictures on the phone; only stored.</summary>
        public bool ShowDrmContent { get; set; }

        /// <summary>The picked file, after ShowDialog returned OK.</summary>
        public string FileName { get; private set; }

        public DialogResult ShowDialog()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = Title;
                dialog.Filter = "Pictures (*.jpg;*.jpeg;*.png;*.gif;*.bmp)|*.jpg;*.jpeg;*.png;*.gif;*.bmp|All files (*.*)|*.*";
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    FileName = dialog.FileName;
                }
                return result;
            }
        }
    }
}
