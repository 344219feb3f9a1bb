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

		public void SetVolume(float f1, float f2)
		{
			mediaPlayer.SetVolume(f1, f2);
		}
	}
}
