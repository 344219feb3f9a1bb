/*
 * Shows the replies under one reaction in a RecyclerView. ReactionAdapter's holder creates a new
 * instance each time it binds. Each ReplyHolder shows the author, body, time and like state. It
 * forwards like clicks to the shared callback with a completion action that restores the icon.
 * These rows have no reply, report or type controls.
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
using Xamarin.Essentials;
using Color = Android.Graphics.Color;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace GalmeDor.Droid.UI
{
    public class ReplyAdapter : RecyclerView.Adapter
    {
        private Context _context;
        private Action<IReactionBase, Action> _likeClicked;
        public List<IReply> Replies { get; set; }
        /// <summary>
        /// The reactions parameter holds the reply list. It is stored as Replies and indexed at
        /// bind time, so it must not be null.
        /// </summary>
        public ReplyAdapter(Context context, List<IReply> reactions, Action<IReactionBase, Action> likeClicked)
        {
            this._context = context;
            this.Replies = reactions;
            _likeClicked = likeClicked;
        }

        public override int ItemCount => this.Replies.Count;
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.ReplyItem, parent, false);

            // The holder gets only the callback here; the reply itself arrives through SetData on
            // each bind.
            return new ReplyHolder(this._context, Replies, _likeClicked, itemView);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is ReplyHolder h)
            {
                h.SetData(this.Replies[position]);
            }
        }

        public class ReplyHolder : RecyclerView.ViewHolder
        {
            private readonly Context _context;
            private readonly List<IReply> _replies;
            private readonly Action<IReactionBase, Action> _likeClicked;
            private readonly ProgressBar _likeProgress;
            private readonly ImageView _ivPortait;
            private readonly TextView _tvName;
            private readonly ImageView _ivPremium;
            private readonly TextView _tvDateTime;
            private readonly TextView _tvContent;
            private readonly ImageView _ivLike;
            /// <summary>
            /// The reply from the latest bind, passed to the like callback on click.
            /// </summary>
            private IReply _currentReply;

            public ReplyHolder(Context context, List<IReply> replies, Action<IReactionBase, Action> likeClicked, View itemView) : base(itemView)
            {
                this._context = context;
                this._replies = replies;
                _likeClicked = likeClicked;
                this._ivPortait = itemView.FindViewById<ImageView>(Resource.Id.iv_portait);
                this._tvName = itemView.FindViewById<TextView>(Resource.Id.tvName);
                this._ivPremium = itemView.FindViewById<ImageView>(Resource.Id.iv_premium);
                this._tvContent = itemView.FindViewById<TextView>(Resource.Id.tv_content);
                this._ivLike = itemView.FindViewById<ImageView>(Resource.Id.ivLike);
                this._tvDateTime = itemView.FindViewById<TextView>(Resource.Id.tv_datetime);
                this._likeProgress = itemView.FindViewById<ProgressBar>(Resource.Id.likeProgress);
            }

            public void SetData(IReply reaction)
            {
                _currentReply = reaction;
                this._tvName.Text = reaction.FirstAuthor.DisplayName;
                _ivPremium.Visibility = ViewStates.Gone;
                this._tvContent.Text = reaction.Body;
                this._tvDateTime.Text = reaction.CreatedString;

                // Same check as for reactions: true when any like's author IdentityId equals
                // Settings.UserSub.
                var isLiked = reaction.Likes.FirstOrDefault(l => l.Author.IdentityId.Equals(Settings.UserSub)) != null;
                _ivLike.SetImageResource(isLiked ? Resource.Drawable.ic_like_filled : Resource.Drawable.ic_like);
                // Detaching before attaching keeps a single subscription however often the holder
                // is rebound.
                _ivLike.Click -= LikeClickedHandler;
                _ivLike.Click += LikeClickedHandler;
            }

            private void LikeClickedHandler(object obj, EventArgs args)
            {
                // The progress bar replaces the icon until the caller runs the completion action.
                _ivLike.Visibility = ViewStates.Gone;
                _likeProgress.Visibility = ViewStates.Visible;
                this._likeClicked?.Invoke(_currentReply, () =>
                {
                    _ivLike.Visibility = ViewStates.Visible;
                    _likeProgress.Visibility = ViewStates.Gone;
                });
            }
        }
    }
}
