/*
 * Drives the console program end to end by swapping the process-wide console input and output for
 * in-memory ones, invoking the program's entry point, and checking the printed menus. Run restores
 * the original streams in its finally block, so a failing run does not leave later tests reading a
 * drained reader. Count tallies how many times a menu header was printed, which equals how often
 * that menu was shown.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Tellelix.TestUI.Console.Renderer;
using Xunit;

namespace Tellelix.TestUI.Tests
{
    /// <summary>
    /// Runs the console program's entry point with typed lines. The console is process-wide, so
    /// these tests stay in one class, which xunit runs one test at a time.
    /// </summary>
    public class ConsoleTests
    {
        #region Helpers

        /// <summary>
        /// Starts the program with the given lines as its input and returns what it printed.
        /// </summary>
        private static string Run(params string[] astrLines)
        {
            var oOldIn = System.Console.In;
            var oOldOut = System.Console.Out;
            var oOut = new StringWriter();
            try
            {
                // Each line is ended with "\n", the last one included, so the program reads every
                // typed line as a complete line.
                System.Console.SetIn(new StringReader(string.Join("\n", astrLines) + "\n"));
                System.Console.SetOut(oOut);
                // The entry point is given an empty argument array wrapped in the object array
                // that reflection expects.
                typeof(TestUIRendererConsole).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                System.Console.SetIn(oOldIn);
                System.Console.SetOut(oOldOut);
            }
            // Line endings are normalized so the expected strings can use "\n" on every platform.
            return oOut.ToString().Replace(Environment.NewLine, "\n");
        }

        private static int Count(string strOutput, string strText)
        {
            // Escaping makes characters such as "[", "=" and "." in the searched text match
            // literally.
            return Regex.Matches(strOutput, Regex.Escape(strText)).Count;
        }

        #endregion

        [Fact]
        public void ClassMenuListsClassesRepeatsOnWrongChoiceAndQuits()
        {
            // "9" is out of range and "x" is not a number, so the header is printed three times:
            // at start and after each wrong choice, before "0" quits.
            var strOutput = Run("9", "x", "0");

            Assert.Contains("[1] => Calculate something.\n       Provides some mathmatical operations\n[2] => Have a look at Type-Support\n", strOutput);
            Assert.Equal(3, Count(strOutput, "========== Project Test Console =========="));
            Assert.Contains("[0] => Quit", strOutput);
        }

        [Fact]
        public void MethodMenuListsMethodsAndGoesBack()
        {
            // "1" opens the calculator, the first "0" goes back to the class menu and the second
            // quits, so the main header is printed twice.
            var strOutput = Run("1", "0", "0");

            Assert.Contains("========== Calculate something. ==========", strOutput);
            Assert.Contains("[1] => Add two numbers.\n       Or make it on your mind.\n[2] => Subtract\n[3] => Multiply\n[4] => Divide\n", strOutput);
            Assert.Equal(2, Count(strOutput, "========== Project Test Console =========="));
        }

        [Fact]
        public void CalculatorAddsAndRefusesDivisorOutOfRange()
        {
            // Add with 5 and 3 gives 8, and Divide is given a divisor of 0, which is refused as
            // below its range of 1 and up.
            var strOutput = Run("1", "1", "5", "3", "", "4", "9", "0", "", "0", "0");

            Assert.Contains("Method return: 8\n", strOutput);
            Assert.Contains("Value is out of range (1-9223372036854775807)\non parameter Divisor <Double>\n", strOutput);
            Assert.Equal(3, Count(strOutput, "========== Calculate something. =========="));
        }
    }
}
