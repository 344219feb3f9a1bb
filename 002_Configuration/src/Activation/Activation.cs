/*
 * Binds the Java class com/jalvolio/activation/Activation to C# through JNI, so managed code can
 * call its static getCategories method and get the category list back through a listener.
 * GetCategories turns its two strings into Java local references and passes them with the
 * configuration and listener objects. It releases those references once the call returns. Java
 * calls back through the ActivationListener interface. Either ActivationListenerImplementor raises
 * that callback as an EventHandler with ActivationEventArgs, or ActivationListenerInvoker wraps a
 * listener that lives on the Java side. Class and method handles are looked up on first use and
 * cached in fields.
 */
using Android.Runtime;
using System;
using System.Collections.Generic;
namespace jalvoLio.Activation
{
	/// <summary>
	/// Exposes API for the host application core to call when it has an opportunity to retrieve
	/// customer category information, so it can notify the core of information that was learned
	/// regarding the identity of the customer.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute("com/jalvolio/activation/Activation", DoNotGenerateAcw=true)]
	internal class ActivationLogic : global::Java.Lang.Object {
	/// <summary>
	/// Cache slot that JNIEnv.FindClass fills through the ref argument, so the class lookup happens
	/// only once.
	/// </summary>
	internal new static IntPtr java_class_handle;
	internal static IntPtr class_ref {
		get {
			return JNIEnv.FindClass ("com/jalvolio/activation/Activation", ref java_class_handle);
		}
	}

	/// <summary>
	/// Tells the Java.Lang.Object base which Java class and managed type this binding represents.
	/// </summary>
	protected override IntPtr ThresholdClass {
		get { return class_ref; }
	}

	protected override global::System.Type ThresholdType {
		get { return typeof (ActivationLogic); }
	}

	/// <summary>
	/// Wraps an existing Java reference; transfer decides whether this wrapper takes ownership of
	/// that reference.
	/// </summary>
	protected ActivationLogic (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	/// <summary>
	/// Method ID for getCategories, left at zero until the first call resolves it.
	/// </summary>
	static IntPtr id_getCategories_Ljava_lang_String_Ljava_lang_String_Lcom_jalvolio_PublisherConfiguration_Lcom_jalvolio_activation_Activation_ActivationListener_;

	[Register ("getCategories", "(Ljava/lang/String;Ljava/lang/String;Lcom/jalvolio/PublisherConfiguration;Lcom/jalvolio/activation/Activation$ActivationListener;)V", "")]
	public static unsafe void GetCategories (string p0, string? p1, global::jalvoLio.PublisherConfiguration? p2, global::jalvoLio.Activation.ActivationLogic.ActivationListener? p3)
	{
		// The signature string must match the Java method exactly or the lookup fails.
		if (id_getCategories_Ljava_lang_String_Ljava_lang_String_Lcom_jalvolio_PublisherConfiguration_Lcom_jalvolio_activation_Activation_ActivationListener_ == IntPtr.Zero)
			id_getCategories_Ljava_lang_String_Ljava_lang_String_Lcom_jalvolio_PublisherConfiguration_Lcom_jalvolio_activation_Activation_ActivationListener_ = JNIEnv.GetStaticMethodID (class_ref, "getCategories", "(Ljava/lang/String;Ljava/lang/String;Lcom/jalvolio/PublisherConfiguration;Lcom/jalvolio/activation/Activation$ActivationListener;)V");
		IntPtr native_p0 = JNIEnv.NewString (p0);
		IntPtr native_p1 = JNIEnv.NewString (p1);
		try {
			// Slot order follows the Java signature: two strings, then the configuration, then the
			// listener.
			JValue* __args = stackalloc JValue [4];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (p2);
			__args [3] = new JValue (p3);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_getCategories_Ljava_lang_String_Ljava_lang_String_Lcom_jalvolio_PublisherConfiguration_Lcom_jalvolio_activation_Activation_ActivationListener_, __args);
		} finally {
			// Runs in finally so the string references are freed even if the Java call throws.
			// KeepAlive keeps p2 and p3 reachable until the call has returned.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			GC.KeepAlive (p2);
			GC.KeepAlive (p3);
		}
	}

	/// <summary>
	/// Allows the host core to supply category information (even if null) to the client application.
	/// 
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/jalvolio/activation/Activation$ActivationListener", DoNotGenerateAcw=true)]
	internal class ActivationListenerInvoker : global::Java.Lang.Object, global::jalvoLio.Activation.ActivationLogic.ActivationListener {
		/// <summary>
		/// Handle to the interface class, used only by Validate to check incoming objects.
		/// </summary>
		static readonly IntPtr java_class_ref = JNIEnv.FindClass ("com/jalvolio/activation/Activation$ActivationListener");
		/// <summary>
		/// Global reference to the wrapped object's own class, used for its method lookups.
		/// </summary>
		IntPtr class_ref;

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ActivationListenerInvoker); }
		}

		public static new global::jalvoLio.Activation.ActivationLogic.ActivationListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::jalvoLio.Activation.ActivationLogic.ActivationListener> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor, so a handle that is not an ActivationListener is
		/// rejected with InvalidCastException before anything wraps it.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.jalvolio.activation.Activation.ActivationListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing after deletion means a second Dispose does not delete the global reference
			// again.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ActivationListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference. It is promoted to a global one so it
			// outlives this constructor, and the local copy is then freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_onReceivedCategories_Ljava_util_List_;
