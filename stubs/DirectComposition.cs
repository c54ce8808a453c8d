// Stands in for the Vortice.DirectComposition package, which is not served here: only the members
// SnowScreen.Panel calls, each a real call into dcomp.dll through the interface's vtable slot
// (slots as laid out in dcomp.h; overloads sit in reverse order of their declaration there).
using System.Numerics;
using System.Runtime.InteropServices;
using SharpGen.Runtime;
using Vortice.DXGI;

namespace Vortice.DirectComposition;

/// <summary>
/// The library's DComp class has many more members; this stub gives only DCompositionCreateDevice.
/// </summary>
public static class DComp
{
    [DllImport("dcomp.dll")]
    static extern int DCompositionCreateDevice(nint dxgiDevice, in Guid iid, out nint device);

    public static T DCompositionCreateDevice<T>(IDXGIDevice dxgiDevice) where T : IDCompositionDevice
    {
        new Result(DCompositionCreateDevice(dxgiDevice.NativePointer, typeof(T).GUID, out var device)).CheckError();
        return MarshallingHelpers.FromPointer<T>(device)!;
    }
}

/// <summary>
/// Only Linear is defined here; the library's enum also has NearestNeighbor (0) and Inherit.
/// </summary>
public enum BitmapInterpolationMode
{
    Linear = 1,
}

[Guid("C37EA93A-E7AA-450D-B16F-9746CB0407F3")]
public unsafe class IDCompositionDevice(nint pointer) : ComObject(pointer)
{
    void** Slots => *(void***)NativePointer;

    public Result Commit() => ((delegate* unmanaged[Stdcall]<nint, int>)Slots[3])(NativePointer);

    public Result CreateTargetForHwnd(nint hwnd, bool topmost, out IDCompositionTarget target)
    {
        nint made;
        var result = ((delegate* unmanaged[Stdcall]<nint, nint, int, nint*, int>)Slots[6])(NativePointer, hwnd, topmost ? 1 : 0, &made);
        target = new(made);
        return result;
    }

    public Result CreateVisual(out IDCompositionVisual visual)
    {
        nint made;
        var result = ((delegate* unmanaged[Stdcall]<nint, nint*, int>)Slots[7])(NativePointer, &made);
        visual = new(made);
        return result;
    }
}

[Guid("EACDD04C-117E-4E17-88F4-D1B12B0E3D89")]
public unsafe class IDCompositionTarget(nint pointer) : ComObject(pointer)
{
    public Result SetRoot(IDCompositionVisual? visual) =>
        ((delegate* unmanaged[Stdcall]<nint, nint, int>)(*(void***)NativePointer)[3])(NativePointer, visual?.NativePointer ?? 0);
}

[Guid("4D93059D-097B-4651-9A60-F0F25116E2F3")]
public unsafe class IDCompositionVisual(nint pointer) : ComObject(pointer)
{
    void** Slots => *(void***)NativePointer;

    /// SetTransform(const D2D_MATRIX_3X2_F&): slot 7 is the overload taking an IDCompositionTransform.
    public Result SetTransform(Matrix3x2 matrix) =>
        ((delegate* unmanaged[Stdcall]<nint, Matrix3x2*, int>)Slots[8])(NativePointer, &matrix);

    public Result SetBitmapInterpolationMode(BitmapInterpolationMode mode) =>
        ((delegate* unmanaged[Stdcall]<nint, int, int>)Slots[11])(NativePointer, (int)mode);

    public Result SetContent(ComObject? content) =>
        ((delegate* unmanaged[Stdcall]<nint, nint, int>)Slots[15])(NativePointer, content?.NativePointer ?? 0);
}
