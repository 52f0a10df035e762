/*
 * Wraps a native controller that applies a firmware update and reports its progress to managed
 * code. The constructor turns the managed callback into a native function pointer and builds the
 * native controller with it. SetFirmwareContent copies the image into native memory, and
 * ProcessUpdate starts the update. Each progress report reaches OnNativeProgress, which wraps it
 * in an InteropUpdateState for the caller's callback.
 */
using System;
using System.Runtime.InteropServices;

namespace B2040_Interop
{
    public class InteropUpdateState : IDisposable
    {
        /// <summary>
        /// Points at the progress struct passed to OnNativeProgress, so it is valid only until that
        /// callback returns; read state and progress inside the callback.
        /// </summary>
        unsafe readonly updateProgress_t* current;

        public unsafe InteropUpdateState(updateProgress_t* progress) {
            this.current = progress;
        }
        public unsafe string GetState() {
            // Reads characters up to the first null terminator in the struct's state buffer.
            return new string(current->state);
        }
        public unsafe int GetProgress() {
            return current->progress;
        }

        private void _finalize(bool disposing) {
        }

        protected virtual void Dispose(bool disposing) {
            if (disposing)
            {
                _finalize(true);
            }
        }
        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

    }

    public class InteropRapidcountBUpdateController : IDisposable
    {
        unsafe RCB2040Controller* processor;

        unsafe byte* firmwareBuffer;

        /// <summary>
        /// Held in a field so the delegate stays reachable while native code holds the function
        /// pointer made from it.
        /// </summary>
        NativeUpdateProgressDelegate nativeCallback;

        private delegate void NativeUpdateProgressDelegate(updateProgress_t progress);
        public delegate void UpdateProgressDelegate(InteropUpdateState progress);
        IntPtr nativeCallbackPtr;
        private UpdateProgressDelegate managedCallback;

        public unsafe InteropRapidcountBUpdateController(UpdateProgressDelegate callback) {
            managedCallback = callback;
            nativeCallback = OnNativeProgress;
            nativeCallbackPtr = Marshal.GetFunctionPointerForDelegate(nativeCallback);
            // The native controller keeps this pointer for progress reports.
            processor = libb2040.RCB2040Controller_construct(nativeCallbackPtr);
        }

        private unsafe void OnNativeProgress(updateProgress_t progress) {
            managedCallback(new InteropUpdateState(&progress));
        }

        unsafe void _finalize(bool _deconstruct) {
            // Both pointers are cleared once released, so a second Dispose frees nothing again.
            libb2040.free(firmwareBuffer);
            firmwareBuffer = null;
            if (processor != null)
            {
                libb2040.RCB2040Controller_deconstruct(processor);
                libb2040.delete(processor);
                processor = null;
            }
        }

        public unsafe void SetFirmwareContent(byte[] firmwareContent, int length)
        {

            // The image is copied into natively allocated memory that the garbage collector cannot
            // move. length must not exceed firmwareContent.Length, or the copy throws
            // IndexOutOfRangeException. A buffer from an earlier call is freed first.
            libb2040.free(this.firmwareBuffer);
            this.firmwareBuffer = (byte*) libb2040.malloc((uint)length);
            for (var i = 0; i < length; i++)
            {
                this.firmwareBuffer[i] = firmwareContent[i];
            }
            // The buffer stays owned here and is freed on the next call or on Dispose.
            libb2040.RCB2040Controller_setFirmwareContent(processor, firmwareBuffer, length);
        }

        public unsafe void ProcessUpdate() {
            libb2040.RCB2040Controller_doUpdate(processor);
        }

        /// <summary>
        /// There is no finalizer, so native memory is released only by an explicit Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                this._finalize(true);
            }
        }
        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
