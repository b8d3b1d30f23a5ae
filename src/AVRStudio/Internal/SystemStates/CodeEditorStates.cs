namespace Teltarex.AVRStudio.Internal.SystemStates
{
    public static class CodeEditorStates
    {
        /// <summary>
        /// Flag to track if user has modified the source code during debug session. Exception is thrown to the 
        /// Studio after this happens. Exception matching this is used to catch and show a warning to user
        /// that source code has been changed.
        /// </summary>
        public static bool SourceCodeChangedDuringDebug
        {
            get;
            set;
        }

        /// <summary>
        /// Records whether the modified-source warning was already shown.
        /// </summary>
        public static bool DebugSourceCodeModifiedWariningMessageShown
        {
            get;
            set;
        }
    }
}
