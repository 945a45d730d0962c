/*
 * Stand-in for the vendor's Sahara download library, which is not to be had. flashProgrammer
 * reads the programmer file as the library would before sending it; it fails when the file
 * cannot be read. The board stand-in (stubs/board.py) already sits at its test menu, as a board
 * does once its programmer runs.
 */
using System;
using System.IO;

namespace WELRIVAN.Utilities
{
    static class SaharaQMSL
    {
        public static bool flashProgrammer(uint portNum, string binPath)
        {
            try
            {
                File.ReadAllBytes(binPath);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
