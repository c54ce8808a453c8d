/*
 * Declares a delegate shaped like the Win32 WinEvent hook callback, which returns nothing.
 */
namespace MeldaFen;

delegate void WinEventProc(nint hook, uint eventType, nint hwnd, int idObject, int idChild, uint thread, uint time);
