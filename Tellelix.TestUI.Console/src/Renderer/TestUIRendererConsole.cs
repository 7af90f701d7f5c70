/*
 * Drives an interactive console menu for picking a class, then one of its methods, then entering
 * parameter values, and for showing the results or errors of the call. Each Render method draws
 * one screen, reads the user's choice and then passes control on by calling into TestUIManager:
 * LoadMethodPicker, LoadClassPicker, LoadParameterValuePicker or Invoke. TestUIManager must be
 * assigned before any Render method runs, since every screen reads from it or calls it. Numbered
 * menus show items from 1 upward and reserve 0 for quitting or going back.
 */
using Tellelix.TestUI.Core.Entities;
using Tellelix.TestUI.Core.Entities.Items;
using Tellelix.TestUI.Core.Rendering;
using Tellelix.TestUI.Core.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tellelix.TestUI.Console.Renderer
{
    public class TestUIRendererConsole : ITestUIRenderer
    {
        public TestUIManager TestUIManager { get; set; }
        public void RenderTestUIClassPicker(IEnumerable<AdhocAccessibleClassItem> lstClassItems)
        {
            // Initialize empty for Do-While
            String strSelection = "";
            // Keeps the parsed choice from the last pass of the loop; it is read only after the
            // input has passed the range check below.
            int iSelection = 0;

            // Repeat Console until we get a Valid Input
            do
            {
                System.Console.Clear();

                ConsoleUtils.WriteHeader(TestUIManager.Name);
                ConsoleUtils.WriteEmptyBreak();
                // Count() and ElementAt() run on an IEnumerable, so the sequence may be enumerated
                // again for each item and on each redraw.
                for (int i = 0; i < lstClassItems.Count(); i++)
                {
                    var classItem = lstClassItems.ElementAt(i);
                    System.Console.WriteLine(string.Format("[{0}] => {1}", i + 1, classItem.Text));
                    if (!string.IsNullOrEmpty(classItem.Comment))
                        System.Console.WriteLine(string.Format("       {0}", classItem.Comment));
                }
                ConsoleUtils.WriteEmptyBreak();
                ConsoleUtils.WriteSingleBreak();
                System.Console.WriteLine(string.Format("[{0}] => {1}", 0, "Quit"));
                ConsoleUtils.WriteSingleBreak();

                strSelection = ConsoleUtils.GetInput(null).Trim();
            } while (!int.TryParse(strSelection, out iSelection) || iSelection < 0 || iSelection > lstClassItems.Count());

            // Quit?
            if (iSelection == 0) return;

            // Menu numbers start at 1, so choice 2 maps to ElementAt(1).
            TestUIManager.LoadMethodPicker(lstClassItems.ElementAt(iSelection - 1));
        }
        public void RenderTestUIMethodPicker(AdhocAccessibleClassItem oClass, IEnumerable<AdhocInvokableMethodItem> lstMethodItems)
        {
            // Initialize empty for Do-While
            String strSelection = "";
            int iSelection = 0;

            // Repeat Console until we get a Valid Input
            do
            {
                System.Console.Clear();

                ConsoleUtils.WriteHeader(oClass.Text);
                ConsoleUtils.WriteEmptyBreak();
                for (int i = 0; i < lstMethodItems.Count(); i++)
                {
                    var methodItem = lstMethodItems.ElementAt(i);
                    System.Console.WriteLine(string.Format("[{0}] => {1}", i + 1, methodItem.Text));
                    if (!string.IsNullOrEmpty(methodItem.Comment))
                        System.Console.WriteLine(string.Format("       {0}", methodItem.Comment));
                }
                ConsoleUtils.WriteEmptyBreak();
                ConsoleUtils.WriteSingleBreak();
                System.Console.WriteLine(string.Format("[{0}] => {1}", 0, "Return"));
                ConsoleUtils.WriteSingleBreak();

                strSelection = ConsoleUtils.GetInput(null).Trim();
            } while (!int.TryParse(strSelection, out iSelection) || iSelection < 0 || iSelection > lstMethodItems.Count());

            // Return?
            if (iSelection == 0)
            {
                // Choice 0 goes back one level to the class picker, not out of the program.
                TestUIManager.LoadClassPicker();
                return;
            }

            TestUIManager.LoadParameterValuePicker(lstMethodItems.ElementAt(iSelection - 1));
        }
        public void RenderTestUIParameterPicker(AdhocInvokableMethodItem oMethod, IEnumerable<AdhocUsableParameterItem> lstParameterItems)
        {
            System.Console.Clear();
            ConsoleUtils.WriteHeader(oMethod.Text);
            ConsoleUtils.WriteEmptyBreak();

            var dctParameters = new Dictionary<AdhocUsableParameterItem, object>();
            // Disabled parameters are never prompted for and get no entry in the dictionary. The
            // values stay as the raw strings typed in, and converting them is left to Invoke.
            foreach (var paramItem in lstParameterItems.Where(x => !x.Disabled))
            {
                if (!string.IsNullOrEmpty(paramItem.Comment))
                {
                    System.Console.WriteLine(paramItem.Comment);
                }

                System.Console.Write(string.Format("{0} : ", paramItem.Text));
                // Dictionary.Add throws ArgumentException if the same parameter item occurs twice
                // in the sequence. ReadLine may store null once input has ended.
                dctParameters.Add(paramItem, System.Console.ReadLine());
            }

            try
            {
                // Only TestUIInvokationException is caught here. Any other exception leaves this
                // method.
                TestUIManager.Invoke(oMethod, dctParameters);
            }
            catch (TestUIInvokationException ex)
            {
                // Write Exception to the Screen
                ConsoleUtils.WriteEmptyBreak();
                ConsoleUtils.WriteSingleBreak();
                System.Console.WriteLine(ex.Message);
                // Names the parameter that failed, when the exception carries one, so the user
                // knows which value to enter again.
                if (ex.Parameter != null) System.Console.WriteLine("on parameter " + ex.Parameter.Text);
                // Walks the whole InnerException chain and prints each nested message, outermost
                // first, after the top message.
                for(var exInner = ex.InnerException; exInner != null; exInner = exInner.InnerException)
                {
                    System.Console.WriteLine(exInner.Message);
                }
                ConsoleUtils.WriteEmptyBreak();

                // Wait for User to Read..
                ConsoleUtils.WriteDoubleBreak();
                System.Console.WriteLine("Press any key to continue...");
                System.Console.Read();
                
                // Go Back
                TestUIManager.LoadMethodPicker(oMethod.TestClassMenuItem);
            }
        }
        /// <summary>
        /// The screen is not cleared here, so the result appears below the parameter inputs that
        /// are still shown.
        /// </summary>
        public void RenderTestUIInvokationResult(AdhocInvokableMethodItem oMethod, IEnumerable<AdhocInvokationReturnItem> lstReturnItems, long lRuntime)
        {
            ConsoleUtils.WriteEmptyBreak();
            ConsoleUtils.WriteSingleBreak();
            ConsoleUtils.WriteEmptyBreak();
            System.Console.WriteLine(string.Format("Runtime: {0} ms", lRuntime));
            ConsoleUtils.WriteEmptyBreak();
           
            foreach (var ret in lstReturnItems)
            {
                var strReturnType = "";
                // A plain return gets no prefix, while out and ref values are tagged. An out item
                // named x with value 5 prints "(out)x: 5", and a return value prints as ": 5" if
                // its Text is empty.
                switch (ret.ItemType)
                {
                    case AdhocInvokationReturnItem.ReturnItemType.Return:
                        // Normally a Return - e.g.: Method(..)
                        break;
                    case AdhocInvokationReturnItem.ReturnItemType.Out:
                        // Out - e.g.: Method(out x) or Method(out var x) - where x was not a previously declared variable
                        strReturnType = "(out)";
                        break;
                    case AdhocInvokationReturnItem.ReturnItemType.Ref:
                        // Ref - e.g.: Method(ref x) - where x WAS a previously declared variable
                        strReturnType = "(ref)";
                        break;
                }

                System.Console.WriteLine(string.Format("{0}{1}: {2}", strReturnType, ret.Text, ret.Value));
            }
            
            ConsoleUtils.WriteEmptyBreak();

            ConsoleUtils.WriteDoubleBreak();
            System.Console.WriteLine("Press any key to continue...");
            System.Console.Read();
            
            // Go Back
            TestUIManager.LoadMethodPicker(oMethod.TestClassMenuItem);
        }
    }
}
