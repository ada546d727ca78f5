/*
 * Declares COM interop interfaces for the land application. They expose the active document as a
 * read-write property and an Init method that takes the host AutoCAD application. The empty
 * derived interface carries the same GUID, so a created COM object cast to it can use the
 * inherited members.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Autodesk.AECC.Interop.UiLand
{

    [Guid("E9330002-0086-4186-8DF9-3D5372B7DC57")]
    [TypeIdentifier]
    [ComImport()]
    public interface IAeccApplication : Autodesk.AEC.Interop.UIBase.IAecBaseApplication
    {

        /// <summary>
        /// The getter and setter both carry DispId 5, so they map to the same property slot for
        /// late-bound callers.
        /// </summary>
        [DispId(5)]
        Autodesk.AutoCAD.Interop.AcadDocument ActiveDocument
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(5)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(5)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        /// <summary>
        /// COM.Load calls this on a new instance before it reads ActiveDocument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(196608)]
        void Init([In()] [MarshalAs(UnmanagedType.Interface)] Autodesk.AutoCAD.Interop.IAcadApplication AcadApplicationObject);
    }

    /// <summary>
    /// Local declaration of the coclass interface that COM.Load casts the created application to.
    /// </summary>
    [Guid("E9330002-0086-4186-8DF9-3D5372B7DC57")]
    [TypeIdentifier]
    [ComImport()]
    public interface AeccApplication : IAeccApplication
    {
    }
}
