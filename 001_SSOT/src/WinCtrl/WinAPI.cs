using System;
using System.Runtime.InteropServices;

// The game window's title, set through the Windows API (Windows player only).
public class WinAPI
{
	private static IntPtr window;
	private static string title;

	[DllImport("user32.dll")]
	private static extern IntPtr GetActiveWindow();

	[DllImport("user32.dll", CharSet = CharSet.Unicode)]
	private static extern bool SetWindowText(IntPtr hWnd, string text);

	public static void InitVar(string startTitle)
	{
		title = startTitle;
		// The handle is read once here, so InitVar must run while the game window is active.
		// SetTitle reuses this handle.
		window = GetActiveWindow();
	}

	public static void SetTitle(string newTitle)
	{
		title = newTitle;
		SetWindowText(window, title);
	}
}
