/*
 * Acts as a prepared listener that makes the player loop silently and keeps a reference to it, so
 * SetVolume can later restore sound.
 */
using Android.Media;

namespace GalmeDor.Droid.Helpers
{
	public class VideoLoop : Java.Lang.Object, MediaPlayer.IOnPreparedListener
	{

		MediaPlayer mediaPlayer;

		public void OnPrepared(MediaPlayer mp)
		{
			//Setting it to be a "Looping" MediaPlayer
			mp.Looping = true;

			//Preventing sounds while resting
			mp.SetVolume(0f, 0f);

			SetMediaPlayer(mp);
		}

		private void SetMediaPlayer(MediaPlayer mp)
		{
			mediaPlayer = mp;
		}

		public MediaPlayer GetMediaPlayer()
		{
			return mediaPlayer;
		}

		public void SetVolume(float leftVolume, float rightVolume)
		{
			// OnPrepared must have run first; until then mediaPlayer is null.
			mediaPlayer.SetVolume(leftVolume, rightVolume);
		}
	}
}
