namespace GALRIRIX.Common.USettings
{
	/// <summary>
	/// Exposes provinces as an untyped IList whose reference callers cannot replace.
	/// </summary>
	public interface IProvince_home
	{
        System.Collections.IList Provinces { get; }
	}
}
