/*
 * Extension methods that read where an exception was thrown, using the top frame of its stack
 * trace.
 */
using System;
using System.Diagnostics;

namespace Zenlebex.Sqs.Common
{
    public static class ExceptionHelper
    {
        public static int LineNumber(this Exception e)
        {
            StackTrace st = new StackTrace(e, true);
            StackFrame frame = st.GetFrame(0);

            // Returns 0 when the build has no debugging symbols for that frame.
            return frame.GetFileLineNumber();
        }

		public static string ExceptDetail (this Exception e)
		{
			StackTrace st = new StackTrace (e, true);
			StackFrame frame = st.GetFrame (0);
			return string.Format ("Method: {0}\nFile: {1}\nLine Number: {2}", frame.GetMethod (), frame.GetFileName (), frame.GetFileLineNumber ());
		}
        
    }
}
