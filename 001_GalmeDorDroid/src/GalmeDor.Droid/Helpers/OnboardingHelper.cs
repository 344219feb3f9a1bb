/*
 * Forwards an onboarding content sync to the IGalmeDorService, which is resolved from
 * SimpleIoc.Default on every property access.
 */
using System;
using System.Threading.Tasks;
using GalmeDor.Contracts.Services;
using GalaSoft.MvvmLight.Ioc;

namespace GalmeDor.Droid.Helpers
{

	class OnboardingHelper
	{
		static IGalmeDorService GalmeDorService => SimpleIoc.Default.GetInstance<IGalmeDorService>();

		public static async System.Threading.Tasks.Task SyncOnboardingContent()
		{
			await GalmeDorService.SyncOnboardingContent();
		}
	}
}
