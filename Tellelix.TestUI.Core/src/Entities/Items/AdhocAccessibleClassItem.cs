using System;
using System.Reflection;

namespace Tellelix.TestUI.Core.Entities.Items
{
    /// <summary>
    /// TestUI Item that describes a .Net class that contains methods
    /// that can be invoked via TestUI.
    /// </summary>
    public class AdhocAccessibleClassItem
    {
		/// <summary>
		/// Kept alongside Type; nothing here ensures it is the assembly that declares that type.
		/// </summary>
		private Assembly _oAssembly;
		/// <summary>
		/// The Assembly that contains the Class Type
		/// </summary>
		public Assembly Assembly
		{
			get { return _oAssembly; }
			set { _oAssembly = value; }
		}

		private Type _oType;
		/// <summary>
		/// The class (Type) that contains unbound static methods.
		/// </summary>
		public Type Type
		{
			// Plain data holder; any of these members may be null until whoever builds the item
			// assigns them.
			get { return _oType; }
			set { _oType = value; }
		}

		private string _strText;
		/// <summary>
		/// The item's description to be displayed as part of the name bar text.
		/// </summary>
		public string Text
		{
			get { return _strText; }
			set { _strText = value; }
		}

		private string _strComment;
		/// <summary>
		/// Comment or helper text describing the item.
		/// </summary>
		public string Comment
		{
			get { return _strComment; }
			set { _strComment = value; }
		}
    }
}
