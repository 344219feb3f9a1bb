/*
 * Builds and shows the app's Android alert dialogs: removing, renaming and creating user
 * collections, removing a recipe, adding a recipe to collections, maintenance and update notices,
 * and an in-app rating prompt. Each public Show method first gets a usable context through
 * GetContext, inflates a layout, shows the dialog and then wires its buttons. Button handlers pass
 * the work to private async void tasks that drive the shared GalmeDorViewModel from SimpleIoc.
 * Those tasks raise its IsDialogBusy flag around each save, delete or toggle and report exceptions
 * through Acr.UserDialogs alerts. The view model's EditUserCollection and ManageSavedRecipe carry
 * the collection or recipe being worked on, so they must be set before the view model call that
 * reads them.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using GalaSoft.MvvmLight.Ioc;
using GalmeDor.Driod.Helpers;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.Services;
using GalmeDor.Models;
using GalmeDor.ViewModels;
using GalmeDor.ViewModels.Base;
using GalmeDor.ViewModels.Data;

namespace GalmeDor.Droid.Helpers
{
    public class Dialogs
    {
        /// <summary>
        /// Six public integer constants with the distinct values 1 to 6; any code that switches on
        /// them relies on no two sharing a value.
        /// </summary>
        public const int CONTEXT_MENU_ADD_TO_COLLECTION = 1;
        public const int CONTEXT_MENU_REMOVE_RECIPE = 2;
        public const int CONTEXT_MENU_RENAME_COLLECTION = 3;
        public const int CONTEXT_MENU_REMOVE_COLLECTION = 4;
        public const int CONTEXT_MENU_SHARE_COLLECTION = 5;
        public const int CONTEXT_MENU_SHARE_RECIPE = 6;

        /// <summary>
        /// Resolved from SimpleIoc on every access, which returns the container's default instance,
        /// so every dialog and task here reads and writes the same view model state.
        /// </summary>
        public static GalmeDorViewModel ViewModel => SimpleIoc.Default.GetInstance<GalmeDorViewModel>();
        private static RecipeDetailsViewModel RecipeViewModel => SimpleIoc.Default.GetInstance<RecipeDetailsViewModel>();

        /// <summary>
        /// Read from the service at each use, so dialog texts and URLs, including those read inside
        /// click handlers, reflect the configuration at the moment that line runs.
        /// </summary>
        private static IMaintenanceConfig MaintenanceConfig => SimpleIoc.Default.GetInstance<IGalmeDorService>().MaintenanceConfig;

        public static Context GetContext(Activity activity)
        {
            // Returns null for a missing or finishing activity; every Show method stops there,
            // because a dialog cannot be attached to a window that is going away.
            return activity != null && !activity.IsFinishing ? activity : null;
        }

        public static void ShowRemoveCollectionDialog(Activity activity, IUserCollection collection)
        {
            Context context = GetContext(activity);

            if (context == null)
            {
                return;
            }

            AlertDialog.Builder builder = new AlertDialog.Builder(context);
            // Inflated with no parent because SetView makes the dialog the container of this view.
            Android.Views.View view = Application.Context.GetSystemService(Context.LayoutInflaterService).JavaCast<LayoutInflater>().Inflate(Resource.Layout.view_dialog_remove_collection, null);
            builder.SetView(view);
            // Show creates and displays the dialog in one call; the returned instance is captured
            // by both click handlers so either button can close it.
            AlertDialog alert = builder.Show();

            view.FindViewById<Button>(Resource.Id.btnCancel).Click += (s, e) =>
            {
                alert.Dismiss();
            };

            view.FindViewById<Button>(Resource.Id.btnRemove).Click += (s, e) =>
            {
                // RemoveCollectionTask is async void, so the dialog closes at once while the
                // delete and its success toast finish later in the background.
                RemoveCollectionTask(collection);

                alert.Dismiss();
            };

        }

        public static void ShowRenameCollectionDialog(Activity activity, IUserCollection collection)
        {
            Context context = GetContext(activity);

            if (context == null)
            {
                return;
            }

            AlertDialog.Builder builder = new AlertDialog.Builder(context);
            Android.Views.View view = Application.Context.GetSystemService(Context.LayoutInflaterService).JavaCast<LayoutInflater>().Inflate(Resource.Layout.view_dialog_rename_collection, null);
            builder.SetView(view);
            // With cancelling turned off, the back key and outside taps do nothing, so the dialog
            // closes, and the keyboard is hidden, only through the handlers below.
            builder.SetCancelable(false);
            AlertDialog alert = builder.Show();
            var renameCollectionField = view.FindViewById<EditText>(Resource.Id.renameCollectionField);

            view.FindViewById<Button>(Resource.Id.btnCancel).Click += (s, e) =>
            {
                UIHelper.HideKeyboard(renameCollectionField);
                alert.Dismiss();
            };
            // The field is prefilled with the current name and the cursor is moved to its end, so
            // typing appends rather than replaces.
            renameCollectionField.Text = collection.Name;
            renameCollectionField.SetSelection(renameCollectionField.Text.Length);
            UIHelper.ShowKeyboard(renameCollectionField);

            view.FindViewById<Button>(Resource.Id.btnSave).Click += (s, e) =>
            {
                // Blank or whitespace-only text is ignored and the dialog stays open, so a
                // collection can never be saved with an empty name from here.
                if (!string.IsNullOrWhiteSpace(renameCollectionField.Text))
                {
                    // The new name is written onto the passed object before saving, so the
                    // caller's instance carries it whether or not the save returns a result.
                    collection.Name = renameCollectionField.Text;
                    SaveUserCollectionTask(collection);
                    UIHelper.HideKeyboard(renameCollectionField);
                    alert.Dismiss();
                }
            };

            renameCollectionField.EditorAction += (sender, e) =>
            {
                // Next and Done both act as Save; with blank text the keyboard is hidden but the
                // dialog stays open for another try.
                if (e.ActionId == ImeAction.Next || e.ActionId == ImeAction.Done)
                {
                    if (!string.IsNullOrWhiteSpace(renameCollectionField.Text))
                    {
                        collection.Name = renameCollectionField.Text;
                        SaveUserCollectionTask(collection);
                        UIHelper.HideKeyboard(renameCollectionField);
                        alert.Dismiss();
                    }
                    else
                    {
                        UIHelper.HideKeyboard(renameCollectionField);
                    }
                }
                else
                {
                    // Marking other editor actions as unhandled leaves them to the EditText's
                    // default processing.
                    e.Handled = false;
                }
            };
        }

        public static void ShowNewCollectionDialog(Activity activity)
        {
            Context context = GetContext(activity);

            if (context == null)
            {
                return;
            }

            AlertDialog.Builder builder = new AlertDialog.Builder(context);
            // A fresh object is made for each dialog; it only gets a name, and is only saved, once
            // non-blank text is submitted.
            var collection = new UserCollection();
            Android.Views.View view = Application.Context.GetSystemService(Context.LayoutInflaterService).JavaCast<LayoutInflater>().Inflate(Resource.Layout.view_dialog_new_collection, null);
            builder.SetView(view);
            builder.SetCancelable(false);
            AlertDialog alert = builder.Show();
            var addNewCollectionField = view.FindViewById<EditText>(Resource.Id.createCollectionField);

            view.FindViewById<Button>(Resource.Id.btnCancel).Click += (s, e) =>
            {
                    UIHelper.HideKeyboard(addNewCollectionField);
                    alert.Dismiss();
            };
            
            // The keyboard is opened immediately so the user can type the new name without tapping
            // the field first.
            UIHelper.ShowKeyboard(addNewCollectionField);
            view.FindViewById<Button>(Resource.Id.btnSave).Click += (s, e) =>
            {
                if (!string.IsNullOrWhiteSpace(addNewCollectionField.Text))
                {
                    collection.Name = addNewCollectionField.Text;
                    SaveUserCollectionTask(collection);
                    UIHelper.HideKeyboard(addNewCollectionField);
                    alert.Dismiss();
                }
            };

            addNewCollectionField.EditorAction += (sender, e) =>
            {
                if (e.ActionId == ImeAction.Next || e.ActionId == ImeAction.Done)
                {
                    if (!string.IsNullOrWhiteSpace(addNewCollectionField.Text))
                    {
                        collection.Name = addNewCollectionField.Text;
                        SaveUserCollectionTask(collection);
                        UIHelper.HideKeyboard(addNewCollectionField);
                        alert.Dismiss();
                    }
                    else
                    {
                        UIHelper.HideKeyboard(addNewCollectionField);
                    }
                }
                else
                {
                    e.Handled = false;
                }
            };
        }

        public static void ShowRemoveRecipeDialog(Activity activity, IRecipeSummary recipe)
        {
            Context context = GetContext(activity);

            if (context == null)
            {
                return;
            }

            AlertDialog.Builder builder = new AlertDialog.Builder(context);
            Android.Views.View view = Application.Context.GetSystemService(Context.LayoutInflaterService).JavaCast<LayoutInflater>().Inflate(Resource.Layout.view_dialog_remove_recipe, null);
            builder.SetView(view);
            AlertDialog alert = builder.Show();

            view.FindViewById<Button>(Resource.Id.btnCancel).Click += (s, e) =>
            {
                alert.Dismiss();
            };

            view.FindViewById<Button>(Resource.Id.btnRemove).Click += (s, e) =>
            {
                // The remove task runs without being awaited, so the confirmation closes before
                // the removal and its toast complete.
                RemoveRecipeTask(recipe);
                alert.Dismiss();
            };
        }

        public static void ShowRemoveRecipeFromCollectionDialog(Activity activity, UserCollectionDVM collection, IRecipeSummary toDelete)
        {
            Context context = GetContext(activity);

            if (context == null)
            {
                return;
            }

            AlertDialog.Builder builder = new AlertDialog.Builder(context);
            Android.Views.View view = Application.Context.GetSystemService(Context.LayoutInflaterService).JavaCast<LayoutInflater>().Inflate(Resource.Layout.view_dialog_remove_recipe_from_collection, null);
            builder.SetView(view);
            // The toggle call later receives only the collection, so the recipe to remove travels
            // through this shared property; it is also read for the analytics event after removal.
            ViewModel.ManageSavedRecipe = toDelete;
            AlertDialog alert = builder.Show();

            view.FindViewById<Button>(Resource.Id.btnCancel).Click += (s,e) =>
            {
                alert.Dismiss();
            };

            view.FindViewById<Button>(Resource.Id.btnRemove).Click += (s,e) =>
            {
                RemoveRecipeFromCollectionTask(collection);
                alert.Dismiss();
            };
        }

        public static void ShowCookModeIntroductionDialog(Activity activity)
        {
            Context context = GetContext(activity);

            if (context == null)
            {
                return;
            }

            AlertDialog.Builder builder = new AlertDialog.Builder(context);
            Android.Views.View view = Application.Context.GetSystemService(Context.LayoutInflaterService).JavaCast<LayoutInflater>().Inflate(Resource.Layout.view_dialog_cook_mode_introduction, null);
            string resourceText = Application.Context.GetString(Resource.String.view_dialog_cook_mode_introduction);
            var cookModeIntroductionText = view.FindViewById<TextView>(Resource.Id.tvModeIntroductionText);
            // Only text beginning with "Note:", in any letter case, gets the bold prefix;
            // otherwise the string is set as plain text.
            if (cookModeIntroductionText != null && resourceText.StartsWith("Note:", StringComparison.OrdinalIgnoreCase))
            {
                var spannableString = new SpannableStringBuilder(resourceText);
                // Positions 0 to 5 cover exactly the five characters of "Note:", e.g. in "Note:
                // keep the screen on" only "Note:" is bold; inclusive-exclusive means text
                // inserted at the start would be bold but text inserted right after it would not.
                spannableString.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, 5, SpanTypes.InclusiveExclusive);
                cookModeIntroductionText.TextFormatted = spannableString;
            }
            else if (cookModeIntroductionText != null)
            {
                cookModeIntroductionText.Text = resourceText;
            }
            
            builder.SetView(view);
            AlertDialog alert = builder.Show();

            // Width is fixed at 340dp on tablets or when DeviceWidth exceeds 360 and DeviceHeight
            // exceeds 500; e.g. 411 by 731 gets 340dp, while a width of exactly 360 keeps the
            // default width.
            if (DeviceHelper.IsTabletView || (DeviceHelper.DeviceWidth > 360 && DeviceHelper.DeviceHeight > 500))
            {
                // Sized after Show because the dialog window applies its own layout when first
                // shown, which can override a size set earlier.
                alert.Window?.SetLayout(DeviceHelper.ConvertDpToPixels(340), ViewGroup.LayoutParams.WrapContent);
            }


            // A transparent window background leaves only the inflated layout's own drawing
            // visible instead of the default dialog frame.
            alert.Window?.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            view.FindViewById<Button>(Resource.Id.btnOk).Click += (s, e) =>
            {
                alert.Dismiss();
            };
        }

        public static void ShowMaintenanceNewAccountDialog(Activity activity)
        {
            var context = GetContext(activity);

            if (context == null)
            {
                return;
            }

            AlertDialog.Builder builder = new AlertDialog.Builder(context);
            Android.Views.View view = Application.Context.GetSystemService(Context.LayoutInflaterService).JavaCast<LayoutInflater>().Inflate(Resource.Layout.view_dialog_standard, null);
            builder.SetView(view);
            AlertDialog alert = builder.Show();

            if (DeviceHelper.IsTabletView || (DeviceHelper.DeviceWidth > 360 && DeviceHelper.DeviceHeight > 500))
            {
                alert.Window?.SetLayout(DeviceHelper.ConvertDpToPixels(340), ViewGroup.LayoutParams.WrapContent);
            }


            alert.Window?.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            // Message and both button labels come from the maintenance configuration rather than
            // string resources.
            view.FindViewById<TextView>(Resource.Id.tvDialogMessage).Text = MaintenanceConfig.NewAccountDlgContent;

            var primary = view.FindViewById<Button>(Resource.Id.btnDialogPrimary);
            var secondary = view.FindViewById<Button>(Resource.Id.btnDialogSecondary);
            primary.Text = MaintenanceConfig.NewAccountDlgBtn1Text;
            secondary.Text = MaintenanceConfig.NewAccountDlgBtn2Text;

            primary.Click +=  (s, e) =>
            {
                // The primary button opens NotifyMeUrl and the secondary opens WebsiteUrl; both
                // close the dialog after handing off to the browser.
                NavigationHelper.OpenBrowser(MaintenanceConfig.NotifyMeUrl);
                alert.Dismiss();
            };

            secondary.Click += (s, e) =>
            {
                NavigationHelper.OpenBrowser(MaintenanceConfig.WebsiteUrl);
                alert.Dismiss();
            };

            view.FindViewById<ImageView>(Resource.Id.imgDialogCancel).Click += (s, e) =>
            {
                alert.Dismiss();
            };
        }

        public static void ShowMaintenanceResetPasswordDialog(Activity activity)
        {
            var context = GetContext(activity);

            if (context == null)
            {
                return;
            }

            AlertDialog.Builder builder = new AlertDialog.Builder(context);
            Android.Views.View view = Application.Context.GetSystemService(Context.LayoutInflaterService).JavaCast<LayoutInflater>().Inflate(Resource.Layout.view_dialog_standard_secondary_another, null);
            builder.SetView(view);
            AlertDialog alert = builder.Show();

            if (DeviceHelper.IsTabletView || (DeviceHelper.DeviceWidth > 360 && DeviceHelper.DeviceHeight > 500))
            {
                alert.Window?.SetLayout(DeviceHelper.ConvertDpToPixels(340), ViewGroup.LayoutParams.WrapContent);
            }


            alert.Window?.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            view.FindViewById<TextView>(Resource.Id.tvDialogMessage).Text = MaintenanceConfig.ResetPasswordDlgContent;

            // The view with id btnDialogPrimary is held in the variable named secondary and styled
            // as an underlined link; the id btnDialogSecondary is held in primary below.
            var secondary = view.FindViewById<TextView>(Resource.Id.btnDialogPrimary);
            secondary.Text = MaintenanceConfig.FindOutMoreBtnText;
            // Assigning Flags replaces all existing paint flags, anti-aliasing included, which is
            // why AntiAlias is turned back on next.
            secondary.Paint.Flags = PaintFlags.UnderlineText;
            secondary.Paint.AntiAlias = true;
            secondary.Click += (s, e) =>
            {
                NavigationHelper.OpenBrowser(MaintenanceConfig.FindOutMoreUrl);
                alert.Dismiss();
            };
            
            var primary = view.FindViewById<Button>(Resource.Id.btnDialogSecondary);
            primary.Text = MaintenanceConfig.ResetPasswordDlgBtnText;
            // This button only closes the dialog; the link above is the only action that leaves
            // the app.
            primary.Click += (s, e) =>
            {
                alert.Dismiss();
            };

            view.FindViewById<ImageView>(Resource.Id.imgDialogCancel).Click += (s, e) =>
            {
                alert.Dismiss();
            };
        }

        public static void ShowMaintenanceRestrictedFunctionDialog(Activity activity)
        {
            var context = GetContext(activity);

            if (context == null)
            {
                return;
            }

            AlertDialog.Builder builder = new AlertDialog.Builder(context);
            Android.Views.View view = Application.Context.GetSystemService(Context.LayoutInflaterService).JavaCast<LayoutInflater>().Inflate(Resource.Layout.view_dialog_standard_secondary_another, null);
            builder.SetView(view);
            AlertDialog alert = builder.Show();

            if (DeviceHelper.IsTabletView || (DeviceHelper.DeviceWidth > 360 && DeviceHelper.DeviceHeight > 500))
            {
                alert.Window?.SetLayout(DeviceHelper.ConvertDpToPixels(340), ViewGroup.LayoutParams.WrapContent);
            }


            alert.Window?.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            view.FindViewById<TextView>(Resource.Id.tvDialogMessage).Text = MaintenanceConfig.RestrictedFunctionDlgContent;

            var secondary = view.FindViewById<TextView>(Resource.Id.btnDialogPrimary);
            secondary.Text = MaintenanceConfig.FindOutMoreBtnText;
            secondary.Paint.Flags = PaintFlags.UnderlineText;
            secondary.Paint.AntiAlias = true;
            secondary.Click += (s, e) =>
            {
                NavigationHelper.OpenBrowser(MaintenanceConfig.FindOutMoreUrl);
                alert.Dismiss();
            };

            var primary = view.FindViewById<Button>(Resource.Id.btnDialogSecondary);
            primary.Text = MaintenanceConfig.RestrictedFunctionDlgBtnText;
            primary.Click += (s, e) =>
            {
                alert.Dismiss();
            };

            view.FindViewById<ImageView>(Resource.Id.imgDialogCancel).Click += (s, e) =>
            {
                alert.Dismiss();
            };
        }

        public static void ShowMaintenanceUpdateDialog(Activity activity)
        {
            var context = GetContext(activity);

            if (context == null)
            {
                return;
            }

            AlertDialog.Builder builder = new AlertDialog.Builder(context);
            Android.Views.View view = Application.Context.GetSystemService(Context.LayoutInflaterService).JavaCast<LayoutInflater>().Inflate(Resource.Layout.view_dialog_standard_with_header, null);
            builder.SetView(view);
            // Not cancelable, and the update button below never dismisses it, so the dialog stays
            // up behind the browser and is still shown on return.
            builder.SetCancelable(false);
            AlertDialog alert = builder.Show();

            if (DeviceHelper.IsTabletView || (DeviceHelper.DeviceWidth > 360 && DeviceHelper.DeviceHeight > 500))
            {
                alert.Window?.SetLayout(DeviceHelper.ConvertDpToPixels(340), ViewGroup.LayoutParams.WrapContent);
            }


            alert.Window?.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            var header = view.FindViewById<TextView>(Resource.Id.tvHeader);
            // The header is made visible explicitly before its title is set from the
            // configuration.
            header.Visibility = ViewStates.Visible;
            header.Text = MaintenanceConfig.UpdateDlgTitle;

            view.FindViewById<TextView>(Resource.Id.tvDialogMessage).Text = MaintenanceConfig.UpdateDlgContent;
            
            // This layout uses the btnDialogPrimaryHeader id for its action button rather than
            // btnDialogPrimary.
            var primary = view.FindViewById<Button>(Resource.Id.btnDialogPrimaryHeader);
            primary.Text = MaintenanceConfig.UpdateDlgBtnText;
            primary.Click += (s, e) =>
            {
                NavigationHelper.OpenBrowser(MaintenanceConfig.UpdateUrl);
            };
        }

        public static void ShowWallDialog(Activity activity)
        {
            var context = GetContext(activity);

            if (context == null)
            {
                return;
            }

            AlertDialog.Builder builder = new AlertDialog.Builder(context);
            Android.Views.View view = Application.Context.GetSystemService(Context.LayoutInflaterService).JavaCast<LayoutInflater>().Inflate(Resource.Layout.view_dialog_standard_wall, null);
            builder.SetView(view);
            // Same blocking pattern as the update dialog: not cancelable and with no dismiss call,
            // so the only way out shown here is the browser link.
            builder.SetCancelable(false);
            AlertDialog alert = builder.Show();

            if (DeviceHelper.IsTabletView || (DeviceHelper.DeviceWidth > 360 && DeviceHelper.DeviceHeight > 500))
            {
                alert.Window?.SetLayout(DeviceHelper.ConvertDpToPixels(340), ViewGroup.LayoutParams.WrapContent);
            }


            alert.Window?.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            var updateAction = view.FindViewById<Button>(Resource.Id.btnDialogPrimaryHeader);
            // Only the button label is set from the configuration; the rest of the text comes from
            // the wall layout itself.
            updateAction.Text = MaintenanceConfig.UpdateDlgBtnText;
            updateAction.Click += (s, e) =>
            {
                NavigationHelper.OpenBrowser(MaintenanceConfig.UpdateUrl);
            };
        }

        /// <summary>
        /// Order matters here: reset the edit collection, optionally save the recipe, reload
        /// collections, set the managed recipe, refresh selections, bind the list, set up the empty
        /// state, then show the dialog last.
        /// </summary>
        public static async Task ShowAddToCollectionDialog(Activity activity, IRecipeSummary recipe, bool saveRecipe)
        {
            var context = GetContext(activity);

            if (context == null)
            {
                return;
            }

            AlertDialog.Builder builder = new AlertDialog.Builder(context);
            // A fresh object is assigned because AddCollectionDialogHandler writes the typed name
            // straight onto EditUserCollection and saves it.
            ViewModel.EditUserCollection = new UserCollection();
            Android.Views.View dialogView = Application.Context.GetSystemService(Context.LayoutInflaterService).JavaCast<LayoutInflater>().Inflate(Resource.Layout.view_manage_save_dialog, null);
            builder.SetView(dialogView);
            // Create rather than Show, so nothing appears until the awaited save and reload below
            // have finished.
            var alert = builder.Create();

            if (!DeviceHelper.IsTabletView)
            {
                // On phones the dialog sits at the bottom and fills the width; tablets keep the
                // default centered window.
                alert.Window.SetGravity(GravityFlags.Bottom | GravityFlags.FillHorizontal);
                alert.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            }

            dialogView.FindViewById<Button>(Resource.Id.btnCancel).Click += (s, e) =>
            {
                // The busy flag is raised only for the synchronous Dismiss call and lowered right
                // after, so listeners to the flag see both changes.
                ViewModel.IsDialogBusy = true;
                alert.Dismiss();
                ViewModel.IsDialogBusy = false;
            };

            dialogView.FindViewById<Button>(Resource.Id.btnRemove).Click += (s, e) =>
            {
                // Remove closes this dialog first and then opens the separate remove-recipe
                // confirmation for the same recipe and activity.
                alert.Dismiss();

                ShowRemoveRecipeDialog(activity, recipe);
            };
            
            var addNewCollectionField = dialogView.FindViewById<EditText>(Resource.Id.addCollectionField);
            addNewCollectionField.EditorAction += (sender, e) =>
            {
                if (e.ActionId == ImeAction.Next || e.ActionId == ImeAction.Done) {
                    // The handler is async void, so the keyboard is hidden right away without
                    // waiting for the collection to be saved.
                    AddCollectionDialogHandler(activity, dialogView);
                    UIHelper.HideKeyboard(addNewCollectionField);
                }
                else {
                    e.Handled = false;
                }
            };

            if (saveRecipe)
            {
                try
                {
                    // A failed save shows an alert but does not stop the flow; collections still
                    // load and the dialog is still shown.
                    await ViewModel.AddSavedRecipe(recipe);
                }
                catch (Exception ex)
                {
                    Acr.UserDialogs.UserDialogs.Instance.Alert("Could not save recipe, please try again (" + ex.Message + ")");
                }
            }
            else
            {
                // When the recipe is not being saved, the collections row is hidden.
                dialogView.FindViewById<LinearLayout>(Resource.Id.layoutRowCollections).Visibility = ViewStates.Gone;
            }

            // The reload must come before setting ManageSavedRecipe and refreshing selections, so
            // the selection state is computed on the fresh list for this recipe.
            await ViewModel.ReloadCollections();
            ViewModel.ManageSavedRecipe = recipe;
            ViewModel.RefreshCollectionSelections();

            var lstCollections = dialogView.FindViewById<RecyclerView>(Resource.Id.lstCollections);
            lstCollections.SetLayoutManager(new GridLayoutManager(context, 1, GridLayoutManager.Vertical, false));
            // Row taps are routed to OnUserCollectionItemClick with the tapped row's index.
            BindingHelper.NewInstance.BindUserCollectionList(ViewModel.UserCollections, lstCollections, Resource.Layout.view_wrapper_collection_cell, OnUserCollectionItemClick);
            var messageNoCollections = dialogView.FindViewById<LinearLayout>(Resource.Id.messageNoCollections);
            var listOfCollectionsContainer = dialogView.FindViewById<LinearLayout>(Resource.Id.listOfCollectionsContainer);

            // With no collections, a message replaces the list; the handler swaps them back on any
            // view model property change, whatever the property name, such as the list filling
            // after a new collection is added.
            if (ViewModel.UserCollections.Count == 0)
            {
                messageNoCollections.Visibility = ViewStates.Visible;
                listOfCollectionsContainer.Visibility = ViewStates.Gone;
                PropertyChangedEventHandler emptyListHandler = (s, e) =>
                {
                    messageNoCollections.Visibility = ViewStates.Gone;
                    listOfCollectionsContainer.Visibility = ViewStates.Visible;
                };

                ViewModel.PropertyChanged += emptyListHandler;
                // The view model outlives the dialog, so the handler is removed on dismissal;
                // without this it would keep touching the closed dialog's views.
                alert.DismissEvent += (s, e) => ViewModel.PropertyChanged -= emptyListHandler;
            }
            else
            {
                listOfCollectionsContainer.Visibility = ViewStates.Visible;
            }

            dialogView.FindViewById<LinearLayout>(Resource.Id.saveRecipeDialog).Visibility = ViewStates.Visible;

            #pragma warning disable CS4014
            // Fire-and-forget analytics; the value is 0 when the recipe was just saved and 1
            // otherwise, and recipe must be non-null because Name is read directly.
            AnalyticsHelper.SendEventRecipe("Save recipe", recipe.Name, saveRecipe ? 0 : 1, ViewModel.GetScreenName());
            #pragma warning disable CS4014
        
            alert.Show();
        }

       

        public static void ShowInAppRatingDialog(Activity activity, bool manual = false, View callingView = null)
        {
            // Manual opening skips the settings check and leaves HasShownAppRatingsDialog
            // untouched; only the automatic path is gated.
            if (!manual)
            {
                if (!Settings.ShowAppRatingDialog)
                {
                    return;
                }

                // The shown flag is recorded before the context check, so an automatic attempt
                // counts even if the activity is finishing and nothing appears.
                Settings.HasShownAppRatingsDialog = true;
            }

            var context = GetContext(activity);

            if (context == null)
            {
                return;
            }

            AlertDialog.Builder builder = new AlertDialog.Builder(context);
            LayoutInflater inflater = (LayoutInflater)Application.Context.GetSystemService(Context.LayoutInflaterService);
            Android.Views.View dialogView = inflater.Inflate(Resource.Layout.view_dialog_inapp_ratings, null);
            builder.SetView(dialogView);
            var btnBG = dialogView.FindViewById(Resource.Id.layoutDialog);
            var btnCancelIcon = dialogView.FindViewById<ImageView>(Resource.Id.btnCancelIcon);
            var tvRow1 = dialogView.FindViewById<TextView>(Resource.Id.tvDialogRow1);
            var tvRow2 = dialogView.FindViewById<TextView>(Resource.Id.tvDialogRow2);
            var ratingBar = dialogView.FindViewById<RatingBar>(Resource.Id.appRatingsBar);
            var etFeedback = dialogView.FindViewById<EditText>(Resource.Id.etFeedback);
            var btnOk = dialogView.FindViewById<Button>(Resource.Id.btnOk);
            var btnCancel = dialogView.FindViewById<Button>(Resource.Id.btnCancel);
            var btnOkContainer = dialogView.FindViewById(Resource.Id.btnOkContainer);
            var pbBtnOK = dialogView.FindViewById<ProgressBar>(Resource.Id.pbBtnOk);

            // Enabled here and disabled after the first change, so a rating can be picked only
            // once per dialog.
            ratingBar.Enabled = true;

            var alert = builder.Show();

            if (DeviceHelper.IsTabletView)
            {
                // SetLayout takes pixels, so tablets get a fixed 600 by 420 pixel window, unlike
                // the dp-based widths used elsewhere.
                alert.Window.SetLayout(600, 420);
            }

            // The first rating switches the dialog to its second stage: the first row is hidden,
            // the OK and cancel buttons appear, and the second row is restyled at 18sp bold.
            ratingBar.RatingBarChange += (sender, e) =>
            {
                var rating = sender as RatingBar;
                if (rating != null) {
                    ratingBar.Enabled = false;
                    tvRow1.Visibility = ViewStates.Gone;
                    btnOkContainer.Visibility = ViewStates.Visible;
                    btnCancel.Visibility = ViewStates.Visible;
                    tvRow2.SetTextSize(Android.Util.ComplexUnitType.Sp, 18);
                    tvRow2.SetTypeface(null, TypefaceStyle.Bold);

                    #pragma warning disable CS4014
                    // The cast truncates, so a rating of 3.5 is sent as "3" with the value 3.
                    AnalyticsHelper.SendInAppRatings($"Rating", ((int)ratingBar.Rating).ToString(), (int)ratingBar.Rating, ViewModel.GetScreenName());
                    #pragma warning disable CS4014

                    // Ratings of 4 or more ask for a store rating; anything lower shows the
                    // feedback field, e.g. 3.5 goes to feedback and 4 to the store prompt.
                    if (rating.Rating >= 4) {
                        tvRow2.Visibility = ViewStates.Visible;
                        // The float is interpolated as-is, so 4 shows as "4" and 4.5 as "4.5".
                        tvRow2.Text = $"Yay! Mind giving us a {rating.Rating} star rating on the App Store?";
                    } else {
                        SetInAppRatingCoolingOffIfNecessary(ratingBar);

                        tvRow2.Visibility = ViewStates.Visible;
                        tvRow2.Text = "Looks like we missed the mark. How can we make it better?";
                        etFeedback.Visibility = ViewStates.Visible;
                        btnOk.Text = "Submit feedback";
                        // Only the texts change; the same two buttons and click handlers serve
                        // both stages.
                        btnCancel.Text = "Skip";
                    }
                }
            };

            // Tapping the background or either text row only hides the keyboard the feedback field
            // may have opened.
            btnBG.Click += (s, e) =>
            {
                UIHelper.HideKeyboard(etFeedback);
            };

            tvRow1.Click += (s, e) =>
            {
                UIHelper.HideKeyboard(etFeedback);
            };

            tvRow2.Click += (s, e) =>
            {
                UIHelper.HideKeyboard(etFeedback);
            };

            // The branch repeats the 4-star threshold using the bar's current rating, which is
            // locked after the first change, so it matches the stage shown.
            btnOk.Click += async (s, e) =>
            {
                UIHelper.HideKeyboard(etFeedback);

                if (ratingBar.Rating >= 4) 
                {
                    #pragma warning disable CS4014
                    AnalyticsHelper.SendInAppRatings("Good", "Rate in store", (int)ratingBar.Rating, ViewModel.GetScreenName());
                    #pragma warning restore CS4014
                    NavigationHelper.RateTheApp();
                } 
                else 
                {
                    #pragma warning disable CS4014
                    AnalyticsHelper.SendInAppRatings("Feedback", $"{etFeedback.Text}", (int)ratingBar.Rating, ViewModel.GetScreenName());
                    #pragma warning restore CS4014
                    // The progress bar is shown and OK disabled while the email is awaited, so
                    // feedback cannot be submitted twice.
                    pbBtnOK.Visibility = ViewStates.Visible;
                    btnOk.Enabled = false;

                    // Resolved at click time and sent with the truncated rating and the raw
                    // feedback text.
                    var appService = SimpleIoc.Default.GetInstance<IGalmeDorService>();
                    await appService.SendEmailByMailgun((int)ratingBar.Rating, etFeedback.Text);

                    // The confirmation goes to callingView, which defaults to null when the caller
                    // gives none.
                    Messaging.ShowSnackbar(callingView, "Thanks, we value your feedback");

                    pbBtnOK.Visibility = ViewStates.Gone;
                    btnOk.Enabled = true;
                }
                // Runs after either branch, so a low rating closes only once the email call has
                // returned.
                alert.Dismiss();
            };

            btnCancelIcon.Click += (s, e) =>
            {
                UIHelper.HideKeyboard(etFeedback);
                alert.Dismiss();
            };

            btnCancel.Click += (s, e) =>
            {
                UIHelper.HideKeyboard(etFeedback);
                alert.Dismiss();
            };
        }

        private static void SetInAppRatingCoolingOffIfNecessary(RatingBar ratingBar)
        {
            // Only ratings strictly between 0 and 4 start the cooling-off; 0 does not, and 4 or
            // more never reaches this call.
            if (ratingBar.Rating < 4 && ratingBar.Rating > 0)
            {
                var service = SimpleIoc.Default.GetInstance<IGalmeDorService>();
                service.SetInAppRatingCoolingOff();
            }
        }


        /// <summary>
        /// EditUserCollection must already hold an object, as ShowAddToCollectionDialog ensures;
        /// the typed name is written onto it and saved, and a null result leaves the field and list
        /// untouched.
        /// </summary>
        private static async void AddCollectionDialogHandler(Activity activity, Android.Views.View dialogView)
        {
            var context = GetContext(activity);

            if (context == null)
            {
                return;
            }

            var CollectionName = dialogView.FindViewById<EditText>(Resource.Id.addCollectionField);
            ViewModel.IsDialogBusy = true;
            ViewModel.EditUserCollection.Name = CollectionName.Text;
            var newCollection = await ViewModel.SaveUserCollection();

            if (newCollection != null)
            {
                // After a successful save the edit object is replaced and the field cleared, so
                // the next name typed starts a new collection.
                ViewModel.EditUserCollection = new UserCollection();
                CollectionName.Text = "";
                await ViewModel.ReloadCollections();
                ViewModel.RefreshCollectionSelections();
                
                // Matched by ClientId rather than by reference, so the lookup finds the new
                // collection's wrapper in the reloaded list.
                var collection = ViewModel.UserCollections.FirstOrDefault(c => c.Collection.ClientId == newCollection.ClientId);

                if (collection != null)
                {
                    // IsBusy changes on the wrapper are relayed as a list refresh, so the row can
                    // show its busy state during the toggle below.
                    collection.PropertyChanged += (s, e) =>
                    {
                        if (e.PropertyName == "IsBusy")
                        {
                            ViewModel.UserCollections.NotifyChanged();
                        }
                    };
                    // The dialog-wide busy flag is lowered before the toggle, leaving the
                    // per-collection IsBusy to signal progress; it is lowered again at the end on
                    // every path.
                    ViewModel.IsDialogBusy = false;

                    try
                    {
                        // The newly created collection immediately receives the recipe being
                        // managed.
                        await ViewModel.ToggleRecipeInUserCollection(collection);
                    }
                    catch (Exception ex)
                    {
                        Acr.UserDialogs.UserDialogs.Instance.Alert("Could not add to the collecton, please try again (" + ex.Message + ")");
                    }


                }
            }

            ViewModel.IsDialogBusy = false;
        }

        private static void OnUserCollectionItemClick(object sender, int index)
        {
            // Only the upper bound is checked; an index at or past the end, e.g. 3 when the list
            // now has 3 items, is ignored.
            if (index >= ViewModel.UserCollections.Count)
            {
                return;
            }

            ToggleRecipeInUserCollectionTask(ViewModel.UserCollections[index]);
        }

        private static async void ToggleRecipeInUserCollectionTask(UserCollectionDVM dvm)
        {
            // Subscribed before the toggle and removed after it, including after a caught
            // exception, so each row refresh is tied to this one operation.
            PropertyChangedEventHandler busyHandler = (s, e) =>
            {
                if (e.PropertyName == "IsBusy")
                {
                    ViewModel.UserCollections.NotifyChanged();
                }
            };
            dvm.PropertyChanged += busyHandler;

            try
            {
                await ViewModel.ToggleRecipeInUserCollection(dvm);
            }
            catch (Exception ex)
            {
                Acr.UserDialogs.UserDialogs.Instance.Alert("Could not process the collecton or recipe, please try again (" + ex.Message + ")");
            }
            dvm.PropertyChanged -= busyHandler;

            // ContainsCurrentRecipe is read after the toggle, so true means the recipe was just
            // added and false that it was removed.
            if (dvm.ContainsCurrentRecipe)
            {
                #pragma warning disable CS4014
                AnalyticsHelper.SendEventRecipe("Add to collection", ViewModel.ManageSavedRecipe?.Name, 1, ViewModel.GetScreenName());
                #pragma warning restore CS4014
            }
            else
            {
                #pragma warning disable CS4014
                AnalyticsHelper.SendEventRecipe("Remove from collection", ViewModel.ManageSavedRecipe?.Name, 1, ViewModel.GetScreenName());
                #pragma warning restore CS4014
            }
        }

        private static async void SaveUserCollectionTask(IUserCollection collection)
        {
            // SaveUserCollection takes no arguments, so the collection to save is passed through
            // EditUserCollection first.
            ViewModel.EditUserCollection = collection;
            ViewModel.IsDialogBusy = true;
            var result = await ViewModel.SaveUserCollection();

            if (result != null)
            {
                // Cleared only on a non-null result; a null result leaves the collection in
                // EditUserCollection.
                ViewModel.EditUserCollection = null;
            }

            // The list is notified in both cases so rows redraw, e.g. showing a new name after a
            // rename.
            ViewModel.UserCollections.NotifyChanged();
            ViewModel.IsDialogBusy = false;
        }

        private static async void RemoveRecipeTask(IRecipeSummary toDelete)
        {

            try
            {
                ViewModel.IsDialogBusy = true;
                var result = await ViewModel.RemoveSavedRecipe(toDelete);

                // Analytics and the success toast fire only when the view model reports true; a
                // false result silently lowers the busy flag.
                if (result)
                {
                    #pragma warning disable CS4014
                    AnalyticsHelper.SendEventRecipe("Remove recipe", toDelete?.Name, 1, ViewModel.GetScreenName());
                    #pragma warning restore CS4014
                    Messaging.ShowToast("Recipe removed from GalmeDor", Messaging.Icon.Success);
                }

                ViewModel.IsDialogBusy = false;
                // The details view model is notified so a details screen that shows this recipe
                // can update its saved state.
                RecipeViewModel.NotifyChanged();
            }
            catch (Exception ex)
            {
                // The busy flag is lowered here as well, because the exception skips the normal
                // reset in the try block.
                ViewModel.IsDialogBusy = false;
                Acr.UserDialogs.UserDialogs.Instance.Alert("Could not remove recipe, please try again (" + ex.Message + ")");
            }
        }

        private static async void RemoveRecipeFromCollectionTask(UserCollectionDVM collection)
        {
            try
            {
                ViewModel.IsDialogBusy = true;

                // The toggle acts on the recipe set in ManageSavedRecipe by
                // ShowRemoveRecipeFromCollectionDialog; true is treated as a successful removal.
                var result = await ViewModel.ToggleRecipeInUserCollection(collection);

                if (result)
                {
                    #pragma warning disable CS4014
                    AnalyticsHelper.SendEventRecipe("Remove from collection", ViewModel.ManageSavedRecipe?.Name, 1, ViewModel.GetScreenName());
                    #pragma warning restore CS4014
                    Messaging.ShowToast("Recipe removed from collection", Messaging.Icon.Success);
                }

                ViewModel.IsDialogBusy = false;
            }
            catch (Exception ex)
            {
                ViewModel.IsDialogBusy = false;
                Acr.UserDialogs.UserDialogs.Instance.Alert("Could not remove from the collecton, please try again (" + ex.Message + ")");
            }
        }

        private static async void RemoveCollectionTask(IUserCollection collection)
        {
            ViewModel.IsDialogBusy = true;
            // The toast appears only on a true result; the busy flag is lowered either way.
            var result = await ViewModel.DeleteUserCollection(collection);

            if (result)
            {
                Messaging.ShowToast("Collection deleted from GalmeDor", Messaging.Icon.Success);
            }

            ViewModel.IsDialogBusy = false;
        }

        private static async void ChangeLinkStyle(TextView textView, string btnType, EventArgs e)
        {
            // The link shows the first color for 300 milliseconds and then gets a color chosen by
            // btnType: "cancel", "undo", or any other value.
            textView.SetTextColor(Color.ParseColor("#6AADCC"));

            await Task.Delay(300);

            if (btnType == "cancel")
            {
                textView.SetTextColor(Color.ParseColor("#828282"));
            }
            else if (btnType == "undo")
            {
                textView.SetTextColor(Color.ParseColor("#FFFFFF"));
            }
            else
            {
                textView.SetTextColor(Color.ParseColor("#246D8F"));
            }
        }

        private static bool IsBusy()
        {
            // Busy when the dialog-wide flag is set, or otherwise when any collection wrapper
            // reports IsBusy; an empty list adds nothing.
            bool isBusy = ViewModel.IsDialogBusy;

            if (!isBusy)
            {
                foreach (var l in ViewModel.UserCollections)
                {
                    if (l.IsBusy)
                    {
                        isBusy = true;
                    }
                }
            }

            return isBusy;
        }
    }
}
