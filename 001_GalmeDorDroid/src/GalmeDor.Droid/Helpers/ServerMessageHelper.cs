/*
 * Forwards a server message config sync to the IGalmeDorService, which is resolved from
 * SimpleIoc.Default each time the property is read.
 */
using GalmeDor.Contracts.Services;
using GalaSoft.MvvmLight.Ioc;
using System.Threading.Tasks;

namespace GalmeDor.Droid.Helpers
{
	public class ServerMessageHelper
	{
		static IGalmeDorService GalmeDorService => SimpleIoc.Default.GetInstance<IGalmeDorService>();

		public static async Task SyncServerMessageConfig()
		{
			await GalmeDorService.SyncServerMessageConfig();
		}
	}
}
