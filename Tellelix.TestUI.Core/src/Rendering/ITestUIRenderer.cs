using System.Collections.Generic;
using Tellelix.TestUI.Core.Entities.Items;


namespace Tellelix.TestUI.Core.Rendering
{
    /// <summary>
    /// Callbacks for each stage: class picker, method picker, parameter picker, then the invocation
    /// result.
    /// </summary>
    public interface ITestUIRenderer
    {
		/// <summary>
		/// Keep a reference to the current TestUIManager.
		/// </summary>
		Entities.TestUIManager TestUIManager { get; set; }

		/// <summary>
		/// Method is called when the right-click moves into the Test UI - class area of a UI.
		/// </summary>
		/// <param name="lstClassItems">Collection of classes that contain static methods that are 
		/// accessible for invokation.</param>
		void RenderTestUIClassPicker(IEnumerable<AdhocAccessibleClassItem> lstClassItems);

		/// <summary>
		/// Method is called when the right-click moves into the TestUI - method area of a UI.
		/// </summary>
		/// <param name="oClass">The currently selected class.</param>
		/// <param name="lstMethodItems">The collection of methods that exist in the current
		/// class selected class.</param>
		void RenderTestUIMethodPicker(AdhocAccessibleClassItem oClass, IEnumerable<AdhocInvokableMethodItem> lstMethodItems);

		/// <summary>
		/// Method is called when the right-click moves into the TestUI - parameter area of a UI.
		/// </summary>
		/// <param name="oMethod">The currently selected method.</param>
		/// <param name="lstParameterItems">The collection of parameters used by the system method
		/// and available for modification.</param>
		void RenderTestUIParameterPicker(AdhocInvokableMethodItem oMethod, IEnumerable<AdhocUsableParameterItem> lstParameterItems);

		/// <summary>
		/// Method is called when the right-click moves into the TestUI - execute area of a UI
		/// </summary>
		/// <param name="oMethod">The executed method.</param>
		/// <param name="lstReturns">Details the return values of the executed method.</param>
		/// <param name="lRuntime">The Runtime of the execution in milliseconds.</param>
		void RenderTestUIInvokationResult(AdhocInvokableMethodItem oMethod, IEnumerable<AdhocInvokationReturnItem> lstReturns, long lRuntime);
    }
}
