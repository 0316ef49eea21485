namespace Quatania.CDGeomMgd
{
	/// <summary>
	/// Requester codes passed as int where a CDCommand is taken, following the CDCommand values.
	/// </summary>
	public static class Constants
	{
		public const int CDC_BASESTRUCT = (int)CDCommand.TABLEANDINDEX + 1;
	}
}
