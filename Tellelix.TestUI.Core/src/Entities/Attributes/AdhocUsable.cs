using System;

namespace Tellelix.TestUI.Core.Entities.Attributes
{
    /// <summary>
    /// Denotes a parameter of a test ui method entry point.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class AdhocUsable
        : Attribute
    {
		#region Attributtes

		/// <summary>
		/// Friendly text caption of the parameter
		/// </summary>
		private string _strCaption;

		/// <summary>
		/// Friendly text caption of the parameter
		/// </summary>
		public string Caption
		{
			get { return _strCaption; }
			set { _strCaption = value; }
		}

		/// <summary>
		/// Displyed in the TestUI name bar to provide more detait on the entry item.
		/// </summary>
		private string _strComment;

		/// <summary>
		/// Comment to provide more detail on the parameter in the name bar
		/// </summary>
		public string Comment
		{
			get { return _strComment; }
			set { _strComment = value; }
		}

		/// <summary>
		/// Determines whether to display or not the parameter in the name bar and other parameters options (min/max)
		/// </summary>
		TestUIManager.EntityDisplayOption _eDisplay;

		/// <summary>
		/// Determines whether to display or not the parameter in the name bar and other parameters options (min/max)
		/// </summary>
		public TestUIManager.EntityDisplayOption Display
		{
			// Left unset, this is the first member of EntityDisplayOption, since enum fields start
			// at zero.
			get { return _eDisplay; }
			set { _eDisplay = value; }
		}

		/// <summary>
		/// The minimum value included for edit within the TestUI.
		/// </summary>
		public long MinInclusive
		{
			get { return _intMin; }
			set { _intMin = value; }
		}
		/// <summary>
		/// Defaults span the whole long range, so an attribute that sets neither bound leaves the
		/// edit range unrestricted.
		/// </summary>
		private long _intMin = long.MinValue;
		
		/// <summary>
		/// The maximum value included for edit within the TestUI.
		/// </summary>
		public long MaxInclusive	{
			get { return _intMax; }
			set { _intMax = value; }
		}
		/// <summary>
		/// Setting only one bound keeps the other at its extreme; nothing here checks that the
		/// minimum stays below the maximum.
		/// </summary>
		private long _intMax = long.MaxValue;

		/// <summary>
		/// The default value as the user modifies the parameter value
		/// </summary>
		/// <remarks>If the target parameter is an enum this value is must be specified 
		/// and must be a specific value within the enum (i.e. the enum cannot default to the same 
		/// default value in newly created TestUI parameter instances).</remarks>
		object _oDefaultValue;

		/// <summary>
		/// The default value as the user modifies the parameter value
		/// </summary>
		/// <remarks>If the target parameter is an enum this value is must be specified 
		/// and must be a specific value within the enum (i.e. the enum cannot default to the same 
		/// default value in newly created TestUI parameter instances).</remarks>
		public object DefaultValue
		{
			// Stored as object, so its type is not checked against the parameter; a mismatch only
			// surfaces where the value is used.
			get { return _oDefaultValue; }
			set { _oDefaultValue = value; }
		}

		/// <summary>
		/// Whether to disable editing of the inidicated parameter.   
		/// </summary>
		public bool Disabled
		{
			// Defaults to false, so parameters stay editable unless the attribute says otherwise.
			get { return _bDisabled; }
			set { _bDisabled = value; }
		}
		/// <summary>Whether to disable editing of the inidicated parameter.</summary>
		private bool _bDisabled;
		#endregion
    }
}
