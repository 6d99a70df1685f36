namespace Ixdevex
{
	/// <summary>
	/// How the conditions of a compound filter condition are joined: all must hold ("and") or
	/// any must hold ("or").
	/// </summary>
	public enum Combiner
	{
		Conjunction,
		Disjunction
	}
}
