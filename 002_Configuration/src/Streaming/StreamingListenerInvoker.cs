/*
 * Lets managed code call a Java object that implements com.jalvolio.streaming.StreamingListener.
 * It also supplies the static callback used when Java calls onStateChanged on a managed listener.
 * Construction checks that the handle is an instance of that Java interface, then keeps a global
 * reference to the object's concrete class. The method id is resolved from that class on the first
 * OnStateChanged call. Dispose releases the class reference.
 */
using Android.Runtime;
using System;
using System.Collections.Generic;

namespace jalvoLio.Streaming
{

    [global::Android.Runtime.Register("com/jalvolio/streaming/StreamingListener", DoNotGenerateAcw=true)]
    internal class IStreamingListenerInvoker : global::Java.Lang.Object, global::jalvoLio.Streaming.IStreamingListener
    {


        /// <summary>
        /// Returns the managed object for the handle, typed as the listener interface.
        /// </summary>
        public static new IStreamingListener GetObject (System.IntPtr handle, JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<jalvoLio.Streaming.IStreamingListener> (handle, transfer);
        }

        static IntPtr Validate (IntPtr handle)
        {
            // Runs inside the base constructor call, so a wrong handle throws InvalidCastException
            // before any wrapper state is set up.
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                        JNIEnv.GetClassNameFromInstance (handle), "com.jalvolio.streaming.StreamingListener"));
            return handle;
        }

        protected override void Dispose (bool disposing)
        {
            // The class reference is a global reference owned by this instance. Zeroing it after
            // deletion keeps a second Dispose from deleting it twice.
            if (this.class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef (this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose (disposing);
        }

        /// <summary>
        /// The object's concrete class rather than the interface, held as a global reference so it
        /// stays valid across calls.
        /// </summary>
        IntPtr class_ref;

        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (IStreamingListenerInvoker); }
        }

        public IStreamingListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // GetObjectClass returns a local reference that is valid only in the current native
            // frame. It is promoted to a global reference and the local one is released.
            var __class = global::Android.Runtime.JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
            this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (__class);
            global::Android.Runtime.JNIEnv.DeleteLocalRef(__class);
        }

        static Delegate cb_onStateChanged_IILjava_util_Map_J;
#pragma warning disable 0169
        /// <summary>
        /// Builds the delegate for the native callback only once and caches it in the static field.
        /// </summary>
        static Delegate GetOnStateChanged_IILjava_util_Map_JHandler ()
        {
            if (cb_onStateChanged_IILjava_util_Map_J == null)
                cb_onStateChanged_IILjava_util_Map_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int, IntPtr, long>) n_OnStateChanged_IILjava_util_Map_J);
            return cb_onStateChanged_IILjava_util_Map_J;
        }

        /// <summary>
        /// Java calls in here. The listener and the map are both wrapped with DoNotTransfer, so the
        /// references stay owned by the Java caller and the wrappers do not release them.
        /// </summary>
        static void n_OnStateChanged_IILjava_util_Map_J (IntPtr jnienv, IntPtr native__this, int p0, int p1, IntPtr native_p2, long p3)
        {
            global::jalvoLio.Streaming.IStreamingListener __this = global::Java.Lang.Object.GetObject<global::jalvoLio.Streaming.IStreamingListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p2 = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (native_p2, JniHandleOwnership.DoNotTransfer);
            __this.OnStateChanged (p0, p1, p2, p3);
        }
#pragma warning restore 0169

        /// <summary>
        /// Per instance, unlike the static ids elsewhere, because it is looked up on this
        /// instance's own class_ref.
        /// </summary>
        IntPtr id_onStateChanged_IILjava_util_Map_J;
        public unsafe void OnStateChanged (int p0, int p1, global::System.Collections.Generic.IDictionary<string, string> p2, long p3)
        {
            if (id_onStateChanged_IILjava_util_Map_J == IntPtr.Zero)
                id_onStateChanged_IILjava_util_Map_J = JNIEnv.GetMethodID (class_ref, "onStateChanged", "(IILjava/util/Map;J)V");
            // The dictionary becomes a local java.util.Map reference, passed as the third JNI
            // argument and deleted once the call returns.
            IntPtr native_p2 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p2);
            JValue* __args = stackalloc JValue [4];
            __args [0] = new JValue (p0);
            __args [1] = new JValue (p1);
            __args [2] = new JValue (native_p2);
            __args [3] = new JValue (p3);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onStateChanged_IILjava_util_Map_J, __args);
            JNIEnv.DeleteLocalRef (native_p2);
        }

        /// <summary>
        /// Resolved when the type is first initialised; only Validate uses it, for the instance
        /// check.
        /// </summary>
        static IntPtr java_class_ref = JNIEnv.FindClass ("com/jalvolio/streaming/StreamingListener");
    }
}
