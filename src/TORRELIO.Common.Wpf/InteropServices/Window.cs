using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace TORRELIO.Common.InteropServices
{
    /// <summary>
    /// Saves and restores a native window's size and place as an XML string, through user32.
    /// </summary>
    public static class Window
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int X;
            public int Y;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct WINDOWPLACEMENT
        {
            public int length;
            public int flags;
            public int showCmd;
            public POINT minPosition;
            public POINT maxPosition;
            public RECT normalPosition;
        }

        [DllImport("user32.dll")]
        private static extern bool GetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);

        [DllImport("user32.dll")]
        private static extern bool SetWindowPlacement(IntPtr hWnd, [In] ref WINDOWPLACEMENT lpwndpl);

        private const int SW_SHOWNORMAL = 1;
        private const int SW_SHOWMINIMIZED = 2;

        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(WINDOWPLACEMENT));

        /// <summary>
        /// Returns the window's current placement as an XML string for <see cref="SetPlacement"/>.
        /// </summary>
        public static string GetPlacement(IntPtr windowHandle)
        {
            var placement = new WINDOWPLACEMENT { length = Marshal.SizeOf(typeof(WINDOWPLACEMENT)) };
            GetWindowPlacement(windowHandle, ref placement);

            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, placement);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Applies a placement read back from an XML string made by <see cref="GetPlacement"/>.
        /// </summary>
        public static void SetPlacement(IntPtr windowHandle, string placementXml)
        {
            WINDOWPLACEMENT placement;

            using (var reader = new StringReader(placementXml))
            {
                placement = (WINDOWPLACEMENT)serializer.Deserialize(reader);
            }

            // A window saved while minimized comes back at its normal size, not minimized.
            placement.showCmd = placement.showCmd == SW_SHOWMINIMIZED ? SW_SHOWNORMAL : placement.showCmd;
            SetWindowPlacement(windowHandle, ref placement);
        }
    }
}
