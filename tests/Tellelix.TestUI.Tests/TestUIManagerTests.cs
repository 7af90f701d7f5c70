/*
 * Exercises TestUIManager directly: namespace-based discovery of classes, with exact or prefix
 * matching, picker item texts shaped by display options, invocation of failing and static methods,
 * and refusal of a renderer type without the renderer interface or a renderer that calls back into
 * the step it is rendering. As the class summary says, the Load and Invoke calls pass a trailing
 * true to avoid rendering, and the overloads without that flag are the ones the re-entering
 * renderer calls. The fixtures in the two namespaces below are the attributed classes these tests
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Tellelix.Project.X.Folder;
using Tellelix.Project.Y.Folder;
using Tellelix.TestUI.Console.Renderer;
using Tellelix.TestUI.Core.Entities;
using Tellelix.TestUI.Core.Entities.Items;
using Tellelix.TestUI.Core.Utils;
using Tellelix.TestUI.Tests.Fixtures;
using Tellelix.TestUI.Tests.Fixtures.Static;
using Xunit;

namespace Tellelix.TestUI.Tests
{
    /// <summary>
    /// The core library called without rendering.
    /// </summary>
    public class TestUIManagerTests
    {
        #region Helpers

        /// <summary>
        /// One assembly per project, holding Calculator and ComplexWork.
        /// </summary>
        private static readonly Assembly[] _aAssemblies = { typeof(Calculator).Assembly, typeof(ComplexWork).Assembly };

        /// <summary>
        /// The first entry is exactly Calculator's namespace, while the second is only a prefix of
        /// ComplexWork's "Tellelix.Project.Y.Folder", so ComplexWork is found only when descendant
        /// namespaces are included.
        /// </summary>
        private static readonly string[] _aNamespaces = { "Tellelix.Project.X.Folder", "Tellelix.Project.Y" };

        private static TestUIManager CreateManager(IEnumerable<Assembly> lstAssemblies, IEnumerable<string> lstNamespaces, bool bIncludeDescendentNamespaces)
        {
            return new TestUIManager(lstAssemblies, lstNamespaces, bIncludeDescendentNamespaces, typeof(TestUIRendererConsole));
        }

        private static string[] ParameterTexts(string strMethod, bool bConsiderDisabled)
        {
            var oManager = CreateManager(_aAssemblies, _aNamespaces, true);
            // ComplexWork's assembly holds a single class, and the method is then picked by its
            // name.
            var oMethod = oManager.LoadMethodPicker(oManager.LoadClassPicker(typeof(ComplexWork).Assembly, true).Single(), true).Single(x => x.MethodInfo.Name == strMethod);
            // bConsiderDisabled is passed through unchanged, so a caller can compare the listing
            // with and without disabled parameters.
            return oManager.LoadParameterValuePicker(oMethod, true, bConsiderDisabled).Select(x => x.Text).ToArray();
        }

        #endregion

        [Fact]
        public void ClassesAreFoundByExactNamespaceOrByPrefix()
        {
            // Without descendant namespaces, only Calculator's exact namespace matches.
            Assert.Equal(new[] { typeof(Calculator) }, CreateManager(_aAssemblies, _aNamespaces, false).TestUIClasses);
            // With prefix matching, ComplexWork joins the list, and the order follows the assembly
            // order given.
            Assert.Equal(new[] { typeof(Calculator), typeof(ComplexWork) }, CreateManager(_aAssemblies, _aNamespaces, true).TestUIClasses);
            // Without namespaces, classes outside any namespace are passed over.
            Assert.Equal(new[] { typeof(DisplayedClass), typeof(StaticClass) }, new TestUIManager(typeof(DisplayedClass).Assembly, typeof(TestUIRendererConsole)).TestUIClasses);
        }

        [Fact]
        public void ClassPickerOfOneAssemblyListsOnlyItsClasses()
        {
            var oAssembly = typeof(ComplexWork).Assembly;

            // The manager knows both assemblies, but asking for one of them returns only that
            // assembly's class.
            var oItem = Assert.Single(CreateManager(_aAssemblies, _aNamespaces, true).LoadClassPicker(oAssembly, true));

            Assert.Equal(typeof(ComplexWork), oItem.Type);
            Assert.Same(oAssembly, oItem.Assembly);
            // The item text is ComplexWork's caption.
            Assert.Equal("Have a look at Type-Support", oItem.Text);
        }

        [Fact]
        public void ParameterPickerListsDisabledOnlyWhenAskedAndNeverUnmarked()
        {
            // "Name Person 1" is disabled, so it appears only when disabled parameters are
            // considered.
            Assert.Equal(new[] { "Name Person 2 <Person>" }, ParameterTexts("SupportDefaultRefParameter", false));
            Assert.Equal(new[] { "Name Person 1 <Person>", "Name Person 2 <Person>" }, ParameterTexts("SupportDefaultRefParameter", true));
            // A parameter of an unsupported custom type is still listed, shown as its name
            // followed by its type in angle brackets.
            Assert.Equal(new[] { "oCustomType <CustomType>" }, ParameterTexts("HandleNotSupportedTypes", true));
        }

        [Fact]
        public void RendererTypeWithoutInterfaceIsRefused()
        {
            // object does not implement ITestUIRenderer, so construction fails at once.
            Assert.Throws<ApplicationException>(() => new TestUIManager(_aAssemblies, _aNamespaces, true, typeof(object)));
        }

        [Fact]
        public void DisplayOptionsShapeTheTexts()
        {
            // Descendant namespaces are off, so StaticClass in the nested Static namespace is left
            // out, and a single class remains.
            var oManager = CreateManager(new[] { typeof(DisplayedClass).Assembly }, new[] { "Tellelix.TestUI.Tests.Fixtures" }, false);

            var oClass = Assert.Single(oManager.LoadClassPicker(true));
            var lstMethods = oManager.LoadMethodPicker(oClass, true).ToList();
            var oCount = lstMethods.Single(x => x.MethodInfo.Name == "Count");

            // FullNameWithCaption gives the full type name followed by the caption in parentheses.
            Assert.Equal("Tellelix.TestUI.Tests.Fixtures.DisplayedClass (Shown)", oClass.Text);
            Assert.Equal("Count (Counts)", oCount.Text);
            // FullName on a method gives the declaring type's full name, "->", and the method
            // name.
            Assert.Equal("Tellelix.TestUI.Tests.Fixtures.DisplayedClass->Fail", lstMethods.Single(x => x.MethodInfo.Name == "Fail").Text);
            // intCount asks for Caption but sets none, so its text shows the name; both the ref
            // int and the int? are shown as <Int32>, and NameWithCaption appends "(Limit)".
            Assert.Equal(new[] { "intCount <Int32>", "intLimit <Int32> (Limit)" }, oManager.LoadParameterValuePicker(oCount, true, false).Select(x => x.Text));
        }

        [Fact]
        public void FailingMethodIsWrappedWithoutParameter()
        {
            var oManager = CreateManager(new[] { typeof(DisplayedClass).Assembly }, new[] { "Tellelix.TestUI.Tests.Fixtures" }, false);
            var oFail = oManager.LoadMethodPicker(oManager.LoadClassPicker(true).Single(), true).Single(x => x.MethodInfo.Name == "Fail");

            // Fail takes no parameters, so an empty value dictionary suffices.
            var oException = Assert.Throws<TestUIInvokationException>(() => oManager.Invoke(oFail, new Dictionary<AdhocUsableParameterItem, object>(), true));

            Assert.Equal("Invokation of TestUIMethod failed.", oException.Message);
            // The failure comes from the method body rather than from converting a value, so no
            // parameter is attached.
            Assert.Null(oException.Parameter);
            // The thrown InvalidOperationException sits two levels down in the exception chain.
            Assert.IsType<InvalidOperationException>(oException.InnerException.InnerException);
        }

        [Fact]
        public void StaticMethodOfStaticClassRunsWithoutInstance()
        {
            // The exact Static namespace selects StaticClass alone, with its one method.
            var oManager = CreateManager(new[] { typeof(StaticClass).Assembly }, new[] { "Tellelix.TestUI.Tests.Fixtures.Static" }, false);
            var oMethod = oManager.LoadMethodPicker(oManager.LoadClassPicker(true).Single(), true).Single();

            // The static method is called without an instance, and its return value comes back as
            // the single result item.
            Assert.Equal(42, oManager.Invoke(oMethod, new Dictionary<AdhocUsableParameterItem, object>(), true).Single().Value);
        }

        [Fact]
        public void RendererMayNotReenterTheStepItRenders()
        {
            // Each check gets its own manager, so one check's single re-entry cannot affect
            // another check.
            var aManagers = Enumerable.Range(0, 4).Select(x => new TestUIManager(_aAssemblies, _aNamespaces, true, typeof(ReenteringRenderer))).ToArray();
            // These calls pass the no-render flag, so the renderer does not run while the items
            // are gathered.
            var oClass = aManagers[0].LoadClassPicker(typeof(ComplexWork).Assembly, true).Single();
            var oMethod = aManagers[0].LoadMethodPicker(oClass, true).Single(x => x.MethodInfo.Name == "SupportOutParameter");

            // Start renders the class picker, whose renderer calls LoadClassPicker again; that
            // nested call is expected to be refused.
            Assert.Throws<TestUIInvokationException>(() => aManagers[0].Start());
            Assert.Throws<TestUIInvokationException>(() => aManagers[1].LoadMethodPicker(oClass));
            Assert.Throws<TestUIInvokationException>(() => aManagers[2].LoadParameterValuePicker(oMethod));
            Assert.Throws<TestUIInvokationException>(() => aManagers[3].Invoke(oMethod, new Dictionary<AdhocUsableParameterItem, object>()));
        }
    }
}

namespace Tellelix.TestUI.Tests.Fixtures
{
    using Tellelix.TestUI.Core.Entities.Attributes;
    using Tellelix.TestUI.Core.Rendering;

    /// <summary>
    /// A small attributed class whose display options the manager tests read.
    /// </summary>
    [AdhocAccessible(Caption = "Shown", Display = TestUIManager.EntityDisplayOption.FullNameWithCaption)]
    public class DisplayedClass
    {
        /// <summary>
        /// The body is empty because only the display texts of the method and its ref and nullable
        /// parameters are read.
        /// </summary>
        [AdhocInvokable(Caption = "Counts", Display = TestUIManager.EntityDisplayOption.NameWithCaption)]
        public void Count(
            [AdhocUsable(Display = TestUIManager.EntityDisplayOption.Caption)] ref int intCount,
            [AdhocUsable(Caption = "Limit", Display = TestUIManager.EntityDisplayOption.NameWithCaption)] int? intLimit)
        {
        }

        [AdhocInvokable(Display = TestUIManager.EntityDisplayOption.FullName)]
        public void Fail()
        {
            // Throws so that the manager's wrapping of a failing method can be checked.
            throw new InvalidOperationException("Failed on purpose.");
        }
    }

    /// <summary>
    /// A renderer whose every step calls its own Load or Invoke method again with rendering, once
    /// only, so that a missing refusal ends instead of recursing.
    /// </summary>
    public class ReenteringRenderer : ITestUIRenderer
    {
        /// <summary>
        /// Counts render calls, so only the first call re-enters; if the manager did not refuse,
        /// the nested render would see a depth of 1 and return.
        /// </summary>
        private int _intDepth;

        public TestUIManager TestUIManager { get; set; }

        public void RenderTestUIClassPicker(IEnumerable<AdhocAccessibleClassItem> lstClassItems)
        {
            // The post-increment compares the old value with 0 before raising it, so the call
            // re-enters on the first render only.
            if (_intDepth++ == 0) TestUIManager.LoadClassPicker();
        }

        public void RenderTestUIMethodPicker(AdhocAccessibleClassItem oClass, IEnumerable<AdhocInvokableMethodItem> lstMethodItems)
        {
            if (_intDepth++ == 0) TestUIManager.LoadMethodPicker(oClass);
        }

        public void RenderTestUIParameterPicker(AdhocInvokableMethodItem oMethod, IEnumerable<AdhocUsableParameterItem> lstParameterItems)
        {
            if (_intDepth++ == 0) TestUIManager.LoadParameterValuePicker(oMethod);
        }

        public void RenderTestUIInvokationResult(AdhocInvokableMethodItem oMethod, IEnumerable<AdhocInvokationReturnItem> lstReturns, long lRuntime)
        {
            // The re-entering Invoke passes no values, since only the refusal is checked.
            if (_intDepth++ == 0) TestUIManager.Invoke(oMethod, new Dictionary<AdhocUsableParameterItem, object>());
        }
    }
}

namespace Tellelix.TestUI.Tests.Fixtures.Static
{
    using Tellelix.TestUI.Core.Entities.Attributes;

    /// <summary>
    /// A static class cannot be instantiated, so its method can only be run without an instance.
    /// </summary>
    [AdhocAccessible]
    public static class StaticClass
    {
        [AdhocInvokable]
        public static int Answer()
        {
            return 42;
        }
    }
}
