/*
 * Turns Java streaming listener callbacks into a managed .NET event. IStreamingListenerImplementor
 * creates its own Java peer object. When Java calls OnStateChanged, it passes the raw ints, label
 * dictionary and long to Handler as a StreamingEventArgs, with the sender given at construction.
 */
using Android.Runtime;

namespace jalvoLio.Streaming
{
    #region IStreamingListenerImplementor
    public class StreamingEventArgs : System.EventArgs
    {
		private int p0;

		private int p1;

		private global::System.Collections.Generic.IDictionary<string, string> p2;

		private long p3;

		public StreamingEventArgs (int p0, int p1, global::System.Collections.Generic.IDictionary<string, string> p2, long p3)
        {
			this.p0 = p0;
			this.p1 = p1;
			this.p2 = p2;
			this.p3 = p3;
        }

		public int P0 {
			get { return p0; }
        }

		public int P1 {
			get { return p1; }
        }

		public global::System.Collections.Generic.IDictionary<string, string> P2 {
			get { return p2; }
        }

		public long P3 {
			get { return p3; }
        }
    }

    [global::Android.Runtime.Register ("mono/com/jalvolio/streaming/StreamingListenerImplementor")]
	sealed class IStreamingListenerImplementor : global::Java.Lang.Object, global::jalvoLio.Streaming.IStreamingListener
    {
		object sender;

		/// <summary>
		/// The Java peer is started in the base call and finished in the body before sender is
		/// stored.
		/// </summary>
		public IStreamingListenerImplementor (object sender) : base(
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/jalvolio/streaming/StreamingListenerImplementor", "()V"),
			JniHandleOwnership.TransferLocalRef)
        {
			global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
			this.sender = sender;
        }

#pragma warning disable 0649
		public System.EventHandler<global::jalvoLio.Streaming.StreamingEventArgs> Handler;
#pragma warning restore 0649

		public void OnStateChanged (int p0, int p1, global::System.Collections.Generic.IDictionary<string, string> p2, long p3)
        {
			// Copying Handler to a local first means an unsubscribe between the null check and the
			// call can't cause a null invocation. With no handler, the callback is simply dropped.
			System.EventHandler<global::jalvoLio.Streaming.StreamingEventArgs> handler = Handler;
			if (handler != null)
				handler(this.sender, new global::jalvoLio.Streaming.StreamingEventArgs (p0, p1, p2, p3));
        }

		/// <summary>
		/// Reads value.Handler directly, so value itself must not be null.
		/// </summary>
		internal static bool __IsEmpty (IStreamingListenerImplementor value)
        {
			return value.Handler == null;
        }
    }
    #endregion
}
