/*
 * Four arithmetic operations on two doubles each return their result directly and keep no state
 * between calls. Attributes attach captions and comments to the class, the methods and each
 * parameter, and declare a MinInclusive of 1 for the first addend and the divisor.
 */
#region Using Directives

using Tellelix.TestUI.Core.Entities.Attributes;

#endregion


namespace Tellelix.Project.X.Folder
{
    /// <summary>
    /// Provides some mathmatical operations
    /// </summary>
    [AdhocAccessible(Caption = "Calculate something.", Comment = "Provides some mathmatical operations")]
    public class Calculator
    {
        /// <summary>
        /// <para>Or make it on your mind.</para>
        /// </summary>
        /// <param name="dNum1">Greater than 0</param>
        [AdhocInvokable(Caption = "Add two numbers.", Comment = "Or make it on your mind.")]
        public double Add
        (
            [AdhocUsable(Caption = "Addend 1", Comment = "Greater than 0", MinInclusive = 1)]double dNum1,
            [AdhocUsable(Caption = "Addend 2")]double dNum2
        )
        {
            // Double arithmetic rounds, so 0.1 + 0.2 returns 0.30000000000000004.
            return dNum1 + dNum2;
        }

        [AdhocInvokable]
        public double Subtract
        (
            [AdhocUsable(Caption = "Minuend")]double dNum1,
            [AdhocUsable(Caption = "Subtrahend")]double dNum2
        )
        {
            // Argument order decides the sign: Subtract(5, 8) returns -3.
            return dNum1 - dNum2;
        }

        [AdhocInvokable]
        public double Multiply
        (
            [AdhocUsable(Caption = "Factor 1")]double dNum1,
            [AdhocUsable(Caption = "Factor 2")]double dNum2
        )
        {
            return dNum1 * dNum2;
        }

        [AdhocInvokable]
        public double Divide
        (
            [AdhocUsable(Caption = "Dividend")]double dNum1,
            [AdhocUsable(Caption = "Divisor", MinInclusive=1)]double dNum2
        )
        {
            // Floating-point division keeps fractions, so 7 / 2 gives 3.5, and a zero divisor
            // yields Infinity or NaN instead of throwing.
            return dNum1 / dNum2;
        }
    }
}
