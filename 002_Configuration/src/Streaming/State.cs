/*
 * Lists playback states; Undefined is -1 and the rest count up from Idle at 0 in declaration
 * order, so reordering members changes their numbers.
 */
using Android.Runtime;


namespace jalvoLio.Streaming
{
    public enum State
    {
        Undefined = -1,
        Idle,
        PlaybackNotStarted,
        Playing,
        Paused,
        BufferingBeforePlayback,
        BufferingDuringPlayback,
        BufferingDuringSeeking,
        BufferingDuringPause,
        SeekingBeforePlayback,
        SeekingDuringPlayback,
        SeekingDuringBuffering,
        SeekingDuringPause,
        PauseDuringBuffering,
    }
}
