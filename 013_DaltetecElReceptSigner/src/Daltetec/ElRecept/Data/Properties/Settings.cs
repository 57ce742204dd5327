/*
 * Settings with one string value and a static Default, null until assigned.
 */
namespace Daltetec.ElRecept.Data.Properties
{
	public class Settings
	{
		public string Daltetec_ElRecept_Data_ErpLekarServices_Lekar { get; set; }
		public static Settings Default { get; set; }
	}
}
