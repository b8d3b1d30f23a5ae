using System;

namespace Teltarex.VsIde.AvrStudio.Utils
{
    /// <summary>
    /// This is a utility class used store linker library path info, 
    /// if the project is an exe and the library another project in the solution. 
    /// This info is used during linker library reference project creation.
    /// </summary>
    public static class ReferenceCopyState
    {
        /// <summary>
        /// Name of library
        /// </summary>
        public static string LibName { get; set; }

        /// <summary>
        /// Final path of .a lib, 
        /// Shouldnt be referenced or recognized as output directory property.
        /// Should be used only a reference for lib path.
        /// </summary>
        public static string LibPath { get; set; }

        //Project Guid whose library output is being linked.
        public static Guid ProjGuid { get; set; }

        //Set true if the link contains a lib built as part of solution build.
        public static bool IsProjLib { get; set; }

        /// <summary>
        /// If key info is null, then the reference copy state is considered invalid.
        /// Use in CreateToolchainReferenceProject() for making create linker lib reference frlm project.cs
        /// </summary>
        /// <returns>true, if current settings are valid. Else, false.</returns>
        public static bool IsValidCopyState()
        {
            // ProjGuid and IsProjLib are not checked. Only name and path must be non-empty.
            if (string.IsNullOrEmpty(LibName) || string.IsNullOrEmpty(LibPath))
            {
                return false;
            }

            return true;
        }

        //Reset all key info in the state memory, potentialy clearing the reference copy state
        public static void ResetReferenceCopies()
        {
            // ProjGuid keeps its last value. All members are static, so this clears the one state
            // shared by the whole process.
            LibName = null;
            LibPath = null;
            IsProjLib = false;
        }
    }
}
