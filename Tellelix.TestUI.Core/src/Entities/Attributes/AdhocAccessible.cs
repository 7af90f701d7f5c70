using System;

namespace Tellelix.TestUI.Core.Entities.Attributes
{
	/// <summary>
	/// Denotes a class that contains test ui method entry points.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class AdhocAccessible
        : Attribute
    {
		#region Attributes

		/// <summary>
		/// Caption of the item to be displayed on the name bar.
		/// </summary>
		private string _strCaption;
		/// <summary>Caption of the item to be displayed on the name bar</summary>
		public string Caption
		{
			// Null when the attribute does not set it; consumers need their own fallback for the
			// caption.
			get { return _strCaption; }
			set { _strCaption = value; }
		}

		/// <summary>
		/// The comment or helper text to supply detail on the class to invoke in the name bar
		/// </summary>
		private string _strComment;
		/// <summary>
		/// The comment or helper text to supply detail on the class to invoke in the name bar
		/// </summary>
		public string Comment
		{
			get { return _strComment; }
			set { _strComment = value; }
		}

		/// <summary>
		/// Whether or not to display the class in the name bar
		/// </summary>
		private TestUIManager.EntityDisplayOption _eDisplay;
		/// <summary>
		/// Whether or not to display the class in the name bar
		/// </summary>
		public TestUIManager.EntityDisplayOption Display
		{
			// Left unset, this holds the zero value of EntityDisplayOption, the same default the
			// other attributes use.
			get { return _eDisplay; }
			set { _eDisplay = value; }
		}			
		#endregion
	}
}
