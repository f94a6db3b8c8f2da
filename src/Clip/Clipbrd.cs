/*
 * Wraps the native edit-control messages and clipboard calls from coredll.dll (the Windows CE
 * system library) as static helpers. The edit methods each send one message to the given window
 * handle; on an exception they show a message box and return -1 or false instead of throwing. The
 * clipboard methods open the clipboard with no owner window, act on it, and close it before
 * returning.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Clip
{
    /// <summary>
    /// Edit and clipboard helpers for native edit controls.
    /// </summary>
    internal class Clipbrd
    {
#region Constants
        /// <summary>
        /// Standard Win32 message IDs; CF_UNICODETEXT (13) is the UTF-16 text clipboard format.
        /// </summary>
        const uint WM_CUT = 0x300, WM_COPY = 0x301, WM_PASTE = 0x302, WM_CLEAR = 0x0303, WM_UNDO = 0x0304,
                                              EM_CANUNDO = 0x00C6, CF_UNICODETEXT = 13;
#endregion

#region Win32 DLL's
        [DllImport("coredll.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint wMsg, uint wParam, uint lParam);
        [DllImport("coredll.dll")]
        private static extern bool IsClipboardFormatAvailable(uint uFormat);
        [DllImport("coredll.dll")]
        private static extern bool OpenClipboard(IntPtr hWndNewOwner);
        [DllImport("coredll.dll")]
        private static extern bool CloseClipboard();
        [DllImport("coredll.dll")]
        private static extern bool EmptyClipboard();
        [DllImport("coredll.dll")]
        private static extern IntPtr GetClipboardData(uint uFormat);
#endregion

#region Edit stuff...
        public static IntPtr Cut(IntPtr hWnd)
        {
            try
            {
                return SendMessage(hWnd, WM_CUT, 0, 0);
            }
            catch (Exception ex)
            {
            MessageBox.Show("Could not cut:\n" + ex.Message);
                // -1 marks a failed call to the caller, so it is not confused with a result that
                // SendMessage returned normally.
                return new IntPtr(-1);
            }
        }

        public static IntPtr Copy(IntPtr hWnd)
        {
            try
            {
                return SendMessage(hWnd, WM_COPY, 0, 0);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not copy:\n" + ex.Message);
                return new IntPtr(-1);
            }
        }

        public static IntPtr Paste(IntPtr hWnd)
        {
            try
            {
                return SendMessage(hWnd, WM_PASTE, 0, 0);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not paste:\n" + ex.Message);
                return new IntPtr(-1);
            }
        }

        public static IntPtr Clear(IntPtr hWnd)
        {
            try
            {
                return SendMessage(hWnd, WM_CLEAR, 0, 0);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not delete:\n" + ex.Message);
                return new IntPtr(-1);
            }
        }

        public static IntPtr Undo(IntPtr hWnd)
        {
            try
            {
                return SendMessage(hWnd, WM_UNDO, 0, 0);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not undo:\n" + ex.Message);
                return new IntPtr(-1);
            }
        }

        public static bool CanUndo(IntPtr hWnd)
        {
            try
            {
                // EM_CANUNDO replies nonzero when the control holds an undoable action, so any
                // nonzero result counts as true.
                return SendMessage(hWnd, EM_CANUNDO, 0, 0) != IntPtr.Zero;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not check if undo possible:\n" + ex.Message);
                return false;
            }
        }
#endregion

#region Clipboard stuff...
        public static bool ClipboardHasText()
        {
            try
            {
                return IsClipboardFormatAvailable(CF_UNICODETEXT);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not check if clipboard has text:\n" + ex.Message);
                return false;
            }
        }
        public static bool EmptyClipboard_()
        {
            // A zero handle opens the clipboard with no owner window; if it cannot be opened,
            // nothing is emptied and false is returned.
            if (!OpenClipboard(new IntPtr())) return false;
            // The result of EmptyClipboard is ignored, so true only means the clipboard was
            // opened.
            EmptyClipboard();
            CloseClipboard();
            return true;
        }
        public static string GetText()
        {
            // Every failure path returns an empty string, so callers cannot tell an empty
            // clipboard from an error.
            if (!ClipboardHasText()) return "";
            if (!OpenClipboard(new IntPtr())) return "";
            IntPtr hGlb;
            hGlb = GetClipboardData(CF_UNICODETEXT);
            // Closes the clipboard before the early return so it is not left open.
            if (hGlb.ToInt32() == 0) { CloseClipboard(); return ""; }
            // The handle is read as a null-terminated UTF-16 string and copied into a managed
            // string before CloseClipboard, because the data should not be used after the
            // clipboard is closed.
            string s = Marshal.PtrToStringUni(hGlb);
            CloseClipboard();
            return s;
        }
#endregion
    }
}
