using System;
using System.Runtime.InteropServices;

namespace B2040_Interop
{
    /// <summary>
    /// One progress report of the native updater: a null-terminated state text and a percentage.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct updateProgress_t
    {
        public fixed sbyte state[32];
        public int progress;
    }

    /// <summary>
    /// Opaque handle of the native update controller.
    /// </summary>
    public struct RCB2040Controller
    {
    }

    /// <summary>
    /// Entry points of the native B20/B40 update library.
    /// </summary>
    public static unsafe class libb2040
    {
        private const string Library = "libb2040";

        [DllImport(Library, EntryPoint = "b2040_malloc")]
        public static extern void* malloc(uint size);

        [DllImport(Library, EntryPoint = "b2040_free")]
        public static extern void free(void* memory);

        [DllImport(Library, EntryPoint = "b2040_delete")]
        public static extern void delete(RCB2040Controller* controller);

        [DllImport(Library)]
        public static extern RCB2040Controller* RCB2040Controller_construct(IntPtr progressCallback);

        [DllImport(Library)]
        public static extern void RCB2040Controller_deconstruct(RCB2040Controller* controller);

        [DllImport(Library)]
        public static extern void RCB2040Controller_setFirmwareContent(RCB2040Controller* controller, byte* content, int length);

        [DllImport(Library)]
        public static extern void RCB2040Controller_doUpdate(RCB2040Controller* controller);
    }
}
