namespace QuareVel.Localization
{
    public enum AssertionConditionType
    {
        /// <summary>
        /// Tags method to return [True] if and only if the value of argument with
        /// [AssertionConditionAttribute.ParameterName] is true.
        /// </summary>
        IsTrue = 0, 

        /// <summary>Tags method to return [True] if and only if the value of argument with [AssertionConditionAttribute.ParameterName] is false.</summary>
        IsFalse = 1, 

        /// <summary>Tags method to return [True] if and only if the value of argument with [AssertionConditionAttribute.ParameterName] is null.</summary>
        IsNull = 2, 

        /// <summary>Tags method to return [True] if and only if the value of argument with [AssertionConditionAttribute.ParameterName] is not null.</summary>
        IsNotNull = 3
    }
}
