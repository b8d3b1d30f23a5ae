/*
 * Holds one process-wide flag in a static auto-property with no logic of its own.
 */
namespace Teltarex.AVRStudio.Internal.SystemStates
{
    public class TargetManagerStates
    {
        public static bool MbIntoolTipEvaulation
        {
            get;
            set;
        }
    }
}
