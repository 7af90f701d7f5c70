using System.Reflection;

namespace Tellelix.TestUI.Core.Entities.Items
{
    /// <summary>
    /// A TestUI Item that descripbes parameters included as parameters to an entry point.
    /// </summary>
    public class AdhocUsableParameterItem
    {
		private AdhocInvokableMethodItem _oTestMethodMenuItem;
		/// <summary>
		/// This parameter's containing method
		/// </summary>
		public AdhocInvokableMethodItem TestMethodMenuItem
		{
			// Back-reference that lets a parameter failure, such as the one carried by
			// TestUIInvokationException, be traced to its method.
			get { return _oTestMethodMenuItem; }
			set { _oTestMethodMenuItem = value; }
		}

		private ParameterInfo _oParameterInfo;
		/// <summary>
		/// The parameter System.Type that the TestUI will use
		/// </summary>
		public ParameterInfo ParameterInfo
		{
			get { return _oParameterInfo; }
			set { _oParameterInfo = value; }
		}

		private string _strText;
		/// <summary>
		/// The parameter caption that will appear in the TestUI parameter picker and in the name-bar.
		/// </summary>
		public string Text
		{
			get { return _strText; }
			set { _strText = value; }
		}

		private string _strComment;
		/// <summary>
		/// Helper text for the parameter
		/// </summary>
		public string Comment
		{
			get { return _strComment; }
			set { _strComment = value; }
		}

		private object _oDefaultValue;
		/// <summary>
		/// The default or initial value used by the TestUI for the parameter
		/// </summary>
		/// <remarks>If the target parameter is an enum this value is must be specified 
		/// and must be a specific value within the enum (i.e. the enum cannot default to the same 
		/// default value in newly created TestUI parameter instances).</remarks>
		public object DefaultValue
		{
			// Typed as object; nothing here checks it against ParameterInfo's type or keeps it
			// within MinInclusive and MaxInclusive.
			get { return _oDefaultValue; }
			set { _oDefaultValue = value; }
		}

		/// <summary>
		/// Unlike the attribute, these bounds start at zero, so an item built without copying the
		/// attribute's range gets 0..0 rather than the full long range.
		/// </summary>
		private long _intMinInclusive;
		/// <summary>
		/// The minimum value included for edit within the TestUI.
		/// </summary>
		public long MinInclusive
		{
			get { return _intMinInclusive; }
			set { _intMinInclusive = value; }
		}

		private long _intMaxInclusive;
		/// <summary>
		/// The maximum value included for edit within the TestUI.
		/// </summary>
		public long MaxInclusive
		{
			get { return _intMaxInclusive; }
			set { _intMaxInclusive = value; }
		}

		private bool _bDisabled;
		/// <summary>
		/// Value to determine whether to disable user input on the TestUI parameter
		/// </summary>
		public bool Disabled
		{
			get { return _bDisabled; }
			set { _bDisabled = value; }
		}
    }
}
