/*
 * Maps a Java listener into C# for Android interop; Register ties OnStateChanged to JNI signature
 * (IILjava/util/Map;J)V: two ints, a Map and a long, returning void.
 */
using Android.Runtime;
using System.Collections.Generic;

namespace jalvoLio.Streaming
{
    [Register("com/jalvolio/streaming/StreamingListener", "", "jalvoLio.Streaming.IStreamingListenerInvoker")]
    internal interface IStreamingListener : IJavaObject, System.IDisposable
    {
        [Register("onStateChanged", "(IILjava/util/Map;J)V", "GetOnStateChanged_IILjava_util_Map_JHandler:jalvoLio.Streaming.IStreamingListenerInvoker, jalvoLio")]
        void OnStateChanged(int p0, int p1, IDictionary<string, string> p2, long p3);
    }
}
