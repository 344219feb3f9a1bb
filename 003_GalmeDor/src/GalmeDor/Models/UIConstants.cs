/*
 * Supplies fixed lists of display text for the subscription perk and cancellation screens through
 * a lazily created shared instance. Every list property builds a new List on each read, so callers
 * can change what they receive without affecting later reads. The text itself can only be changed
 * here.
 */
using System.Collections.Generic;

namespace GalmeDor.Models
{
    public class UIConstants
    {
        /// <summary>
        /// padlock guards the creation of instance, so concurrent first reads of Instance still
        /// create only one shared object.
        /// </summary>
        static readonly object padlock = new object();
        static UIConstants instance = null;

        /// <summary>
        /// The constructor is public, so code can still create separate instances. They return the
        /// same lists, because the class holds no state.
        /// </summary>
        public UIConstants()
        {

        }

        public static UIConstants Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new UIConstants();
                    }
                    return instance;
                }
            }
        }

		/// <summary>
		/// Five perks, in the same order as MonthlySubscriptionPerks.
		/// </summary>
		public List<string> YearlySubscriptionPerks
		{
			get
			{
				var ret = new List<string>();

				ret.Add("Get exclusive recipes added monthly");
				ret.Add("Watch how-to videos and masterclasses");
				ret.Add("Put your questions to our experts");
				ret.Add("Comment on, organise and rate recipes");
				ret.Add("Enjoy an ad-free experience ");

				return ret;
			}
		}

		public List<string> MonthlySubscriptionPerks
		{
			get
			{
				var ret = new List<string>();

				ret.Add("Get exclusive recipes added monthly");
				ret.Add("Watch how-to videos and masterclasses");
				ret.Add("Put your questions to our experts");
                ret.Add("Comment on, organise and rate recipes");
                ret.Add("Enjoy an ad-free experience");

				return ret;
			}
		}

		/// <summary>
		/// Six reasons, with Other last.
		/// </summary>
		public List<string> CancelationReasons
		{
			get
			{
				var ret = new List<string>();

				ret.Add("I don’t use the app enough");
				ret.Add("I use a different app");
				ret.Add("Technical issues make it unusable");
				ret.Add("It’s too expensive");
				ret.Add("I use free content elsewhere instead");
				ret.Add("Other");

				return ret;

			}
		}

		/// <summary>
		/// Six lines, the last of which is the trial offer.
		/// </summary>
		public List<string> UnlockSubscription
		{
			get
			{
				var ret = new List<string>();

				ret.Add("Exclusive recipes added monthly");
				ret.Add("Watch how-to videos and masterclasses");
				ret.Add("Put your questions to our experts");
                ret.Add("Comment on, organise and rate recipes ");
                ret.Add("Enjoy an ad-free experience");
                ret.Add("Try now with a free 3-month trial*");

				return ret;
			}
		}

		/// <summary>
		/// Five bullets, worded differently from the perk lists above.
		/// </summary>
		public List<string> CancellationBullets
		{
			get
			{
				var ret = new List<string>();

				ret.Add("Exclusive recipes added monthly");
				ret.Add("How-to videos and masterclasses");
				ret.Add("Cook Mode to lock your screen while cooking");
				ret.Add("Comment on and rate our recipes");
				ret.Add("Totally ad-free experience");

				return ret;
			}
		}
	}
}
