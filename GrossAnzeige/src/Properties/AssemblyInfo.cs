using System.Runtime.InteropServices;

// Das Darstellungsfenster (f_GUIDarstellungShared) führt das Plug-in unter dieser GUID.
[assembly: Guid("075ae42d-2619-4564-a640-0d3e696b191b")]
