/*
 * Holds the application's fixed display strings, version label, log folder and one numeric limit
 * as shared static members.
 */
using System;

namespace WELRIVAN.Utilities
{
    class PARs
    {
        public const String TOOL_SHOWNAME = "Talvavan DDR USB Test Tool";

        public const String VERSION_STRING = "V1.4.1";

        public const String COMPANY_NAME = "Talvavan";

        public const String TOOL_NAME = "WELRIVAN";

        /// <summary>
        /// The log folder is built at compile time on the root of drive C from the company and tool
        /// names.
        /// </summary>
        public const String LOG_PATH = "c:\\" + COMPANY_NAME + "\\" + TOOL_NAME + "\\logs";

        public static String[] SCREEN_WELCOME_INFO = {"Copyright (c) 2007-2013",
                                                      COMPANY_NAME + " Incorporated.",
                                                      "All Rights Reserved."};

        public const Int32 MAX_LINE_DIS = 10000;
    }
}
