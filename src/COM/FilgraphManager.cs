using System.Runtime.InteropServices;

namespace COM
{
   /// <summary>
   /// The display server's COM class, created anew for each send and cast to IMediaControl. The
   /// CLSID is this project's own: the server's registration is not part of this source.
   /// </summary>
   [ComImport, Guid("070C9541-783C-46ED-B83D-EB992A08FFCC")]
   class FilgraphManager
   {
   }
}
