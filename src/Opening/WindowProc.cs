/*
 * Declares a delegate shaped like the Win32 window procedure, with handle, message, two parameters
 * and a result.
 */
namespace MeldaFen;

delegate nint WindowProc(nint hwnd, uint message, nint wParam, nint lParam);