#pragma warning disable 0169
		/// <summary>
		/// The interface's Register attribute names this method, and the runtime calls it to get
		/// the native callback for onReceivedCategories.
		/// </summary>
		static Delegate GetOnReceivedCategories_Ljava_util_List_Handler ()
		{
			if (cb_onReceivedCategories_Ljava_util_List_ == null)
				cb_onReceivedCategories_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnReceivedCategories_Ljava_util_List_);
			return cb_onReceivedCategories_Ljava_util_List_;
		}

		/// <summary>
		/// Entry point Java calls. DoNotTransfer is used because Java still owns both references.
		/// </summary>
		static void n_OnReceivedCategories_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::jalvoLio.Activation.ActivationLogic.ActivationListener __this = global::Java.Lang.Object.GetObject<global::jalvoLio.Activation.ActivationLogic.ActivationListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::System.Collections.Generic.IList<string?>? p0 = global::Android.Runtime.JavaList<string?>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.OnReceivedCategories (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Kept per instance because it is resolved against the per-instance class_ref.
		/// </summary>
		IntPtr id_onReceivedCategories_Ljava_util_List_;
		public unsafe void OnReceivedCategories (global::System.Collections.Generic.IList<string?>? p0)
		{
			if (id_onReceivedCategories_Ljava_util_List_ == IntPtr.Zero)
				id_onReceivedCategories_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "onReceivedCategories", "(Ljava/util/List;)V");
			// Copies the managed list into a Java list local reference, which is deleted after the
			// call.
			IntPtr native_p0 = global::Android.Runtime.JavaList<string?>.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod (Handle, id_onReceivedCategories_Ljava_util_List_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}

	}

	/// <summary>
	/// Carries the received category list to event handlers. The list may be null.
	/// </summary>
	public class ActivationEventArgs : global::System.EventArgs {

		public ActivationEventArgs (global::System.Collections.Generic.IList<string?>? p0)
		{
			this.p0 = p0;
		}

		global::System.Collections.Generic.IList<string?>? p0;
		public global::System.Collections.Generic.IList<string?>? P0 {
			get { return p0; }
		}
	}

	[global::Android.Runtime.RegisterAttribute ("mono/com/jalvolio/activation/Activation_ActivationListenerImplementor")]
	internal sealed class ActivationListenerImplementor : global::Java.Lang.Object, global::jalvoLio.Activation.ActivationLogic.ActivationListener {
		/// <summary>
		/// Passed as the sender argument to every handler invocation.
		/// </summary>
		object? sender;

		public ActivationListenerImplementor (object? sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/jalvolio/activation/Activation_ActivationListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			// Completes the Java peer created by StartCreateInstance using the no-argument
			// constructor.
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object)this).Handle, "()V");
			this.sender = sender;
		}

#pragma warning disable 0649
		/// <summary>
		/// Subscribers to the callback. If it is null, received categories are dropped.
		/// </summary>
		public EventHandler<global::jalvoLio.Activation.ActivationLogic.ActivationEventArgs>? Handler;
#pragma warning restore 0649

		public void OnReceivedCategories (global::System.Collections.Generic.IList<string?>? p0)
		{
			// Copying to a local first means a handler removed between the check and the call
			// cannot cause a null invocation.
			var __h = Handler;
			if (__h != null)
				__h (sender, new global::jalvoLio.Activation.ActivationLogic.ActivationEventArgs (p0));
		}

		/// <summary>
		/// True when no handler is attached.
		/// </summary>
		internal static bool __IsEmpty (global::jalvoLio.Activation.ActivationLogic.ActivationListenerImplementor value)
		{
			return value.Handler == null;
		}
	}

	/// <summary>
	/// The third Register argument names ActivationListenerInvoker, so Java objects implementing
	/// this interface are wrapped with that invoker.
	/// </summary>
	[Register ("com/jalvolio/activation/Activation$ActivationListener", "", "jalvoLio.Activation.ActivationLogic/ActivationListenerInvoker")]
	internal interface ActivationListener : IJavaObject, IDisposable {
		[Register ("onReceivedCategories", "(Ljava/util/List;)V", "GetOnReceivedCategories_Ljava_util_List_Handler:jalvoLio.Activation.ActivationLogic/ActivationListenerInvoker, jalvoLio")]
		void OnReceivedCategories (global::System.Collections.Generic.IList<string?>? p0);
	}
	}
}
