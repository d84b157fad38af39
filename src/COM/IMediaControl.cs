/*
 * Declares a dual COM interface, bound by its GUID, whose four methods pass BSTR strings and
 * integers to an external COM object.
 */
using System;
using System.Runtime.InteropServices;

namespace COM
{
   /// <summary>
   /// With ComImport the method order must match the object's vtable, so reordering or inserting
   /// methods calls the wrong slot.
   /// </summary>
   [ComImport, Guid("32248C99-5471-4377-803A-67023DF8B4C2"), InterfaceType(ComInterfaceType.InterfaceIsDual)]  
   interface IMediaControl
   {

       void Put_AP_Name([MarshalAs(UnmanagedType.BStr), In] ref String Str);

       void Put_AP_Type([MarshalAs(UnmanagedType.BStr), In] ref String AP_Name, [In] Int32 Number, [MarshalAs(UnmanagedType.BStr), In] ref String Str);

       void Put_AP_ShowString([MarshalAs(UnmanagedType.BStr), In] ref String AP_Name, [In] UInt32 Number, [In] UInt32 Status, [In] UInt32 Command, [In] UInt32 Vaule, [MarshalAs(UnmanagedType.BStr), In] ref String Str);

       void Remove_AP([MarshalAs(UnmanagedType.BStr), In] ref String AP_Name);

   }
}
