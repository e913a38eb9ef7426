/*
 * Carries drop data for virtual drag and drop: an event-args type pairs the Windows Forms drag
 * arguments with typed data, and a struct lays out a drop description for native marshaling.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PelvaVio.Client.Common.UI.VirtualDragDrop
{
    public class DropEventArgs<T>
        : EventArgs
    {
        private readonly DragEventArgs _args;
        private readonly T _data;

        public DropEventArgs(DragEventArgs args, T data)
        {
            _args = args;
            _data = data;
        }

        public DragEventArgs EventArgs
        {
            get { return _args; }
        }

        public T Data
        {
            get { return _data; }
        }

    }

    /// <summary>
    /// Size 1044 is 4 bytes for type plus two 260-character UTF-16 buffers: 4 + 2 × 260 × 2 = 1044.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 1044, CharSet = CharSet.Unicode)]
    public struct DropDescription
    {
        [MarshalAs(UnmanagedType.I4)]
        public int type;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szMessage;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szInsert;
    }
}
