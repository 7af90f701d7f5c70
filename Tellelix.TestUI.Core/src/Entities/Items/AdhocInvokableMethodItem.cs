using System.Reflection;

namespace Tellelix.TestUI.Core.Entities.Items
{
    /// <summary>
    /// A TestUI description of a method that is right-click available.
    /// </summary>
    public class AdhocInvokableMethodItem
    {
		private AdhocAccessibleClassItem _oTestClassMenuItem;
		/// <summary>
		/// The method's container
		/// </summary>
		public AdhocAccessibleClassItem TestClassMenuItem
		{
			// Back-reference to the owning class item, so a method item can be traced to its class
			// without a separate lookup.
			get { return _oTestClassMenuItem; }
			set { _oTestClassMenuItem = value; }
		}

		private MethodInfo _oMethodInfo;
		/// <summary>
		/// The system method that will be invoked
		/// </summary>
		public MethodInfo MethodInfo
		{
			// Null until assigned; invoking through this item needs it set first.
			get { return _oMethodInfo; }
			set { _oMethodInfo = value; }
		}

		private string _strText;
		/// <summary>
		/// The Value that appears as a TestUI name bar segment.
		/// </summary>
		public string Text
		{
			get { return _strText; }
			set { _strText = value; }
		}

		private string _strComment;
		/// <summary>
		/// Additional comment-text to accompany the Method in the TestUI
		/// </summary>
		public string Comment
		{
			get { return _strComment; }
			set { _strComment = value; }
		}
    }
}
