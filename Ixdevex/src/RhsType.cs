namespace Ixdevex
{
    /// <summary>
    /// The kind of constant on the right hand side of a simple condition, which decides the
    /// member of the SimpleCondition that holds its value.
    /// </summary>
    public enum RhsType
    {
        NullConstant,
        RealConstant,
        StringConstant,
        DateConstant
    }
}
