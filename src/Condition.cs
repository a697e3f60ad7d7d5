/*
 * Lists the five comparisons a rule can use and adds an extension method that applies one of them
 * to two integers.
 */
using System;
using System.Runtime.Serialization;

namespace AlarmClasses
{
    [DataContract]
    public enum Condition
    {

        [EnumMember]
        GREATER_THAN,
        [EnumMember]
        LESSER_THAN,
        [EnumMember]
        EQUALS,
        [EnumMember]
        EQUAL_OR_GREATER_THAN,
        [EnumMember]
        EQUAL_OR_LESSER_THAN
    }

    public static class ConditionMethods
    {
        /// <summary>
        /// A single shared instance is thrown for every invalid condition.
        /// </summary>
        public static Exception ConditionNotValidException { get; private set; } = new Exception("This condition is not valid!");

        /// <summary>
        /// firstValue is the left operand: GREATER_THAN with (30, 25) returns true and with (25,
        /// 30) returns false; any value outside the five members, such as (Condition)7, reaches the
        /// default branch.
        /// </summary>
        public static bool CompareValues(this Condition condition, int firstValue, int secondValue)
        {
            switch (condition)
            {
                case Condition.EQUALS:
                    return firstValue == secondValue;
                case Condition.GREATER_THAN:
                    return firstValue > secondValue;
                case Condition.LESSER_THAN:
                    return firstValue < secondValue;
                case Condition.EQUAL_OR_GREATER_THAN:
                    return firstValue >= secondValue;
                case Condition.EQUAL_OR_LESSER_THAN:
                    return firstValue <= secondValue;
                default: throw ConditionNotValidException;
            }
        }
    }
}
