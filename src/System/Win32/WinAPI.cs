using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace System.Win32
{
	/// <summary>
	/// Calls into the phone's system library coredll.dll.
	/// </summary>
	public class WinAPI
	{
		/// <summary>
		/// [C#] Indexes of GetSystemMetrics
		/// </summary>
		public enum SystemMetrics : int
		{
			SM_CXVSCROLL = 2
		}

		private const int GWL_STYLE = -16;
		private const int GWL_EXSTYLE = -20;
		private const int WS_BORDER = 0x00800000;
		private const int WS_EX_CLIENTEDGE = 0x00000200;

		[DllImport("coredll.dll")]
		public static extern int GetSystemMetrics(SystemMetrics nIndex);

		[DllImport("coredll.dll")]
		private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

		[DllImport("coredll.dll")]
		private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

		/// <summary>
		/// [C#] Gives the window the border that the style names: a line for FixedSingle, a sunken
		/// edge for Fixed3D and none for None.
		/// </summary>
		public static void SetWindowBorder(IntPtr hWnd, BorderStyle Style)
		{
			int style = GetWindowLong(hWnd, GWL_STYLE) & ~WS_BORDER;
			int exStyle = GetWindowLong(hWnd, GWL_EXSTYLE) & ~WS_EX_CLIENTEDGE;

			if (Style == BorderStyle.FixedSingle)
				style |= WS_BORDER;
			else if (Style == BorderStyle.Fixed3D)
				exStyle |= WS_EX_CLIENTEDGE;

			SetWindowLong(hWnd, GWL_STYLE, style);
			SetWindowLong(hWnd, GWL_EXSTYLE, exStyle);
		}
	}
}
