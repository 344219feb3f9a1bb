/*
 * Registers every repository, service and view model in the MVVM Light container when the
 * application object is created. It then sets Xamarin.Essentials' current version from the
 * packaged manifest. Pages and helpers resolve from this container through ServiceLocator or
 * SimpleIoc.Default. Because the container hands back one cached instance per type, pages asking
 * for the same view model share its state.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Android.App;
using Android.Runtime;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Ioc;
using GalmeDor.Contracts.Repositories;
using GalmeDor.Contracts.Repositories.New;
using GalmeDor.Contracts.Services;
using GalmeDor.Repositories;
using GalmeDor.Repositories.New;
using GalmeDor.Services;
using GalmeDor.ViewModels;
using Xamarin.Essentials;

namespace GalmeDor.Droid
{
    // The app's start: the container of services, repositories and view models that the pages fetch.
    [Application(Label = "GalmeDor")]
    public class MainApplication : Application
    {
        public MainApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            // Registration comes first so that anything resolved later during start-up finds the
            // container filled.
            RegisterServices();
            TrackVersion();
        }

        // Xamarin.Essentials' version: the manifest's versionName (the console device has no package manager).
        private static void TrackVersion()
        {
            // The manifest is looked for next to the app's assembly, and versionName is read in
            // the Android XML namespace. A missing file leaves the version as it was. So does a
            // missing attribute, since casting a null attribute to string yields null.
            var manifest = Path.Combine(Path.GetDirectoryName(typeof(MainApplication).Assembly.Location), "AndroidManifest.xml");
            if (File.Exists(manifest))
                VersionTracking.CurrentVersion = (string)XDocument.Load(manifest).Root.Attribute(XName.Get("versionName", "http://schemas.android.com/apk/res/android"))
                    ?? VersionTracking.CurrentVersion;
        }

        // A fresh container on every start, as for a new process.
        private static void RegisterServices()
        {
            var ioc = SimpleIoc.Default;
            // Emptying the container first means each Register below meets no earlier registration
            // of the same type.
            ioc.Reset();
            // Makes ServiceLocator.Current, which the pages use, resolve from this same SimpleIoc
            // container.
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

            // Repositories
            ioc.Register<IGalmeDorDatabaseRepository, GalmeDorDatabaseRepository>();
            ioc.Register<ILogRepository, LogRepository>();
            ioc.Register<IFileRepository, FileRepository>();
            ioc.Register<IAuthenticationRepository, AuthenticationRepository>();
            ioc.Register<IIdentityRepository, IdentityRepository>();
            ioc.Register<IUserCollectionRepository, UserCollectionRepository>();
            ioc.Register<IRecipeRepository, RecipeRepository>();
            ioc.Register<IMemberRecipeRepository, MemberRecipeRepository>();
            ioc.Register<IMailgunRepository, MailgunRepository>();
            ioc.Register<IJWPlayerRepository, JWPlayerRepository>();
            // The concrete repository is registered on its own, and the interface resolves through
            // a factory to it. Both lookups therefore yield the one cached ReactionsRepository.
            ioc.Register<ReactionsRepository>();
            ioc.Register<IReactionsRepository>(() => SimpleIoc.Default.GetInstance<ReactionsRepository>());
            // Qualified because both GalmeDor.Repositories and GalmeDor.Repositories.New are
            // imported.
            ioc.Register<ISearchRepository, GalmeDor.Repositories.SearchRepository>();
            ioc.Register<ICookbookRepository, CookbookRepository>();

            // Services
            ioc.Register<IAuthenticationService, AuthenticationService>();
            ioc.Register<IGalmeDorService, GalmeDorService>();
            ioc.Register<IRecipeService, RecipeService>();
            ioc.Register<ICookbookService, CookbookService>();

            // View models
            ioc.Register<AppShellViewModel>();
            ioc.Register<HomeViewModel>();
            ioc.Register<GalmeDorViewModel>();
            ioc.Register<LoginViewModel>();
            ioc.Register<RegisterViewModel>();
            ioc.Register<ForgotPasswordViewModel>();
            ioc.Register<PaygateViewModel>();
            ioc.Register<RecipeDetailsViewModel>();
            ioc.Register<SearchViewModel>();
            ioc.Register<UserCollectionViewModel>();
            ioc.Register<VideosViewModel>();
            ioc.Register<PlaylistViewModel>();
            ioc.Register<EmailPreferencesViewModel>();
            ioc.Register<CategoriesViewModel>();
            ioc.Register<CancellationViewModel>();
            ioc.Register<SettingsViewModel>();
            ioc.Register<ChangePasswordViewModel>();
        }
    }
}
