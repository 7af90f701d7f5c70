/*
 * Finds classes marked AdhocAccessible in the given assemblies and leads a renderer step by step
 * from class to method to parameter values, and then to a reflective call of the chosen method.
 * The constructor scans the assemblies once, filtered by namespace, and creates the renderer from
 * a supplied type, giving it a back-reference to this manager. LoadClassPicker, LoadMethodPicker
 * and LoadParameterValuePicker each build item objects from attributes, and each step's items are
 * the input of the next. Invoke turns the entered values into arguments, calls the method, and
 * reports the return value, the out and ref results and the elapsed milliseconds. Unless rendering
 * is skipped, each step passes its items to the matching Render method and first runs a stack
 * check that rejects a call made directly from that same render method.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Tellelix.TestUI.Core.Entities.Attributes;
using Tellelix.TestUI.Core.Entities.Items;
using Tellelix.TestUI.Core.Rendering;
using Tellelix.TestUI.Core.Utils;

namespace Tellelix.TestUI.Core.Entities
{
    /// <summary>
    /// After construction only Name can change. The renderer, assemblies, namespaces and class list
    /// are readonly fields, so every picker step works on the class set found at construction.
    /// </summary>
    public class TestUIManager
    {
        /// <summary>
        /// Created from the type given to the constructor. Every step that does not skip rendering
        /// hands its items to this instance.
        /// </summary>
        public readonly ITestUIRenderer Renderer;

        /// <summary>
        /// The assemblies as passed in. The picker steps themselves read only TestUIClasses, not
        /// this list.
        /// </summary>
        public readonly IEnumerable<Assembly> TestUIAssemblies;

        /// <summary>
        /// Null here means no namespace filter was applied, and in that case every class with a
        /// non-null namespace was accepted.
        /// </summary>
        public readonly IEnumerable<string> TestUINamespaces;

        /// <summary>
        /// Classes that passed the constructor's filters. Each one carries an AdhocAccessible
        /// attribute, which LoadClassPicker relies on when it takes First from the attribute list.
        /// </summary>
        public readonly IEnumerable<Type> TestUIClasses;

        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TestUIManager"/> class.
        /// </summary>
        /// <param name="oFromAssembly">From assembly.</param>
        /// <param name="tTestShellRenderType">Type of the test shell rendering.</param>
        public TestUIManager(Assembly oFromAssembly, Type tTestShellRenderType)
            : this(new List<Assembly> { oFromAssembly }, null, false, tTestShellRenderType)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TestUIManager"/> class.
        /// </summary>
        /// <param name="oFromAssembly">From assembly.</param>
        /// <param name="oNamespaces">The namespaces.</param>
        /// <param name="tTestShellRenderType">Type of the test shell rendering.</param>
        public TestUIManager(Assembly oFromAssembly, IEnumerable<string> oNamespaces, Type tTestShellRenderType)
            : this(new List<Assembly> { oFromAssembly }, oNamespaces, false, tTestShellRenderType)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TestUIManager"/> class.
        /// </summary>
        /// <param name="oFromAssemblies">From assembly.</param>
        /// <param name="oNamespaces">The namespaces.</param>
        /// <param name="bIncludeDescendentNamespaces">if StartsWith</param>
        /// <param name="tTestShellRenderType">Type of the test shell rendering.</param>
        public TestUIManager(IEnumerable<Assembly> oFromAssemblies, IEnumerable<string> oNamespaces, bool bIncludeDescendentNamespaces, Type tTestShellRenderType)
        {
            var classes = new List<Type>();

            // The renderer type is checked before any assembly is scanned, so a wrong type fails
            // at once with an ApplicationException naming both types. Only implemented interfaces
            // are looked at, so passing the ITestUIRenderer interface type itself also fails this
            // check.
            if (!tTestShellRenderType.GetInterfaces().Contains(typeof(ITestUIRenderer)))
            {
                throw new ApplicationException(string.Format("{0} does not implement {1}.", tTestShellRenderType.Name, typeof(ITestUIRenderer).Name));
            }

            foreach (Assembly assembly in oFromAssemblies)
            {
                // A class is kept when AdhocAccessible is declared on it directly (inherit false)
                // and it passes the namespace rule. With no namespaces, any non-null namespace
                // passes. Otherwise the namespace must match exactly, or, with
                // bIncludeDescendentNamespaces, start with a listed string, so "Tests" also
                // accepts "Tests.Unit".
                classes.AddRange(assembly.GetTypes().Where(c => c.IsClass &&
                                                                (oNamespaces == null ? c.Namespace != null : 
                                                                (!bIncludeDescendentNamespaces && oNamespaces.Contains(c.Namespace))
                                                                || (bIncludeDescendentNamespaces && oNamespaces.Where(x => c.Namespace != null && c.Namespace.StartsWith(x)).Count() > 0)) &&
                                                                c.GetCustomAttributes(typeof(AdhocAccessible), false).Count() > 0).ToList());
            }
            
            // Activator.CreateInstance needs a public parameterless constructor on the renderer
            // type. The back-reference lets render code call the picker steps, and the stack
            // guards in those steps limit which of these calls are allowed.
            Renderer = (ITestUIRenderer)Activator.CreateInstance(tTestShellRenderType);
            Renderer.TestUIManager = this;
            TestUIAssemblies = oFromAssemblies;
            TestUINamespaces = oNamespaces;
            TestUIClasses = classes;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Equivalent to LoadClassPicker(): it lists the classes from all scanned assemblies and
        /// renders them.
        /// </summary>
        public IEnumerable<AdhocAccessibleClassItem> Start()
        {
            return LoadClassPicker();
        }

        /// <summary>
        /// Loads the class picker.
        /// </summary>
        public IEnumerable<AdhocAccessibleClassItem> LoadClassPicker()
        {
            return LoadClassPicker(null, false);
        }

        /// <summary>
        /// Loads the class picker.
        /// </summary>
        /// <param name="bSkipRendering">if true no rendering is triggered</param>
        public IEnumerable<AdhocAccessibleClassItem> LoadClassPicker(bool bSkipRendering)
        {
            return LoadClassPicker(null, bSkipRendering);
        }

        /// <summary>
        /// Loads the class picker.
        /// </summary>
        /// <param name="oOfAssembly">The of assembly.</param>
        public IEnumerable<AdhocAccessibleClassItem> LoadClassPicker(Assembly oOfAssembly)
        {
            return LoadClassPicker(oOfAssembly, false);
        }

        /// <summary>
        /// Loads the class picker.
        /// </summary>
        /// <param name="oOfAssembly">The of assembly.</param>
        /// <param name="bSkipRendering">if true no rendering is triggered</param>
        public IEnumerable<AdhocAccessibleClassItem> LoadClassPicker(Assembly oOfAssembly, bool bSkipRendering)
        {
            var returnList = new List<AdhocAccessibleClassItem>();
            // A null assembly means no filter, so every scanned class is listed. Otherwise only
            // classes from that assembly are listed.
            var classes = TestUIClasses.Where(x => oOfAssembly == null || x.Assembly == oOfAssembly).ToList();

            for(int i = 0; i < classes.Count(); i++)
            {
                // First cannot fail here because the constructor kept only classes that carry this
                // attribute.
                var oAccessible = ((AdhocAccessible)classes[i].GetCustomAttributes(typeof(AdhocAccessible), false).First());

                // Assembly is set from the filter argument, so it is null on the items when no
                // assembly was given.
                returnList.Add(new AdhocAccessibleClassItem
                {
                    Assembly = oOfAssembly,
                    Type = classes[i],
                    Comment = oAccessible.Comment,
                    Text = GetDisplay(classes[i], oAccessible)
                });
            }

            // When rendering is skipped, the list is only returned and the re-entry guard is not
            // checked. A call with bSkipRendering true from inside RenderTestUIClassPicker
            // therefore goes through.
            if (!bSkipRendering)
            {
                // The guard inspects the first stack frame outside this manager, the caller. If that
                // frame is a RenderTestUIClassPicker method on an ITestUIRenderer type, it throws
                // instead of rendering again, so rendering can't re-enter itself.
                if (new StackTrace().GetFrames().SkipWhile(x => x.GetMethod().DeclaringType == typeof(TestUIManager)).Take(1).Where(x => x.GetMethod().Name == "RenderTestUIClassPicker" && x.GetMethod().ReflectedType.GetInterfaces().Contains(typeof(ITestUIRenderer))).Count() > 0) throw new TestUIInvokationException("Invoke method may not be called in 'RenderTestUIClassPicker'-method when Rendering is not skipped.", null, null);
                Renderer.RenderTestUIClassPicker(returnList);
            }
            return returnList;            
        }

        /// <summary>
        /// Loads the method picker.
        /// </summary>
        /// <param name="oOfClass">The of class.</param>
        public IEnumerable<AdhocInvokableMethodItem> LoadMethodPicker(AdhocAccessibleClassItem oOfClass)
        {
            return LoadMethodPicker(oOfClass, false);
        }

        /// <summary>
        /// Loads the method picker.
        /// </summary>
        /// <param name="oOfClass">The of class.</param>
        /// <param name="bSkipRendering">if true no rendering is triggered</param>
        public IEnumerable<AdhocInvokableMethodItem> LoadMethodPicker(AdhocAccessibleClassItem oOfClass, bool bSkipRendering)
        {
            // Public static methods come first, then public instance methods, each kept only if
            // AdhocInvokable is declared on it. This order is the order of the returned items, and
            // non-public methods are never listed.
            var methods = oOfClass.Type.GetMethods(BindingFlags.Static | BindingFlags.Public).Where(m => m.GetCustomAttributes(typeof(AdhocInvokable), false).Count() > 0).ToList();
            methods.AddRange(oOfClass.Type.GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(m => m.GetCustomAttributes(typeof(AdhocInvokable), false).Count() > 0).ToList());

            var returnList = new List<AdhocInvokableMethodItem>();

            for(int i = 0; i < methods.Count(); i++)
            {
                // Taking First is safe because the filter above kept only methods that have the
                // attribute.
                var oMethodAttribute = ((AdhocInvokable)methods[i].GetCustomAttributes(typeof(AdhocInvokable), false).First());
                
                returnList.Add(new AdhocInvokableMethodItem
                {
                    TestClassMenuItem = oOfClass,
                    MethodInfo = methods[i],
                    Text = GetDisplay(methods[i], oMethodAttribute),
                    Comment = oMethodAttribute.Comment
                });
            }

            if (!bSkipRendering)
            {
                // Same re-entry guard as in LoadClassPicker, keyed on RenderTestUIMethodPicker.
                // Only a call made directly from that render method is rejected.
                if (new StackTrace().GetFrames().SkipWhile(x => x.GetMethod().DeclaringType == typeof(TestUIManager)).Take(1).Where(x => x.GetMethod().Name == "RenderTestUIMethodPicker" && x.GetMethod().ReflectedType.GetInterfaces().Contains(typeof(ITestUIRenderer))).Count() > 0) throw new TestUIInvokationException("Invoke method may not be called in 'RenderTestUIMethodPicker'-method when Rendering is not skipped.", null, null);
                Renderer.RenderTestUIMethodPicker(oOfClass, returnList);
            }
            return returnList;
        }
        
        /// <summary>
        /// Loads the value picker.
        /// </summary>
        /// <param name="oOfMethod">The of method.</param>
        public IEnumerable<AdhocUsableParameterItem> LoadParameterValuePicker(AdhocInvokableMethodItem oOfMethod)
        {
            // Defaults: rendering is on and disabled parameters are left out.
            return LoadParameterValuePicker(oOfMethod, false, false);
        }

        /// <summary>
        /// Loads the value picker.
        /// </summary>
        /// <param name="oOfMethod">The of method.</param>
        /// <param name="bSkipRendering">if true no rendering is triggered</param>
        /// <param name="bConsiderDisabledAdhocUsableParameters">if true disabled AdhocUsableParameters are considered</param>
        /// <returns>the loaded AdhocUsableParameterItem</returns>
        public IEnumerable<AdhocUsableParameterItem> LoadParameterValuePicker(AdhocInvokableMethodItem oOfMethod, bool bSkipRendering, bool bConsiderDisabledAdhocUsableParameters)
        {
            var lstParameters = new List<AdhocUsableParameterItem>();

            // Parameters without AdhocUsable are not listed at all, and Invoke later fills them
            // with defaults. Disabled ones are listed only when
            // bConsiderDisabledAdhocUsableParameters is true, and they carry their Disabled flag
            // and default value.
            foreach (var oParameter in oOfMethod.MethodInfo.GetParameters())
            {
                var oUsables = oParameter.GetCustomAttributes(typeof(AdhocUsable), false);
                
                var oUsable = (oUsables != null && oUsables.Count() > 0 ? ((AdhocUsable)oUsables.First()) : null);

                if(oUsable != null && (bConsiderDisabledAdhocUsableParameters || !oUsable.Disabled))
                {
                    lstParameters.Add(new AdhocUsableParameterItem
                    {
                        Text = GetDisplay(oParameter, oUsable),
                        Comment = oUsable.Comment,
                        TestMethodMenuItem = oOfMethod,
                        ParameterInfo = oParameter,
                        DefaultValue = oUsable.DefaultValue,
                        Disabled = oUsable.Disabled,
                        MinInclusive = oUsable.MinInclusive,
                        MaxInclusive = oUsable.MaxInclusive
                    });
                }
            }

            if (!bSkipRendering)
            {
                // Re-entry guard keyed on RenderTestUIParameterPicker, with the same effect as in
                // the other steps.
                if (new StackTrace().GetFrames().SkipWhile(x => x.GetMethod().DeclaringType == typeof(TestUIManager)).Take(1).Where(x => x.GetMethod().Name == "RenderTestUIParameterPicker" && x.GetMethod().ReflectedType.GetInterfaces().Contains(typeof(ITestUIRenderer))).Count() > 0) throw new TestUIInvokationException("Invoke method may not be called in 'RenderTestUIParameterPicker'-method when Rendering is not skipped.", null, null);
                Renderer.RenderTestUIParameterPicker(oOfMethod, lstParameters);
            }
            return lstParameters;
        }
        
        /// <summary>
        /// Invokes the specified o method.
        /// </summary>
        /// <param name="oMethod">The o method.</param>
        /// <param name="dictParameters">The parameters.</param>
        public IEnumerable<AdhocInvokationReturnItem> Invoke(AdhocInvokableMethodItem oMethod, Dictionary<AdhocUsableParameterItem, object> dictParameters)
        {
            return Invoke(oMethod, dictParameters, false);
        }

        /// <summary>
        /// Invokes the specified o method.
        /// </summary>
        /// <param name="oMethod">The o method.</param>
        /// <param name="dictParameters">The parameters.</param>
        /// <param name="bSkipRendering">if true no rendering is triggered</param>
        public IEnumerable<AdhocInvokationReturnItem> Invoke(AdhocInvokableMethodItem oMethod, Dictionary<AdhocUsableParameterItem, object> dictParameters, bool bSkipRendering)
        {
            var parameters = new List<object>();
            var returnItems = new List<AdhocInvokationReturnItem>();
            // Positions are collected once so that results can later be read back from the
            // argument array by index. Out parameters are the IsOut ones and ref parameters are
            // the remaining by-ref ones, so the two lists never overlap.
            var outParameters = oMethod.MethodInfo.GetParameters().Where(x => x.IsOut).Select(x => x.Position).ToList();
            var refParameters = oMethod.MethodInfo.GetParameters().Where(x => !x.IsOut && x.ParameterType.IsByRef).Select(x => x.Position).ToList();

            foreach (var oParameter in oMethod.MethodInfo.GetParameters())
            {
                // Items are matched to parameters by ParameterInfo, so a dictionary built from
                // LoadParameterValuePicker items for the same method lines up. A parameter with no
                // entry gets a null value.
                var oUsedParam = dictParameters.Keys.FirstOrDefault(x => x.ParameterInfo == oParameter);

                var oUsables = oParameter.GetCustomAttributes(typeof(AdhocUsable), false);
                var oUsable = (oUsables != null && oUsables.Count() > 0 ? ((AdhocUsable)oUsables.First()) : null);
                
                // A by-ref parameter is reduced to its element type, and a nullable one such as
                // int? to int, so parsing and conversion target the plain type.
                var type = (oParameter.ParameterType.IsByRef ? oParameter.ParameterType.GetElementType() : oParameter.ParameterType);
                if(Nullable.GetUnderlyingType(oParameter.ParameterType) != null)
                {
                    type = Nullable.GetUnderlyingType(oParameter.ParameterType);
                }                

                if (oUsable != null)
                {
                    #region User-entered values
                    object value = null;

                    // A disabled parameter always uses its attribute default and ignores anything
                    // the user entered.
                    if (oUsable.Disabled) value = oUsable.DefaultValue;
                    else
                    {
                        if (oUsedParam != null) value = dictParameters[oUsedParam];
                    }

                    // Looks up public static TryParse methods on the target type, such as
                    // Int32.TryParse. Types without one fall through to Convert.ChangeType.
                    var tryParseMethods = type.GetMethods(BindingFlags.Static | BindingFlags.Public).Where(x => x.Name == "TryParse");
                    // Index 1 is the out slot of TryParse(string, out T). Invoke writes the parsed
                    // value there when parsing succeeds.
                    var tryParseParams = new object[] { Convert.ToString(value), null };

                    var iRangedResult = new decimal();
                    // Any value that reads as a decimal is range-checked first, whatever the
                    // parameter type. With MinInclusive 1 and MaxInclusive 10, the input "12"
                    // throws naming the range 1-10, while "10" goes on to parsing. Text that is
                    // not numeric skips the check.
                    if (decimal.TryParse(Convert.ToString(value), out iRangedResult)
                        && (iRangedResult < oUsable.MinInclusive || iRangedResult > oUsable.MaxInclusive))
                    {
                        throw new TestUIInvokationException(string.Format("Value is out of range ({0}-{1})", oUsable.MinInclusive, oUsable.MaxInclusive), oUsedParam, null);
                    }
                    else if (tryParseMethods != null
                        && tryParseMethods.Count() > 0
                        && (bool)tryParseMethods.First().Invoke(type, tryParseParams))
                    {
                        // The value that TryParse wrote into the out slot becomes the argument.
                        parameters.Add(tryParseParams[1]);
                    }
                    else
                    {
                        try
                        {
                            // A value that already has the target type is passed through
                            // unchanged. Anything else, null included, goes through
                            // Convert.ChangeType, and its failure is rethrown with the parameter
                            // item attached.
                            if (value != null && value.GetType() == type) parameters.Add(value);
                            else parameters.Add(Convert.ChangeType(value, type));
                        }
                        catch (Exception oConverEx)
                        {
                            // The conversion failure is kept as the inner exception. The attached
                            // parameter item is null when the dictionary had no entry for that
                            // parameter.
                            throw new TestUIInvokationException("Could not convert input to parameter-type.", oUsedParam, oConverEx);
                        }
                    }
                    #endregion User-entered values
                }
                else
                {
                    #region Default values
                    // Parameters without AdhocUsable can't be edited by the user. Out parameters
                    // and reference types get null, and value types get a default instance, such
                    // as 0 for int. An int? parameter also gets 0, because its type was reduced to
                    // int above.
                    if (outParameters.Contains(oParameter.Position) || !type.IsValueType)
                    {
                        parameters.Add(null);
                    }
                    else
                    {
                        parameters.Add(Activator.CreateInstance(type));
                    }
                    #endregion Default values
                }
            }

            // Ticks are 100 ns units, so dividing by TicksPerMillisecond (10,000) gives whole
            // milliseconds, truncated. For example, 25,000 ticks becomes 2 ms.
            long duration = 0;
            try
            {
                // For instance methods, an instance of the declaring type is created through its
                // parameterless constructor. The declaring type therefore needs one, or the run
                // fails and is wrapped below. Static methods are invoked without an instance.
                var instance = (oMethod.MethodInfo.IsStatic ? null : Activator.CreateInstance(oMethod.MethodInfo.DeclaringType));
                var @params = parameters.ToArray();

                // Only the reflective call is timed, because instance creation and argument
                // conversion are done before the first reading.
                duration = DateTime.Now.Ticks;
                // MethodInfo.Invoke writes out and ref results back into the array it is given.
                // That is why the array is kept in @params and read again below.
                var returnValue = oMethod.MethodInfo.Invoke(instance, @params);
                duration = DateTime.Now.Ticks - duration;
                duration = duration / TimeSpan.TicksPerMillisecond;

                // The return item always comes first. For void methods or a null result, both
                // Value and ReturnType are null.
                returnItems.Add(new AdhocInvokationReturnItem
                {
                    ItemType = AdhocInvokationReturnItem.ReturnItemType.Return,
                    Text = "Method return",
                    Value = returnValue,
                    ReturnType = (returnValue != null ? returnValue.GetType() : null)
                });

                foreach(var iOutParam in outParameters)
                {
                    // iOutParam is a parameter position, which is also its index in @params, so
                    // the value read there is what the method assigned. ReturnType here is the
                    // declared by-ref type, for example Int32& for out int, unlike the Return
                    // item, which uses the runtime type.
                    var oOutParam = oMethod.MethodInfo.GetParameters().ElementAt(iOutParam);

                    var oUsables = oOutParam.GetCustomAttributes(typeof(AdhocUsable), false);
                    var oUsable = (oUsables != null && oUsables.Count() > 0 ? ((AdhocUsable)oUsables.First()) : null);

                    returnItems.Add(new AdhocInvokationReturnItem
                    {
                        ItemType = AdhocInvokationReturnItem.ReturnItemType.Out,
                        Text = GetDisplay(oOutParam, oUsable),
                        Value = @params[iOutParam],
                        ReturnType = oOutParam.ParameterType
                    });
                }

                foreach (var iRefParam in refParameters)
                {
                    // Ref results follow all out results, in parameter order, each holding the
                    // value as the method left it.
                    var oRefParam = oMethod.MethodInfo.GetParameters().ElementAt(iRefParam);

                    var oUsables = oRefParam.GetCustomAttributes(typeof(AdhocUsable), false);
                    var oUsable = (oUsables != null && oUsables.Count() > 0 ? ((AdhocUsable)oUsables.First()) : null);

                    returnItems.Add(new AdhocInvokationReturnItem
                    {
                        ItemType = AdhocInvokationReturnItem.ReturnItemType.Ref,
                        Text = GetDisplay(oRefParam, oUsable),
                        Value = @params[iRefParam],
                        ReturnType = oRefParam.ParameterType
                    });
                }
            }
            catch(Exception ex)
            {
                // Any failure from instance creation, the call itself or collecting the results is
                // wrapped here. An exception thrown by the invoked method arrives as a
                // TargetInvocationException inside it. Unlike conversion errors, no parameter item
                // is attached.
                throw new TestUIInvokationException("Invokation of TestUIMethod failed.", null, ex);
            }

            if (!bSkipRendering)
            {
                // Re-entry guard keyed on RenderTestUIInvokationResult.
                if (new StackTrace().GetFrames().SkipWhile(x => x.GetMethod().DeclaringType == typeof(TestUIManager)).Take(1).Where(x => x.GetMethod().Name == "RenderTestUIInvokationResult" && x.GetMethod().ReflectedType.GetInterfaces().Contains(typeof(ITestUIRenderer))).Count() > 0) throw new TestUIInvokationException("Invoke method may not be called in 'RenderTestUIInvokationResult'-method when Rendering is not skipped.", null, null);
                // duration is in whole milliseconds by this point.
                Renderer.RenderTestUIInvokationResult(oMethod, returnItems, duration);
            }

            return returnItems;
        }        
        
        #endregion Methods

        /// <summary>
        /// Builds the display text for a class in the picker. Caption falls back to the type name
        /// when it is empty. The other caption options insert it as it is, so NameWithCaption
        /// gives, for example, "Calculator (basic math)". Any value not handled by the switch also
        /// falls back to the name.
        /// </summary>
        private static string GetDisplay(Type oType, AdhocAccessible oAttribute)
        {
            if (oAttribute == null) return oType.Name;
            
            switch (oAttribute.Display)
            {
                case EntityDisplayOption.Caption:
                    return String.IsNullOrEmpty(oAttribute.Caption) ? oType.Name : oAttribute.Caption;

                case EntityDisplayOption.NameWithCaption:
                    return oType.Name + " (" + oAttribute.Caption + ")";

                case EntityDisplayOption.FullNameWithCaption:
                    return oType.FullName + " (" + oAttribute.Caption + ")";

                case EntityDisplayOption.Name:
                    return oType.Name;

                case EntityDisplayOption.FullName:
                    return oType.FullName;

            }
            return oType.Name;
        }

        /// <summary>
        /// Method version of the same rules. The full-name options join the reflected type's full
        /// name and the method name with "-&gt;", for example "Demo.Calculator-&gt;Add".
        /// </summary>
        private static string GetDisplay(MethodInfo oMethodInfo, AdhocInvokable oAttribute)
        {
            if (oAttribute == null) return oMethodInfo.Name;

            switch (oAttribute.Display)
            {
                case EntityDisplayOption.Caption:
                    return String.IsNullOrEmpty(oAttribute.Caption) ? oMethodInfo.Name : oAttribute.Caption;

                case EntityDisplayOption.NameWithCaption:
                    return oMethodInfo.Name + " (" + oAttribute.Caption + ")";

                case EntityDisplayOption.FullNameWithCaption:
                    return oMethodInfo.ReflectedType.FullName + "->" + oMethodInfo.Name + " (" + oAttribute.Caption + ")";

                case EntityDisplayOption.Name:
                    return oMethodInfo.Name;

                case EntityDisplayOption.FullName:
                    return oMethodInfo.ReflectedType.FullName + "->" + oMethodInfo.Name;

            }
            return oMethodInfo.Name;
        }

        /// <summary>
        /// Parameter text always ends with the type in angle brackets. Without an attribute the raw
        /// type name is used, so ref int shows "Int32&amp;" and int? shows "Nullable`1". With an
        /// attribute, by-ref and nullable types are reduced first, so both show "Int32". The
        /// full-name options render the same as their short ones here.
        /// </summary>
        private static string GetDisplay(ParameterInfo oParameterInfo, AdhocUsable oAttribute)
        {
            if (oAttribute == null) return oParameterInfo.Name + " <" + oParameterInfo.ParameterType.Name + ">";

            var type = oParameterInfo.ParameterType;
            if (type.IsByRef) type = type.GetElementType();
            if (Nullable.GetUnderlyingType(type) != null) type = Nullable.GetUnderlyingType(type);

            switch (oAttribute.Display)
            {
                case EntityDisplayOption.Caption:
                    return (String.IsNullOrEmpty(oAttribute.Caption) ? oParameterInfo.Name : oAttribute.Caption) + " <" + type.Name + ">";

                case EntityDisplayOption.NameWithCaption:
                    return oParameterInfo.Name + " <" + type.Name + "> (" + oAttribute.Caption + ")";

                case EntityDisplayOption.FullNameWithCaption:
                    return oParameterInfo.Name + " <" + type.Name + "> (" + oAttribute.Caption + ")";

                case EntityDisplayOption.Name:
                    return oParameterInfo.Name + " <" + type.Name + ">";

                case EntityDisplayOption.FullName:
                    return oParameterInfo.Name + " <" + type.Name + ">";

            }
            return oParameterInfo.Name + " <" + type.Name + ">";
        }

        /// <summary>
        /// Chooses which text GetDisplay builds for classes, methods and parameters.
        /// </summary>
        public enum EntityDisplayOption
        {
            Caption,

            NameWithCaption,

            FullNameWithCaption,

            FullName,

            Name
        }
    }
}
