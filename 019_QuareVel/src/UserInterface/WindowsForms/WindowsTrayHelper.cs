#region Using directives

using System;
using System.Runtime.InteropServices;

#endregion

namespace QuareVel.UserInterface.WindowsForms
{
    /// <summary>
    /// Helps with the notification area of the Windows task bar.
    /// </summary>
    public static class WindowsTrayHelper
    {
        private const uint WmMouseMove = 0x0200;

        /// <summary>
        /// Refreshes the notification area: moves the mouse over each of its icons, so the icons of
        /// programs that have ended (or whose icon was removed) leave it. Does nothing where there
        /// is no Windows task bar.
        /// </summary>
        public static void RefreshTrayArea()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }

            IntPtr trayWindow = FindWindowEx(IntPtr.Zero, IntPtr.Zero, "Shell_TrayWnd", null);
            IntPtr notifyWindow = FindWindowEx(trayWindow, IntPtr.Zero, "TrayNotifyWnd", null);
            IntPtr pagerWindow = FindWindowEx(notifyWindow, IntPtr.Zero, "SysPager", null);
            IntPtr toolbarWindow = FindWindowEx(pagerWindow == IntPtr.Zero ? notifyWindow : pagerWindow, IntPtr.Zero, "ToolbarWindow32", null);
            if (toolbarWindow == IntPtr.Zero)
            {
                return;
            }

            Rect area;
            GetClientRect(toolbarWindow, out area);
            for (int x = 0; x < area.Right; x += 5)
            {
                for (int y = 0; y < area.Bottom; y += 5)
                {
                    SendMessage(toolbarWindow, WmMouseMove, IntPtr.Zero, (IntPtr)((y << 16) + x));
                }
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct Rect
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindowEx(IntPtr parent, IntPtr childAfter, string className, string windowTitle);

        [DllImport("user32.dll")]
        private static extern bool GetClientRect(IntPtr window, out Rect rect);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr window, uint message, IntPtr wParam, IntPtr lParam);
    }
}
