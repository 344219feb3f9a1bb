/*
 * Binds observable collections of list items to Android RecyclerViews through MvvmLight adapters
 * and fills each recycled row's views from its item model. The compact-list and user-collection
 * paths build an AdvertObservableRecyclerAdapter with the advert positions. When a header view is
 * given, they shift every advert index by one and put a placeholder item at position 0. A
 * view-type switch then creates header, advert or item holders, and the bind methods here fill the
 * item rows. Most views are looked up by id and set only when the row layout has them, so one bind
 * method can serve several layouts. Menu click handlers are kept per view in a dictionary, so a
 * recycled row sheds its old handler before it gets a new one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.CardView.Widget;
using GalaSoft.MvvmLight.Helpers;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.NewModels.JWPlayer;
using GalmeDor.Droid.Activities;
using GalmeDor.Droid.UI;
using GalmeDor.ViewModels.Data;

namespace GalmeDor.Droid.Helpers
{
    /// <summary>
    /// Holds per-instance state: the advert cache and the menu handler map. Rows bound through
    /// different helper instances do not share handler bookkeeping.
    /// </summary>
    public class BindingHelper
    {
        public bool LazyLoadAdverts { get; set; } = false;
        public int MaxAdvertWidth { get; set; } = 0;
        public NestedScrollView ScrollView { get; set; } = null;
        public int LeftMarginOffsetDp { get; set; } = 0;

        /// <summary>
        /// Each read builds a new helper, so two callers using this property get separate caches
        /// and handler maps.
        /// </summary>
        public static BindingHelper NewInstance => new BindingHelper();

        /// <summary>
        /// Emptied whenever an advert adapter is built and by ClearAdverts, so entries never
        /// outlive the adapter they were made for.
        /// </summary>
        private Dictionary<int, DfpAdvertControl> _advertCache = new Dictionary<int, DfpAdvertControl>();

        // Each menu button's click handler, removed when its holder is bound again to another item.
        private Dictionary<View, EventHandler> _menuClickHandlers = new Dictionary<View, EventHandler>();

        /// <summary>
        /// Layout inflated for every advert row created by the adapters in this class.
        /// </summary>
        public int AdvertLayoutId => Resource.Layout.AdvertLayout;

        private object _visableAdLoadLock = new object();

        private bool _visibleAdsLoaded = false;

        /// <summary>
        /// Passes an empty advert list, so the adapter never creates advert rows and the list shows
        /// only items and an optional header.
        /// </summary>
        public AdvertObservableRecyclerAdapter<T, CachingViewHolder> BindCompactListCollection<T>(ObservableCollection<T> dataSource, RecyclerView control, int itemLayout, Action<object, int> clickCallback = null, View headerView = null) where T : ICompactListItem
        {
            return BindCompactListCollectionWithAds(dataSource, control, itemLayout, new List<int>(), clickCallback, headerView);
        }
        
        /// <summary>
        /// The adIndexes are item positions without the header and are changed in place, so the
        /// caller's list is altered when a header is given. The data source is copied in that case,
        /// so the adapter shows a snapshot, and later adds or removes on dataSource do not reach
        /// it. Without a header the original collection is used and changes to it are observed.
        /// </summary>
        public AdvertObservableRecyclerAdapter<T, CachingViewHolder> BindCompactListCollectionWithAds<T>(ObservableCollection<T> dataSource, RecyclerView control, int itemLayout, List<int> adIndexes, Action<object, int> clickCallback = null, View headerView = null) where T : ICompactListItem
        {
            var hasHeaderView = (headerView != null);
            if (hasHeaderView)
            {
                // The header takes position 0, so each advert moves down one slot; ads at [3, 8]
                // become [4, 9].
                for (var i = 0; i < adIndexes.Count; i++)
                {
                    adIndexes[i] += 1;
                }
            }
            
            var adapter = new AdvertObservableRecyclerAdapter<T, CachingViewHolder>(adIndexes);
            // Advert controls cached for an earlier adapter must not be reused by this new one.
            _advertCache.Clear();
            
            if (hasHeaderView)
            {
                adapter.FirstRowIsHeader = true;
                // A copy is made so that inserting the placeholder does not change the caller's
                // collection.
                var modifiedDataSource = new ObservableCollection<T>(dataSource.ToList());
                // Placeholder for the header row; CompactListBindViewHolder returns at once on a
                // null model, so this slot is never bound as an item.
                modifiedDataSource.Insert(0, default);
                adapter.DataSource = modifiedDataSource;
            }
            else
            {
                adapter.DataSource = dataSource;
            }           

            // Adapts the adapter's four-argument click signature to the caller's (view, position)
            // callback; the previous position and view are dropped, and a null callback makes
            // clicks do nothing.
            adapter.ClickCallback = (oldPosition, oldView, position, view) => { clickCallback?.Invoke(view, position); };
               
            // Chooses a holder by the view type the adapter reports, so header and advert rows get
            // their own holders and never go through the item bind.
            Func<ViewGroup, int, CachingViewHolder> createVhFunc = (parent, viewType) =>
            {
                var layoutInflater = LayoutInflater.From(parent.Context);

                // The same headerView instance is wrapped each time, so the header is not inflated
                // here and keeps whatever state the caller gave it.
                if (viewType == adapter.VIEW_HOLDER_TYPE_HEADER)
                    return new HeaderCachingViewHolder(headerView);

                if (viewType == adapter.VIEW_HOLDER_TYPE_ADVERT)
                    return new AdvertCachingViewHolder(layoutInflater.Inflate(AdvertLayoutId, parent, false));

                // Item rows pass taps to adapter.OnItemClick, which is what lets ClickCallback
                // above fire.
                return new CachingViewHolder(layoutInflater.Inflate(itemLayout, parent, false))
                {
                    ClickCallback = adapter.OnItemClick
                };
            };

            // Every item row, whatever the concrete type of T, is filled by
            // CompactListBindViewHolder.
            adapter.BindViewHolderDelegate = (holder, model, position) => { CompactListBindViewHolder(holder, model, position); };
            adapter.CreateViewHolderDelegate = createVhFunc;

            // Set last so the adapter already has its data, its delegates and its callback when
            // the RecyclerView first asks for rows.
            control.SetAdapter(adapter);

            return adapter;
        }

        /// <summary>
        /// Only stores the scroll view in ScrollView; nothing is subscribed here.
        /// </summary>
        public void LazyLoadAdvertsOnScroll(NestedScrollView scrollView)
        {
            ScrollView = scrollView;
        }

        public void LoadVisibleAdverts(NestedScrollView scrollView)
        {
        }

        public void ClearAdverts()
        {
            _advertCache.Clear();
        }

        /// <summary>
        /// Binds one row from a model that can be an inspiration, a recipe, a recent recipe, a
        /// playlist, a media item or a collection. Inspirations are handled alone and return early.
        /// Every other model passes through all the later sections, each of which acts only when
        /// its view exists in the row and, for most, when the model has the matching type.
        /// </summary>
        public void CompactListBindViewHolder<T>(CachingViewHolder holder, T model, int position) where T : ICompactListItem
        {
            if (model == null)
                return;

            // Inspiration cards are styled by their Selected, IsSaved, CardLabel and
            // InspirationType values and skip all the recipe and collection sections below.
            if (model is IInspiration interactiveItem)
            {
                var itemImage = holder.FindCachedViewById<ImageView>(Resource.Id.inspiration_card_image);
                if (itemImage != null)
                {
                    itemImage.LoadImage(model.ThumbnailImageUrl, 200);
                }

                var itemText = holder.FindCachedViewById<TextView>(Resource.Id.inspiration_card_title);
                if (itemText != null)
                {
                    itemText.Text = model.Name;
                    // The text, its wrapper and the card all switch between the same two colours
                    // on Selected, so a selected card is tinted as a whole.
                    itemText.SetBackgroundColor((interactiveItem.Selected)
                            ? Android.Graphics.Color.ParseColor("#e6e6e6")
                            : Android.Graphics.Color.ParseColor("#FFFFFF"));
                }

                var itemTextWraper = holder.FindCachedViewById<RelativeLayout>(Resource.Id.inspiration_card_text_wrapper);
                if (itemTextWraper != null)
                {
                    itemTextWraper.SetBackgroundColor((interactiveItem.Selected)
                            ? Android.Graphics.Color.ParseColor("#e6e6e6")
                            : Android.Graphics.Color.ParseColor("#FFFFFF"));
                }                

                var itemCard = holder.FindCachedViewById<CardView>(Resource.Id.inspiration_card);
                if (itemCard != null)
                {
                    itemCard.SetBackgroundColor((interactiveItem.Selected)
                            ? Android.Graphics.Color.ParseColor("#e6e6e6")
                            : Android.Graphics.Color.ParseColor("#FFFFFF"));
                }

                var savedContainter = holder.FindCachedViewById<LinearLayout>(Resource.Id.inspiration_card_saved);
                if (savedContainter != null)
                {
                    // Reset to Gone first because holders are recycled; without the reset, a saved
                    // marker from an earlier item would stay visible on an unsaved one.
                    savedContainter.Visibility = ViewStates.Gone;
                    if (interactiveItem.IsSaved)
                    {
                        savedContainter.Visibility = ViewStates.Visible;
                    }
                }

                var cardLabelContainer = holder.FindCachedViewById<LinearLayout>(Resource.Id.inspiration_card_card_label_container);
                if(cardLabelContainer != null)
                {
                    // The label shows only if CardLabel is non-empty and the label text view also
                    // exists; otherwise the container stays hidden.
                    cardLabelContainer.Visibility = ViewStates.Gone;
                    if(!string.IsNullOrEmpty(interactiveItem.CardLabel))
                    {
                        var cardLabel = holder.FindCachedViewById<TextView>(Resource.Id.inspiration_card_card_label);
                        if(cardLabel != null)
                        {
                            cardLabelContainer.Visibility = ViewStates.Visible;
                            cardLabel.Text = interactiveItem.CardLabel;
                        }
                    }
                }

                var guideOverlay = holder.FindCachedViewById<ImageView>(Resource.Id.inspiration_card_guide_overlay);
                if(guideOverlay != null)
                {
                    // The overlay shows only on guide-type inspirations and is hidden again for
                    // every other type when the holder is reused.
                    guideOverlay.Visibility = interactiveItem.InspirationType == InspirationType.GUIDE
                        ? ViewStates.Visible
                        : ViewStates.Gone;
                }

                return;
            }

            // Each cast gives null when the model lacks that interface, so one model can match
            // several of these and set the same view more than once.
            var recipe = model as IRecipeSummary;
            var recentRecipe = model as IRecentRecipe;

            var userCollection = model as UserCollectionDVM;
            var mediaStreamListItem = model as IMedia;
            var playlistStreamListItem = model as IPlaylist;

            // An empty or null name leaves the title text as it was.
            if (holder.FindCachedViewById<TextView>(Resource.Id.recipe_title) is TextView lblTitle)
            {
                if (!string.IsNullOrEmpty(model.Name))
                    lblTitle.Text = model.Name;
            }

            if (holder.FindCachedViewById<TextView>(Resource.Id.recipe_desc) is TextView lblDesc)
            {
                if (recipe != null && !string.IsNullOrEmpty(recipe.Description))
                    lblDesc.Text = recipe.Description;
            }

            if (holder.FindCachedViewById<ImageView>(Resource.Id.recipe_image) is ImageView imgRecipe)
            {
                if (model.ThumbnailImageUrl != null)
                {
                    imgRecipe.LoadImage(model.ThumbnailImageUrl, 200);
                }

                // These loads come after the thumbnail load, so a member recipe with no ImageUrl
                // ends up showing the fixed fallback image even if a thumbnail was requested.
                if (recipe != null && recipe.IsMemberRecipe && string.IsNullOrEmpty(recipe.ImageUrl))
                {
                    imgRecipe.LoadImage(
                        "https://www.recipes.example/images/ui/collection-no-recipes.png",
                        200);
                }

                if (recentRecipe != null && recentRecipe.IsMemberRecipe && string.IsNullOrEmpty(recentRecipe.ImageUrl))
                {
                    imgRecipe.LoadImage(
                        "https://www.recipes.example/images/ui/collection-no-recipes.png",
                        200);
                }
            }

            if (holder.FindCachedViewById<LinearLayout>(Resource.Id.inspiration_card_saved) is LinearLayout iconsSaved)
            {
                // Reset then set: the saved marker shows if either the recipe or the recent recipe
                // view of the model is saved.
                iconsSaved.Visibility = ViewStates.Gone;
                if (recipe != null && recipe.IsSaved)
                {
                    iconsSaved.Visibility = ViewStates.Visible;
                }

                if (recentRecipe != null && recentRecipe.IsSaved)
                {
                    iconsSaved.Visibility = ViewStates.Visible;
                }
            }

            if (holder.FindCachedViewById<LinearLayout>(Resource.Id.inspiration_card_card_label_container) is LinearLayout containerLabel)
            {
                // If both interfaces carry a label, the recent recipe's label is applied second
                // and is the one shown.
                containerLabel.Visibility = ViewStates.Gone;
                if (recipe != null && !string.IsNullOrEmpty(recipe.CardLabel))
                {
                    if (holder.FindCachedViewById<TextView>(Resource.Id.inspiration_card_card_label) is TextView lblLabel)
                    {
                        containerLabel.Visibility = ViewStates.Visible;
                        lblLabel.Text = recipe.CardLabel;
                    }
                }

                if (recentRecipe != null && !string.IsNullOrEmpty(recentRecipe.CardLabel))
                {
                    if (holder.FindCachedViewById<TextView>(Resource.Id.inspiration_card_card_label) is TextView lblLabel)
                    {
                        containerLabel.Visibility = ViewStates.Visible;
                        lblLabel.Text = recentRecipe.CardLabel;
                    }
                }
            }

            if (playlistStreamListItem != null)
            {
                if (holder.FindCachedViewById<TextView>(Resource.Id.content_stream_item_description) is TextView lblStreamDescription && !string.IsNullOrEmpty(playlistStreamListItem.Description))
                {
                    lblStreamDescription.Text = playlistStreamListItem.Description;
                }

                if (holder.FindCachedViewById<Button>(Resource.Id.content_stream_item_button) is Button buttonControl)
                {
                    // An individual playlist reads "Watch now"; any other playlist reads "View
                    // playlist".
                    buttonControl.Text =
                        playlistStreamListItem.IsIndividual ? "Watch now" : "View playlist";
                }
            }

            // Runs after the playlist block, so a model that is both media and playlist ends with
            // the media description and "Watch now".
            if (mediaStreamListItem != null)
            {
                if (holder.FindCachedViewById<TextView>(Resource.Id.content_stream_item_description) is TextView lblStreamDescription && !string.IsNullOrEmpty(mediaStreamListItem.Description))
                {
                    lblStreamDescription.Text = mediaStreamListItem.Description;
                }

                if (holder.FindCachedViewById<Button>(Resource.Id.content_stream_item_button) is Button buttonControl)
                {
                    buttonControl.Text = "Watch now";
                }
            }

            // The two buttons are driven by opposite values of IsSaved, so a recipe row shows
            // exactly one of them; rows for other models keep their last state.
            if (holder.FindCachedViewById<Button>(Resource.Id.recipe_card_saved_button) is Button notSavedbutton)
            {
                if (recipe != null)
                    notSavedbutton.Visibility = recipe.IsSaved ? ViewStates.Gone : ViewStates.Visible;
            }
            if (holder.FindCachedViewById<Button>(Resource.Id.recipe_card_saved_button_off) is Button savedButton)
            {
                if (recipe != null)
                    savedButton.Visibility = recipe.IsSaved ? ViewStates.Visible : ViewStates.Gone;
            }
            if (holder.FindCachedViewById<LinearLayout>(Resource.Id.recipe_icon_member) is LinearLayout iconMember)
            {
                // Reset then set, so the member icon shows when either the recipe or the recent
                // recipe is a member recipe.
                iconMember.Visibility = ViewStates.Gone;
                if (recipe != null && recipe.IsMemberRecipe)
                {
                    iconMember.Visibility = ViewStates.Visible;
                }
                if (recentRecipe != null && recentRecipe.IsMemberRecipe)
                {
                    iconMember.Visibility = ViewStates.Visible;
                }
            }
            // The recent recipe's rating label is applied after the recipe's, and media rows hide
            // the label entirely.
            if (holder.FindCachedViewById<TextView>(Resource.Id.recipe_stars_container_text) is TextView labelStar)
            {
                if (recipe != null && !string.IsNullOrEmpty(recipe.RatingCountLabel))
                {
                    labelStar.Text = recipe.RatingCountLabel ?? "";
                }
                if (recentRecipe != null && !string.IsNullOrEmpty(recentRecipe.RatingCountLabel))
                {
                    labelStar.Text = recentRecipe.RatingCountLabel ?? "";
                }
                if (mediaStreamListItem != null)
                {
                    labelStar.Visibility = ViewStates.Gone;
                }
            }
            // The rating is cast to float for the RatingBar; a model that is both recipe and
            // recent recipe ends with the recent recipe's rating.
            if (holder.FindCachedViewById<RatingBar>(Resource.Id.recipe_stars) is RatingBar stars)
            {
                if (recipe != null)
                {
                    stars.Rating = (float)recipe.Rating;
                }
                if (recentRecipe != null)
                {
                    stars.Rating = (float)recentRecipe.Rating;
                }
                if (mediaStreamListItem != null)
                {
                    stars.Visibility = ViewStates.Gone;
                }
            }
            if (holder.FindCachedViewById<TextView>(Resource.Id.recipe_total_time) is TextView lblTime)
            {
                // Shortens the unit for display: "45 minutes" becomes "45 MINUTES" after ToUpper
                // and then "45 MINS" after Replace.
                if (recipe != null && !string.IsNullOrEmpty(recipe.TotalTime))
                    lblTime.Text = recipe.TotalTime.ToUpper().Replace("MINUTE", "MIN");
            }
            if (holder.FindCachedViewById<TextView>(Resource.Id.recipe_difficulty) is TextView lblDifficulty)
            {
                // A null difficulty, including a non-recipe model, gives empty text and hides the
                // label, so a reused row does not show an earlier value.
                lblDifficulty.Text = recipe?.Difficulty ?? "";
                lblDifficulty.Visibility = recipe?.Difficulty != null ? ViewStates.Visible : ViewStates.Gone;
            }
            if (holder.FindCachedViewById<LinearLayout>(Resource.Id.recipe_icon_diff) is LinearLayout containerDifficulty)
            {
                // The difficulty icon follows the same null test as the label above, so the two
                // appear and hide together.
                containerDifficulty.Visibility = ViewStates.Gone;
                if (recipe?.Difficulty != null)
                {
                    containerDifficulty.Visibility = ViewStates.Visible;
                }
            }

            // Healthy and vegetarian markers each have a text and an icon view set from the same
            // flag; non-recipe models leave them as they were.
            if (holder.FindCachedViewById<TextView>(Resource.Id.recipe_icon_healthy_text) is TextView lblHealthy)
            {
                if (recipe != null)
                    lblHealthy.Visibility = recipe.IsHealthy ? ViewStates.Visible : ViewStates.Gone;
            }
            if (holder.FindCachedViewById<LinearLayout>(Resource.Id.recipe_icon_healthy) is LinearLayout containerHealthy)
            {
                if (recipe != null)
                    containerHealthy.Visibility = recipe.IsHealthy ? ViewStates.Visible : ViewStates.Gone;
            }
            if (holder.FindCachedViewById<TextView>(Resource.Id.recipe_icon_vegetarian_text) is TextView lblVegetarian)
            {
                if (recipe != null)
                    lblVegetarian.Visibility = recipe.IsVegetarian ? ViewStates.Visible : ViewStates.Gone;
            }
            if (holder.FindCachedViewById<LinearLayout>(Resource.Id.recipe_icon_vegetarian) is LinearLayout containerVegetarian)
            {
                if (recipe != null)
                    containerVegetarian.Visibility = recipe.IsVegetarian ? ViewStates.Visible : ViewStates.Gone;
            }

            // The old handler is removed before any new one is added, because the menu view is
            // reused across items; without this, a tap would open menus for every item the view
            // had shown. The page is looked up at bind time, so if it does not implement the
            // interface, the button is left with no handler.
            if (holder.FindCachedViewById<LinearLayout>(Resource.Id.recipe_card_menu_button) is LinearLayout menuButton)
            {
                if (_menuClickHandlers.TryGetValue(menuButton, out var previousClick)) menuButton.Click -= previousClick;
                if (MainActivity.Instance.GetCurrentPageFragment() is IContextMenuPageForRecipe pageFragment)
                {
                    // The lambda captures this row's recipe and view, and is stored so that the
                    // next bind of the same view can remove it.
                    menuButton.Click += _menuClickHandlers[menuButton] = (s, e) => { pageFragment.ShowContextMenuForRecipe(recipe, menuButton); };
                }
            }

            if (holder.FindCachedViewById<LinearLayout>(Resource.Id.recipe_card_menu_button_user_collection) is LinearLayout menuButtonUserCollection)
            {
                if (_menuClickHandlers.TryGetValue(menuButtonUserCollection, out var previousClick)) menuButtonUserCollection.Click -= previousClick;
                // Same swap as the recipe menu; the collection passed is the model cast to
                // UserCollectionDVM and is null when the model is not one.
                if (MainActivity.Instance.GetCurrentPageFragment() is IContextMenuPageForRecipeInUserCollection pageFragment)
                {
                    menuButtonUserCollection.Click += _menuClickHandlers[menuButtonUserCollection] = (s, e) =>
                    {
                        pageFragment.ShowContextMenuForRecipeInUserCollection(recipe, userCollection,
                            menuButtonUserCollection);
                    };
                }
            }

            // This section runs for every non-inspiration model, so collection rows share this
            // method with recipe and media rows.
            var collection = model as IRecipeCollection;

            if (holder.FindCachedViewById<TextView>(Resource.Id.collection_card_text_title) is TextView collectionLabelTitle && !string.IsNullOrEmpty(model.Name))
            {
                collectionLabelTitle.Text = model.Name;
            }
            if (holder.FindCachedViewById<TextView>(Resource.Id.collection_card_text_description) is TextView collectionTextDescription && !string.IsNullOrEmpty(collection.Description))
            {
                collectionTextDescription.Text = collection.Description;
            }

            var collectionImage = holder.FindCachedViewById<ImageView>(Resource.Id.collection_card_image);
            // Prefers the thumbnail and falls back to ImageUrl; for example a null thumbnail with
            // ImageUrl "a.jpg" loads "a.jpg".
            var imageUrl = (model.ThumbnailImageUrl != null) ? model.ThumbnailImageUrl : model.ImageUrl;
            if (!string.IsNullOrEmpty(imageUrl))
            {
                collectionImage.LoadImage(imageUrl, 200);
            }

            // Runs after the load above, so an empty ImageUrl shows the fallback image even when a
            // thumbnail was loaded.
            if (collectionImage != null && string.IsNullOrEmpty(model.ImageUrl))
            {
                collectionImage.LoadImage("https://www.recipes.example/images/ui/collection-no-recipes.png", 200);
            }

            if (holder.FindCachedViewById<TextView>(Resource.Id.collection_card_recipe_count) is TextView lbRecipeCountSummary)
            {
                // Only exactly one gets the singular form: 1 gives "1 Recipe", while 0 and 5 give
                // "0 Recipes" and "5 Recipes".
                if (collection.RecipeCountSummary > 1)
                    lbRecipeCountSummary.Text = $"{collection.RecipeCountSummary} Recipes";
                else if (collection.RecipeCountSummary == 1)
                    lbRecipeCountSummary.Text = $"{collection.RecipeCountSummary} Recipe";
                else
                    lbRecipeCountSummary.Text = $"{collection.RecipeCountSummary} Recipes";
            }
        }

        /// <summary>
        /// Uses MvvmLight's GetRecyclerAdapter extension, so this list has no advert rows and no
        /// header, and rows are filled by UserCollectionBindViewHolder.
        /// </summary>
        public ObservableRecyclerAdapter<UserCollectionDVM, CachingViewHolder> BindUserCollectionList(ObservableCollection<UserCollectionDVM> dataSource, RecyclerView control, int itemLayout, Action<object, int> clickCallback = null)
        {
            var adapter = dataSource.GetRecyclerAdapter(UserCollectionBindViewHolder, itemLayout, (oldPosition, oldView, position, view) =>
            {
                clickCallback?.Invoke(view, position);
            });
            control.SetAdapter(adapter);
            return adapter;
        }

        /// <summary>
        /// Mirrors BindCompactListCollectionWithAds for UserCollectionDVM items, including the
        /// in-place index shift and the copied source when a header is given, but returns no
        /// adapter to the caller.
        /// </summary>
        public void BindUserCollectionListWithAds(ObservableCollection<UserCollectionDVM> dataSource, RecyclerView control, int itemLayout, List<int> adIndexes, Action<object, int> clickCallback = null, View headerView = null)
        {                     
            var hasHeaderView = (headerView != null);
            if (hasHeaderView)
            {
                for (var i = 0; i < adIndexes.Count; i++)
                {
                    adIndexes[i] += 1;
                }
            }

            var adapter = new AdvertObservableRecyclerAdapter<UserCollectionDVM, CachingViewHolder>(adIndexes);
            _advertCache.Clear();

            if (hasHeaderView)
            {
                adapter.FirstRowIsHeader = true;
                var modifiedDataSource = new ObservableCollection<UserCollectionDVM>(dataSource.ToList());
                // Null placeholder for the header slot; UserCollectionBindViewHolder returns early
                // on a null model.
                modifiedDataSource.Insert(0, null);
                adapter.DataSource = modifiedDataSource;
            }
            else
            {
                adapter.DataSource = dataSource;
            }

            adapter.ClickCallback = (oldPosition, oldView, position, view) => { clickCallback?.Invoke(view, position); };

            Func<ViewGroup, int, CachingViewHolder> createVhFunc = (parent, viewType) =>
            {
                var layoutInflater = LayoutInflater.From(parent.Context);

                if (viewType == adapter.VIEW_HOLDER_TYPE_HEADER)
                    return new HeaderCachingViewHolder(headerView);

                if (viewType == adapter.VIEW_HOLDER_TYPE_ADVERT)
                    return new AdvertCachingViewHolder(layoutInflater.Inflate(AdvertLayoutId, parent, false));

                return new CachingViewHolder(layoutInflater.Inflate(itemLayout, parent, false))
                {
                    ClickCallback = adapter.OnItemClick
                };
            };

            adapter.BindViewHolderDelegate = (holder, model, position) => { UserCollectionBindViewHolder(holder, model, position); };
            adapter.CreateViewHolderDelegate = createVhFunc;

            control.SetAdapter(adapter);
        }

        /// <summary>
        /// Fills a collection row from the wrapped Collection and from row-level values:
        /// RecipeCount as display text, IsBusy, and ContainsCurrentRecipe.
        /// </summary>
        public void UserCollectionBindViewHolder(CachingViewHolder holder, UserCollectionDVM model, int position)
        {
            if (model == null)
                return;

            // Captured in the menu click handler below, so the handler acts on the collection
            // bound at this time.
            var collection = model.Collection;

            if (holder.FindCachedViewById<TextView>(Resource.Id.collection_card_text_title) is TextView lblTitle)
            {
                lblTitle.Text = model.Collection.Name;
            }

            var imgCollection = holder.FindCachedViewById<ImageView>(Resource.Id.collection_card_image);
            imgCollection.LoadImage(model.Collection.ThumbnailImageUrl, 200);

            if (holder.FindCachedViewById<TextView>(Resource.Id.collection_card_recipe_count) is TextView lblRecipeCoutn)
            {
                // RecipeCount is assigned directly as text, so any wording is formed by the view
                // model.
                lblRecipeCoutn.Text = model.RecipeCount;
            }

            if (holder.FindCachedViewById<LinearLayout>(Resource.Id.collection_card_menu_button) is LinearLayout menuButton)
            {
                // Same remove-then-add swap as the recipe menus, so a recycled collection row
                // opens the menu only for its current collection.
                if (_menuClickHandlers.TryGetValue(menuButton, out var previousClick)) menuButton.Click -= previousClick;
                if (MainActivity.Instance.GetCurrentPageFragment() is IContextMenuPageForCollection pageFragment)
                {
                    menuButton.Click += _menuClickHandlers[menuButton] = (s, e) =>
                    {
                        pageFragment.ShowContextMenuForCollection(collection, menuButton);
                    };
                }
            }

            var containsCurrentRecipe = model.ContainsCurrentRecipe;
            var containsCurrentRecipeIndicator = holder.FindCachedViewById<TextView>(Resource.Id.collection_card_member_recipe);
            var containerMain = holder.FindCachedViewById<LinearLayout>(Resource.Id.containerMain);

            var busyIndicator = holder.FindCachedViewById<LinearLayout>(Resource.Id.collection_saving_container);
            if (busyIndicator != null)
            {
                busyIndicator.Visibility = model.IsBusy ? ViewStates.Visible : ViewStates.Gone;
            }

            if (containsCurrentRecipeIndicator != null)
            {
                // Invisible rather than Gone keeps the indicator's space, so the row layout does
                // not shift when the flag changes.
                containsCurrentRecipeIndicator.Visibility = containsCurrentRecipe ? ViewStates.Visible : ViewStates.Invisible;
            }

            if (containerMain != null)
            {
                // Rows that already contain the current recipe get a tinted background; the others
                // are set back to the base colour, so recycled rows lose the tint.
                containerMain.SetBackgroundColor(containsCurrentRecipe ? Android.Graphics.Color.ParseColor("#F1F7F8") : Android.Graphics.Color.ParseColor("#FFFFFF"));
            }
        }

		/// <summary>
		/// Binds cookbooks through GetRecyclerAdapter with no adverts or header; the adapter is set
		/// on the control but not returned.
		/// </summary>
		public void BindCookbookList(ObservableCollection<ICookbook> dataSource, RecyclerView control,
            int itemLayout, Action<object, int> clickCallback = null)
        {
            var adapter = dataSource.GetRecyclerAdapter(CookbooksBindViewHolder, itemLayout,
                (oldPosition, oldView, position, view) => { clickCallback?.Invoke(view, position); });

            control.SetAdapter(adapter);
        }

        /// <summary>
        /// Fills a cookbook row; the image is loaded only when a thumbnail URL is present, so an
        /// empty URL leaves whatever image the reused row had.
        /// </summary>
        public void CookbooksBindViewHolder(CachingViewHolder holder, ICookbook model, int position)
        {
            if (holder.FindCachedViewById<TextView>(Resource.Id.recipe_title) is TextView lblTitle)
            {
                lblTitle.Text = model.Title;
            }

            var imgRecipe = holder.FindCachedViewById<ImageView>(Resource.Id.recipe_image);
            if (!string.IsNullOrEmpty(model.ThumbnailImageUrl))
            {
                imgRecipe.LoadImage(model.ThumbnailImageUrl, 200);
            }

            if (holder.FindCachedViewById<TextView>(Resource.Id.collection_card_recipe_count) is TextView lblSubTitle)
            {
                // Any count that is not above one takes the singular form: 2 gives "2 Recipes",
                // while 1 and 0 give "1 Recipe" and "0 Recipe".
                if (model.RecipeCount > 1)
                    lblSubTitle.Text = $"{model.RecipeCount} Recipes";
                else
                    lblSubTitle.Text = $"{model.RecipeCount} Recipe";
            }
        }
    }
}
