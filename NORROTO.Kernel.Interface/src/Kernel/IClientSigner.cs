namespace NORROTO.Kernel
{
	/// <summary>
	/// Client on whose behalf a signer signs, with the client type.
	/// </summary>
	public interface IClientSigner: IClientShortIdentity
	{
		string Type { get; set; }
	}
}
