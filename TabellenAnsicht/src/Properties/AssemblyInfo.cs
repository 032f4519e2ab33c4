using System.Runtime.InteropServices;

// Das Darstellungsfenster (f_GUIDarstellungShared) führt das Plug-in unter dieser GUID.
[assembly: Guid("8b9c1984-f7c6-4a61-9905-993806b171c0")]
