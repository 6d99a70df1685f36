using System;

namespace Ixdevex
{
    /// <summary>
    /// A condition comparing a member with a constant; the constant is held in the member
    /// that its RhsType names.
    /// </summary>
    public class SimpleCondition
    {
        private long rhsLongInteger;
        private double rhsDoubleFloat;
        private string rhsText;
        private DateTime rhsDatetime;

        public long RhsLongInteger
        {
            get { return rhsLongInteger; }
            set { rhsLongInteger = value; }
        }

        public double RhsDoubleFloat
        {
            get { return rhsDoubleFloat; }
            set { rhsDoubleFloat = value; }
        }

        public string RhsText
        {
            get { return rhsText; }
            set { rhsText = value; }
        }

        public DateTime RhsDatetime
        {
            get { return rhsDatetime; }
            set { rhsDatetime = value; }
        }
    }
}
