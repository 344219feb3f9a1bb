/*
 * Turns raw touch events on a view into four swipe events. OnTouch passes each event to a
 * GestureDetector. Its inner listener classifies a fling by the dominant axis, the distance and
 * the speed. It then calls back into the outer class, which raises the matching public event.
 */
using System;

using Android.Content;
using Android.Views;

namespace GalmeDor.Droid.Helpers
{
	public class OnSwipeTouchListener : Java.Lang.Object, View.IOnTouchListener
	{
		GestureDetector gestureDetector;
		class GestureListener : GestureDetector.SimpleOnGestureListener
		{
			const int SWIPE_THRESHOLD = 100;
			const int SWIPE_VELOCITY_THRESHOLD = 100;

			public Action SwipeRight;
			public Action SwipeLeft;
			public Action SwipeUp;
			public Action SwipeDown;

			/// <summary>
			/// Returning true from OnDown lets the detector keep tracking the gesture, so OnFling
			/// can be reached.
			/// </summary>
			public override bool OnDown(MotionEvent e)
			{
				return true;
			}

			public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
			{
				var result = false;
				try
				{
					var diffY = e2.GetY() - e1.GetY();
					var diffX = e2.GetX() - e1.GetX();
					// The larger movement picks the axis. A fling with diffX 150, diffY 40 and
					// velocityX 200 passes both strict checks against 100 and raises SwipeRight.
					if (Math.Abs(diffX) > Math.Abs(diffY))
					{
						if (Math.Abs(diffX) > SWIPE_THRESHOLD && Math.Abs(velocityX) > SWIPE_VELOCITY_THRESHOLD)
						{
							if (diffX > 0)
								SwipeRight?.Invoke();
							else
								SwipeLeft?.Invoke();

							result = true;
						}
					}
					else if (Math.Abs(diffY) > SWIPE_THRESHOLD && Math.Abs(velocityY) > SWIPE_VELOCITY_THRESHOLD)
					{
						if (diffY > 0)
							SwipeDown?.Invoke();
						else
							SwipeUp?.Invoke();

						result = true;
					}
				}
				catch (Exception)
				{

				}
				return result;
			}
		}

		/// <summary>
		/// The inner actions call methods that read the public events when a fling happens, so
		/// handlers subscribed after construction still fire.
		/// </summary>
		public OnSwipeTouchListener(Context ctx)
		{
			var gestureListener = new GestureListener();
			gestureListener.SwipeRight = OnSwipeRight;
			gestureListener.SwipeLeft = OnSwipeLeft;
			gestureListener.SwipeUp = OnSwipeUp;
			gestureListener.SwipeDown = OnSwipeDown;

			gestureDetector = new GestureDetector(ctx, gestureListener);
		}
		public bool OnTouch(View v, MotionEvent evt)
		{
			return gestureDetector.OnTouchEvent(evt);
		}

		public event Action SwipeRight;
		public event Action SwipeLeft;
		public event Action SwipeUp;
		public event Action SwipeDown;

		void OnSwipeRight()
		{
			SwipeRight?.Invoke();
		}

		void OnSwipeLeft()
		{
			SwipeLeft?.Invoke();
		}

		void OnSwipeUp()
		{
			SwipeUp?.Invoke();
		}

		void OnSwipeDown()
		{
			SwipeDown?.Invoke();
		}
	}
}
