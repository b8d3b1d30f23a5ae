using System;
using System.Reflection;
using System.Windows.Media.Imaging;

namespace Teltarex.VsIde.AvrStudio.Utils
{
    /// <summary>
    /// This class dumps the outstanding managed memory pressure, giving the memory optimizer a chance to do a good job.
    /// It is normally in the code path for running build or refresh operations.
    /// Taken from implementation given at https://social.msdn.microsoft.com/Forums/en-US/5dd6a8f8-eb65-41ea-a4da-13205ee621af/us-devenv exe-requires-more-memory-as-it-remembers-memory-pressure?forum=csharpgeneral
    /// </summary>
    public class MemoryPressureReliever : IDisposable
    {
        /// <summary>
        /// Found by reflection on an internal WPF type. This is null when that type or method is
        /// absent, and then no pressure is changed.
        /// </summary>
        private static readonly MethodInfo addMemoryPressureMethodInfo = typeof(BitmapImage).Assembly
            .GetType("MS.Internal.MemoryPressure")?
            .GetMethod("Add", BindingFlags.Static | BindingFlags.NonPublic);

        private static readonly MethodInfo removeMemoryPressureMethodInfo = typeof(BitmapImage).Assembly
            .GetType("MS.Internal.MemoryPressure")?
            .GetMethod("Remove", BindingFlags.Static | BindingFlags.NonPublic);

        /// <summary>
        /// Static and shared by all instances, so only the outermost of nested instances removes
        /// pressure.
        /// </summary>
        private static bool outerMostInvocation = true;

        //even though actual value doesn't matter, it must be greater than zero.
        //See AddToPressure(long bytesAllocated) documentation at 
        //http://referencesource.microsoft.com/#PresentationCore/MS/Internal/MemoryPressure.cs
        private const long bytesToRelieve = 0x3FFFFFFFFFFFFFFF; //0x3FFFFFFFFFFFFFFF is max value allowed

        /// <summary>
        /// True only on the instance that removed pressure, so only that instance adds it back and
        /// re-arms the static flag.
        /// </summary>
        private bool didReduceMemoryPressure;

        public MemoryPressureReliever()
        {
            if (outerMostInvocation == false)
            {
                //Dont do anything for above memory pressure hack if its not the outer-most nested invocation
                //to avoid unintentional removal of memory presssure
                return;
            }

            //Block further calls to constructor to support basic nested invokes
            outerMostInvocation = false;

            //keep removing till it reaches zero
            if (removeMemoryPressureMethodInfo != null)
            {
                removeMemoryPressureMethodInfo.Invoke(null, new object[] { bytesToRelieve });
                didReduceMemoryPressure = true;
            }
        }
        public void Dispose()
        {
            // Adds back the same amount the constructor removed. Nested instances leave both the
            // pressure and the flag alone.
            if (didReduceMemoryPressure && addMemoryPressureMethodInfo != null)
            {
                outerMostInvocation = true;
                addMemoryPressureMethodInfo.Invoke(null, new object[] { bytesToRelieve });
            }
        }
    }
}
