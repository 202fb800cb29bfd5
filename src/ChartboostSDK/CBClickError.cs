/*
 * Declares four ChartboostSDK click error kinds, numbered from zero in the order listed.
 */
using LitJson;

namespace ChartboostSDK
{
	public enum CBClickError
	{
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}
}
