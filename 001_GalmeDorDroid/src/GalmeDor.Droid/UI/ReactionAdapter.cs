/*
 * Shows a list of reactions in a RecyclerView, one row per reaction with a nested list of its
 * replies. Each row shows the author, a type badge, the body and the like state.
 * OnCreateViewHolder inflates a row and gives the holder the shared callbacks. OnBindViewHolder
 * passes one reaction to SetData, which fills the views and reattaches every click handler. Like
 * clicks go to the injected like callback with a completion action that restores the icon. Posted
 * replies go to the reply callback as a pair of reaction and text. Report opens a prefilled mailto
 * link and logs an analytics event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using GalmeDor.Contracts.NewModels;
using GalmeDor.Droid.Helpers;
using GalmeDor.Driod.Helpers;
using Xamarin.Essentials;
using Color = Android.Graphics.Color;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace GalmeDor.Droid.UI
{
    public class ReactionAdapter : RecyclerView.Adapter
    {
        private Context _context;
        /// <summary>
        /// Receives the liked item and an action the caller must run when finished. Until it runs,
        /// the like icon stays hidden and the progress bar stays visible.
        /// </summary>
        private Action<IReactionBase, Action> _likeClicked;
        /// <summary>
        /// Optional. When null, pressing add only closes the reply box.
        /// </summary>
        private Action<Tuple<IReaction, string>> _replyAdded;
        private bool _showActions;
        /// <summary>
        /// ItemCount reads its Count, and binding indexes into it, so it must not be null. After
        /// replacing or changing it, the RecyclerView must be notified before it shows the new
        /// items.
        /// </summary>
        public List<IReaction> Reactions { get; set; }
        public ReactionAdapter(Context context, List<IReaction> reactions, Action<IReactionBase, Action> likeClicked, Action<Tuple<IReaction, string>> replyAdded = null,  bool showActions = false)
        {
            this._context = context;
            this.Reactions = reactions;
            this._likeClicked = likeClicked;
            this._replyAdded = replyAdded;
           _showActions = showActions;
        }

        public override int ItemCount => this.Reactions.Count;
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.ReactionItem, parent, false);

            // Every holder gets the same callbacks and flag. The reaction itself arrives later,
            // through SetData on each bind.
            return new ReactionHolder(this._context, Reactions, _likeClicked, _replyAdded, _showActions, itemView);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is ReactionHolder h)
            {
                h.SetData(this.Reactions[position]);
            }
        }

        public class ReactionHolder : RecyclerView.ViewHolder
        {
            private readonly Context _context;
            private readonly List<IReaction> _reactions;
            private readonly Action<IReactionBase, Action> _likeClicked;
            private readonly Action<Tuple<IReaction, string>> _replyAdded;
            private bool _showActions;
            private readonly ImageView _ivPortait;
            private readonly TextView _tvName;
            private readonly ImageView _ivPremium;
            private readonly TextView _tvReactionType;
            private readonly TextView _tvContent;
            private readonly ImageView _ivLike;
            private readonly ProgressBar _likeProgress;
            private readonly View _actionsContainer;
            private readonly TextView _tvDateTime;
            private readonly TextView _tvLikes;
            private readonly TextView _btnReply;
            private readonly TextView _btnReport;
            private readonly View _replyContainer;
            private readonly EditText _etReply;
            private readonly TextView _tvTextCnt;
            private readonly Android.Widget.Button _btnAddReply;
            private readonly Android.Widget.Button _btnCancel;
            private readonly RecyclerView _rvReplies;
            private readonly Android.Widget.Button _btnHideReplies;
            /// <summary>
            /// The reaction from the latest bind. Every click handler reads it, so after recycling,
            /// clicks act on the newly bound item.
            /// </summary>
            private IReaction _currentReaction;


            /// <summary>
            /// Views are looked up once per holder. Each id must exist in the ReactionItem layout,
            /// or the lookup yields null and SetData throws.
            /// </summary>
            public ReactionHolder(Context context, List<IReaction> reactions, Action<IReactionBase, Action> likeClicked, Action<Tuple<IReaction, string>> replyAdded, bool showActions, View itemView) : base(itemView)
            {
                this._context = context;
                this._reactions = reactions;
                _likeClicked = likeClicked;
                _replyAdded = replyAdded;
                _showActions = showActions;
                this._ivPortait = itemView.FindViewById<ImageView>(Resource.Id.iv_portait);
                this._tvName = itemView.FindViewById<TextView>(Resource.Id.tvName);
                this._ivPremium = itemView.FindViewById<ImageView>(Resource.Id.iv_premium);
                this._tvReactionType = itemView.FindViewById<TextView>(Resource.Id.tvReactionType);
                this._tvContent = itemView.FindViewById<TextView>(Resource.Id.tv_content);
                this._ivLike = itemView.FindViewById<ImageView>(Resource.Id.ivLike);
                _actionsContainer = itemView.FindViewById<View>(Resource.Id.layoutActions);
                this._tvDateTime = itemView.FindViewById<TextView>(Resource.Id.tv_datetime);
                this._tvLikes = itemView.FindViewById<TextView>(Resource.Id.tv_likes);
                this._btnReply = itemView.FindViewById<TextView>(Resource.Id.btn_reply);
                this._btnReport = itemView.FindViewById<TextView>(Resource.Id.btn_report);
                this._replyContainer = itemView.FindViewById<View>(Resource.Id.reply_container);
                this._etReply = itemView.FindViewById<EditText>(Resource.Id.et_reply);
                this._tvTextCnt = itemView.FindViewById<TextView>(Resource.Id.tvTextCount);
                this._btnAddReply = itemView.FindViewById<Android.Widget.Button>(Resource.Id.btnAdd);
                this._btnCancel = itemView.FindViewById<Android.Widget.Button>(Resource.Id.btnCancel);
                this._rvReplies = itemView.FindViewById<RecyclerView>(Resource.Id.rvReplies);
                this._btnHideReplies = itemView.FindViewById<Android.Widget.Button>(Resource.Id.btnHideReplies);
                this._likeProgress = itemView.FindViewById<ProgressBar>(Resource.Id.likeProgress);
            }

            public void SetData(IReaction reaction)
            {
                _currentReaction = reaction;
                this._tvName.Text = reaction.FirstAuthor.DisplayName;
                _ivPremium.Visibility = ViewStates.Gone;

                this._tvReactionType.Text = reaction.Type;
                // "Comment" makes the badge invisible but keeps its space, unlike Gone. "Question"
                // gets the pink background and "Tip" the plain one. Any other type keeps whatever
                // background the layout or an earlier bind left.
                _tvReactionType.Visibility = reaction.Type.Equals("Comment") ? ViewStates.Invisible : ViewStates.Visible;
                if (reaction.Type.Equals("Question"))
                {
                    this._tvReactionType.Background = _context.GetDrawable(Resource.Drawable.round_corners_8_pink);
                }
                else if (reaction.Type.Equals("Tip"))
                {
                    this._tvReactionType.Background = _context.GetDrawable(Resource.Drawable.round_corners_8);
                }

                this._tvContent.Text = reaction.Body;
                // The body is cut to three lines only when actions are hidden. _showActions is
                // fixed per holder, so one holder never mixes both modes.
                if (!_showActions)
                {
                    this._tvContent.SetLines(3);
                }

                // Removing before adding keeps exactly one subscription per event across repeated
                // binds of a recycled holder. This works because the handlers are instance
                // methods, so -= matches the earlier +=.
                this._btnReport.Click -= ReportClickedHandler;
                this._btnReport.Click += ReportClickedHandler;

                // True when any like's author IdentityId equals Settings.UserSub. Likes, each
                // Author and each IdentityId must be non-null.
                var isLiked = reaction.Likes.FirstOrDefault(l => l.Author.IdentityId.Equals(Settings.UserSub)) != null;
                _ivLike.SetImageResource(isLiked ? Resource.Drawable.ic_like_filled : Resource.Drawable.ic_like);
                _ivLike.Click -= LikeClickedHandler;
                _ivLike.Click += LikeClickedHandler;

                _actionsContainer.Visibility = _showActions ? ViewStates.Visible : ViewStates.Gone;
                this._tvDateTime.Text = reaction.CreatedString;
                // Built with no singular form. Example: LikesCount 1 shows "1 likes".
                this._tvLikes.Text = $"{reaction.LikesCount} likes";

                _btnReply.Click -= ReplyClickedHandler;
                _btnReply.Click += ReplyClickedHandler;
                _btnCancel.Click -= CancelClickedHandler;
                _btnCancel.Click += CancelClickedHandler;
                _btnAddReply.Click -= AddReplyClickedHandler;
                _btnAddReply.Click += AddReplyClickedHandler;

                _etReply.TextChanged -= ReplyTextChangedHandler;
                _etReply.TextChanged += ReplyTextChangedHandler;

                // A new reply adapter is built on every bind and shares the like callback. Nested
                // scrolling is off, so the reply list moves with the outer scroll rather than
                // scrolling by itself.
                var replyAdapter = new ReplyAdapter(this._context, reaction.Replies, _likeClicked);
                _rvReplies.NestedScrollingEnabled = false;
                this._rvReplies.SetLayoutManager(new LinearLayoutManager(this._context));
                this._rvReplies.SetAdapter(replyAdapter);
                replyAdapter.NotifyDataSetChanged();
            }

            private void UpdateReplyButtonColor()
            {
                // Black while the reply box is open and pink while it is closed. Call it after
                // changing the box's visibility, since it reads the current state.
                _btnReply.SetTextColor(_replyContainer.Visibility == ViewStates.Visible ? Color.ParseColor("#000000") : Color.ParseColor("#BC3675"));
            }

            /// <summary>
            /// Builds a mailto URI with an escaped subject and body. The ID line uses the comments
            /// path when the item is an IReaction and the replies path otherwise. The body also
            /// carries EntityId and Type.
            /// </summary>
            private string BuildReportUrl(IReactionBase reaction)
            {
                var isComment = reaction is IReaction;
                var objectType = isComment ? $"/api/comments/{reaction.Id}": $"/api/replies/{reaction.Id}";
                var reportSubject = Uri.EscapeUriString("Report a comment");
                var encodedString = Uri.EscapeUriString($"Please tell us why you are reporting this comment:\r\n\r\n\r\n\r\n\r\n---\r\nThank you for taking the time to report a comment, we appreciate your feedback. Reporting enables us to take the appropriate action as quickly as possible.\r\nThe Kitchen Team\r\nPlease do not delete the below information, as it will help us to quickly locate the content in question and deal with your concerns.\r\nID:{objectType}\r\nEntity:{reaction.EntityId}\r\nType:{reaction.Type}\r\nSite: elsavex");
                var url = $"mailto:comments@kitchen.example?subject={reportSubject}&body={encodedString}";
                return url;
            }

            private void ReportClickedHandler(object obj, EventArgs args)
            {
                // Reports the currently bound reaction, not a value captured when the handler was
                // attached.
                NavigationHelper.OpenBrowser(BuildReportUrl(_currentReaction), false);
                // track analytics
                AnalyticsHelper.SendEventComment("Comments - Report", $"{_currentReaction.Id}","");
            }

            private void ReplyClickedHandler(object obj, EventArgs args)
            {
                // Toggles the reply box and recolors the button. It hides the keyboard, then gives
                // the reply field focus.
                _replyContainer.Visibility = _replyContainer.Visibility == ViewStates.Visible ? ViewStates.Gone : ViewStates.Visible;
                UpdateReplyButtonColor();
                UIHelper.HideKeyboard(null);
                _etReply.RequestFocus();
            }

            private void CancelClickedHandler(object obj, EventArgs args)
            {
                _replyContainer.Visibility = ViewStates.Gone;
                UpdateReplyButtonColor();
            }

            private void AddReplyClickedHandler(object obj, EventArgs args)
            {
                // Empty text skips the callback and analytics but still closes the box. The field
                // is not cleared after posting, so the text stays for the next opening.
                if (!string.IsNullOrEmpty(_etReply.Text))
                {
                    _replyAdded?.Invoke(new Tuple<IReaction, string>(_currentReaction, _etReply.Text));
                    //track analytics
                    AnalyticsHelper.SendEventComment($"Post - {_currentReaction.Type}", _currentReaction.Body, "");
                }
                _replyContainer.Visibility = ViewStates.Gone;
                UpdateReplyButtonColor();
            }

            private void ReplyTextChangedHandler(object obj, Android.Text.TextChangedEventArgs args)
            {
                // Counts down from 500, so 20 typed characters give "You have 480 characters
                // remaining". Nothing here stops input past 500, which shows a negative number.
                _tvTextCnt.Text = $"You have {500 - _etReply.Text.Length} characters remaining";
            }

            private void LikeClickedHandler(object obj, EventArgs args)
            {
                // Swaps the icon for the progress bar until the completion action runs. The icon
                // image is not changed here; the next bind shows the new liked state.
                if (_currentReaction != null)
                {
                    this._ivLike.Visibility = ViewStates.Gone;
                    _likeProgress.Visibility = ViewStates.Visible;
                    this._likeClicked?.Invoke(this._currentReaction, () =>
                    {
                        _ivLike.Visibility = ViewStates.Visible;
                        _likeProgress.Visibility = ViewStates.Gone;
                    });
                }
            }
        }
    }
}
