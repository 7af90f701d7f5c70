using System;

namespace Tellelix.TestUI.Core.Entities.Items
{
	/// <summary>
	/// An item that describes a method return value after invokation of some method.
	/// </summary>
    public class AdhocInvokationReturnItem 	
	{
		/// <summary>
		/// Kind of the return 
		/// </summary>
		public enum ReturnItemType { 
			/// <summary>
			/// A method result from invokation of a method
			/// </summary>
			Return, 
			/// <summary>
			/// An out parameter from invokation of a method. 
			/// </summary>
			Out, 
			/// <summary>
			/// An ref parameter result from invokation of a method.
			/// </summary>
			Ref };

		/// <summary>
		/// Defaults to Return, the first enum member, when not set explicitly.
		/// </summary>
		private ReturnItemType _eItemType;
		/// <summary>
		/// Returns whether a method, out, or ref ItemTYpe
		/// </summary>
		public ReturnItemType ItemType
		{
			get { return _eItemType; }
			set { _eItemType = value; }
		}

		private string _strText;
		/// <summary>
		/// The value that is assigned to the return, and what will appear in the name bar
		/// </summary>
		public string Text
		{
			get { return _strText; }
			set { _strText = value; }
		}

		/// <summary>
		/// Describes the declared type to render; Value may be null or of a derived type.
		/// </summary>
		private Type _oReturnType;
		/// <summary>
		/// The type of the return object that will be rendered
		/// </summary>
		public Type ReturnType
		{
			get { return _oReturnType; }
			set { _oReturnType = value; }
		}

		private string _strComment;
		/// <summary>
		/// Comment on the InvokationReturn returned by invokation
		/// </summary>
		public string Comment
		{
			get { return _strComment; }
			set { _strComment = value; }
		}
		
		/// <summary>
		/// Null both for a void method and for a method that actually returned null; check
		/// ReturnType to tell them apart.
		/// </summary>
		private object _oValue;
		/// <summary>
		/// The Value of a return item, may be null if the return type is void
		/// </summary>
		public object Value
		{
			get { return _oValue; }
			set { _oValue = value; }
		}
		
    }
}
