/*
 * Shows one recipe on an Android fragment and drives its cook mode, rating, saving, reactions and
 * related-recipe list. OnViewCreated picks a recipe source: the recipe held from before on back
 * navigation, the view model after the fragment is recreated, or a fresh load that reads the
 * offline copy first when the arguments ask for it. PopulateDetails then fills the layout, builds
 * ingredient and method rows in code and wires the reaction composer, with the reactions list fed
 * through a shared ReactionAdapter. Cook mode keeps the screen on and runs a 1800-second
 * System.Timers.Timer; its countdown is stored on the view model so a recreated fragment resumes
 * it. Related recipes load later on a background task and are bound into a grid on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using AndroidX.Core.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Acr.UserDialogs;
using AndroidX.Core.Widget;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Helpers;
using GalaSoft.MvvmLight.Ioc;
using Java.Interop;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.NewModels;
using GalmeDor.Contracts.Services;
using GalmeDor.Droid.Helpers;
using GalmeDor.Droid.UI;
using GalmeDor.Driod.Helpers;
using GalmeDor.Models;
using GalmeDor.Services;
using GalmeDor.Utility;
using GalmeDor.ViewModels;
using Fragment = AndroidX.Fragment.App.Fragment;
using FragmentManager = AndroidX.Fragment.App.FragmentManager;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;
using JsonConvert = Newtonsoft.Json.JsonConvert;
using Object = Java.Lang.Object;
using Timer = System.Timers.Timer;

namespace GalmeDor.Droid.Views
{
    /// <summary>
    /// Fragment for a single recipe. One instance can outlive its view, so fields such as _recipe
    /// survive back navigation, while view lookups and click handlers are redone each time
    /// OnViewCreated runs.
    /// </summary>
    public class RecipeDetails : FragmentBase
    {
        #region Members

        /// <summary>
        /// Bundle keys that OnCreate reads from Arguments. A missing key reads as 0 or false, so a
        /// caller must put the id into the bundle from NewInstance before the fragment is attached.
        /// </summary>
        public const string RECIPE_ID_ARGUMENT = "id";
        public const string RECIPE_IS_SAVED_ARGUMENT = "issaved";
        public const string RECIPE_IS_MEMBER_RECIPE_ARGUMENT = "ismemberrecipe";

        /// <summary>
        /// Recipe now on screen. It is set from the view model or from the saved-state JSON, and it
        /// is read by click handlers and by the background related-recipes task.
        /// </summary>
        private IRecipeDetail _recipe;
        /// <summary>
        /// Set only on the fresh-load path in OnViewCreated and sent with the first view analytics
        /// event, which is only sent when there is no saved state.
        /// </summary>
        private string _analyticsScreenName;

        /// <summary>
        /// Cook-mode warning timer. It is null whenever no countdown is running, and
        /// StartCookModeTimer uses that null to avoid starting a second timer.
        /// </summary>
        private Timer _cookModeTimer;
        /// <summary>
        /// UTC start of the current cook session. StartCookModeTimer moves it back by any restored
        /// countdown, so now minus this value always gives the whole elapsed cooking time.
        /// </summary>
        private DateTime? _cookModeTimerStartTime;

        /// <summary>
        /// Adapter and view references kept from PopulateDetails so that LoadReactionList and the
        /// Update* colour methods can reach them later without another lookup.
        /// </summary>
        private ReactionAdapter _adapter;
        private View _view;
        private ImageView _btnCommentIcon, _btnQuestionIcon, _btnTipIcon;
        private TextView _btnCommentText, _btnQuestionText, _btnTipText;
        private Button _btnViewAll;
        #endregion

        #region Properties
        protected override string Channel =>
            string.Empty;

        public override string DefaultPageTitle  =>"Loading...";
        
        public override string Key =>
            "recipedetails";

        public override string SelectedTabKey =>
            "home";

        /// <summary>
        /// Filled from Arguments in OnCreate. They stay at their defaults (0 and false) when the
        /// fragment has no arguments.
        /// </summary>
        private int RecipeId { get; set; }
        private bool LoadSavedRecipe { get; set; }
        private bool IsMemberRecipe { get; set; }
        private RecipeDetailsViewModel ViewModel { get; set; }
        private HomeViewModel HomeViewModel { get; set; }
        /// <summary>
        /// Resolved from the container on every access rather than cached. This lets the click
        /// handlers below check the maintenance flags as they are at click time, not as they were
        /// when the buttons were wired.
        /// </summary>
        private IMaintenanceConfig MaintenanceConfig => SimpleIoc.Default.GetInstance<IGalmeDorService>().MaintenanceConfig;

        #endregion

        #region Methods


        /// <summary>
        /// Gives the fragment an empty Arguments bundle so the caller can put the RECIPE_* keys
        /// into it before the fragment is shown.
        /// </summary>
        public static RecipeDetails NewInstance()
        {
            return new RecipeDetails
                   {
                       Arguments = new Bundle()
                   };
        }

        /// <summary>
        /// Resolves both view models from the service locator and reads the navigation arguments.
        /// This runs before OnViewCreated, which depends on RecipeId, LoadSavedRecipe and
        /// IsMemberRecipe.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            HasOptionsMenu = true;
            ViewModel = ServiceLocator.Current.GetInstance<RecipeDetailsViewModel>();
            UserDialogsHelper.Instance.Bind(ViewModel);
            HomeViewModel = ServiceLocator.Current.GetInstance<HomeViewModel>();
            var args = Arguments;
            if (args != null)
            {
                RecipeId = args.GetInt(RECIPE_ID_ARGUMENT);
                LoadSavedRecipe = args.GetBoolean(RECIPE_IS_SAVED_ARGUMENT);
                IsMemberRecipe = args.GetBoolean(RECIPE_IS_MEMBER_RECIPE_ARGUMENT);
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Hands the RecipeDetails layout to the base Initialise method, and the view it
            // returns becomes the root that OnViewCreated receives.
            return Initialise(inflater, container, Resource.Layout.RecipeDetails);
        }

        /// <summary>
        /// Saves the cook-mode countdown and a JSON copy of the recipe, which OnViewCreated reads
        /// back when the fragment is recreated. Each part has its own try so that a failure in one
        /// does not stop the other.
        /// </summary>
        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            try
            {
                // The elapsed time is stored only while a countdown is really running and no
                // warning is showing. For example, saving 12 minutes after Start Cooking stores 12
                // minutes, and on restore StartCookModeTimer runs the remaining 18. In every other
                // case the value is cleared, so no partial timer is resumed.
                if (ViewModel.CookModeEnabled && !ViewModel.CookModeWarningShowing && _cookModeTimer != null && _cookModeTimerStartTime.HasValue)
                {
                    ViewModel.CookModeWarningCountdown = DateTime.UtcNow - _cookModeTimerStartTime;
                }
                else
                {
                    ViewModel.CookModeWarningCountdown = null;
                }
            }
            catch (Exception){}

            try
            {
                if(_recipe != null)
                {
                    // Takes out of the live GoesWithRecipes list any entry whose Id matches the
                    // recipe's own Id before serializing. This changes the list in memory too, not
                    // only the saved copy.
                    var removeRecipe = _recipe.GoesWithRecipes?.Find(r => r.Id == _recipe.Id);
                    if(removeRecipe != null)
                    {
                        _recipe.GoesWithRecipes.Remove(removeRecipe);
                    }
                }

                // Json.NET writes a null recipe as the JSON literal null, and that reads back as a
                // null recipe on restore.
                var recipe = JsonConvert.SerializeObject(_recipe);
                outState.PutString("_recipe", recipe);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// async void, so every failure has to be caught here, and it is only logged. The awaits
        /// below can finish after the user has left, which is why the fragment check that follows
        /// them matters.
        /// </summary>
        public override async void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Saved state means Android recreated the fragment, for example after a rotation. Data
            // then comes from the bundle and the view model instead of a new load.
            bool restored = savedInstanceState != null;

            try
            {
                if (restored)
                {
                    var recipe = savedInstanceState.GetString("_recipe");
                    // On restore _recipe first comes from the bundle JSON. On the
                    // non-back-navigation branch below it is then replaced by the view model's
                    // Recipe.
                    _recipe = JsonConvert.DeserializeObject<RecipeDetail>(recipe);
                }

                // Cook mode defaults to the current KeepScreenOn flag, which SetCookModeState
                // keeps in step with the cook-mode state. The warning is hidden unless the
                // restored view model says it was showing.
                bool cookMode = view.KeepScreenOn;
                bool hideCookModeWarning = true;

                if (IsBackNavigation)
                {
                    // On back navigation the recipe already held in this fragment is put back into
                    // the view model instead of being loaded again.
                    this.SetRecipeDetail(_recipe);
                }
                else
                {
                    if (restored)
                    {
                        _recipe = ViewModel.Recipe;
                        cookMode = ViewModel.CookModeEnabled;
                        hideCookModeWarning = !ViewModel.CookModeWarningShowing;
                    }
                    else
                    {
                        // The id is set first so that LoadOfflineRecipe and LoadData work on the
                        // right recipe. If the offline load leaves RecipeId at 0, the id is set
                        // again so that LoadData still has one.
                        ViewModel.SetRecipeId(RecipeId, IsMemberRecipe);
                        if (LoadSavedRecipe)
                        {
                            ViewModel.ClearData();
                            await ViewModel.LoadOfflineRecipe(RecipeId);
                            if (ViewModel.RecipeId == 0)
                            {
                                ViewModel.SetRecipeId(RecipeId, IsMemberRecipe);
                            }
                        }
                        var newRecipe = true;
                        // Loads the recipe (newRecipe is true) and then copies the result and the
                        // analytics screen name from the view model.
                        await ViewModel.LoadData(forceReloadCache: IsBackNavigation, newRecipe);
                        _recipe = ViewModel.Recipe;
                        _analyticsScreenName = ViewModel.GetScreenName();
                    }
                }
                
                // Checked again after the awaits. When it returns false, nothing below runs,
                // including the cook-mode introduction dialog and the related-recipes load.
                if (!this.CheckFragmentSafe())
                {
                    return;
                }

                if (_recipe == null)
                {
                    // A null recipe only shows a toast. All the view wiring below is skipped, and
                    // the screen stays as inflated.
                    Toast.MakeText(Activity, "Data is not available.", ToastLength.Short).Show();
                }

                if (_recipe != null)
                {
                    SetToolbarTitle(_recipe.Name);
                    // Applies the cook-mode state chosen above. With a restored countdown, the
                    // timer resumes for the rest of the 1800 seconds instead of starting over.
                    SetCookModeState(view, cookMode, hideCookModeWarning, ViewModel.CookModeWarningCountdown);
                    PopulateDetails(view, _recipe);

                    var ivDietTypeIcon = view.FindViewById<ImageView>(Resource.Id.ivDietTypeIcon);
                    if (ivDietTypeIcon != null)
                    {
                        ivDietTypeIcon.Visibility = ViewModel.HasDietType ? ViewStates.Visible : ViewStates.Gone;
                    }
                            
                    var btnRateRecipe = view.FindViewById<TextView>(Resource.Id.btnRateRecipe);
                    
                    if (btnRateRecipe != null)
                    {
                        // When rating is disabled by maintenance, the button is only dimmed and
                        // stays clickable. The click handler checks the flag again and shows the
                        // maintenance dialog in place of the rating popup.
                        if (MaintenanceConfig.DisableRateRecipeValue)
                        {
                            btnRateRecipe.SetTextColor(new Color(213, 229, 235));
                        }

                        btnRateRecipe.Click += (s, e) =>
                        {
                            if (MaintenanceConfig.DisableRateRecipeValue)
                            {
                                Dialogs.ShowMaintenanceRestrictedFunctionDialog(Activity);
                            }
                            else
                            {
                                BtnRateRecipePopup_onClick(view);
                            }
                        };
                    }
                    // The save icon and the save text share the same maintenance check and the
                    // same handler. SetSaveButtonState shows only one of them at a time, depending
                    // on whether the recipe is saved.
                    var btnSaveRecipeIcon = view.FindViewById<View>(Resource.Id.btnSaveRecipeIcon);
                    
                    if (btnSaveRecipeIcon != null)
                    {
                        if (MaintenanceConfig.DisableSaveRecipeValue)
                        {
                            btnSaveRecipeIcon.SetBackgroundColor(new Color(237, 206, 221));
                        }

                        btnSaveRecipeIcon.Click += (s, e) =>
                        {
                            if (MaintenanceConfig.DisableSaveRecipeValue)
                            {
                                Dialogs.ShowMaintenanceRestrictedFunctionDialog(Activity);
                            }
                            else
                            {
                                BtnSaveRecipe_onClick(view);
                            }
                        };
                    }
                    
                    var btnSaveRecipeText = view.FindViewById<View>(Resource.Id.btnSaveRecipeText);
                    
                    if (btnSaveRecipeText != null)
                    {
                        if (MaintenanceConfig.DisableSaveRecipeValue)
                        {
                            btnSaveRecipeText.SetBackgroundColor(new Color(213, 229, 235));
                        }

                        btnSaveRecipeText.Click += (s, e) =>
                        {
                            if (MaintenanceConfig.DisableSaveRecipeValue)
                            {
                                Dialogs.ShowMaintenanceRestrictedFunctionDialog(Activity);
                            }
                            else
                            {
                                BtnSaveRecipe_onClick(view);
                            }
                        };
                    }
                    
                    var btnStartCooking = view.FindViewById<TextView>(Resource.Id.btnStartCooking);
                    if (btnStartCooking != null)
                    {
                        btnStartCooking.Click += (s, e) => BtnStartCooking_onClick(view);
                    }

                    var btnFinishCooking = view.FindViewById<TextView>(Resource.Id.btnFinishCooking);
                    if (btnFinishCooking != null)
                    {
                        btnFinishCooking.Click += (s, e) => BtnFinishCooking_onClick(view);
                    }

                    var btnCookModeInfo = view.FindViewById<ImageButton>(Resource.Id.btnCookModeInfo);
                    if (btnCookModeInfo != null)
                    {
                        btnCookModeInfo.Click += (s, e) => BtnCookModeInfo_onClick(view);
                    }

                    var tvWarningText = View.FindViewById<TextView>(Resource.Id.tvWarningText);
                    if (tvWarningText != null)
                    {
                        // Replaces the _time_ token with the cook-mode duration in minutes: 1800
                        // seconds gives 30 minutes, rounded to two places and shown as 30. This
                        // must match the duration in StartCookModeTimer, or the warning text and
                        // the timer will differ.
                        var replaceTokens = GetString(Resource.String.please_remember);
                        if (replaceTokens.Contains("_time_"))
                        {
                            replaceTokens = replaceTokens.Replace("_time_",
                                Math.Round(TimeSpan.FromSeconds(1800).TotalMinutes, 2).ToString());
                        }

                        tvWarningText.Text = replaceTokens;
                    }

                    // The view event is sent only on first creation, so a rotation does not count
                    // as a second view.
                    if (savedInstanceState == null)
                    {
                        AnalyticsHelper.SendViewWithCustomDimension(_recipe, _analyticsScreenName);
                    }

                    // Added only when a recipe was shown. OnDestroyView removes it, and removing a
                    // handler that was never added does nothing.
                    ViewModel.PropertyChanged += ViewModel_PropertyChanged;

                    // The share menu is enabled only when the recipe has a website URL, the same
                    // condition ShareMenuItemSelected checks before showing the share sheet.
                    if(_recipe.WebsiteUrl != null)
                    {
                        ShareLinkReadyUpdateMenu();
                    }


                }

                // Called even when no recipe loaded. ShowCookModeDialog checks _recipe itself and
                // does nothing then.
                ShowCookModeDialog();

                if (savedInstanceState == null && _recipe != null)
                {
                    // Related recipes load on a thread-pool task so the details appear first. The
                    // method returns to the UI thread itself before touching views, and it runs
                    // only on first creation.
                    Task.Run(PopulateGoesWellWithList);
                }
            }
            catch (Exception e)
            {
                Logger.Log(e.Message);
            }
        }

        /// <summary>
        /// Removes the view model handler and disposes the timer when the view is torn down, so
        /// neither calls back into a view that is gone. Cook-mode values stored on the view model
        /// are kept.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            CleanupCookModeTimer();
        }

        public override void ShareMenuItemSelected()
        {
            if (this._recipe?.WebsiteUrl != null)
            {
                Sharing.ShowShareSheet(this, this._recipe, this.ViewModel.GetScreenName());
                
            }
           
        }
        #endregion

        #region Other Methods

        /// <summary>
        /// Refreshes the save buttons whenever the view model replaces its Recipe. View can be null
        /// after the view is destroyed, and SetSaveButtonState then does nothing.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Recipe" && ViewModel.Recipe != null)
            {
                this.SetSaveButtonState(View, ViewModel.Recipe.IsSaved);
            }
        }

        /// <summary>
        /// Moves the header up by the offset using translation, without changing its layout height.
        /// For example, an offset of 120 gives TranslationY -120.
        /// </summary>
        private void SetHeaderContainerHeight(ViewGroup header, int offset)
        {
            header.TranslationY = -offset;
        }

        /// <summary>
        /// Clears the view model and installs the given recipe as its offline recipe. OnViewCreated
        /// uses this on back navigation to reuse the recipe it already has.
        /// </summary>
        public void SetRecipeDetail(IRecipeDetail recipe)
        {
            ViewModel.ClearData();
            ViewModel.SetOfflineRecipe(recipe);
        }
        #endregion

        #region Population Methods

        /// <summary>
        /// Fills a newly inflated layout with the recipe. Rows are appended to the ingredient and
        /// method lists rather than replacing what is there, so this relies on running once per
        /// inflated view. The view is kept in _view for the related-recipes task.
        /// </summary>
        private void PopulateDetails(View view, IRecipeDetail recipe)
        {
            _view = view;
            this.SetSaveButtonState(view, recipe.IsSaved);

            var favItem = view.FindViewById<LinearLayout>(Resource.Id.favItem);
            var rateRecipeButton = view.FindViewById<TextView>(Resource.Id.btnRateRecipe);
            var favIcon = view.FindViewById<View>(Resource.Id.btnSaveRecipeIcon);
            var favText = view.FindViewById<View>(Resource.Id.btnSaveRecipeText);

            // Member recipes hide the favourite area. All other recipes hide the member-recipe
            // info block instead.
            if (recipe.IsMemberRecipe)
            {
                favItem.Visibility = ViewStates.Gone;
            }
            else
            {
                var memberRecipeInfoLayout = view.FindViewById<LinearLayout>(Resource.Id.layoutMemberRecipeInfo);
                memberRecipeInfoLayout.Visibility = ViewStates.Gone;
            }

            
            var layoutChooseDifferentMemberRecipe = view.FindViewById<LinearLayout>(Resource.Id.layoutChooseDifferentMemberRecipe);
            if (layoutChooseDifferentMemberRecipe != null)
            {
                // This layout is only ever made visible here. For non-member recipes it keeps
                // whatever visibility the layout file gives it.
                if (ViewModel.IsMemberRecipe)
                {
                    layoutChooseDifferentMemberRecipe.Visibility = ViewStates.Visible;
                }
            }

            var image = view.FindViewById<ImageView>(Resource.Id.RecipeImage);
            if (image != null)
            {
                UIHelper.LoadImage(image, recipe.ImageUrl, 400);

                // Using default image for member recipe with image failure
                if (recipe.IsMemberRecipe && recipe.ImageUrl == null)
                {
                    UIHelper.LoadImage(image, "https://recipes.example/images/ui/collection-no-recipes.png", 400);
                }
            }

            var name = view.FindViewById<TextView>(Resource.Id.RecipeTitle);
            if (name != null)
            {
                name.Text = recipe.Name;
            }

            var author = view.FindViewById<TextView>(Resource.Id.RecipeAuthor);
            if (author != null)
            {
                if (!String.IsNullOrWhiteSpace(recipe.AuthorName))
                {
                    author.Text = "By " + recipe.AuthorName;
                }
                else
                {
                    // With no author, the text is cleared and its bottom margin set to 0 so that
                    // no empty gap is left. RequestLayout is needed for the margin change to take
                    // effect.
                    author.Text = String.Empty;

                    if (author.LayoutParameters is ViewGroup.MarginLayoutParams layoutParams)
                    {
                        layoutParams.BottomMargin = 0;
                        author.RequestLayout();
                    }
                }
            }
            // UpdateRatings reads _recipe, not the recipe parameter. From OnViewCreated both are
            // the same object.
            this.UpdateRatings(view);

            var desc = view.FindViewById<TextView>(Resource.Id.RecipeDescription);
            if (desc != null)
            {
                desc.Text = recipe.Description;
            }

            var prepTime = view.FindViewById<TextView>(Resource.Id.RecipePreparationTime);
            if (prepTime != null)
            {
                // An em dash stands in for each missing time, difficulty or serving value so the
                // field is never blank.
                prepTime.Text = !String.IsNullOrEmpty(recipe.TimeMaxPrep) ? recipe.TimeMaxPrep : "—";
            }

            var cookTime = view.FindViewById<TextView>(Resource.Id.RecipeCookingTime);
            if (cookTime != null)
            {
                cookTime.Text = !String.IsNullOrEmpty(recipe.TimeMaxCook) ? recipe.TimeMaxCook : "—";
            }

            var difficulty = view.FindViewById<TextView>(Resource.Id.RecipeDifficulty);
            if (difficulty != null)
            {
                difficulty.Text = !String.IsNullOrEmpty(recipe.Difficulty) ? recipe.Difficulty : "—";
            }
            
            var serves = view.FindViewById<TextView>(Resource.Id.RecipeServes);
            if (serves != null)
            {
                serves.Text = !String.IsNullOrEmpty(recipe.Serves) ? recipe.Serves : "—";
            }
            
            var nutritionText = view.FindViewById<TextView>(Resource.Id.RecipeNutrionText);
            if (nutritionText != null)
            {
                nutritionText.Text = recipe.NutritionText;
            }
            
            var kCal = view.FindViewById<TextView>(Resource.Id.RecipeKcal);
            if (kCal != null)
            {
                kCal.Text = recipe.KCalories;
            }
            
            var nutritionFat = view.FindViewById<TextView>(Resource.Id.RecipeNFat);
            if (nutritionFat != null)
            {
                nutritionFat.Text = recipe.NutritionFat;
            }
            
            var nutritionSaturated = view.FindViewById<TextView>(Resource.Id.RecipeNSaturated);
            if (nutritionSaturated != null)
            {
                nutritionSaturated.Text = recipe.NutritionSaturated;
            }
            
            var nutritionCarb = view.FindViewById<TextView>(Resource.Id.RecipeNCarb);
            if (nutritionCarb != null)
            {
                nutritionCarb.Text = recipe.NutritionCarb;
            }
            
            var nutritionAddedSugar = view.FindViewById<TextView>(Resource.Id.RecipeNAddedSugar);
            if (nutritionAddedSugar != null)
            {
                nutritionAddedSugar.Text = recipe.NutritionAddedSugar;
            }
            
            var nutritionFibre = view.FindViewById<TextView>(Resource.Id.RecipeNFibre);
            if (nutritionFibre != null)
            {
                nutritionFibre.Text = recipe.NutritionFibre;
            }
            
            var nutritionProtein = view.FindViewById<TextView>(Resource.Id.RecipeNProtein);
            if (nutritionProtein != null)
            {
                nutritionProtein.Text = recipe.NutritionProtein;
            }
            
            var nutritionSalt = view.FindViewById<TextView>(Resource.Id.RecipeNSalt);
            if (nutritionSalt != null)
            {
                nutritionSalt.Text = recipe.NutritionSalt;
            }
            
            var lstIngredients = view.FindViewById<LinearLayout>(Resource.Id.lstIngredients);
            if (lstIngredients != null)
            {
                // Each ingredient group adds a header TextView. It is styled only when the title
                // is not empty, so a group without a title still adds an empty, unstyled view.
                // Padding values here are raw pixels.
                foreach (var ingredientsGroup in recipe.Ingredients)
                {
                    TextView txt = new TextView(view.Context);
                    txt.Text = ingredientsGroup.Title;
                    if (txt.Text.Length >= 1)
                    {
                        txt.SetPadding(0, 57, 0, 0);
                        txt.TextSize = 18;
                        txt.SetTextColor(Color.ParseColor("#146060"));
                        txt.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
                    }
                    

                    lstIngredients.AddView(txt);

                    int i = 0;
                    foreach (var ingredient in ingredientsGroup.Ingredients)
                    {
                        

                        // Each ingredient becomes a white vertical row holding the text followed
                        // by a divider 2 pixels high. Tablets use 22 pixels of vertical padding
                        // and other devices use 40.
                        LinearLayout lin = new LinearLayout(view.Context); 
                        lin.Orientation = Orientation.Vertical;
                        lin.SetBackgroundColor(Color.ParseColor("#FFFFFF"));

                        LinearLayout subLin = new LinearLayout(view.Context);
                        var setWidth= new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,2);
                        subLin.LayoutParameters = setWidth;
                        subLin.SetMinimumHeight(2);
                        subLin.SetBackgroundColor(Color.ParseColor("#E6E6E6"));

                        TextView item = new TextView(view.Context);

                        item.Text = ingredient;
                        item.TextSize = 18;
                        item.SetLineSpacing(4, 1.3F);
                        item.SetTextColor(Color.ParseColor("#333333"));

                        if (DeviceHelper.IsTabletView)
                        {
                            item.SetPadding(0, 22, 8, 22);
                        }

                        else
                        {
                            item.SetPadding(0, 40, 8, 40);
                        }

                        lin.AddView(item);
                        lin.AddView(subLin);
                        lstIngredients.AddView(lin);

                        i++;
                    }

                    Console.WriteLine(ingredientsGroup);
                }
            }

            var lstMethod = view.FindViewById<LinearLayout>(Resource.Id.lstMethod);

            if (lstMethod != null)
            {
                // Each method step becomes a bold, all-caps title above its description.
                // LetterSpacing is only set above SDK 20, since TextView gained letter spacing in
                // API 21.
                for (int i = 0; i < recipe.Method.Count; i++)
                {
                    LinearLayout lin = new LinearLayout(view.Context);
                    lin.Orientation = Orientation.Vertical;
                    TextView stepTitle = new TextView(view.Context);
                    TextView stepDescription = new TextView(view.Context);

                    stepTitle.Text = recipe.Method[i].Step;
                    stepDescription.Text = recipe.Method[i].Description;

                    stepDescription.SetPadding(0, 10, 0, 40);
                    stepDescription.TextSize = 18;
                    stepDescription.SetLineSpacing(4, 1.3F);
                    stepDescription.SetTextColor(Color.ParseColor("#333333"));

                    stepTitle.SetPadding(0, 30, 0, 8);
                    stepTitle.TextSize = 16;
                    stepTitle.SetTextColor(Color.ParseColor("#146060"));
                    stepTitle.SetAllCaps(true);
                    stepTitle.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
                    if ((int) Android.OS.Build.VERSION.SdkInt > 20)
                    {
                        stepTitle.LetterSpacing = 0.06F;
                    }

                    lin.AddView(stepTitle);
                    lin.AddView(stepDescription);
                    lstMethod.AddView(lin);
                }
            }


            // Each diet badge is shown or hidden from its recipe flag. The kids-involved badge is
            // always hidden, whatever the recipe says.
            var isVegetarian = view.FindViewById<LinearLayout>(Resource.Id.ItemRecipeVegetarian);
            if (isVegetarian != null)
            {
                if (recipe.IsVegetarian)
                {
                    isVegetarian.Visibility = ViewStates.Visible;
                }
                else
                {
                    isVegetarian.Visibility = ViewStates.Gone;
                }
            }

            var isHealthy = view.FindViewById<LinearLayout>(Resource.Id.ItemRecipeHealthy);
            if (isHealthy != null)
            {
                if (recipe.IsHealthy)
                {
                    isHealthy.Visibility = ViewStates.Visible;
                }
                else
                {
                    isHealthy.Visibility = ViewStates.Gone;
                }
            }

            var isGettingKidsInvolved = view.FindViewById<LinearLayout>(Resource.Id.ItemRecipeGettingKidsInvolved);
            if (isGettingKidsInvolved != null)
            {
                isGettingKidsInvolved.Visibility = ViewStates.Gone;
            }

            var isGlutenFree = view.FindViewById<LinearLayout>(Resource.Id.ItemRecipeGlutenFree);
            if (isGlutenFree != null)
            {
                if (recipe.IsGlutenFree)
                {
                    isGlutenFree.Visibility = ViewStates.Visible;
                }
                else
                {
                    isGlutenFree.Visibility = ViewStates.Gone;
                }
            }

            var isVegan = view.FindViewById<LinearLayout>(Resource.Id.ItemRecipeVegan);
            if (isVegan != null)
            {
                if (recipe.IsVegan)
                {
                    isVegan.Visibility = ViewStates.Visible;
                }
                else
                {
                    isVegan.Visibility = ViewStates.Gone;
                }
            }

            // The ingredients container is always hidden here and the nutrition container is
            // always shown.
            var layoutIngredients = view.FindViewById<LinearLayout>(Resource.Id.layoutIngredients);
            if (layoutIngredients != null)
            {
                layoutIngredients.Visibility = ViewStates.Gone;
            }
            
            var layoutNutrition = view.FindViewById<LinearLayout>(Resource.Id.layoutNutrition);
            if (layoutNutrition != null)
            {
                layoutNutrition.Visibility = ViewStates.Visible;
            }

            // Unlike the views above, the reaction views are used without null checks, so the
            // layout has to contain every one of them.
            var btnReactionScrollTop = view.FindViewById<TextView>(Resource.Id.btnReactionScrollTop);
            var reactionEmpty = view.FindViewById<View>(Resource.Id.reactionEmpty);
            var reactionResults = view.FindViewById<View>(Resource.Id.reactionResults);
            var visibleCommentsCount = view.FindViewById<TextView>(Resource.Id.visibleCommentsCount);
            _btnViewAll = view.FindViewById<Button>(Resource.Id.btnViewAll);
            var rvReactions = view.FindViewById<RecyclerView>(Resource.Id.rvReactions);
            
            var btnNewComment = view.FindViewById<View>(Resource.Id.btnNewComment);
            var btnNewQuestion = view.FindViewById<View>(Resource.Id.btnNewQuestion);
            var btnNewTip = view.FindViewById<View>(Resource.Id.btnNewTip);

            var rbRateRecipe = view.FindViewById<RatingBar>(Resource.Id.rbRateRecipe);
            var tvRatingStatus = view.FindViewById<TextView>(Resource.Id.tvRatingStatus);
            var reactionIcon = view.FindViewById<ImageView>(Resource.Id.reactionIcon);
            var etComment = view.FindViewById<EditText>(Resource.Id.etCommentReaction);
            var btnPostReaction = view.FindViewById<TextView>(Resource.Id.btnPostReaction);
            
            var pageScroll = view.FindViewById<NestedScrollView>(Resource.Id.pageScroll);
            var recipeReactiosContainer = view.FindViewById<View>(Resource.Id.recipeReactiosContainer);

            _btnCommentIcon = view.FindViewById<ImageView>(Resource.Id.btnCommentIcon);
            _btnQuestionIcon = view.FindViewById<ImageView>(Resource.Id.btnQuestionIcon);
            _btnTipIcon = view.FindViewById<ImageView>(Resource.Id.btnTipIcon);
            _btnCommentText = view.FindViewById<TextView>(Resource.Id.btnCommentText);
            _btnQuestionText = view.FindViewById<TextView>(Resource.Id.btnQuestionText);
            _btnTipText = view.FindViewById<TextView>(Resource.Id.btnTipText);


            // The count comes from ViewModel.Recipe, while the lines below use the recipe
            // parameter. A null preview makes GetTotalItems return an empty string, so the text
            // reads just " Comments".
            btnReactionScrollTop.Text = GetTotalItems(ViewModel.Recipe.ReactionsPreview) + " Comments";
            // Both this button and the empty-reactions area scroll the page to the top of the
            // reactions container.
            btnReactionScrollTop.Click += (s, e) =>
            {
                pageScroll.SmoothScrollTo(0, recipeReactiosContainer.Top);
            };

            reactionEmpty.Click += (s, e) =>
            {
                pageScroll.SmoothScrollTo(0, recipeReactiosContainer.Top);
            };

            reactionResults.Visibility = ViewStates.Visible;
            visibleCommentsCount.Text = GetString(Resource.String.reactions_link_subheading) + " (" + GetTotalItems(recipe.ReactionsPreview) + ")";

            _btnViewAll.Text = "View all " + GetTotalItems(recipe.ReactionsPreview) + " Comments";
            _btnViewAll.Click += (s, e) =>
            {
                NavigationHelper.NavigateReactionsPage(recipe);
                AnalyticsHelper.SendRecipeDetailsScreenEvents("View all", recipe.Name, this.ViewModel.GetScreenName());
            };

            // The adapter starts empty and LoadReactionList fills it. The first callback toggles a
            // like: if a like by the current user (matched on Settings.UserSub) exists, it is
            // deleted and LikesCount goes down by one; if not, one is created and the count goes
            // up by one. The local count changes only after the await succeeds.
            _adapter = new ReactionAdapter(
                Context,
                new List<IReaction>(),
                async (reaction, action) =>
                {
                    var currentUserLike = reaction.Likes.FirstOrDefault(l => l.Author.IdentityId.Equals(Settings.UserSub));
                    if (currentUserLike != null)
                    {
                        await ViewModel.DeleteLike(reaction, currentUserLike.InternalId);
                        reaction.LikesCount--;
                        AnalyticsHelper.SendEventComment("Dislike Comment", reaction.Id.ToString(),
                            ViewModel.GetScreenName());
                    }
                    else
                    {
                        await ViewModel.CreateLike(reaction);
                        reaction.LikesCount++;
                        AnalyticsHelper.SendEventComment("Like Comment", reaction.Id.ToString(), ViewModel.GetScreenName());
                    }
                    action?.Invoke();
                    _adapter.NotifyDataSetChanged();
                },
                async tuple =>
                {
                    // After a reply is created, the list refreshes only if the fragment is still
                    // attached, since the await can finish after the user has left.
                    await ViewModel.CreateReply(tuple.Item1, tuple.Item2);
                    if (!this.CheckFragmentSafe())
                    {
                        return;
                    }

                    _adapter.NotifyDataSetChanged();
                },
                true);

            // Nested scrolling is turned off so the list scrolls with the outer NestedScrollView
            // instead of on its own. Touching the list hides the keyboard.
            rvReactions.NestedScrollingEnabled = false;
            rvReactions.SetLayoutManager(new LinearLayoutManager(this.Context));
            rvReactions.SetAdapter(_adapter);
            rvReactions.Touch += (s, e) => UIHelper.HideKeyboard(rvReactions);
            LoadReactionList();

            // Setting Rating here, and in UpdateRatings, also fires RatingBarChange. The FromUser
            // check below ignores those changes so that only a real user tap saves a rating.
            rbRateRecipe.Rating = ViewModel.UserRatingValue;
            rbRateRecipe.RatingBarChange += async (sender, e) =>
            {
                if (!e.FromUser)
                {
                    return;
                }

                // The bar stays disabled while the save is in progress, which blocks a second tap.
                // It is enabled again and the reaction list reloaded whether the save succeeds,
                // returns false or throws.
                rbRateRecipe.Enabled = false;
                tvRatingStatus.Text = GetString(Resource.String.rating_prompt);
                tvRatingStatus.Visibility = ViewStates.Visible;

                try
                {
                    ViewModel.UserRatingValue = e.Rating;
                    if (await ViewModel.SaveUsersRating())
                    {
                        UpdateRatings(view);
                        // Convert.ToInt32 on a float rounds to the nearest whole number, with ties
                        // going to the even one: 3.5 becomes 4 and 2.5 becomes 2.
                        AnalyticsHelper.SendEventRecipe("Rating", _recipe?.Name,
                            Convert.ToInt32(ViewModel.UserRatingValue), ViewModel.GetScreenName());
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log("Rating failed to submit for " + _recipe.Name + ": " + ex.ToString());
                }

                rbRateRecipe.Enabled = true;
                tvRatingStatus.Text = GetString(Resource.String.rate_recipe);
                LoadReactionList();
            };

            // One local variable captured by every composer closure. The three type buttons write
            // it and the post handler reads it, so the selected type lasts for the life of this
            // view. It starts as Comment.
            var reactionType = "Comment";
            UpdateReactionTypeButtons(reactionType);
          
            btnNewComment.Click += (s, e) =>
            {
                reactionType = "Comment";
                UpdateReactionTypeButtons(reactionType);
                etComment.Hint = GetString(Resource.String.label_reaction_hint_comment);
            };

            btnNewQuestion.Click += (s, e) =>
            {
                reactionType = "Question";
                UpdateReactionTypeButtons(reactionType);
                etComment.Hint = GetString(Resource.String.label_reaction_hint_ask);
            };

            btnNewTip.Click += (s, e) =>
            {
                reactionType = "Tip";
                UpdateReactionTypeButtons(reactionType);
                etComment.Hint = GetString(Resource.String.label_reaction_hint_help);
            };


            btnPostReaction.Click += async (s, e) =>
            {
                // Empty text posts nothing. When a post is sent, the field is disabled and a
                // loading dialog shown until the request ends.
                if (string.IsNullOrEmpty(reactionType) || string.IsNullOrEmpty(etComment.Text))
                {
                    return;
                }

                try
                {
                    etComment.Enabled = false;
                    UserDialogs.Instance.ShowLoading("Submitting...");
                    await ViewModel.CreateReaction(reactionType, etComment.Text);
                    AnalyticsHelper.SendEventComment("Post " + reactionType, etComment.Text, ViewModel.GetScreenName());
                }
                catch (Exception ex)
                {
                    Logger.Log(
                        $"Reacton failed to submit for {_recipe.Name}: {ex}");
                }

                // Runs after success or a logged failure alike: the loading dialog is hidden, the
                // field is cleared and enabled again, the preview list is reloaded and the page
                // scrolls back to the reactions.
                UserDialogs.Instance.HideLoading();
                etComment.Enabled = true;
                etComment.Text = string.Empty;
                LoadReactionList();
                var recipeReactiosContainerRef = view.FindViewById<View>(Resource.Id.recipeReactiosContainer);
                pageScroll.SmoothScrollTo(0, recipeReactiosContainerRef.Top);
            };
        }

        /// <summary>
        /// Returns the total reaction count as text, or an empty string when there is no preview
        /// collection.
        /// </summary>
        private string GetTotalItems(IReactionCollection reactionsPreview)
        {
            if(reactionsPreview == null)
                return "";

            return reactionsPreview.TotalItems.ToString();
        }
        /// <summary>
        /// Runs on a thread-pool thread from Task.Run. It does nothing on back navigation or for
        /// member recipes. Otherwise it loads data for the recommended ids and then reads
        /// _recipe.GoesWithRecipes, doing all view work in RunOnUiThread.
        /// </summary>
        private async Task PopulateGoesWellWithList()
        {
            if (!IsBackNavigation && !_recipe.IsMemberRecipe)
            {
                await ViewModel.LoadGoesWellWithData(_recipe.RecomondedRecipesIds, IsBackNavigation);
                Activity.RunOnUiThread(() =>
                {
                    var goesWellWithHeader = _view.FindViewById<LinearLayout>(Resource.Id.goesWellWithHeader);
                    var lstGoesWellWith = _view.FindViewById<RecyclerView>(Resource.Id.lstGoesWellWith);
                    lstGoesWellWith.Focusable = false;

                    if (goesWellWithHeader != null)
                    {
                        goesWellWithHeader.Visibility = _recipe.GoesWithRecipes.Count > 0? ViewStates.Visible : ViewStates.Gone;
                    }

                    // Devices up to 480 wide get one column. Wider ones get integer width divided
                    // by 248, so 1080 gives 4 columns and 600 gives 2.
                    var screenColumns = 1;
                    if (DeviceHelper.DeviceWidth > 480)
                    {
                        screenColumns = DeviceHelper.DeviceWidth / 248; // 248 is recipe item width
                    }

                    lstGoesWellWith.SetLayoutManager(new GridLayoutManager(Activity, screenColumns,
                        GridLayoutManager.Vertical, false));
                    if ((int) Android.OS.Build.VERSION.SdkInt > 20)
                    {
                        lstGoesWellWith.NestedScrollingEnabled = false;
                    }

                    // The related recipes are copied into an ObservableCollection for the binding
                    // helper. Their order matches the indexes OnGoesWellWithRecipeItemClick
                    // receives.
                    var collection = new ObservableCollection<IRecipeSummary>();

                    foreach (var rm in _recipe.GoesWithRecipes)
                    {
                        collection.Add(rm);
                    }

                    BindingHelper.NewInstance.BindCompactListCollection(collection, lstGoesWellWith,
                        Resource.Layout.ListItemCompactGoesWellWith, OnGoesWellWithRecipeItemClick);
                });
            }
        }

        /// <summary>
        /// Highlights exactly one of the three type buttons when type matches one of the three
        /// names exactly (the comparison is case-sensitive). Any other value leaves all three
        /// unselected.
        /// </summary>
        private void UpdateReactionTypeButtons(string type)
        {
            UpdateComment(type.Equals("Comment"));
            UpdateQuestion(type.Equals("Question"));
            UpdateTip(type.Equals("Tip"));
        }

        /// <summary>
        /// Tints the comment icon and label with the selected or unselected colour resource. The
        /// question and tip methods below do the same with their own colours.
        /// </summary>
        private void UpdateComment(bool selected)
        {
            var selectedColor = new Color(ContextCompat.GetColor(Context, Resource.Color.reactionSelect));
            var unselectedColor = new Color(ContextCompat.GetColor(Context, Resource.Color.reactionUnselect));

            var color = selected ? selectedColor : unselectedColor;
            _btnCommentIcon.SetColorFilter(color, PorterDuff.Mode.SrcIn);
            _btnCommentText.SetTextColor(color);
        }

        private void UpdateQuestion(bool selected)
        {
            var selectedColor = new Color(ContextCompat.GetColor(Context, Resource.Color.questionSelect));
            var unselectedColor = new Color(ContextCompat.GetColor(Context, Resource.Color.questionUnselect));

            var color = selected ? selectedColor : unselectedColor;
            _btnQuestionIcon.SetColorFilter(color, PorterDuff.Mode.SrcIn);
            _btnQuestionText.SetTextColor(color);
        }

        private void UpdateTip(bool selected)
        {
            var selectedColor = new Color(ContextCompat.GetColor(Context, Resource.Color.tipSelect));
            var unselectedColor = new Color(ContextCompat.GetColor(Context, Resource.Color.tipUnselect));

            var color = selected ? selectedColor : unselectedColor;
            _btnTipIcon.SetColorFilter(color, PorterDuff.Mode.SrcIn);
            _btnTipText.SetTextColor(color);
        }

        /// <summary>
        /// Builds the preview list: Review-type entries are dropped, the rest sorted newest first
        /// and capped at PREVIEW_ITEM_LIMIT. When the recipe or its preview is null, the adapter
        /// and the View All button are left as they are.
        /// </summary>
        private void LoadReactionList()
        {
            var previews = ViewModel.Recipe?.ReactionsPreview?.Reactions;
            var reactions = previews
                ?.Where(r => !r.Type.Equals("Review"))
                ?.OrderByDescending(r => r.Created)
                ?.Take(RecipeDetailsViewModel.PREVIEW_ITEM_LIMIT)
                ?.ToList();

            if (reactions != null)
            {
                var data = ViewModel.LoadPreviewReactionsData(reactions);
                
                _adapter.Reactions = data.Item1;
                _adapter.NotifyDataSetChanged();

                // View All shows when the second value in the inner tuple is below TotalItems, or
                // when its third value is true. For example, 3 against 10 shows it. If TotalItems
                // is null, the lifted comparison is false and only the third value counts.
                _btnViewAll.Visibility = data.Item2.Item2 < ViewModel.Recipe.ReactionsPreview?.TotalItems || data.Item2.Item3 ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        /// <summary>
        /// Writes the recipe's average rating to two rating bars and its count label to two text
        /// views, then sets the user's own rating. Setting these bars does not save anything,
        /// because the rating handler ignores changes that are not FromUser.
        /// </summary>
        private void UpdateRatings(View view)
        {
            var rating = view.FindViewById<RatingBar>(Resource.Id.rbRating);
            if (rating != null)
            {
                rating.Rating = (float) _recipe.Rating;
            }

            var ratingCount = view.FindViewById<TextView>(Resource.Id.tvRatingCount);
            if (ratingCount != null)
            {
                ratingCount.Text = _recipe.RatingCountLabel;
            }

            var ratingOverview = view.FindViewById<RatingBar>(Resource.Id.rbRateOverview);
            if (ratingOverview != null)
            {
                ratingOverview.Rating = (float) _recipe.Rating;
            }

            var ratingStatusCount = view.FindViewById<TextView>(Resource.Id.tvRatingStatusCount);
            if (ratingStatusCount != null)
            {
                ratingStatusCount.Text = _recipe.RatingCountLabel;
            }

            var rateRecipe = view.FindViewById<RatingBar>(Resource.Id.rbRateRecipe);
            if (rateRecipe != null)
            {
                rateRecipe.Rating = ViewModel.UserRatingValue;
            }
        }

        /// <summary>
        /// The save icon shows while the recipe is unsaved and the save text shows once it is
        /// saved, so exactly one of them is visible. A null view is ignored.
        /// </summary>
        private void SetSaveButtonState(View view, bool isSaved)
        {
            if (view != null)
            {
                var btnSaveRecipeIcon = view.FindViewById<View>(Resource.Id.btnSaveRecipeIcon);
                btnSaveRecipeIcon.Visibility = isSaved ? ViewStates.Gone : ViewStates.Visible;

                var btnSaveRecipeText = view.FindViewById<TextView>(Resource.Id.btnSaveRecipeText);
                btnSaveRecipeText.Visibility = isSaved ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        /// <summary>
        /// KeepScreenOn and ViewModel.CookModeEnabled are set together, which is why OnViewCreated
        /// can read cook mode back from the view. A timer starts only when the warning layout is
        /// not visible, and hideWarning hides it first, so a restored or hidden warning leads to a
        /// fresh countdown.
        /// </summary>
        private void SetCookModeState(View view, bool isCooking, bool hideWarning = false, TimeSpan? currentCountdown = null)
        {
            if (view != null)
            {
                view.KeepScreenOn = isCooking;
                ViewModel.CookModeEnabled = isCooking;

                var btnStartCooking = view.FindViewById<Button>(Resource.Id.btnStartCooking);
                btnStartCooking.Visibility = isCooking ? ViewStates.Gone : ViewStates.Visible;

                var btnFinishCooking = view.FindViewById<Button>(Resource.Id.btnFinishCooking);
                btnFinishCooking.Visibility = isCooking ? ViewStates.Visible : ViewStates.Gone;

                var ll = view.FindViewById<LinearLayout>(Resource.Id.layoutCookMode);

                if (isCooking)
                {
                    if (ll != null)
                    {
                        if (hideWarning)
                        {
                            ll.Visibility = ViewStates.Gone;
                        }

                        if (ll.Visibility != ViewStates.Visible)
                        {
                            StartCookModeTimer(currentCountdown);
                        }
                    }
                }
                else
                {
                    // Leaving cook mode hides the warning, clears the stored warning flag and
                    // countdown, and disposes the timer, so the next start begins a full 1800
                    // seconds.
                    if (ll != null)
                    {
                        ll.Visibility = ViewStates.Gone;
                    }

                    ViewModel.CookModeWarningShowing = false;
                    ViewModel.CookModeWarningCountdown = null;
                    CleanupCookModeTimer();
                }
            }
        }

        /// <summary>
        /// Does nothing if a timer already exists. The interval is 1800 seconds minus any elapsed
        /// time passed in: 720 seconds elapsed leaves 1080. If the elapsed time is 1800 or more,
        /// the full 1800 seconds is used again.
        /// </summary>
        private void StartCookModeTimer(TimeSpan? fromTime = null)
        {
            if (_cookModeTimer != null)
            {
                return;
            }

            var duration = TimeSpan.FromSeconds(1800);

            if (fromTime.HasValue)
            {
                duration -= fromTime.Value;
                if (duration.TotalMilliseconds <= 0)
                {
                    duration = TimeSpan.FromSeconds(1800);
                }
            }

            _cookModeTimer = new Timer
            {
                Interval = duration.TotalMilliseconds
            };
            _cookModeTimer.Elapsed += CookModeTimer_Elapsed;
            _cookModeTimer.Start();
            _cookModeTimerStartTime = DateTime.UtcNow;

            // The start time is moved back by the elapsed time passed in, so OnSaveInstanceState's
            // now-minus-start gives the whole cooking time, not just the time since this restart.
            if (fromTime.HasValue)
            {
                _cookModeTimerStartTime -= fromTime;
            }
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so all view work goes
        /// through RunOnUiThread. The warning shows only if the view still exists and is still in
        /// cook mode. The timer is disposed either way, so it fires at most once.
        /// </summary>
        private void CookModeTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            Activity.RunOnUiThread(() =>
            {
                if (View != null && View.KeepScreenOn)
                {
                    var ll = View.FindViewById<LinearLayout>(Resource.Id.layoutCookMode);
                    ll.Visibility = ViewStates.Visible;

                    ViewModel.CookModeWarningShowing = true;
                    ViewModel.CookModeWarningCountdown = null;
                }

                CleanupCookModeTimer();
            });
        }

        /// <summary>
        /// Removes the handler before stopping and disposing the timer, then clears both fields so
        /// that StartCookModeTimer can create a new timer later.
        /// </summary>
        private void CleanupCookModeTimer()
        {
            if (_cookModeTimer != null)
            {
                _cookModeTimer.Elapsed -= CookModeTimer_Elapsed;
                _cookModeTimer.Stop();
                _cookModeTimer.Dispose();
                _cookModeTimer = null;
                _cookModeTimerStartTime = null;
            }
        }

        /// <summary>
        /// Shows the cook-mode introduction once per install, since the setting is saved before the
        /// dialog opens, or whenever force is passed by the info button. It needs both a recipe and
        /// a live view.
        /// </summary>
        private void ShowCookModeDialog(bool force = false)
        {
            if (_recipe != null && (!Settings.CookModeDialogShown || force) && View != null)
            {
                Settings.CookModeDialogShown = true;
                Dialogs.ShowCookModeIntroductionDialog(Activity);
            }
        }

        /// <summary>
        /// Opens the rate-recipe popup. It does nothing when Dialogs.GetContext returns null. The
        /// layout is inflated with the application-level inflater and shows the user's current
        /// rating.
        /// </summary>
        public void BtnRateRecipePopup_onClick(View view)
        {
            var context = Dialogs.GetContext(Activity);

            if (context == null)
            {
                return;
            }

           

            var builder = new AlertDialog.Builder(context);
            var customDialog = (Application.Context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater).Inflate(
                Resource.Layout.RateRecipe,
                null);
            builder.SetView(customDialog);
            var btnStarRecipeRating = customDialog.FindViewById<RatingBar>(Resource.Id.btnStarRecipeRating);
            btnStarRecipeRating.Rating = ViewModel.UserRatingValue;
            btnStarRecipeRating.Enabled = true;

            var messageText = customDialog.FindViewById<TextView>(Resource.Id.txtRateRecipeMessage);
            messageText.Visibility = ViewStates.Invisible;

            var alert = builder.Show();
            // The tablet size is set after Show, once the dialog's window exists. The values are
            // raw pixels.
            if (DeviceHelper.IsTabletView)
            {
                alert.Window.SetLayout(600, 420);
            }

            // A user with no rating yet can rate once in the popup. The handler is added after
            // Rating was set, so that assignment does not trigger it. A user who has already rated
            // sees the bar disabled with the message shown.
            if (btnStarRecipeRating.Rating <= 0)
            {
                btnStarRecipeRating.RatingBarChange += async (sender, e) =>
                {
                    var ratingControl = sender as RatingBar;
                    if (ratingControl != null)
                    {
                        ratingControl.Enabled = false;
                        UserDialogs.Instance.ShowLoading("Please wait...");
                        try
                        {
                            // Saves the rating, refreshes the fragment's rating views on success
                            // and logs any failure. The bar is enabled again and the message shown
                            // in every case.
                            ViewModel.UserRatingValue = e.Rating;
                            if (await ViewModel.SaveUsersRating())
                            {
                                UpdateRatings(view);
                                AnalyticsHelper.SendEventRecipe("Rating", _recipe?.Name, Convert.ToInt32(ViewModel.UserRatingValue), ViewModel.GetScreenName());
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Log("Rating failed to submit for " + _recipe.Name + ": " + ex.ToString());
                        }
                        ratingControl.Enabled = true;
                        UserDialogs.Instance.HideLoading();
                        messageText.Visibility = ViewStates.Visible;
                    }
                };
            }
            else
            {
                btnStarRecipeRating.Enabled = false;
                messageText.Visibility = ViewStates.Visible;
            }
           
            var closeIcon = customDialog.FindViewById<ImageView>(Resource.Id.closeRateRecipeDialogView);
            // The close icon and the close text both just dismiss the dialog.
            closeIcon.Click += (s, e) =>
             {  
                    alert.Dismiss();
                
            };
        
            
            var closeText = customDialog.FindViewById<TextView>(Resource.Id.closeRateRecipeDialog);
            closeText.Click += (s, e) =>
            {
                    alert.Dismiss();
            };
        }

        /// <summary>
        /// Flashes the link colour for 300 ms. It then sets the grey colour when btnType is cancel,
        /// and the darker link colour for any other value.
        /// </summary>
        static async void  ChangeLinkStyle(TextView textView, string btnType, EventArgs e)
        {
            textView.SetTextColor(Color.ParseColor("#6AADCC"));
            await Task.Delay(300);

            if (btnType == "cancel")
            {
                textView.SetTextColor(Color.ParseColor("#828282"));
            }
            else
            {
                textView.SetTextColor(Color.ParseColor("#246D8F"));
            }
        }

        /// <summary>
        /// The save state is set to saved before the collection dialog opens. It is not changed
        /// back here if the dialog throws, and the exception is only logged.
        /// </summary>
        public async void BtnSaveRecipe_onClick(View view)
        {
            SetSaveButtonState(view, true);

            try
            {
                await Dialogs.ShowAddToCollectionDialog(Activity, _recipe, true);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Enters cook mode with default arguments, so the warning layout keeps its current
        /// visibility and a countdown starts unless that layout is visible. Then it sends the
        /// cook-mode-started analytics event.
        /// </summary>
        public void BtnStartCooking_onClick(View view)
        {
            SetCookModeState(view, true);
            AnalyticsHelper.SendEventCookMode(AnalyticsUtility.CreateCookModeStartedEvent(this.ViewModel.GetScreenName()), this.ViewModel.GetScreenName());
        }

        public void BtnFinishCooking_onClick(View view)
        {
            // Leaves cook mode, which hides the warning and disposes any running timer.
            SetCookModeState(view, false);
        }

        public void BtnCookModeInfo_onClick(View view)
        {
            // Passes force so the introduction dialog shows even if it has been seen before.
            ShowCookModeDialog(true);
        }

        private void OnCategoryItemClick(object sender, int index)
        {
            // The index refers to HomeViewModel.RecipeCategories, so the bound list must use the
            // same order.
            var category = HomeViewModel.RecipeCategories[index];
            NavigationHelper.NavigateRecipeCategory(category.Id);
        }

        private void OnGoesWellWithRecipeItemClick(object sender, int index)
        {
            // The index refers to _recipe.GoesWithRecipes, in the same order as the collection
            // built in PopulateGoesWellWithList.
            var recipe = _recipe.GoesWithRecipes[index];
            NavigationHelper.NavigateRecipeDetails(recipe);
        }

#endregion
    }
}
