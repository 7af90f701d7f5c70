/*
 * Methods here each take or return a different kind of parameter (simple values, an enum, a list,
 * the custom Person type, ref, out and nullable values) and do little or nothing with them. They
 * share no state and can be called in any order. Where a Person is produced inside a method, it is
 * always built as "Alex", "Sample".
 */
using Tellelix.TestUI.Core.Entities.Attributes;

namespace Tellelix.Project.Y.Folder
{
    [AdhocAccessible(Caption = "Have a look at Type-Support")]
    public class ComplexWork
    {
        [AdhocInvokable(Caption = "Demonstrate simple-type-support.")]
        public string SupportedTypesToString(
            [AdhocUsable(Caption = "Enter a string")]
            string str1,
            [AdhocUsable(Caption = "Enter an integer")]
            int int1,
            [AdhocUsable(Caption = "Enter a double")]
            double double1,
            [AdhocUsable(Caption = "Enter a decimal")]
            decimal decimal1,
            [AdhocUsable(Caption = "Enter 'true' or 'false'")]
            bool bool1,
            [AdhocUsable(Caption = "Enter a date")]
            System.DateTime datetime1,
            [AdhocUsable(Caption = "Enter a character")]
            char char1,
            [AdhocUsable(Caption = "Enter a byte")]
            byte byte1,
            [AdhocUsable(Caption = "Enter a UInt32")]
            uint uint32)
        {
            // Each argument goes on its own line in parameter order; double, decimal and DateTime
            // use the current culture's format, and a null str1 throws NullReferenceException at
            // the first append.
            var sbString = new System.Text.StringBuilder();
            sbString.AppendLine(str1.ToString());
            sbString.AppendLine(int1.ToString());
            sbString.AppendLine(double1.ToString());
            sbString.AppendLine(decimal1.ToString());
            sbString.AppendLine(bool1.ToString());
            sbString.AppendLine(datetime1.ToString());
            sbString.AppendLine(char1.ToString());
            sbString.AppendLine(byte1.ToString());
            sbString.AppendLine(uint32.ToString());

            return sbString.ToString();
        }

        /// <summary>
        /// Default is the first member and so has value 0, the same as default(CustomType).
        /// </summary>
        public enum CustomType { Default, Value1, Value2 }

        [AdhocInvokable(Caption = "Default types for not supported or disabled parameters")]
        public string HandleNotSupportedTypes(
            [AdhocUsable(Disabled = true, DefaultValue = CustomType.Default)] CustomType oCustomType,
            System.Collections.Generic.List<string> lstStrings)
        {
            // Returns the member's name, so Value1 gives "Value1"; an undefined value such as
            // (CustomType)7 gives "7".
            return System.Convert.ToString(oCustomType);
        }

        [AdhocInvokable(Caption = "Custom type support")]
        public Entities.Person RouteCustomComplexType([AdhocUsable(Caption = "Name Person", Comment = "Enter given name and name comma seperated.")] Entities.Person oPerson)
        {
            // The same reference comes back, not a copy, so changes made by the caller after the
            // call show in both.
            return oPerson;
        }

        [AdhocInvokable(Caption = "Out-Parameter support")]
        public void SupportOutParameter(out Entities.Person oPerson)
        {
            // An out parameter must be assigned before the method returns, whatever the caller
            // passed.
            oPerson = new Entities.Person("Alex", "Sample");                      
        }

        [AdhocInvokable(Caption = "Ref-Parameter support")]
        public Entities.Person SupportRefParameter([AdhocUsable(Caption = "Name Person", Comment = "Enter given name and name comma seperated.")] ref Entities.Person oPerson)
        {
            // The caller's variable is redirected to the new Person while the return value is the
            // one passed in; passing "Jo, Doe" leaves the variable as "Alex Sample" and returns
            // "Jo Doe".
            var oPersonOld = oPerson;            
            oPerson = new Entities.Person("Alex", "Sample");
            return oPersonOld;
        }

        /// <summary>
        /// The body is empty, so both ref arguments come back unchanged.
        /// </summary>
        [AdhocInvokable(Caption = "Ref-Parameter with default value")]
        public void SupportDefaultRefParameter([AdhocUsable(Caption = "Name Person 1", Disabled = true, DefaultValue = "Alex,Sample")] ref Entities.Person oPerson,
                                               [AdhocUsable(Caption = "Name Person 2", Comment = "Enter given name and name comma seperated.")] ref Entities.Person oPerson2)
        {            
        }

        [AdhocInvokable(Caption = "Support Nullable-Parameter")]
        public int SupportNullables([AdhocUsable(Caption = "Number")] int? intNum)
        {
            // A null argument yields 0, so null and 0 give the same result; 5 gives 5.
            return intNum.HasValue ? intNum.Value : 0;
        }

        [AdhocInvokable(Caption = "Ref- and Out-Parameter")]
        public void SupportRefAndOutParameter([AdhocUsable(Caption="Input")] ref string strInput, out Entities.Person oPerson)
        {
            // strInput is never reassigned, so the caller's string is returned as given.
            oPerson = new Entities.Person("Alex", "Sample");
        }
    }
}
