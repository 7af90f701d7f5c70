using System;
namespace Tellelix.TestUI.Console.Renderer
{
    class ConsoleUtils
    {
        /// <summary>
        /// A null or empty title prints only the "&gt; " prompt.
        /// </summary>
        public static String GetInput(String strTitle)
        {
            if (!String.IsNullOrEmpty(strTitle))
                System.Console.Write(strTitle);
            System.Console.Write("> ");
            // ReadLine returns null once input ends; that is answered with 0, which backs out of
            // the menus. Callers get an already trimmed string.
            return (System.Console.ReadLine() ?? "0").Trim();
        }

        public static void WriteEmptyBreak()
        {
            System.Console.WriteLine("");
        }
        public static void WriteSingleBreak()
        {
            System.Console.WriteLine("----------------------------");
        }
        public static void WriteDoubleBreak()
        {
            System.Console.WriteLine("============================");
        }
        public static void WriteHeader(string strTitle)
        {
            System.Console.WriteLine("========== " + strTitle + " ==========");
        }
    }
}
