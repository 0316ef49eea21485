/*
 * Plain records: a named ring holds an array of named approaches, each with two numbers.
 */
namespace CapacitaRotatorieLib
{
	public class ApproachData
	{
		public string name;
		public double ent;
		public double sep;
	}

	public class RingData
	{
		public string name;
		public double ann;
		public ApproachData [] approach;
	}
}
