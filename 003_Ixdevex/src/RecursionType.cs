namespace Ixdevex
{
	/// <summary>
	/// How far an allowance reaches: unlimited, the route is the full list of objects; simple or
	/// complex, it is the chain of objects that the access string names.
	/// </summary>
	public enum RecursionType
	{
		Unlimited,
		Simple,
		Complex
	}
}
