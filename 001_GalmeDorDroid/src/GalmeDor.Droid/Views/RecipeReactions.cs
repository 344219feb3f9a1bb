/*
 * Lists a recipe's comments, questions and tips a page at a time, and lets the user like, unlike
 * and reply. The recipe arrives as JSON in the argument bundle, and OnCreate reads it into a
 * RecipeDetail. Page, Loaded, TotalItems and _reactions are fragment fields that outlive the view.
 * Each new view gets a ReactionAdapter over the same _reactions list. LoadNextPage and the like
 * and reply callbacks change that list or its items and then notify the adapter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using CommonServiceLocator;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.NewModels;
using GalmeDor.Contracts.Services;
using GalmeDor.Driod.Helpers;
using GalmeDor.Droid.UI;
using Newtonsoft.Json;

namespace GalmeDor.Droid.Views
{
    // All the comments, questions and tips on a recipe, a page at a time ("Show more"), with likes and replies.
    public class RecipeReactions : FragmentBase
    {
        /// <summary>
        /// The value under this key is a serialized recipe, not an id, and OnCreate deserializes
        /// it.
        /// </summary>
        public const string RECIPE_DETAILS_ARGUMENT = "details";
        private const int PAGE_SIZE = 30;
        private const string SCREEN_NAME = "Comments";

        public override string DefaultPageTitle => "Comments";
        public override string Key => "recipereactions";
        public override string SelectedTabKey => "home";

        private IRecipeService RecipeService { get; set; }
        private IRecipeDetail Recipe { get; set; }
        private int Page { get; set; }
        /// <summary>
        /// This counts every reaction received, including those dropped from _reactions, so it can
        /// be compared with TotalItems.
        /// </summary>
        private int Loaded { get; set; }
        private int TotalItems { get; set; }
        private readonly List<IReaction> _reactions = new List<IReaction>();
        private ReactionAdapter _adapter;

        public static RecipeReactions NewInstance()
        {
            return new RecipeReactions { Arguments = new Bundle() };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            RecipeService = ServiceLocator.Current.GetInstance<IRecipeService>();
            if (Arguments != null)
                Recipe = JsonConvert.DeserializeObject<GalmeDor.Models.RecipeDetail>(Arguments.GetString(RECIPE_DETAILS_ARGUMENT));
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return Initialise(inflater, container, Resource.Layout.fragment_recipe_reactions);
        }

        public override async void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            view.FindViewById<TextView>(Resource.Id.reactions_recipe_name).Text = Recipe.Name;

            _adapter = new ReactionAdapter(Context, _reactions, OnLikeClicked, OnReplyAdded, true);
            var list = view.FindViewById<RecyclerView>(Resource.Id.reactions_list);
            list.SetLayoutManager(new LinearLayoutManager(Context));
            list.SetAdapter(_adapter);

            ShowMoreButton.Click += async (s, e) =>
            {
                await LoadNextPage();
                AnalyticsHelper.SendCommentScreenEvents("Show more", Recipe.Name, SCREEN_NAME);
            };

            // On coming back the pages are already held, so only the count label and the button
            // need setting on the new view.
            if (Page == 0)
                await LoadNextPage();
            else
                UpdateCounts();

            if (savedInstanceState == null)
                AnalyticsHelper.SendView(SCREEN_NAME);
        }

        private async Task LoadNextPage()
        {
            IReactionCollection page = null;
            try
            {
                UserDialogs.Instance.ShowLoading("Loading...");
                page = await RecipeService.GetReactions(Recipe.Id, Page + 1, PAGE_SIZE);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            UserDialogs.Instance.HideLoading();

            if (!CheckFragmentSafe())
                return;

            if (page == null)
            {
                UserDialogs.Instance.ShowError("Could not load the comments, please try again");
                return;
            }

            Page++;
            // A page with no Reactions list counts as empty and adds nothing.
            var received = page.Reactions ?? new List<IReaction>();
            Loaded += received.Count;
            TotalItems = page.TotalItems;
            // Reviews are counted but not shown. A page of 30 with 2 of Type "Review" adds 28 rows
            // but moves Loaded by 30, so "Show more" hides once the server's total is reached.
            _reactions.AddRange(received.Where(r => r.Type != "Review"));
            _adapter.NotifyDataSetChanged();
            UpdateCounts();
        }

        private void UpdateCounts()
        {
            // The label uses the server's TotalItems: 1 reads "1 Comment" and 45 reads "45
            // Comments".
            View.FindViewById<TextView>(Resource.Id.reactions_count).Text = TotalItems == 1 ? "1 Comment" : TotalItems + " Comments";
            ShowMoreButton.Visibility = Loaded < TotalItems ? ViewStates.Visible : ViewStates.Gone;
        }

        private async void OnLikeClicked(IReactionBase reaction, Action done)
        {
            try
            {
                // The user's own like is the one whose author IdentityId equals Settings.UserSub.
                // Finding one makes the tap an unlike; otherwise it is a like, which includes the
                // case where Likes is null.
                var like = reaction.Likes?.FirstOrDefault(l => l.Author.IdentityId.Equals(Settings.UserSub));
                if (like != null)
                {
                    // The like is removed and LikesCount lowered only when the server reports
                    // success.
                    if (await RecipeService.DeleteLike(like.InternalId))
                    {
                        reaction.Likes.Remove(like);
                        reaction.LikesCount--;
                    }
                    AnalyticsHelper.SendCommentScreenEvents("Dislike Comment", reaction.Id.ToString(), SCREEN_NAME);
                }
                else
                {
                    var created = await RecipeService.CreateLike(reaction);
                    // A null result means no like was made and the count stays the same. If Likes
                    // is null, only LikesCount changes.
                    if (created != null)
                    {
                        reaction.Likes?.Add(created);
                        reaction.LikesCount++;
                    }
                    AnalyticsHelper.SendCommentScreenEvents("Like Comment", reaction.Id.ToString(), SCREEN_NAME);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            // done runs whether or not the request succeeded, even if the page has gone; only the
            // adapter refresh needs the view.
            done?.Invoke();
            if (CheckFragmentSafe())
                _adapter.NotifyDataSetChanged();
        }

        private async void OnReplyAdded(Tuple<IReaction, string> reply)
        {
            try
            {
                // Item1 is the reaction being replied to and Item2 is the reply text. The reply is
                // added to Replies only when the server returns it.
                var created = await RecipeService.CreateReply(reply.Item1, reply.Item2);
                if (created != null)
                    reply.Item1.Replies?.Add(created);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            if (CheckFragmentSafe())
                _adapter.NotifyDataSetChanged();
        }

        private Button ShowMoreButton => View.FindViewById<Button>(Resource.Id.reactions_show_more_button);
    }
}
