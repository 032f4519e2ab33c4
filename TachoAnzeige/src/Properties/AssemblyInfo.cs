using System.Runtime.InteropServices;

// Das Darstellungsfenster (f_GUIDarstellungShared) führt das Plug-in unter dieser GUID.
[assembly: Guid("bbfec19c-009a-4440-97d4-34758ca8217f")]
