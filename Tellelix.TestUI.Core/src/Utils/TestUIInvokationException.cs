using System;
using Tellelix.TestUI.Core.Entities.Items;

namespace Tellelix.TestUI.Core.Utils
{
    /// <summary>
    /// Thrown when a TestUI error occur in the context of a method invokation.
    /// </summary>
    public class TestUIInvokationException
		: Exception
    {
		/// <summary>
		/// The parameter whose handling failed; null is accepted, so the failure may not be tied to
		/// any parameter.
		/// </summary>
		private AdhocUsableParameterItem _oParameter;

		public TestUIInvokationException(string strMessage, AdhocUsableParameterItem oParameter, Exception ex)
			: base(strMessage, ex)
		{
			_oParameter = oParameter;
		}

		public AdhocUsableParameterItem Parameter
		{
			get { return _oParameter; }
		}
    }
}
