/*
 * Defines the form exit codes None, value 0, and SelPol, value 1.
 */
namespace Quatania.calcRot
{
	public enum calcRotFormExitCode 
	{
		None			 = 0,
		SelPol           = 1
	}
}
