using System.Drawing;
using System.Windows.Forms;

namespace NordeNix.WhosNearMe.Client.WinMobile.UILogic.NativeMethods.MeasureStringSample
{
	/// <summary>
	/// Measures the size a text needs in a control's font when wrapped to a given width.
	/// </summary>
	public class CFMeasureString
	{
		public static Size MeasureString(Control control, string text, Rectangle rect)
		{
			using (Graphics g = control.CreateGraphics())
			{
				return Size.Ceiling(g.MeasureString(text, control.Font, rect.Width));
			}
		}
	}
}
