/*
 * Changes the native Win32 frame of a WPF window through user32 calls on the handle returned by
 * WindowInteropHelper. The style methods read and write the style bits with GetWindowLong and
 * SetWindowLong, and the icon is cleared with WM_SETICON messages. WindowInteropHelper gives no
 * real handle until the window's source is initialized, so callers must wait until then, as the
 * about dialog does.
 */
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace TORRELIO.Common.Wpf
{
    public static class WindowExtensions
    {
        [DllImport("user32.dll")]
        private static extern int GetWindowLong(System.IntPtr hwnd, int index);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(System.IntPtr hwnd, int index, int newStyle);

        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(System.IntPtr hwnd, System.IntPtr hwndInsertAfter, int x, int y, int width, int height, uint flags);

        [DllImport("User32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern System.IntPtr SendMessage(System.IntPtr hwnd, int msg, System.IntPtr wParam, System.IntPtr lParam);

        private const int GWL_EXSTYLE = -20;
        private const int WS_EX_DLGMODALFRAME = 0x0001;
        private const int SWP_NOSIZE = 0x0001;
        private const int SWP_NOMOVE = 0x0002;
        private const int SWP_NOZORDER = 0x0004;
        private const int SWP_FRAMECHANGED = 0x0020;
        private const int GWL_STYLE = -16;
        private const int WS_MAXIMIZEBOX = 0x10000; //maximize button
        private const int WS_MINIMIZEBOX = 0x20000; //minimize button
        private const int WS_SYSMENU = 0x80000;
        private const int WM_SETICON = 0x0080;
        private const int ICON_SMALL = 0;
        private const int ICON_BIG = 1;

        /// <summary>
        /// Sends WM_SETICON with a null icon for both the small and the big icon slot, which
        /// removes the icon from the title bar.
        /// </summary>
        public static void HideIcon(this Window window)
        {
            var hwnd = new WindowInteropHelper(window).Handle;
            SendMessage(hwnd, WM_SETICON, new System.IntPtr(ICON_SMALL), System.IntPtr.Zero);
            SendMessage(hwnd, WM_SETICON, new System.IntPtr(ICON_BIG), System.IntPtr.Zero);
        }

        /// <summary>
        /// Adds the modal dialog frame extended style and keeps the existing bits. SetWindowPos
        /// with SWP_FRAMECHANGED, and with no move, resize or z-order change, makes Windows apply
        /// the new frame so the style shows.
        /// </summary>
        public static void SetDialogStyle(this Window window)
        {
            var hwnd = new WindowInteropHelper(window).Handle;
            var windowLong = GetWindowLong(hwnd, WindowExtensions.GWL_EXSTYLE);
            SetWindowLong(hwnd, WindowExtensions.GWL_EXSTYLE, windowLong | WindowExtensions.WS_EX_DLGMODALFRAME);
            SetWindowPos(hwnd, System.IntPtr.Zero, 0, 0, 0, 0, WindowExtensions.SWP_NOSIZE | WindowExtensions.SWP_NOMOVE | WindowExtensions.SWP_NOZORDER | WindowExtensions.SWP_FRAMECHANGED);
        }

        public static void HideSystemMenu(this Window window)
        {
            var hwnd = new WindowInteropHelper(window).Handle;
            // 0xFFFFFFFF minus 0x80000 is 0xFFF7FFFF, a mask that clears only the system menu bit.
            // It is computed as a long, and the result is cast back to int for SetWindowLong.
            const long anythingButSysMenu = 0xFFFFFFFF - WS_SYSMENU;
            SetWindowLong(hwnd, GWL_STYLE, (int)(GetWindowLong(hwnd, GWL_STYLE) & anythingButSysMenu));
            SetWindowPos(hwnd, System.IntPtr.Zero, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER | SWP_FRAMECHANGED);
        }

        public static void HideMinimizeButton(this Window window)
        {
            var hwnd = new WindowInteropHelper(window).Handle;
            // Clears only the minimize bit, 0x20000, and writes every other style bit back
            // unchanged.
            var value = (GetWindowLong(hwnd, GWL_STYLE) & ~WS_MINIMIZEBOX);
            SetWindowLong(hwnd, GWL_STYLE, value);
        }

        public static void HideMaximizeButton(this Window window)
        {
            var hwnd = new WindowInteropHelper(window).Handle;
            var value = (GetWindowLong(hwnd, GWL_STYLE) & ~WS_MAXIMIZEBOX);
            SetWindowLong(hwnd, GWL_STYLE, value);
        }

        public static void HideMinimizeAndMaximizeButtons(this Window window)
        {
            var hwnd = new WindowInteropHelper(window).Handle;
            // Clears both the minimize bit and the maximize bit in one read and one write.
            var value = (GetWindowLong(hwnd, GWL_STYLE) & ~WS_MINIMIZEBOX & ~WS_MAXIMIZEBOX);
            SetWindowLong(hwnd, GWL_STYLE, value);
        }
    }
}
