/*
 * Calls ComplexWork's methods through the manager with string inputs and checks how they reach
 * simple, nullable, custom and disabled parameter types. The tests also check that out and ref
 * values come back as separate result items after the return value, and that input that cannot be
 * converted is refused with a message naming the parameter. The Invoke helper maps values by
 * position onto the listed parameters, and Describe turns the results into comparable strings.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Tellelix.Project.Y.Folder;
using Tellelix.TestUI.Console.Renderer;
using Tellelix.TestUI.Core.Entities;
using Tellelix.TestUI.Core.Entities.Items;
using Tellelix.TestUI.Core.Utils;
using Xunit;

namespace Tellelix.TestUI.Tests
{
    /// <summary>
    /// Calls ComplexWork through TestUIManager.Invoke with string values, as the console renderer
    /// passes them.
    /// </summary>
    public class TypeSupportTests
    {
        #region Helpers

        /// <summary>
        /// "Tellelix.Project.Y" with descendants on matches ComplexWork's
        /// "Tellelix.Project.Y.Folder", and as the only class in the assembly it is the single
        /// picker entry.
        /// </summary>
        private readonly TestUIManager _oManager = new TestUIManager(new[] { typeof(ComplexWork).Assembly }, new[] { "Tellelix.Project.Y" }, true, typeof(TestUIRendererConsole));

        /// <summary>
        /// Fills the method's listed parameters with the given values, in order, and invokes it.
        /// </summary>
        private List<AdhocInvokationReturnItem> Invoke(string strMethod, params string[] astrValues)
        {
            var oClass = _oManager.LoadClassPicker(true).Single();
            var oMethod = _oManager.LoadMethodPicker(oClass, true).Single(x => x.MethodInfo.Name == strMethod);
            // Disabled parameters are not listed, so the values given fill only the enabled ones,
            // by position.
            var lstParameters = _oManager.LoadParameterValuePicker(oMethod, true, false).ToList();
            var dctParameters = new Dictionary<AdhocUsableParameterItem, object>();
            // Parameters beyond the given values get no entry, and more values than listed
            // parameters would overrun the list.
            for (int i = 0; i < astrValues.Length; i++) dctParameters.Add(lstParameters[i], astrValues[i]);
            return _oManager.Invoke(oMethod, dctParameters, true).ToList();
        }

        /// <summary>
        /// Item type and printed value of each result, in order.
        /// </summary>
        private static string[] Describe(IEnumerable<AdhocInvokationReturnItem> lstItems)
        {
            // A null Value concatenates as an empty string, which gives entries such as "Return:".
            return lstItems.Select(x => x.ItemType + ":" + x.Value).ToArray();
        }

        #endregion

        [Fact]
        public void SimpleTypesReachTheMethod()
        {
            var oCulture = CultureInfo.CurrentCulture;
            // The invariant culture makes "1.5" parse and the date print as "05/06/2024 00:00:00";
            // the previous culture is restored in the finally block.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var lstItems = Invoke("SupportedTypesToString", "hello", "42", "1.5", "2.25", "true", "2024-05-06", "c", "200", "7");

                // The returned text ends with a newline, so splitting leaves a trailing empty
                // entry, and "true" comes back through bool formatting as "True".
                Assert.Equal(new[] { "hello", "42", "1.5", "2.25", "True", "05/06/2024 00:00:00", "c", "200", "7", "" },
                    ((string)lstItems.Single().Value).Split(System.Environment.NewLine));
            }
            finally
            {
                CultureInfo.CurrentCulture = oCulture;
            }
        }

        [Fact]
        public void DisabledAndCustomTypesGetTheirValues()
        {
            // Called with no values, the method's only parameter is disabled, and the method
            // returns "Default".
            Assert.Equal(new[] { "Return:Default" }, Describe(Invoke("HandleNotSupportedTypes")));
            // A space after the comma still yields "Jane Doe".
            Assert.Equal(new[] { "Return:Jane Doe" }, Describe(Invoke("RouteCustomComplexType", "Jane, Doe")));
            // A listed parameter left without a value gets null.
            Assert.Equal(new[] { "Return:" }, Describe(Invoke("RouteCustomComplexType")));
            Assert.Equal(new[] { "Return:12" }, Describe(Invoke("SupportNullables", "12")));
        }

        [Fact]
        public void OutAndRefParametersComeBack()
        {
            // The result lists the return value first, then each out or ref value in parameter
            // order.
            Assert.Equal(new[] { "Return:", "Out:Alex Sample" }, Describe(Invoke("SupportOutParameter")));
            Assert.Equal(new[] { "Return:Jane Doe", "Ref:Alex Sample" }, Describe(Invoke("SupportRefParameter", "Jane,Doe")));
            // The disabled "Name Person 1" gets no input yet comes back as "Alex Sample", while
            // "Jo,Roe" fills the listed second parameter.
            Assert.Equal(new[] { "Return:", "Ref:Alex Sample", "Ref:Jo Roe" }, Describe(Invoke("SupportDefaultRefParameter", "Jo,Roe")));
            Assert.Equal(new[] { "Return:", "Out:Alex Sample", "Ref:hi" }, Describe(Invoke("SupportRefAndOutParameter", "hi")));
        }

        [Theory]
        [InlineData("RouteCustomComplexType", "nocomma", "Name Person <Person>")]
        [InlineData("SupportNullables", "xx", "Number <Int32>")]
        public void UnconvertibleInputIsRefused(string strMethod, string strValue, string strParameter)
        {
            // The failure is raised during conversion, before the method runs.
            var oException = Assert.Throws<TestUIInvokationException>(() => Invoke(strMethod, strValue));

            Assert.Equal("Could not convert input to parameter-type.", oException.Message);
            // The exception carries the listed parameter item, whose text is its caption and type,
            // and which links back to the method.
            Assert.Equal(strParameter, oException.Parameter.Text);
            Assert.Equal(strMethod, oException.Parameter.TestMethodMenuItem.MethodInfo.Name);
        }
    }
}
